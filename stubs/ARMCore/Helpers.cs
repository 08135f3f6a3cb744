// Replacement of the outside library ARMCore, written from its callers (MedStaff/src/ARM).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Xml.Linq;

namespace ARMCore
{
    /// <summary>
    /// Сведения о сборке приложения.
    /// </summary>
    public static class AssemblyInfo
    {
        private static Assembly Assembly
        {
            get { return Assembly.GetEntryAssembly() ?? Assembly.GetCallingAssembly(); }
        }

        public static string Version
        {
            get { return Assembly.GetName().Version.ToString(); }
        }

        public static string Description
        {
            get
            {
                var attribute = (AssemblyDescriptionAttribute)Attribute.GetCustomAttribute(Assembly, typeof(AssemblyDescriptionAttribute));
                return attribute == null ? null : attribute.Description;
            }
        }
    }

    /// <summary>
    /// Сообщения пользователю.
    /// </summary>
    public static class MessageBoxHelper
    {
        /// <summary>
        /// Заголовок сообщений, для которых заголовок не указан.
        /// </summary>
        public static string DefaultCaption { get; set; }

        public static MessageBoxResult ShowMessage(string text, string caption = null, MessageBoxButton button = MessageBoxButton.OK, MessageBoxImage image = MessageBoxImage.Information)
        {
            Window owner = GetOwner();
            caption = caption ?? DefaultCaption ?? string.Empty;
            return owner == null
                ? MessageBox.Show(text, caption, button, image)
                : MessageBox.Show(owner, text, caption, button, image);
        }

        public static MessageBoxResult ShowError(string text, string caption = null, MessageBoxButton button = MessageBoxButton.OK)
        {
            return ShowMessage(text, caption, button, MessageBoxImage.Error);
        }

        public static MessageBoxResult ShowErrorFormat(string format, params object[] args)
        {
            return ShowError(string.Format(format, args));
        }

        public static MessageBoxResult ShowWarning(string text, string caption = null, MessageBoxButton button = MessageBoxButton.OK)
        {
            return ShowMessage(text, caption, button, MessageBoxImage.Warning);
        }

        /// <summary>
        /// Вопрос "Да/Нет"; true - ответ "Да".
        /// </summary>
        public static bool AskYesNo(string text, string caption = null, MessageBoxImage icon = MessageBoxImage.Question)
        {
            return ShowMessage(text, caption, MessageBoxButton.YesNo, icon) == MessageBoxResult.Yes;
        }

        public static bool AskYesNo(string text, MessageBoxImage image)
        {
            return AskYesNo(text, null, image);
        }

        private static Window GetOwner()
        {
            Application application = Application.Current;
            if (application == null)
                return null;
            return application.Windows.OfType<Window>().FirstOrDefault(e => e.IsActive);
        }
    }

    /// <summary>
    /// Параметры приложения (файл Configuration.xml в папке данных) и положение окон.
    /// </summary>
    public static class ConfigurationHelper
    {
        private static string FileName
        {
            get { return Path.Combine(BaseCore.Instance.DataPath, "Configuration.xml"); }
        }

        private static XDocument Load()
        {
            return File.Exists(FileName) ? XDocument.Load(FileName) : new XDocument(new XElement("configuration"));
        }

        public static string GetSetting(string key, string defaultValue)
        {
            XElement setting = Load().Root.Elements("add").FirstOrDefault(e => (string)e.Attribute("key") == key);
            return setting == null ? defaultValue : (string)setting.Attribute("value");
        }

        public static void SetSetting(string key, string value)
        {
            XDocument document = Load();
            XElement setting = document.Root.Elements("add").FirstOrDefault(e => (string)e.Attribute("key") == key);
            if (setting == null)
                document.Root.Add(setting = new XElement("add", new XAttribute("key", key)));
            setting.SetAttributeValue("value", value);
            document.Save(FileName);
        }

