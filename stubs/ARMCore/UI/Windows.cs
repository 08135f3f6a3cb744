// Replacement of the outside library ARMCore, written from its callers (MedStaff/src/ARM).
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using ARMCore.Accounts;

namespace ARMCore.UI
{
    /// <summary>
    /// Окно входа: выбор учетной записи и пароль, проверяемые менеджером учетных записей.
    /// </summary>
    public class AuthWindow : Window
    {
        private readonly ComboBox _login = new ComboBox { IsEditable = true, Margin = new Thickness(0, 0, 0, 8) };
        private readonly PasswordBox _password = new PasswordBox { Margin = new Thickness(0, 0, 0, 8) };
        private AccountManager _accountManager;

        public AuthWindow()
        {
            // Окно входа не становится главным окном приложения: его закрытие не завершает работу.
            if (Application.Current != null && Application.Current.MainWindow == this)
                Application.Current.MainWindow = null;
            Title = "Вход в систему";
            Width = 320;
            SizeToContent = SizeToContent.Height;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;

            Button ok = new Button { Content = "Войти", IsDefault = true, MinWidth = 75, Margin = new Thickness(4, 0, 0, 0) };
            Button cancel = new Button { Content = "Отмена", IsCancel = true, MinWidth = 75, Margin = new Thickness(4, 0, 0, 0) };
            ok.Click += (s, e) => SignIn();
            Content = new StackPanel
            {
                Margin = new Thickness(10),
                Children =
                {
                    new Label { Content = "Пользователь" }, _login,
                    new Label { Content = "Пароль" }, _password,
                    new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, Children = { ok, cancel } }
                }
            };
            Loaded += (s, e) => _password.Focus();
        }

        /// <summary>
        /// Менеджер учетных записей, по которому выполняется вход.
        /// </summary>
        public AccountManager AccountManager
        {
            get { return _accountManager; }
            set
            {
                _accountManager = value;
                _login.ItemsSource = value == null ? null : value.Accounts.Select(e => e.Login).ToList();
                _login.SelectedIndex = _login.Items.Count > 0 ? 0 : -1;
            }
        }

        private void SignIn()
        {
            if (AccountManager != null && AccountManager.SignIn(_login.Text, _password.Password) != null)
            {
                DialogResult = true;
                return;
            }
            MessageBoxHelper.ShowError("Неверное имя пользователя или пароль", Title);
            _password.Clear();
            _password.Focus();
        }
    }

    /// <summary>
    /// Просмотр и печать документа.
    /// </summary>
    public class PrintWindow : Window
    {
        private PrintWindow(IDocumentPaginatorSource document, string title)
        {
            Title = title;
            Width = 900;
            Height = 700;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            FlowDocument flow = document as FlowDocument;
            if (flow != null)
                Content = new FlowDocumentReader { Document = flow, ViewingMode = FlowDocumentReaderViewingMode.Page };
            else
                Content = new DocumentViewer { Document = document };
        }

        /// <summary>
        /// Показывает документ в окне просмотра (печать - из окна).
        /// </summary>
        public static void Show(IDocumentPaginatorSource document, string title)
        {
            Window owner = Application.Current == null ? null : Application.Current.Windows.OfType<Window>().FirstOrDefault(e => e.IsActive);
            new PrintWindow(document, title) { Owner = owner }.Show();
        }

        /// <summary>
        /// Печатает документ на выбранном пользователем принтере.
        /// </summary>
        public static void Print(IDocumentPaginatorSource document, string title)
        {
            PrintDialog dialog = new PrintDialog();
            if (dialog.ShowDialog() != true)
                return;
            FlowDocument flow = document as FlowDocument;
            if (flow != null)
            {
                flow.PageWidth = dialog.PrintableAreaWidth;
                flow.PageHeight = dialog.PrintableAreaHeight;
                flow.ColumnWidth = double.PositiveInfinity;
            }
            dialog.PrintDocument(document.DocumentPaginator, title);
        }
    }
}
