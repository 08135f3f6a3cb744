/*
 * A modal dialog for the private-affair data of one employee, built on an embedded editor control.
 * Assigning Employee hands the model to the editor and makes it the data context. OnSave accepts
 * only valid editor data, and any close without that result asks before unsaved changes are lost.
 */
using System.Windows;
using ARMCore;
using MedStaff.ARM.Domain;
using MedStaff.ARM.Model;

namespace MedStaff.ARM.UI
{
    /// <summary>
    /// Interaction logic for EmployeePrivateAffairWindow.xaml
    /// </summary>
    public partial class EmployeePrivateAffairWindow : Window, IEmployeeModel
    {
        public EmployeePrivateAffairWindow()
        {
            InitializeComponent();
        }

        #region Employee dependency property

        /// <summary>
        /// This registers the window as another owner of the editor control's Employee property
        /// with its own change callback. Values set on the window therefore reach the editor only
        /// through OnEmployeePropertyChanged.
        /// </summary>
        public static readonly DependencyProperty EmployeeProperty = EmployeeEditorControl.EmployeeProperty.AddOwner(typeof(EmployeePrivateAffairWindow), new UIPropertyMetadata(null, OnEmployeePropertyChanged));

        public EmployeeModel Employee
        {
            get { return (EmployeeModel)GetValue(EmployeeProperty); }
            set { SetValue(EmployeeProperty, value); }
        }

        private static void OnEmployeePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d != null)
            {
                var control = d as EmployeePrivateAffairWindow;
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
                // Setting DialogResult closes the dialog, and the Closing handler then sees true
                // and lets it close without a prompt.
                DialogResult = true;
            }
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if(!CheckClose())
                e.Cancel = true;
        }

        private bool CheckClose()
        {
            // The checks are short-circuited in order: a saved result, then an unchanged editor,
            // and only then the Yes/No question.
            return DialogResult == true || !editor.IsChanged || MessageBoxHelper.AskYesNo("Выйти без сохранения?", icon: MessageBoxImage.None);
        }
    }
}
