/*
 * Lets the user edit two settings objects passed in through dependency properties. On load it
 * copies the proxy password and the certificate name into controls that are not bound. The
 * certificate button replaces the stored certificate with the chosen one's serial number. On OK it
 * validates both objects with the core validator and, only if both pass, makes them current and
 * saves them for the signed-in account.
 */
using System.Security.Cryptography.X509Certificates;
using System.Windows;
using ARMCore;

namespace MedStaff.ARM.UI
{
    /// <summary>
    /// Настройки пользователя и интерфейса; ОК проверяет и сохраняет их
    /// </summary>
    public partial class SettingsWindow : Window
    {
        public SettingsWindow()
        {
            InitializeComponent();
        }

        public UserSettings UserSettings
        {
            get { return (UserSettings)GetValue(UserSettingsProperty); }
            set { SetValue(UserSettingsProperty, value); }
        }

        public static readonly DependencyProperty UserSettingsProperty = DependencyProperty.Register("UserSettings", typeof(UserSettings), typeof(SettingsWindow), new UIPropertyMetadata(null));

        public UISettings UISettings
        {
            get { return (UISettings)GetValue(UISettingsProperty); }
            set { SetValue(UISettingsProperty, value); }
        }

        public static readonly DependencyProperty UISettingsProperty = DependencyProperty.Register("UISettings", typeof(UISettings), typeof(SettingsWindow), new UIPropertyMetadata(null));

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            NetworkSettings network = UISettings.NetworkSettings;
            // A PasswordBox's Password is not a dependency property, so it cannot be bound; it is
            // filled here and read back on OK.
            pwdProxy.Password = network.ProxyPassword ?? "";
            // The stored value is a serial number; if no name is found for it, the raw serial is
            // shown instead.
            txtCertificate.Text = CertificateHelper.GetCertificateName(network.Certificate) ?? network.Certificate;
        }

        private void btnCertificate_Click(object sender, RoutedEventArgs e)
        {
            X509Certificate2 cert = CertificateHelper.SelectCertificate();
            if (cert != null)
            {
                UISettings.NetworkSettings.Certificate = cert.SerialNumber;
                txtCertificate.Text = CertificateHelper.GetCertificateName(cert.SerialNumber) ?? cert.SerialNumber;
            }
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // Copied back before validation so the password is checked together with the other
            // network settings.
            UISettings.NetworkSettings.ProxyPassword = pwdProxy.Password;

            Core core = Core.Instance;
            var userResult = core.Validator.Validate(UserSettings);
            var uiResult = core.Validator.Validate(UISettings);
            if (!userResult.IsValid || !uiResult.IsValid)
            {
                // Both messages are joined and trimmed, so when one of them is empty its stray
                // line break does not show.
                MessageBoxHelper.ShowError("Настройки заполнены неверно:" + System.Environment.NewLine
                    + string.Join(System.Environment.NewLine, new[]
                    {
                        EmployeeValidator.GetValidationErrorMessage(userResult.AsValidationError()),
                        EmployeeValidator.GetValidationErrorMessage(uiResult.AsValidationError())
                    }).Trim());
                return;
            }

            core.UserSettings = UserSettings;
            // Without a current account the settings become current for this session but are not
            // saved.
            if (core.CurrentAccount != null)
            {
                core.AccountManager.SaveUserSettings(core.CurrentAccount, UserSettings);
                core.AccountManager.SaveUserSettings(core.CurrentAccount, UISettings);
            }
            DialogResult = true;
        }
    }
}
