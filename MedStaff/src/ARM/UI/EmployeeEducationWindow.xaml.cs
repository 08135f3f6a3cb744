/*
 * Dialog for editing an employee's education records through an embedded editor control. Assigning
 * Employee forwards the model to the editor and uses it as the DataContext of the window. Only
 * valid data can be saved, which closes the dialog with a true result; closing otherwise prompts
 * if the editor holds changes.
 */
using System.Windows;
using ARMCore;
using MedStaff.ARM.Model;

namespace MedStaff.ARM.UI
{
    /// <summary>
    /// Окно редактирования: образование сотрудника
    /// </summary>
    public partial class EmployeeEducationWindow : Window, IEmployeeModel
    {
        public EmployeeEducationWindow()
        {
            InitializeComponent();
        }

        #region Employee dependency property

        /// <summary>
        /// Shares the property identifier of EmployeeEditorControl via AddOwner, with a callback of
        /// this window.
        /// </summary>
        public static readonly DependencyProperty EmployeeProperty = EmployeeEditorControl.EmployeeProperty.AddOwner(typeof(EmployeeEducationWindow), new UIPropertyMetadata(null, OnEmployeePropertyChanged));

        public EmployeeModel Employee
        {
            get { return (EmployeeModel)GetValue(EmployeeProperty); }
            set { SetValue(EmployeeProperty, value); }
        }

        private static void OnEmployeePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d != null)
            {
                var control = d as EmployeeEducationWindow;
                var model = e.NewValue as EmployeeModel;
                // The same model instance serves the editor and the bindings of the window.
                control.editor.Employee = model;
                control.DataContext = model;
            }
        }

        #endregion Employee dependency property

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            ConfigurationHelper.LoadWindowLocation(this, null, true);
        }

        private void OnSave(object sender, RoutedEventArgs e)
        {
            // When the editor reports errors nothing happens, and the window stays open.
            if(editor.IsValid)
            {
                this.DialogResult = true;
            }
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if(!CheckClose())
                e.Cancel = true;
        }

        private bool CheckClose()
        {
            // Evaluated left to right: a confirmed save or an unchanged editor closes silently;
            // only unsaved changes bring up the question. The save path also arrives here, because
            // setting DialogResult closes the window and raises Closing.
            return this.DialogResult == true || !editor.IsChanged || MessageBoxHelper.AskYesNo("Выйти без сохранения?", icon: MessageBoxImage.None);
        }
    }
}
