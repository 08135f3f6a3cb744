using System.Windows.Input;

namespace MedStaff.ARM.UI
{
    /// <summary>
    /// Содержит статические команды, используемые в АРМ специалиста.
    /// </summary>
    public class ARMCommands
    {
        /// <summary> Резервное копирование данных. </summary>
        public static readonly RoutedCommand Backup = new RoutedCommand("Backup", typeof(ARMCommands));

        /// <summary> Экспорт данных. </summary>
        public static readonly RoutedCommand Export = new RoutedCommand("Export", typeof(ARMCommands));

        /// <summary> Экспорт данных для ФСС. </summary>
        public static readonly RoutedCommand ExportFederal = new RoutedCommand("ExportFederal", typeof(ARMCommands));

        /// <summary> Импорт данных. </summary>
        public static readonly RoutedCommand Import = new RoutedCommand("Import", typeof(ARMCommands));

        /// <summary> Импорт старых данных. </summary>
        public static readonly RoutedCommand ImportOldData = new RoutedCommand("ImportOldData", typeof(ARMCommands));

        /// <summary> Печать. </summary>
        public static readonly RoutedCommand Print = new RoutedCommand("Print", typeof(ARMCommands));

        /// <summary> Сервис. </summary>
        public static readonly RoutedCommand Tools = new RoutedCommand("Tools", typeof(ARMCommands));
    }   
}
