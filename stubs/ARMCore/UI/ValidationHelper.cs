// Replacement of the outside library ARMCore, written from its callers (MedStaff/src/ARM).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using ARMCore.UI.Controls;
using ARMCore.UI.Validators;

namespace ARMCore.UI
{
    /// <summary>
    /// Обязательные поля, отметка ошибок и проверка формы.
    /// </summary>
    public static class ValidationHelper
    {
        private const string REQUIRED_MESSAGE = "Поле обязательно для заполнения";

        private static readonly DependencyProperty RequiredProperty = DependencyProperty.RegisterAttached(
            "Required", typeof(DependencyProperty), typeof(ValidationHelper), new PropertyMetadata(null));

        private static readonly DependencyProperty RequiredMessageProperty = DependencyProperty.RegisterAttached(
            "RequiredMessage", typeof(string), typeof(ValidationHelper), new PropertyMetadata(null));

        private static readonly DependencyProperty ErrorProperty = DependencyProperty.RegisterAttached(
            "Error", typeof(string), typeof(ValidationHelper), new PropertyMetadata(null, OnErrorChanged));

        private static readonly DependencyProperty WatchedProperty = DependencyProperty.RegisterAttached(
            "Watched", typeof(List<DependencyProperty>), typeof(ValidationHelper), new PropertyMetadata(null));

        /// <summary>
        /// Проверяет форму: ошибки привязок, незаполненные обязательные поля, значения справочников
        /// и отмеченные ошибки. Первое ошибочное поле показывается (вкладка выбирается) и получает фокус.
        /// </summary>
        public static bool CheckValid(DependencyObject root)
        {
            FrameworkElement first = null;
            foreach (FrameworkElement element in GetLogicalElements(root))
            {
                if (!IsShown(element, root))
                    continue;
                DependencyProperty required = (DependencyProperty)element.GetValue(RequiredProperty);
                if (required != null && element.DataContext != null && IsEmpty(element.GetValue(required)))
                    SetError(element, required, (string)element.GetValue(RequiredMessageProperty) ?? REQUIRED_MESSAGE);
                DictionarySelector selector = element as DictionarySelector;
                if (selector != null && !new DictionaryIDValidationRule().Validate(selector.Value, CultureInfo.CurrentCulture).IsValid)
                    SetError(element, DictionarySelector.ValueProperty, DictionaryIDValidationRule.MESSAGE);
                if (first == null && (Validation.GetHasError(element) || element.GetValue(ErrorProperty) != null))
                    first = element;
            }
            if (first == null)
                return true;
            ShowElement(first);
            return false;
        }

        /// <summary>
        /// Проверяет записи списка; первая неверная выбирается в таблице на своей вкладке.
        /// </summary>
        public static bool CheckListValid<T>(IEnumerable<T> list, TabItem tab, DataGrid grid, Func<T, bool> isValid)
        {
            return CheckListValid(list, new[] { tab }, grid, isValid);
        }

