/*
 * A modal dialog that edits one employee in an embedded editor control and closes with a true
 * dialog result only when the editor reports valid data. Setting Employee pushes the model into
 * both the editor and the window's data context, and closing is held back so that unsaved edits
 * are confirmed first.
 */
using System.Windows;
using ARMCore;
using MedStaff.ARM.Model;

namespace MedStaff.ARM.UI
{
    /// <summary>
    /// Interaction logic for EmployeeNonPaymentsWindow.xaml
    /// </summary>
    public partial class EmployeeNonPaymentsWindow : Window, IEmployeeModel
    {
        public EmployeeNonPaymentsWindow()
        {
            InitializeComponent();
        }

        #region Employee dependency property

        /// <summary>
        /// This reuses the editor control's property identifier through AddOwner; the callback
        /// below forwards each new value to the editor by hand instead of relying on a binding.
        /// </summary>
        public static readonly DependencyProperty EmployeeProperty = EmployeeEditorControl.EmployeeProperty.AddOwner(typeof(EmployeeNonPaymentsWindow), new UIPropertyMetadata(null, OnEmployeePropertyChanged));

        public EmployeeModel Employee
        {
            get { return (EmployeeModel)GetValue(EmployeeProperty); }
            set { SetValue(EmployeeProperty, value); }
        }

        private static void OnEmployeePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d != null)
            {
                var control = d as EmployeeNonPaymentsWindow;
                var model = e.NewValue as EmployeeModel;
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
            // The close goes ahead without a prompt when OnSave has set DialogResult to true or
            // the editor has no changes. Otherwise the user is asked whether to exit without
            // saving, and a No answer makes Window_Closing cancel the close.
            return this.DialogResult == true || !editor.IsChanged || MessageBoxHelper.AskYesNo("Выйти без сохранения?", icon: MessageBoxImage.None);
        }
    }
}
