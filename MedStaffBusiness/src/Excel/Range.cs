/*
 * Wraps a range object held as a plain object and forwards each property read, write and method
 * call to it by name through InvokeMember. Cell, Column, Row and Region turn zero-based column and
 * row numbers into A1-style address strings. They resolve those addresses through the indexer,
 * which asks the wrapped object for a sub-range. ParseColNum supplies the column letters.
 */
namespace MedStaffBusiness.Excel
{
    using System;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Text;

    /// <summary>
    /// This object is used to select cells within the sheet
    /// </summary>
    [ClassInterface( ClassInterfaceType.AutoDual )]
    public class Range
    {
        private object range = null;

        public Interior Interior
        {
            get
            {
                return new Interior(range.GetType().InvokeMember("Interior", BindingFlags.GetProperty, null, range, null));
            }
        }

        /// <summary>
        /// Value2 reads and writes the object's Value member, not a member named Value2.
        /// </summary>
        public object Value2
        {
            get
            {
                return range.GetType().InvokeMember("Value", BindingFlags.GetProperty, null, range, null);
            }
            set
            {
                range.GetType().InvokeMember("Value", BindingFlags.SetProperty, null, range, new object[] { value });
            }
        }

        public object Text
        {
            get
            {
                return range.GetType().InvokeMember("Text", BindingFlags.GetProperty, null, range, null);
            }
            set
            {
                range.GetType().InvokeMember("Text", BindingFlags.SetProperty, null, range, new object[] { value });
            }
        }

        public object Formula
        {
            get
            {
                return range.GetType().InvokeMember("Formula", BindingFlags.GetProperty, null, range, null);
            }
            set
            {
                range.GetType().InvokeMember("Formula", BindingFlags.SetProperty, null, range, new object[] { value });
            }
        }

        public object NumberFormat
        {
            get
            {
                return range.GetType().InvokeMember("NumberFormat", BindingFlags.GetProperty, null, range, null);
            }
            set
            {
                range.GetType().InvokeMember("NumberFormat", BindingFlags.SetProperty, null, range, new object[] { value });
            }
        }

        public Range(object _range)
        {
            range = _range;
        }

        /// <summary>
        /// Returns a new wrapper for the sub-range at an address string, asked of the wrapped
        /// object.
        /// </summary>
        public Range this[string sRange]
        {
            get
            {
                return new Range((object)range.GetType().InvokeMember("Range", BindingFlags.GetProperty, null, range, new object[] { sRange }));
            }
        }

        public void Merge()
        {
            range.GetType().InvokeMember("Merge", BindingFlags.InvokeMethod, null, range, null);
        }

        /// <summary>
        /// Left is the zero-based column and Top the zero-based row, so Cell(2, 0) resolves "C1".
        /// </summary>
        public Range Cell(int Left, int Top)
        {
            return this[$"{ParseColNum(Left)}{(Top + 1).ToString()}"];
        }

        public Range Column(int Left)
        {
            return this[$"{ParseColNum(Left)}:{ParseColNum(Left)}"];
        }

        /// <summary>
        /// Row(2) resolves "3:3".
        /// </summary>
        public Range Row(int Top)
        {
            return this[$"{ Top + 1}:{Top + 1}"];
        }

        /// <summary>
        /// Region(0, 2, 3, 4) resolves "A3:D5".
        /// </summary>
        public Range Region(int Left, int Top, int Right, int Bottom)
        {
            return this[$"{ParseColNum(Left)}{(Top + 1).ToString()}:{ParseColNum(Right)}{(Bottom + 1).ToString()}"];
        }

        /// <summary>
        /// Converts a zero-based column number to letters: 0 gives A, 25 gives Z, 26 gives AA, and
        /// 52 gives BA. The first loop finds the highest power of 26, and the second loop emits one
        /// letter per power.
        /// </summary>
        public static string ParseColNum(int ColNum)
        {
            StringBuilder Builder = new StringBuilder();

            int Remainder = ColNum;
            int Original = ColNum;
            int Power = -1;

            // Zero is treated as 1 so that the counting loop runs once and a single letter comes
            // out.
            Remainder = (Remainder == 0 ? 1 : Remainder);

            while (Remainder != 0)
            {
                Remainder /= 26;
                Power++;
            }

            for (int Powers = Power; Powers >= 0; Powers--)
            {
                if (Powers == 0)
                {
                    Builder.Append((char)(65 + (Original % 26)));
                }
                else
                {
                    // Leading letters are 64 + quotient (A for 1), and the last letter is 65 +
                    // remainder (A for 0). For 52: 52 / 26 = 2 gives B, and the remainder 0 gives
                    // A.
                    int Divider = int.Parse(Math.Pow(26, Powers).ToString());
                    Builder.Append((char)(64 + (Original / Divider)));

                    int val = (Original / Divider);
                    Original -= (val * Divider);
                }
            }

            return Builder.ToString();
        }
    }
}
