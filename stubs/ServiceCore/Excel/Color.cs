// Replacement of the outside library ServiceCore, written from its callers in MedStaff/src/ARM.
namespace ServiceCore.Excel
{
    /// <summary>
    /// Цвет в таблице Excel: "#RRGGBB" или имя цвета ("Red"), которое при записи переводится в
    /// "#RRGGBB". Строка приводится к цвету неявно; null остается null.
    /// </summary>
    public class Color
    {
        public Color(string value)
        {
            Value = value;
        }

        internal string Value { get; private set; }

        public static implicit operator Color(string value)
        {
            return value == null ? null : new Color(value);
        }

        /// <summary>
        /// Значение в виде "#RRGGBB"; имя, которое не удалось распознать, возвращается как есть.
        /// </summary>
        public override string ToString()
        {
            if (string.IsNullOrEmpty(Value) || Value[0] == '#')
                return Value;
            var known = System.Drawing.Color.FromName(Value);
            if (!known.IsKnownColor)
                return Value;
            return string.Format("#{0:X2}{1:X2}{2:X2}", known.R, known.G, known.B);
        }
    }

    /// <summary>
    /// Выравнивание по горизонтали (значения атрибута ss:Horizontal).
    /// </summary>
    public enum HorizontalAlignment
    {
        Left,
        Center,
    }

    /// <summary>
    /// Выравнивание по вертикали (значения атрибута ss:Vertical).
    /// </summary>
    public enum VerticalAlignment
    {
        Top,
        Center,
    }
}
