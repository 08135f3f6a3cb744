// Replacement of the outside library ARMCore, written from its callers (MedStaff/src/ARM).
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace ARMCore.UI.Controls
{
    /// <summary>
    /// Числовое поле с кнопками увеличения и уменьшения на 1; пустое поле - значение null.
    /// </summary>
    public abstract class UpDownBase : UserControl
    {
        private readonly TextBox _text = new TextBox { VerticalContentAlignment = VerticalAlignment.Center };

        protected UpDownBase()
        {
            RepeatButton up = new RepeatButton { Content = "▲", FontSize = 7, Padding = new Thickness(3, 0, 3, 0) };
            RepeatButton down = new RepeatButton { Content = "▼", FontSize = 7, Padding = new Thickness(3, 0, 3, 0) };
            up.Click += (s, e) => Step(1);
            down.Click += (s, e) => Step(-1);
            _text.LostFocus += (s, e) => Commit();
            _text.PreviewKeyDown += (s, e) =>
            {
                if (e.Key == Key.Enter) Commit();
                else if (e.Key == Key.Up) { Step(1); e.Handled = true; }
                else if (e.Key == Key.Down) { Step(-1); e.Handled = true; }
            };
            UniformGrid buttons = new UniformGrid { Rows = 2, Columns = 1, Children = { up, down } };
            DockPanel.SetDock(buttons, Dock.Right);
            Content = new DockPanel { Children = { buttons, _text } };
        }

        protected abstract DependencyProperty Property { get; }

        /// <summary>
        /// Значение в виде числа указанного типа (null остается null).
        /// </summary>
        protected abstract object FromDouble(double? value);

        protected static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((UpDownBase)d).UpdateText();
        }

        private void UpdateText()
        {
            object value = GetValue(Property);
            _text.Text = value == null ? string.Empty : Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        private void Commit()
        {
            string text = _text.Text.Trim().Replace(" ", "");
            double number;
            if (text.Length == 0)
                SetCurrentValue(Property, null);
            else if (double.TryParse(text.Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator), NumberStyles.Float, CultureInfo.CurrentCulture, out number))
                SetCurrentValue(Property, FromDouble(number));
            UpdateText();
        }

        private void Step(int direction)
        {
            Commit();
            object value = GetValue(Property);
            double current = value == null ? 0 : Convert.ToDouble(value, CultureInfo.InvariantCulture);
            SetCurrentValue(Property, FromDouble(current + direction));
        }
    }

    public class Int32UpDown : UpDownBase
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(int?), typeof(Int32UpDown), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged));

        public int? Value
        {
            get { return (int?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        protected override DependencyProperty Property { get { return ValueProperty; } }

        protected override object FromDouble(double? value)
        {
            return value == null ? (int?)null : (int)Math.Round(Math.Max(int.MinValue, Math.Min(int.MaxValue, value.Value)));
        }
    }

    public class Int64UpDown : UpDownBase
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(long?), typeof(Int64UpDown), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged));

        public long? Value
        {
            get { return (long?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        protected override DependencyProperty Property { get { return ValueProperty; } }

        protected override object FromDouble(double? value)
        {
            return value == null ? (long?)null : (long)Math.Round(Math.Max(long.MinValue, Math.Min(long.MaxValue, value.Value)));
        }
    }

    public class DoubleUpDown : UpDownBase
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(double?), typeof(DoubleUpDown), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged));

        public double? Value
        {
            get { return (double?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        protected override DependencyProperty Property { get { return ValueProperty; } }

        protected override object FromDouble(double? value)
        {
            return value;
        }
    }
}
