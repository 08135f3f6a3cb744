// Replacement of the outside library ServiceCore, written from its callers in MedStaff/src/ARM.
using System.Collections.Generic;

namespace ServiceCore.Excel.Spreadsheet
{
    /// <summary>
    /// Стиль книги (элемент Style). Стиль, созданный от родителя, получает копию его оформления.
    /// </summary>
    public class XmlExcelStyle
    {
        public XmlExcelStyle(string id, string name)
        {
            ID = id;
            Name = name;
        }

        public XmlExcelStyle(string id, string name, XmlExcelStyle parent)
            : this(id, name)
        {
            if (parent != null)
            {
                Alignment = parent.Alignment == null ? null : new XSAlignment(parent.Alignment.Horizontal, parent.Alignment.Vertical) { WrapText = parent.Alignment.WrapText };
                Borders = parent.Borders == null ? null : parent.Borders.Clone();
                Font = parent.Font == null ? null : new XSFont { Color = parent.Font.Color, Bold = parent.Font.Bold };
                Interior = parent.Interior;
                NumberFormat = parent.NumberFormat;
            }
        }

        public string ID { get; set; }

        public string Name { get; set; }

        public XSAlignment Alignment { get; set; }

        public XSBorders Borders { get; set; }

        public XSFont Font { get; set; }

        /// <summary>
        /// Цвет сплошной заливки ячейки.
        /// </summary>
        public Color Interior { get; set; }

        /// <summary>
        /// Формат числа ("Short Date", "General Date", "0.00").
        /// </summary>
        public string NumberFormat { get; set; }

        /// <summary>
        /// Обычный стиль ячеек.
        /// </summary>
        public static XmlExcelStyle CreateDefaultCellStyle(string id, string name)
        {
            return new XmlExcelStyle(id, name) { Font = new XSFont() };
        }

        /// <summary>
        /// Стиль заголовка: полужирный шрифт по центру, серая заливка, тонкие рамки.
        /// </summary>
        public static XmlExcelStyle CreateDefaultHeaderStyle(string id, string name)
        {
            return new XmlExcelStyle(id, name)
            {
                Alignment = new XSAlignment(HorizontalAlignment.Center, VerticalAlignment.Center) { WrapText = true },
                Borders = XSBorders.CreateAll("#000000", 1),
                Font = new XSFont { Bold = true },
                Interior = "#C0C0C0",
            };
        }
    }

    /// <summary>
    /// Выравнивание содержимого ячейки.
    /// </summary>
    public class XSAlignment
    {
        public XSAlignment(HorizontalAlignment horizontal, VerticalAlignment vertical)
        {
            Horizontal = horizontal;
            Vertical = vertical;
        }

        public HorizontalAlignment Horizontal { get; set; }

        public VerticalAlignment Vertical { get; set; }

        public bool WrapText { get; set; }
    }

    /// <summary>
    /// Одна граница ячейки: сторона ("Left", "Top", "Right", "Bottom"), цвет и толщина (0-3).
    /// </summary>
    public class XSBorder
    {
        public XSBorder(string position, Color color, int weight)
        {
            Position = position;
            Color = color;
            Weight = weight;
        }

        public string Position { get; set; }

        public Color Color { get; set; }

        public int Weight { get; set; }
    }

    /// <summary>
    /// Границы ячейки.
    /// </summary>
    public class XSBorders : List<XSBorder>
    {
        /// <summary>
        /// Сплошные границы со всех четырех сторон.
        /// </summary>
        public static XSBorders CreateAll(Color color, int weight)
        {
            var borders = new XSBorders();
            foreach (var position in new[] { "Left", "Top", "Right", "Bottom" })
                borders.Add(new XSBorder(position, color, weight));
            return borders;
        }

        internal XSBorders Clone()
        {
            var borders = new XSBorders();
            foreach (var border in this)
                borders.Add(new XSBorder(border.Position, border.Color, border.Weight));
            return borders;
        }
    }

    /// <summary>
    /// Шрифт ячейки.
    /// </summary>
    public class XSFont
    {
        public Color Color { get; set; }

        public bool Bold { get; set; }
    }
}