        /// <summary>
        /// Восстанавливает положение и размер окна (и, если restoreState, развернутость)
        /// и сохраняет их при закрытии окна.
        /// </summary>
        public static void LoadWindowLocation(Window window, string key = null, bool restoreState = false)
        {
            key = "Window." + (key ?? window.GetType().FullName);
            string[] values = (GetSetting(key, null) ?? string.Empty).Split(';');
            double[] bounds = new double[4];
            if (values.Length == 5 && Enumerable.Range(0, 4).All(i => double.TryParse(values[i], NumberStyles.Float, CultureInfo.InvariantCulture, out bounds[i]))
                && new Rect(SystemParameters.VirtualScreenLeft, SystemParameters.VirtualScreenTop, SystemParameters.VirtualScreenWidth, SystemParameters.VirtualScreenHeight)
                    .IntersectsWith(new Rect(bounds[0], bounds[1], bounds[2], bounds[3])))
            {
                window.WindowStartupLocation = WindowStartupLocation.Manual;
                window.Left = bounds[0];
                window.Top = bounds[1];
                if (window.SizeToContent == SizeToContent.Manual && window.ResizeMode != ResizeMode.NoResize)
                {
                    window.Width = bounds[2];
                    window.Height = bounds[3];
                }
                if (restoreState && values[4] == WindowState.Maximized.ToString())
                    window.WindowState = WindowState.Maximized;
            }

            window.Closing += (s, e) =>
            {
                if (e.Cancel)
                    return;
                Rect rect = window.WindowState == WindowState.Normal ? new Rect(window.Left, window.Top, window.ActualWidth, window.ActualHeight) : window.RestoreBounds;
                SetSetting(key, string.Join(";", new[] { rect.Left, rect.Top, rect.Width, rect.Height }.Select(e2 => e2.ToString(CultureInfo.InvariantCulture)))
                    + ";" + window.WindowState);
            };
        }
    }

    /// <summary>
    /// Наблюдаемая коллекция поверх списка: изменения коллекции переносятся в исходный список,
    /// а изменения свойств элементов сообщаются событием ItemChanged.
    /// </summary>
    public class NotifyingObservableCollection<T> : ObservableCollection<T>
    {
        private readonly IList<T> _source;

        /// <summary>
        /// Пустая коллекция без исходного списка (нужна DataContractSerializer).
        /// </summary>
        public NotifyingObservableCollection()
            : this(null)
        {
        }

        public NotifyingObservableCollection(IEnumerable<T> items)
            : base(items ?? Enumerable.Empty<T>())
        {
            _source = items as IList<T>;
            if (_source != null && _source.IsReadOnly)
                _source = null;
            foreach (T item in this)
                Subscribe(item);
        }

        /// <summary>
        /// Изменилось свойство одного из элементов (sender - элемент).
        /// </summary>
        public event EventHandler ItemChanged;

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            if (_source != null)
                _source.Insert(index, item);
            Subscribe(item);
        }

        protected override void SetItem(int index, T item)
        {
            Unsubscribe(this[index]);
            base.SetItem(index, item);
            if (_source != null)
                _source[index] = item;
            Subscribe(item);
        }

        protected override void RemoveItem(int index)
        {
            Unsubscribe(this[index]);
            base.RemoveItem(index);
            if (_source != null)
                _source.RemoveAt(index);
        }

        protected override void MoveItem(int oldIndex, int newIndex)
        {
            T item = this[oldIndex];
            base.MoveItem(oldIndex, newIndex);
            if (_source != null)
            {
                _source.RemoveAt(oldIndex);
                _source.Insert(newIndex, item);
            }
        }

        protected override void ClearItems()
        {
            foreach (T item in this)
                Unsubscribe(item);
            base.ClearItems();
            if (_source != null)
                _source.Clear();
        }

        private void Subscribe(T item)
        {
            var notifying = item as INotifyPropertyChanged;
            if (notifying != null)
                notifying.PropertyChanged += OnItemPropertyChanged;
        }

        private void Unsubscribe(T item)
        {
            var notifying = item as INotifyPropertyChanged;
            if (notifying != null)
                notifying.PropertyChanged -= OnItemPropertyChanged;
        }

        private void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            EventHandler handler = ItemChanged;
            if (handler != null)
                handler(sender, e);
        }
    }
}
