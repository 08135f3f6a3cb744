/*
 * Static checksum tests for identification numbers given as strings: CheckSNILS for a
 * dash-separated number, CheckINN for a 10-digit organisation number and CheckINNPHYS for a
 * 12-digit personal one. Digits are parsed with int.Parse. A non-digit therefore throws
 * FormatException, and a too-short string throws IndexOutOfRangeException instead of returning
 * false.
 */
using System;

namespace MedStaff.Domain.Utils
{
    public class ControlSum
    {

        /// <summary>
        /// Проверка валидности СНИЛС
        /// </summary>
        /// <param name="value">ЗНИЛС</param>
        /// <returns></returns>
        public static bool CheckSNILS(string value)
        {
            bool result;
            //если блок служебных цифр меньше 001 то это валидный СНИЛС
            string[] array = value.Split(new char[] { '-' });

            // Needs at least three dash-separated groups, and the checksum branch also reads a
            // fourth, so "112-233-445-95" is the expected shape.
            int num1 = int.Parse(array[0]);
            int num2 = int.Parse(array[1]);
            int num3 = int.Parse(array[2]);




            // Low values skip the checksum: "001-001-998-00" gives 1, 1 and 998 and returns true
            // without reading the control group.
            if (num1 < 2 && num2 < 2 && num3 < 999)
                result = true;
            else
            {
                string val = value.Replace("-", "");
                int nums = 9;
                int intermediate = 0;
                // Weights the nine digits from 9 down to 1: for "112-233-445-95" the sum is
                // 9+8+14+12+15+12+12+8+5 = 95.
                for (; nums > 0; nums--)
                {
                    int digit = int.Parse(val.Substring(9 - nums, 1));
                    digit = digit * nums;
                    intermediate = intermediate + digit;
                }
                // 95 % 101 is 95 and is used as is. Results 0 and 100 both map to "00", and single
                // digits get a leading zero, so 7 becomes "07".
                intermediate = intermediate % 101;
                string res = string.Empty;
                if (intermediate == 0 || intermediate == 100)
                    res = "00";
                else
                    if (intermediate.ToString().Length == 1)
                        res = "0" + intermediate.ToString();
                    else
                        res = intermediate.ToString();

                // The comparison is textual, so the fourth group must be exactly these two
                // characters; "95" matches in the example.
                if (res == array[3])
                    result = true;
                else
                    result = false;
            }
            return result;
        }
 

        /// <summary>
        /// Проверка валидности ИНН для организаций
        /// </summary>
        /// <param name="value">ИНН</param>
        /// <returns></returns>
        public static bool CheckINN(string value)
        {
            bool result = true;
            // Weights 2,4,10,3,5,9,4,6,8 apply to the first nine digits: for "1234567894" the sum
            // is 279.
            int summa = 2 * int.Parse(value[0].ToString())
                + 4 * int.Parse(value[1].ToString())
                + 10 * int.Parse(value[2].ToString())
                + 3 * int.Parse(value[3].ToString())
                + 5 * int.Parse(value[4].ToString())
                + 9 * int.Parse(value[5].ToString())
                + 4 * int.Parse(value[6].ToString())
                + 6 * int.Parse(value[7].ToString())
                + 8 * int.Parse(value[8].ToString());

            // 279 % 11 = 4, matching the tenth digit 4; a remainder of 10 maps to control digit 0.
            int controlSymbol = summa % 11 == 10 ? 0 : summa % 11;

            if (controlSymbol == int.Parse(value[9].ToString()))
                result = true;
            else
                result = false;
            return result;
        }

        /// <summary>
        /// Проверка валидности ИНН для физических лиц
        /// </summary>
        /// <param name="value">ИНН</param>
        /// <returns></returns>
        public static bool CheckINNPHYS(string value)
        {
            bool result;
            int summa1 = 7 * int.Parse(value[0].ToString())
                + 2 * int.Parse(value[1].ToString())
                + 4 * int.Parse(value[2].ToString())
                + 10 * int.Parse(value[3].ToString())
                + 3 * int.Parse(value[4].ToString())
                + 5 * int.Parse(value[5].ToString())
                + 9 * int.Parse(value[6].ToString())
                + 4 * int.Parse(value[7].ToString())
                + 6 * int.Parse(value[8].ToString())
                + 8 * int.Parse(value[9].ToString());

            // The second sum includes the eleventh digit, which is the first control digit, with
            // weight 8.
            int summa2 = 3 * int.Parse(value[0].ToString())
                + 7 * int.Parse(value[1].ToString())
                + 2 * int.Parse(value[2].ToString())
                + 4 * int.Parse(value[3].ToString())
                + 10 * int.Parse(value[4].ToString())
                + 3 * int.Parse(value[5].ToString())
                + 5 * int.Parse(value[6].ToString())
                + 9 * int.Parse(value[7].ToString())
                + 4 * int.Parse(value[8].ToString())
                + 6 * int.Parse(value[9].ToString())
                + 8 * int.Parse(value[10].ToString());

            int controlSymbol1 = summa1 % 11 == 10 ? 0 : summa1 % 11;
            int controlSymbol2 = summa2 % 11 == 10 ? 0 : summa2 % 11;

            // Both control digits must match. For "100000000074", summa1 is 7 and summa2 is 3 +
            // 8*7 = 59; 59 % 11 = 4, so it passes.
            if ((controlSymbol1 == int.Parse(value[10].ToString())) && (controlSymbol2 == int.Parse(value[11].ToString())))
                result = true;
            else
                result = false;
            return result;
        }
    }
}
