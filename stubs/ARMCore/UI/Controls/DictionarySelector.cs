// Replacement of the outside library ARMCore, written from its callers (MedStaff/src/ARM).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ARMCore.UI.Controls
{
    /// <summary>
    /// Поле выбора значения из справочника <see cref="DictionaryStore"/> по ключу DictionaryKey.
    /// </summary>
    public class DictionarySelector : UserControl
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(object), typeof(DictionarySelector),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValuePropertyChanged));

        public static readonly DependencyProperty DictionaryKeyProperty = DependencyProperty.Register(
            "DictionaryKey", typeof(string), typeof(DictionarySelector), new PropertyMetadata(null, (d, e) => ((DictionarySelector)d).UpdateText()));

        public static readonly RoutedEvent ValueChangedEvent = EventManager.RegisterRoutedEvent(
            "ValueChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DictionarySelector));

        /// <summary>
        /// Запрос выбора значения; если обработчик отметил его Handled, окно выбора не открывается.
        /// </summary>
        public static readonly RoutedEvent OpenSelectorEvent = EventManager.RegisterRoutedEvent(
            "OpenSelector", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DictionarySelector));

        private readonly TextBox _text = new TextBox { IsReadOnly = true, IsReadOnlyCaretVisible = false };

        public DictionarySelector()
        {
            Button open = new Button { Content = "...", Padding = new Thickness(4, 0, 4, 0), ToolTip = "Выбрать" };
            Button clear = new Button { Content = "×", Padding = new Thickness(4, 0, 4, 0), ToolTip = "Очистить" };
            open.Click += (s, e) => Open();
            clear.Click += (s, e) => Value = null;
            _text.MouseDoubleClick += (s, e) => Open();
            DockPanel.SetDock(open, Dock.Right);
            DockPanel.SetDock(clear, Dock.Right);
            Content = new DockPanel { Children = { open, clear, _text } };
            Loaded += (s, e) => UpdateText();
        }

        public object Value
        {
            get { return GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public string DictionaryKey
        {
            get { return (string)GetValue(DictionaryKeyProperty); }
            set { SetValue(DictionaryKeyProperty, value); }
        }

        public event RoutedEventHandler ValueChanged
        {
            add { AddHandler(ValueChangedEvent, value); }
            remove { RemoveHandler(ValueChangedEvent, value); }
        }

        public event RoutedEventHandler OpenSelector
        {
            add { AddHandler(OpenSelectorEvent, value); }
            remove { RemoveHandler(OpenSelectorEvent, value); }
        }

        /// <summary>
        /// Справочник поля: по ключу, а без ключа - по типу текущего значения.
        /// </summary>
        private DictionaryInfo Dictionary
        {
            get { return DictionaryStore.Instance[DictionaryKey ?? (Value == null ? null : Value.GetType().Name)]; }
        }

        private static void OnValuePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DictionarySelector selector = (DictionarySelector)d;
            selector.UpdateText();
            selector.RaiseEvent(new RoutedEventArgs(ValueChangedEvent, selector));
        }

        private void UpdateText()
        {
            DictionaryInfo info = Dictionary;
            object value = Value;
            _text.Text = info != null ? info.GetText(value) : (value is IDictionary ? ((IDictionary)value).Name : Convert.ToString(value));
        }

        private void Open()
        {
            RoutedEventArgs args = new RoutedEventArgs(OpenSelectorEvent, this);
            RaiseEvent(args);
            if (args.Handled)
                return;

            DictionaryInfo info = Dictionary;
            if (info == null || info.Data == null)
            {
                MessageBoxHelper.ShowWarning("Справочник недоступен");
                return;
            }
            var items = info.Data.Cast<object>()
                .Where(e => info.NodeCanBeSelected == null || info.NodeCanBeSelected(e))
                .Select(e => new KeyValuePair<string, object>(info.GetText(e), e));
            if (info.Sort)
                items = items.OrderBy(e => e.Key);

            object result;
            if (DictionaryPickerWindow.Pick(Window.GetWindow(this), info.Header, items.ToList(), Value, out result))
                Value = result;
        }
    }

    /// <summary>
    /// Окно выбора элемента справочника с отбором по тексту.
    /// </summary>
    internal class DictionaryPickerWindow : Window
    {
        private readonly List<KeyValuePair<string, object>> _items;
        private readonly TextBox _filter = new TextBox { Margin = new Thickness(4) };
        private readonly ListBox _list = new ListBox { Margin = new Thickness(4, 0, 4, 0), DisplayMemberPath = "Key" };
        private object _result;

        private DictionaryPickerWindow(string header, List<KeyValuePair<string, object>> items, object current)
        {
            _items = items;
            Title = header ?? "Выбор значения";
            Width = 500;
            Height = 450;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            ShowInTaskbar = false;

            Button ok = new Button { Content = "Выбрать", IsDefault = true, MinWidth = 75, Margin = new Thickness(4) };
            Button clear = new Button { Content = "Очистить", MinWidth = 75, Margin = new Thickness(4) };
            Button cancel = new Button { Content = "Отмена", IsCancel = true, MinWidth = 75, Margin = new Thickness(4) };
            ok.Click += (s, e) => Accept(_list.SelectedItem);
            clear.Click += (s, e) => { _result = null; DialogResult = true; };
            _list.MouseDoubleClick += (s, e) => Accept(_list.SelectedItem);
            _filter.TextChanged += (s, e) => Fill();

            StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, Children = { ok, clear, cancel } };
            DockPanel.SetDock(_filter, Dock.Top);
            DockPanel.SetDock(buttons, Dock.Bottom);
            Content = new DockPanel { Children = { _filter, buttons, _list } };

            Fill();
            _list.SelectedItem = _items.FirstOrDefault(e => IsSame(e.Value, current));
            if (_list.SelectedItem != null)
                _list.ScrollIntoView(_list.SelectedItem);
            Loaded += (s, e) => _filter.Focus();
        }

        public static bool Pick(Window owner, string header, List<KeyValuePair<string, object>> items, object current, out object result)
        {
            DictionaryPickerWindow window = new DictionaryPickerWindow(header, items, current) { Owner = owner };
            bool ok = window.ShowDialog() == true;
            result = window._result;
            return ok;
        }

        private void Fill()
        {
            string filter = _filter.Text.Trim();
            _list.ItemsSource = filter.Length == 0 ? _items : _items.Where(e => e.Key != null && e.Key.IndexOf(filter, StringComparison.CurrentCultureIgnoreCase) >= 0).ToList();
        }

        private void Accept(object selected)
        {
            if (selected == null)
                return;
            _result = ((KeyValuePair<string, object>)selected).Value;
            DialogResult = true;
        }

        private static bool IsSame(object a, object b)
        {
            if (a is IDictionary && b is IDictionary && a.GetType() == b.GetType())
                return ((IDictionary)a).ItemID == ((IDictionary)b).ItemID;
            return Equals(a, b);
        }
    }
}