        public static bool CheckListValid<T>(IEnumerable<T> list, TabItem[] tabs, DataGrid grid, Func<T, bool> isValid)
        {
            if (list == null)
                return true;
            foreach (T item in list)
            {
                if (isValid(item))
                    continue;
                TabItem tab = tabs == null ? null : tabs.FirstOrDefault(e => e != null);
                if (tab != null)
                    tab.IsSelected = true;
                if (grid != null)
                {
                    grid.SelectedItem = item;
                    grid.ScrollIntoView(item);
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Отмечает поле как ошибочное; отметка снимается при изменении значения.
        /// </summary>
        public static void MarkInvalid(FrameworkElement element, DependencyProperty property, string message)
        {
            SetError(element, property, message);
            ShowElement(element);
        }

        /// <summary>
        /// Задает обязательность значения свойства элемента.
        /// </summary>
        public static void SetRequired(FrameworkElement element, DependencyProperty property, bool required, string message = null)
        {
            element.SetValue(RequiredProperty, required ? property : null);
            element.SetValue(RequiredMessageProperty, message);
            if (!required)
                element.ClearValue(ErrorProperty);
        }

        /// <summary>
        /// Подпись обязательного поля выделяется полужирным.
        /// </summary>
        public static void SetLabelRequired(Label label, bool required)
        {
            label.FontWeight = required ? FontWeights.Bold : FontWeights.Normal;
        }

        public static void SetVisible(UIElement element, bool visible)
        {
            element.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
        }

        public static void SetRequiredAndVisible(FrameworkElement element, DependencyProperty property, bool value)
        {
            SetRequired(element, property, value);
            SetVisible(element, value);
        }

        public static void SetLabelRequiredAndVisible(Label label, bool value)
        {
            SetLabelRequired(label, value);
            SetVisible(label, value);
        }

        private static void SetError(FrameworkElement element, DependencyProperty property, string message)
        {
            element.SetValue(ErrorProperty, message);
            List<DependencyProperty> watched = (List<DependencyProperty>)element.GetValue(WatchedProperty);
            if (watched == null)
                element.SetValue(WatchedProperty, watched = new List<DependencyProperty>());
            if (watched.Contains(property))
                return;
            watched.Add(property);
            DependencyPropertyDescriptor.FromProperty(property, element.GetType())
                .AddValueChanged(element, (s, e) => element.ClearValue(ErrorProperty));
        }

        private static void OnErrorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Control control = d as Control;
            if (control == null)
                return;
            if (e.NewValue != null)
            {
                control.BorderBrush = Brushes.Red;
                control.BorderThickness = new Thickness(1);
                control.ToolTip = e.NewValue;
            }
            else
            {
                control.ClearValue(Control.BorderBrushProperty);
                control.ClearValue(Control.BorderThicknessProperty);
                control.ClearValue(FrameworkElement.ToolTipProperty);
            }
        }

        private static bool IsEmpty(object value)
        {
            return value == null || (value is string && string.IsNullOrWhiteSpace((string)value));
        }

        /// <summary>
        /// Элемент и все его предки до корня не скрыты (невыбранные вкладки не в счет).
        /// </summary>
        private static bool IsShown(FrameworkElement element, DependencyObject root)
        {
            for (DependencyObject current = element; current != null && current != root; current = LogicalTreeHelper.GetParent(current))
            {
                UIElement ui = current as UIElement;
                if (ui != null && ui.Visibility != Visibility.Visible)
                    return false;
            }
            return true;
        }

        private static IEnumerable<FrameworkElement> GetLogicalElements(DependencyObject root)
        {
            foreach (object child in LogicalTreeHelper.GetChildren(root))
            {
                DependencyObject node = child as DependencyObject;
                if (node == null)
                    continue;
                if (node is FrameworkElement)
                    yield return (FrameworkElement)node;
                foreach (FrameworkElement element in GetLogicalElements(node))
                    yield return element;
            }
        }

        private static void ShowElement(FrameworkElement element)
        {
            for (DependencyObject current = element; current != null; current = LogicalTreeHelper.GetParent(current))
            {
                TabItem tab = current as TabItem;
                if (tab != null)
                    tab.IsSelected = true;
            }
            element.Focus();
        }
    }

    /// <summary>
    /// Работа с ячейками DataGrid.
    /// </summary>
    public static class DataGridHelper
    {
        /// <summary>
        /// Ячейка таблицы (строка прокручивается в видимую область, если еще не создана).
        /// </summary>
        public static DataGridCell GetCell(DataGrid grid, int row, int column)
        {
            DataGridRow rowContainer = grid.ItemContainerGenerator.ContainerFromIndex(row) as DataGridRow;
            if (rowContainer == null)
            {
                grid.ScrollIntoView(grid.Items[row]);
                grid.UpdateLayout();
                rowContainer = grid.ItemContainerGenerator.ContainerFromIndex(row) as DataGridRow;
            }
            if (rowContainer == null)
                return null;
            System.Windows.Controls.Primitives.DataGridCellsPresenter presenter =
                VisualTreeHelperEx.GetChildOfType<System.Windows.Controls.Primitives.DataGridCellsPresenter>(rowContainer);
            if (presenter == null)
            {
                rowContainer.ApplyTemplate();
                presenter = VisualTreeHelperEx.GetChildOfType<System.Windows.Controls.Primitives.DataGridCellsPresenter>(rowContainer);
            }
            if (presenter == null)
                return null;
            DataGridCell cell = presenter.ItemContainerGenerator.ContainerFromIndex(column) as DataGridCell;
            if (cell == null)
            {
                grid.ScrollIntoView(rowContainer.Item, grid.Columns[column]);
                cell = presenter.ItemContainerGenerator.ContainerFromIndex(column) as DataGridCell;
            }
            return cell;
        }
    }

    /// <summary>
    /// Поиск в визуальном дереве.
    /// </summary>
    public static class VisualTreeHelperEx
    {
        /// <summary>
        /// Первый потомок типа T (поиск в глубину), либо сам элемент.
        /// </summary>
        public static T GetChildOfType<T>(DependencyObject element) where T : DependencyObject
        {
            if (element == null)
                return null;
            if (element is T)
                return (T)element;
            if (!(element is Visual || element is System.Windows.Media.Media3D.Visual3D))
                return null;
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
            {
                T result = GetChildOfType<T>(VisualTreeHelper.GetChild(element, i));
                if (result != null)
                    return result;
            }
            return null;
        }

        /// <summary>
        /// Ближайший предок типа T (или сам элемент).
        /// </summary>
        public static T GetParentOfType<T>(DependencyObject element) where T : DependencyObject
        {
            while (element != null && !(element is T))
                element = element is Visual || element is System.Windows.Media.Media3D.Visual3D
                    ? VisualTreeHelper.GetParent(element)
                    : LogicalTreeHelper.GetParent(element);
            return (T)element;
        }
    }

    /// <summary>
    /// Элемент редактирования данных.
    /// </summary>
    public interface IEditorControl
    {
        bool IsValid { get; }
        bool IsChanged { get; }
    }
}
