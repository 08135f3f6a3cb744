/*
 * Shows a modal dialog that asks which employees an operation covers and turns the checked radio
 * button into a list taken from the caller's collection view: the current item, the items that
 * pass the view's filter, or the whole source collection.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using MedStaff.ARM.Domain;

namespace MedStaff.ARM.UI
{
    /// <summary>
    /// Выбор диапазона сотрудников для операции
    /// </summary>
    public partial class RangeWindow : Window
    {
        public RangeWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Выбор сотрудников для экспорта в ЦХД: все, отобранные фильтром или текущий
        /// </summary>
        /// <returns>Выбранные сотрудники или null, если пользователь отказался</returns>
        public static IEnumerable<Employee> SelectRangeFederal(string title, string caption, Window owner, ListCollectionView view)
        {
            RangeWindow window = new RangeWindow
            {
                Title = title,
                Owner = owner
            };
            window.txtCaption.Text = caption;
            // The current-item option is offered only when the view's current item is an Employee,
            // so the cast below cannot fail.
            window.rbCurrent.IsEnabled = view.CurrentItem is Employee;
            if (window.ShowDialog() != true)
            {
                return null;
            }
            if (window.rbCurrent.IsChecked == true)
            {
                return new[] { (Employee)view.CurrentItem };
            }
            if (window.rbFiltered.IsChecked == true)
            {
                // Enumerating the view yields only the items that pass its filter, while
                // SourceCollection below yields all of them; either way the result is copied into
                // a list at this moment.
                return view.OfType<Employee>().ToList();
            }
            return view.SourceCollection.OfType<Employee>().ToList();
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
