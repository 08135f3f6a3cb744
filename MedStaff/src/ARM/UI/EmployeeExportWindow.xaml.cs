/*
 * Dialog listing employees together with their validation results; OK closes it with DialogResult
 * true. The Employees list, including the IsChecked marks the user sets, stays on the property
 * after closing.
 */
using System.Collections.Generic;
using System.Windows;

namespace MedStaff.ARM.UI
{
    /// <summary>
    /// Выбор сотрудников для экспорта, когда данные части из них содержат ошибки
    /// </summary>
    public partial class EmployeeExportWindow : Window
    {
        public EmployeeExportWindow()
        {
            InitializeComponent();
        }

        public List<EmployeeValidationInfo> Employees
        {
            get { return (List<EmployeeValidationInfo>)GetValue(EmployeesProperty); }
            set { SetValue(EmployeesProperty, value); }
        }

        /// <summary>
        /// Registered with no change callback, so the list is only shown and bound, never reacted
        /// to.
        /// </summary>
        public static readonly DependencyProperty EmployeesProperty = DependencyProperty.Register("Employees", typeof(List<EmployeeValidationInfo>), typeof(EmployeeExportWindow), new UIPropertyMetadata(null));

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
