using System;
using System.Windows;
using ARMCore;
using ARMCore.UI;
using System.Xml.Serialization;
using MedStaff.ARM.UI;
using System.Resources;
using MedStaff.ARM.UI.Filters;
using MedStaff.ARM.Old;

namespace MedStaff.ARM.UI
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        private Core core;

        /// <summary>
        /// Точка входа в программу
        /// </summary>
		[STAThread]
		public static void Main()
		{
			Core core;
			try
			{
                core = Core.Instance;
			}
			catch (Exception)
			{
				// If the Core singleton cannot be created, the program exits without showing any
				// message.
				return;
			}
			var app = new App();
			core.Application = app;
			// Until the main window is shown, closing the auth or settings window does not end the
			// application.
			app.ShutdownMode = ShutdownMode.OnExplicitShutdown;
			// A false result from the old-data check stops startup before accounts, settings or
			// backups are loaded.
			if (!OldData.Instance.Check(true))
				return;
			// Accounts are loaded before Auth is called, and settings before they are validated
			// below.
			core.LoadAccounts();
			core.Load();
			BackupManager.Instance.Load();
			KLADRHelper.Instance.Init();
			DictionaryHelper.Prepare();
			
			if (!core.Auth())
			{
				core.Log("Авторизация не пройдена");
				return;
			}

			// тут сработает ленивая инициализация, что станет причиной 
			// исключения при неправильных настройках
			UISettings uiSettings = core.GetUISettings();

            if (!core.Validator.IsValid(core.UserSettings) || !core.Validator.IsValid(uiSettings))
            {
                core.Log("Настройки устарели, пользователю предложено дополнить их");
                bool? result2 = new SettingsWindow()
                {
                    ShowInTaskbar = true,
                    WindowStartupLocation = WindowStartupLocation.CenterScreen,
                    UserSettings = core.UserSettings,
					UISettings = uiSettings
                }.ShowDialog();

                // This also covers null, so both cancelling and closing the settings window abort
                // startup.
                if (result2 != true || result2 == null)
                {
                    core.Log("Пользователь отменил сохранение настроек");
                    return;
                }
            }

			// Установка параметров фильтра
			EmpFilter.Instance.FilterGeneral = new EmpFilterGeneral();
			// Both filters are assigned before MainWindow is constructed.
			EmpFilter.Instance.FilterExtended = new EmpFilterExtended();
			// привили внешнему виду красивый вид (до создания главного окна)
			app.Resources.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri("pack://application:,,,/MedStaff;component/Themes/Generic.xaml") });
			var window = new MainWindow();
			// Closing the main window ends the application.
			app.MainWindow = window;
			app.ShutdownMode = ShutdownMode.OnMainWindowClose;

			core.Log("Запуск приложения");
			app.Run(window);
		}

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            // OnExit uses this field to save and log.
            this.core = Core.Instance;
        }

        protected override void OnExit(ExitEventArgs e)
        {
            base.OnExit(e);
            core.Save();
            core.Log("Завершение работы АРМ");
        }

	}
}
