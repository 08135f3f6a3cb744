/*
 * Page-size choice with a display label. Variants builds the fixed list of choices, where zero
 * stands for the unlimited option.
 */
using System.Linq;

namespace MedStaff.ARM.UI
{
    public class PageSizeInfo
    {
        public int Value { get; set; }
        public string DisplayName { get; set; }

        public PageSizeInfo() { }

        public PageSizeInfo(int value)
        {
            Value = value;
            // Zero gets a text label instead of a number; other values show their digits, e.g. 25
            // displays "25".
            DisplayName = value == 0
                ? "Без ограничений"
                : value.ToString();
        }

        public override string ToString()
        {
            return DisplayName;
        }

        public static object[] Variants
        {
            get
            {
                // Each read builds new instances, returned as object[] items.
                return new[] { 0, 10, 25, 50, 100, 200, 500, 1000 }.Select(e => new PageSizeInfo(e)).ToArray();
            }
        }
    }
}
