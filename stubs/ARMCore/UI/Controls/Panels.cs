// Replacement of the outside library ARMCore, written from its callers (MedStaff/src/ARM).
using System;
using System.Collections;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace ARMCore.UI.Controls
{
    /// <summary>
    /// Содержимое с накладываемой сверху отметкой "идет обработка".
    /// </summary>
    public class BusyIndicator : ContentControl
    {
        public static readonly DependencyProperty IsBusyProperty = DependencyProperty.Register(
            "IsBusy", typeof(bool), typeof(BusyIndicator), new PropertyMetadata(false));

        public static readonly DependencyProperty BusyContentProperty = DependencyProperty.Register(
            "BusyContent", typeof(object), typeof(BusyIndicator), new PropertyMetadata("Подождите..."));

        public BusyIndicator()
        {
            FrameworkElementFactory root = new FrameworkElementFactory(typeof(Grid));
            root.AppendChild(new FrameworkElementFactory(typeof(ContentPresenter)));

            FrameworkElementFactory overlay = new FrameworkElementFactory(typeof(Border));
            overlay.SetValue(Border.BackgroundProperty, new SolidColorBrush(Color.FromArgb(0x80, 0xFF, 0xFF, 0xFF)));
            overlay.SetBinding(UIElement.VisibilityProperty, new Binding("IsBusy") { RelativeSource = RelativeSource.TemplatedParent, Converter = new BooleanToVisibilityConverter() });
            root.AppendChild(overlay);

            FrameworkElementFactory box = new FrameworkElementFactory(typeof(StackPanel));
            box.SetValue(FrameworkElement.HorizontalAlignmentProperty, HorizontalAlignment.Center);
            box.SetValue(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Center);
            box.SetValue(Panel.BackgroundProperty, SystemColors.WindowBrush);
            overlay.AppendChild(box);

            FrameworkElementFactory text = new FrameworkElementFactory(typeof(ContentPresenter));
            text.SetValue(FrameworkElement.MarginProperty, new Thickness(12, 8, 12, 4));
            text.SetBinding(ContentPresenter.ContentProperty, new Binding("BusyContent") { RelativeSource = RelativeSource.TemplatedParent });
            box.AppendChild(text);

            FrameworkElementFactory bar = new FrameworkElementFactory(typeof(ProgressBar));
            bar.SetValue(ProgressBar.IsIndeterminateProperty, true);
            bar.SetValue(FrameworkElement.HeightProperty, 12.0);
            bar.SetValue(FrameworkElement.MarginProperty, new Thickness(12, 0, 12, 8));
            box.AppendChild(bar);

            Template = new ControlTemplate(typeof(BusyIndicator)) { VisualTree = root };
        }

        public bool IsBusy
        {
            get { return (bool)GetValue(IsBusyProperty); }
            set { SetValue(IsBusyProperty, value); }
        }

        public object BusyContent
        {
            get { return GetValue(BusyContentProperty); }
            set { SetValue(BusyContentProperty, value); }
        }
    }

    /// <summary>
    /// Нижняя панель окна с кнопками "Сохранить" и "Отмена".
    /// "Отмена", не обработанная окном, закрывает окно.
    /// </summary>
    public class FooterSaveCancelPanel : UserControl
    {
        public static readonly RoutedEvent SaveEvent = EventManager.RegisterRoutedEvent(
            "Save", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(FooterSaveCancelPanel));

        public static readonly RoutedEvent CancelEvent = EventManager.RegisterRoutedEvent(
            "Cancel", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(FooterSaveCancelPanel));

        public FooterSaveCancelPanel()
        {
            Button save = new Button { Content = "Сохранить", IsDefault = true, MinWidth = 85, Margin = new Thickness(5) };
            Button cancel = new Button { Content = "Отмена", MinWidth = 85, Margin = new Thickness(5) };
            save.Click += (s, e) => RaiseEvent(new RoutedEventArgs(SaveEvent, this));
            cancel.Click += (s, e) =>
            {
                RoutedEventArgs args = new RoutedEventArgs(CancelEvent, this);
                RaiseEvent(args);
                Window window = Window.GetWindow(this);
                if (!args.Handled && window != null && window.IsVisible)
                    window.Close();
            };
            Content = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, Children = { save, cancel } };
        }

        public event RoutedEventHandler Save
        {
            add { AddHandler(SaveEvent, value); }
            remove { RemoveHandler(SaveEvent, value); }
        }

        public event RoutedEventHandler Cancel
        {
            add { AddHandler(CancelEvent, value); }
            remove { RemoveHandler(CancelEvent, value); }
        }
    }

    /// <summary>
    /// Таблица с кнопками "Добавить" и "Удалить" и редактором выбранной строки.
    /// Первая таблица (DataGrid) среди дочерних элементов занимает свободное место,
    /// остальные элементы располагаются под ней.
    /// OnNewItem сообщает о добавленной записи (OriginalSource - запись).
    /// </summary>
    public class GridEditorPanel : DockPanel
    {
        public static readonly RoutedEvent OnNewItemEvent = EventManager.RegisterRoutedEvent(
            "OnNewItem", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(GridEditorPanel));

        public GridEditorPanel()
        {
            Button add = new Button { Content = "Добавить", Padding = new Thickness(8, 2, 8, 2), Margin = new Thickness(0, 0, 4, 4) };
            Button delete = new Button { Content = "Удалить", Padding = new Thickness(8, 2, 8, 2), Margin = new Thickness(0, 0, 4, 4) };
            add.Click += (s, e) => AddItem();
            delete.Click += (s, e) => DeleteItems();
            StackPanel toolbar = new StackPanel { Orientation = Orientation.Horizontal };
            toolbar.Children.Add(add);
            toolbar.Children.Add(delete);
            SetDock(toolbar, Dock.Top);
            Children.Add(toolbar);
        }

        public event RoutedEventHandler OnNewItem
        {
            add { AddHandler(OnNewItemEvent, value); }
            remove { RemoveHandler(OnNewItemEvent, value); }
        }

        /// <summary>
        /// Таблица панели.
        /// </summary>
        private DataGrid Grid
        {
            get { return Children.OfType<DataGrid>().FirstOrDefault(); }
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            DataGrid grid = Grid;
            if (grid == null)
                return;
            // Таблица переносится в конец, чтобы занять оставшееся место; редакторы - внизу.
            foreach (UIElement child in Children.OfType<UIElement>().Skip(1).Where(c => c != grid))
                SetDock(child, Dock.Bottom);
            Children.Remove(grid);
            Children.Add(grid);
            LastChildFill = true;
        }

        private IList GetList(DataGrid grid)
        {
            return grid == null ? null : grid.ItemsSource as IList;
        }

        private void AddItem()
        {
            DataGrid grid = Grid;
            IList list = GetList(grid);
            if (list == null || list.IsFixedSize || list.IsReadOnly)
                return;
            Type type = list.GetType().GetInterfaces().Concat(new[] { list.GetType() })
                .Where(t => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(System.Collections.Generic.IList<>))
                .Select(t => t.GetGenericArguments()[0]).FirstOrDefault();
            if (type == null)
                return;
            object item = Activator.CreateInstance(type);
            grid.CommitEdit(DataGridEditingUnit.Row, true);
            list.Add(item);
            if (!(list is System.Collections.Specialized.INotifyCollectionChanged))
                grid.Items.Refresh();
            RaiseEvent(new RoutedEventArgs(OnNewItemEvent, item));
            grid.SelectedItem = item;
            grid.ScrollIntoView(item);
        }

        private void DeleteItems()
        {
            DataGrid grid = Grid;
            IList list = GetList(grid);
            if (list == null || list.IsFixedSize || list.IsReadOnly || grid.SelectedItems.Count == 0)
                return;
            if (!MessageBoxHelper.AskYesNo("Удалить выбранные записи?"))
                return;
            grid.CommitEdit(DataGridEditingUnit.Row, true);
            foreach (object item in grid.SelectedItems.Cast<object>().Where(i => i != CollectionView.NewItemPlaceholder).ToList())
                list.Remove(item);
            if (!(list is System.Collections.Specialized.INotifyCollectionChanged))
                grid.Items.Refresh();
        }
    }
}
