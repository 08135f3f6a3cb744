/*
 * Base WPF control for editors of one employee. Setting Employee rebinds the control: its change
 * handler is moved from the old model to the new one, IsChanged is reset, the model becomes the
 * DataContext, and subclasses are told through OnEmployeeChanged and CheckWarnings. After that,
 * every property change on the bound model marks the control changed and runs CheckWarnings again.
 * Subclasses supply IsValid and can use the helpers for lists and per-item validation.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using MedStaff.ARM.Domain;
using MedStaff.ARM.Model;
using ARMCore.UI;

namespace MedStaff.ARM.UI
{
    /// <summary>
    /// базовый класс для компонентов редактирования данных по пользователю
    /// </summary>
    public abstract class EmployeeEditorControl : UserControl, IEditorControl, IEmployeeModel
    {
        /// <summary>
        /// Changing this value runs OnEmployeePropertyChanged, which moves the change subscription
        /// and resets the editor state.
        /// </summary>
        public static readonly DependencyProperty EmployeeProperty =
            DependencyProperty.RegisterAttached(
            "Employee", typeof(EmployeeModel),
            typeof(EmployeeEditorControl),
            new UIPropertyMetadata(null, OnEmployeePropertyChanged));

        public static readonly DependencyProperty IsChangedProperty =
            DependencyProperty.RegisterAttached("IsChanged", typeof(Boolean), typeof(EmployeeEditorControl), new UIPropertyMetadata(false));

        public EmployeeModel Employee
        {
            get { return (EmployeeModel)GetValue(EmployeeProperty); }
            set { SetValue(EmployeeProperty, value); }
        }

        public static readonly DependencyProperty WarningProperty =
            DependencyProperty.RegisterAttached("Warning", typeof(String), typeof(EmployeeEditorControl), new UIPropertyMetadata(null, null));

        public String Warning
        {
            get { return (string)GetValue(WarningProperty); }
            set { SetValue(WarningProperty, value); }
        }

        /// <summary>
        /// Было ли совершено какое-либо изменение в профиле
        /// </summary>
        public Boolean IsChanged
        {
            get { return (Boolean)GetValue(IsChangedProperty); }
            private set { SetValue(IsChangedProperty, value); }
        }

        /// <summary>
        /// Все ли поля формы заполнены корректно
        /// </summary>
        public abstract Boolean IsValid { get; }

        /// <summary>
        /// Lazy iterator: the body, including the read of emp.EmployeeID, runs only on enumeration.
        /// The entry in Core.Instance.Employees with the same ID is replaced by emp, so unsaved
        /// edits show. If no ID matches, emp is not added.
        /// </summary>
        protected System.Collections.Generic.IEnumerable<Employee> GetEmployeesWithCurrent(Employee emp)
        {
            var currId = emp.EmployeeID;
            foreach (var e in Core.Instance.Employees)
            {
                yield return e.EmployeeID == currId
                    ? emp
                    : e;
            }
        }

        /// <summary>
        /// Checks one item of a list for ValidationHelper.CheckListValid. An invalid item is reported
        /// in a message box that names its tab, its position in the list and the validator's
        /// messages, as CheckListValid itself only selects the row.
        /// </summary>
        protected static bool IsListItemValid<T>(Valid.Validator validator, T item, System.Collections.Generic.IList<T> list, TabItem tab) where T : class
        {
            // The position shown is 1-based, so the third item in list reads as "запись 3"; an
            // item absent from list gives IndexOf -1 and shows 0.
            var result = validator.Validate(item);
            if (!result.IsValid)
                ARMCore.MessageBoxHelper.ShowError(string.Format("{0}: запись {1} заполнена неверно:{2}{3}", tab.Header, list.IndexOf(item) + 1,
                    Environment.NewLine, EmployeeValidator.GetValidationErrorMessage(result.AsValidationError())));
            return result.IsValid;
        }

        protected virtual void OnEmployeeChanged() { }
        protected virtual void CheckWarnings() { }

        /// <summary>
        /// The type check and the "as" casts mean a null old or new value is skipped rather than
        /// dereferenced.
        /// </summary>
        private static void OnEmployeePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is EmployeeEditorControl)
            {
                EmployeeEditorControl control = d as EmployeeEditorControl;

                var oldValue = e.OldValue as EmployeeModel;
                if (oldValue != null)
                {
                    // Unhooking the old model stops its later edits from setting IsChanged on this
                    // control.
                    oldValue.PropertyChanged -= control.Employee_PropertyChanged;
                }

                var newValue = e.NewValue as EmployeeModel;
                if (newValue != null)
                {
                    newValue.PropertyChanged += control.Employee_PropertyChanged;
                }

                // Reset first, so a freshly bound employee counts as unchanged before subclasses
                // react in OnEmployeeChanged.
                control.IsChanged = false;
                control.DataContext = newValue;
                control.OnEmployeeChanged();
                // With no employee, the warning is cleared directly, because CheckWarnings would
                // otherwise run against a null model.
                if (newValue == null)
                    control.Warning = null;
                else
                    control.CheckWarnings();
            }
        }

        /// <summary>
        /// Any property change on the bound model, whatever its name, marks the editor changed and
        /// re-evaluates warnings.
        /// </summary>
        private void Employee_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            IsChanged = true;
            CheckWarnings();
        }
    }
}
