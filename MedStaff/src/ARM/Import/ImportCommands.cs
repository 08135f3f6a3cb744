/*
 * Defines six WPF routed UI commands for the import actions. They are created once in the static
 * constructor with ImportCommands as the owner type, so XAML and code-behind bind to the same
 * shared instances through CommandBindings.
 */
using System.Windows.Input;

namespace MedStaff.ARM.Import
{
    public class ImportCommands
    {
        public static readonly RoutedUICommand Archive;
        public static readonly RoutedUICommand Import;
        public static readonly RoutedUICommand ImportAll;
        public static readonly RoutedUICommand SelectAll;
        public static readonly RoutedUICommand DeselectAll;
        public static readonly RoutedUICommand DeleteSelected;

        /// <summary>
        /// Each command gets a code name and a Russian display text. RoutedUICommand.Text returns
        /// that text for menu items and buttons bound to the command.
        /// </summary>
        static ImportCommands()
        {
            Archive = new RoutedUICommand("Archive", "В архив", typeof(ImportCommands)); 
            Import = new RoutedUICommand("Import", "Импортировать выбранное", typeof(ImportCommands)); 
            ImportAll = new RoutedUICommand("ImportAll", "Импортировать все", typeof(ImportCommands)); 
            SelectAll = new RoutedUICommand("SelectAll", "Выделить все", typeof(ImportCommands));
            DeselectAll = new RoutedUICommand("DeselectAll", "Снять выделение", typeof(ImportCommands));
            DeleteSelected = new RoutedUICommand("DeleteSelected", "Удалить выделенное", typeof(ImportCommands));
        } 
    }
}
