/*
 * Small value types that check the text of identity-document series and numbers, and keep the
 * accepted text as character arrays. In each type, two constructors store their input without
 * checking it, and a static Parse does all the validation. Parse tests the length first, then
 * looks up every character in an allowed-character string, and throws ArgumentException with a
 * Russian format message on the first failure. Parse returns the new struct boxed as object, so
 * callers must cast it back to the concrete type. A null input to Parse or to a string constructor
 * throws NullReferenceException on the first member access, not ArgumentException.
 */
using System;

namespace MedStaff.Utils
{
    /// <summary>
    /// Holds the series split into its two halves around the dash, so the separator itself is never
    /// stored.
    /// </summary>
    public struct PassportUSSRSerie
    {
        char[] _part1;
        char[] _part2;

        /// <summary>
        /// Keeps the caller's array reference as is, so later changes to that array show through
        /// this struct, and no format check runs here.
        /// </summary>
        public PassportUSSRSerie(char[] part1, char[] part2)
        {
            _part1 = part1;
            _part2 = part2;

        }

        /// <summary>
        /// ToCharArray gives each half its own new array, but no format check runs, so only Parse
        /// enforces the pattern.
        /// </summary>
        public PassportUSSRSerie(string part1, string part2)
        {
            _part1 = part1.ToCharArray();
            _part2 = part2.ToCharArray();
        }

        /// <summary>
        /// Checks for two Roman-numeral letters, a dash and two Cyrillic letters before building
        /// the struct.
        /// </summary>
        public static object Parse(string s)
        {
            // Only these five upper-case Latin letters may appear in the first half, and char
            // lookup with IndexOf is case-sensitive, so "xi" is rejected.
            string firsts = "IVXLC";
            string seconds = "АБИВГДЕЁЖЗИКЛМНОРПСТУФХЦЧШЩЪЫЬЭЮЯ";

            // The length check comes before the Substring calls, which would otherwise throw
            // ArgumentOutOfRangeException on shorter input.
            if (s.Length != 5)
            {
                throw new ArgumentException("Неверный формат серии \"RR-ББ\"");
            }

            // For "XI-АБ" this gives f = "XI", m = "-" and t = "АБ".
            string f = s.Substring(0, 2);
            string m = s.Substring(2, 1);
            string t = s.Substring(3, 2);


            if (m != "-")
            {
                throw new ArgumentException("Неверный формат серии \"RR-ББ\"");
            }

            // Each character of the first half is looked up in firsts, and the first one not found
            // throws, so "XA-АБ" fails here before the second half is examined.
            foreach (char ch in f.ToCharArray())
            {
                if (firsts.IndexOf(ch) == -1)
                {
                    throw new ArgumentException("Неверный формат серии \"RR-ББ\"");
                }
            }
            // The second half must use upper-case Cyrillic letters from seconds, so a Latin
            // look-alike such as Latin A is not found and is rejected.
            foreach (char ch in t.ToCharArray())
            {
                if (seconds.IndexOf(ch) == -1)
                {
                    throw new ArgumentException("Неверный формат серии \"RR-ББ\"");
                }
            }
            // Only the two halves are passed on, and the dash checked above is dropped.
            return new PassportUSSRSerie(f, t);
        }
    }
    /// <summary>
    /// Keeps the number as text, so leading zeros survive where a numeric type would lose them.
    /// </summary>
    public struct PassportUSSRNumber
    {
        char[] _part1;

        public PassportUSSRNumber(char[] part1)
        {
            _part1 = part1;

        }

        public PassportUSSRNumber(string part1)
        {
            _part1 = part1.ToCharArray();

        }
        public static object Parse(string s)
        {
            string str = s;
            string ints = "0123456789";

            // Exactly six characters are required, so "012345" passes with its leading zero and
            // "12345" is rejected.
            if (s.Length != 6)
            {
                throw new ArgumentException("Неверный формат номера \"999999\"");
            }
            // Every character must be an ASCII digit, and digits from other Unicode scripts are
            // not in ints, so they fail.
            foreach (char ch in str.ToCharArray())
            {
                if (ints.IndexOf(ch) == -1)
                {
                    throw new ArgumentException("Неверный формат номера \"999999\"");
                }
            }
            return new PassportUSSRNumber(str);
        }
    }
    /// <summary>
    /// Uses the same two-part layout as PassportUSSRSerie, but both halves are digits and the
    /// separator is a space.
    /// </summary>
    public struct PassportRFSerie
    {
        char[] _part1;
        char[] _part2;

        public PassportRFSerie(char[] part1, char[] part2)
        {
            _part1 = part1;
            _part2 = part2;

        }

        public PassportRFSerie(string part1, string part2)
        {
            _part1 = part1.ToCharArray();
            _part2 = part2.ToCharArray();
        }

        public static object Parse(string s)
        {
            string f;
            string m;
            string t;
            string firsts = "01234567890";
            string seconds = "01234567890";

            if (s.Length != 5)
            {
                throw new ArgumentException("Неверный формат серии \"99 99\"");
            }

            // For "45 12", f = "45" and t = "12". Input without the space, such as "4512", has
            // already failed the length check above.
            f = s.Substring(0, 2);
            m = s.Substring(2, 1);
            t = s.Substring(3, 2);


            // The middle character must be exactly a space, so "45-12" has the right length but is
            // rejected here.
            if (m != " ")
            {
                throw new ArgumentException("Неверный формат серии \"99 99\"");
            }

            foreach (char ch in f.ToCharArray())
            {
                if (firsts.IndexOf(ch) == -1)
                {
                    throw new ArgumentException("Неверный формат серии \"99 99\"");
                }
            }
            foreach (char ch in t.ToCharArray())
            {
                if (seconds.IndexOf(ch) == -1)
                {
                    throw new ArgumentException("Неверный формат серии \"99 99\"");
                }
            }
            return new PassportRFSerie(f, t);
        }
    }
    public struct PassportRFNumber
    {
        char[] _part1;

        public PassportRFNumber(char[] part1)
        {
            _part1 = part1;

        }

        public PassportRFNumber(string part1)
        {
            _part1 = part1.ToCharArray();

        }
        public static object Parse(string s)
        {
            string str = s;
            string ints = "0123456789";

            // Six or seven digits are accepted: "123456" and "1234567" pass, while "12345" and
            // "12345678" do not.
            if ((s.Length != 6) && (s.Length != 7))
            {
                throw new ArgumentException("Неверный формат номера \"999999\"");
            }
            foreach (char ch in str.ToCharArray())
            {
                if (ints.IndexOf(ch) == -1)
                {
                    throw new ArgumentException("Неверный формат номера \"999999\"");
                }
            }
            return new PassportRFNumber(str);
        }
    }

    public struct MilitarySerie
    {
        char[] _part1;

        public MilitarySerie(char[] part1)
        {
            _part1 = part1;

        }

        public MilitarySerie(string part1)
        {
            _part1 = part1.ToCharArray();

        }

        public static object Parse(string s)
        {
            string str = s;
            string firsts = "АБИВГДЕЁЖЗИКЛМНОРПСТУФХЦЧШЩЪЫЬЭЮЯ";


            // The series is two characters, and both must be upper-case Cyrillic letters from
            // firsts, for example "АБ".
            if (s.Length != 2)
            {
                throw new ArgumentException("Неверный формат серии \"ББ\"");
            }
            foreach (char ch in str.ToCharArray())
            {
                if (firsts.IndexOf(ch) == -1)
                {
                    throw new ArgumentException("Неверный формат серии \"ББ\"");
                }
            }
            return new MilitarySerie(str);
        }
    }
    public struct MilitaryNumber
    {
        char[] _part1;

        public MilitaryNumber(char[] part1)
        {
            _part1 = part1;
        }

        public MilitaryNumber(string part1)
        {
            _part1 = part1.ToCharArray();
        }
        public static object Parse(string s)
        {
            string str = s;
            string ints = "0123456789";

            // Follows the same rule as PassportRFNumber: only six or seven digits.
            if ((s.Length != 6) && (s.Length != 7))
            {
                throw new ArgumentException("Неверный формат номера \"999999\"");
            }
            foreach (char ch in str.ToCharArray())
            {
                if (ints.IndexOf(ch) == -1)
                {
                    throw new ArgumentException("Неверный формат номера \"999999\"");
                }
            }
            return new MilitaryNumber(str);
        }
    }
    public struct MilitaryPersonSerie
    {
        char[] _part1;

        public MilitaryPersonSerie(char[] part1)
        {
            _part1 = part1;
        }

        public MilitaryPersonSerie(string part1)
        {
            _part1 = part1.ToCharArray();

        }

        public static object Parse(string s)
        {
            string str = s;
            string firsts = "АБИВГДЕЁЖЗИКЛМНОРПСТУФХЦЧШЩЪЫЬЭЮЯ";


            // Follows the same two-Cyrillic-letter rule as MilitarySerie.
            if (s.Length != 2)
            {
                throw new ArgumentException("Неверный формат серии \"ББ\"");
            }
            foreach (char ch in str.ToCharArray())
            {
                if (firsts.IndexOf(ch) == -1)
                {
                    throw new ArgumentException("Неверный формат серии \"ББ\"");
                }
            }
            return new MilitaryPersonSerie(str);
        }
    }
    public struct MilitaryPersonNumber
    {
        char[] _part1;

        public MilitaryPersonNumber(char[] part1)
        {
            _part1 = part1;

        }

        public MilitaryPersonNumber(string part1)
        {
            _part1 = part1.ToCharArray();

        }
        public static object Parse(string s)
        {
            string str = s;
            string ints = "0123456789";

            // Unlike MilitaryNumber, only seven digits are accepted here, so a six-digit value
            // fails.
            if (s.Length != 7)
            {
                throw new ArgumentException("Неверный формат номера \"9999999\"");
            }
            foreach (char ch in str.ToCharArray())
            {
                if (ints.IndexOf(ch) == -1)
                {
                    throw new ArgumentException("Неверный формат номера \"9999999\"");
                }
            }
            return new MilitaryPersonNumber(str);
        }
    }
    public struct AbroadPassportSerie
    {
        char[] _part1;

        public AbroadPassportSerie(char[] part1)
        {
            _part1 = part1;

        }

        public AbroadPassportSerie(string part1)
        {
            _part1 = part1.ToCharArray();

        }

        public static object Parse(string s)
        {
            string str = s;
            string ints = "0123456789";


            // The series must be exactly two decimal digits, for example "70", so a single digit
            // or any letter is rejected.
            if (s.Length != 2)
            {
                throw new ArgumentException("Неверный формат серии \"99\"");
            }
            foreach (char ch in str.ToCharArray())
            {
                if (ints.IndexOf(ch) == -1)
                {
                    throw new ArgumentException("Неверный формат серии \"99\"");
                }
            }
            return new AbroadPassportSerie(str);
        }
    }
    public struct AbroadPassportNumber
    {
        char[] _part1;

        public AbroadPassportNumber(char[] part1)
        {
            _part1 = part1;

        }

        public AbroadPassportNumber(string part1)
        {
            _part1 = part1.ToCharArray();

        }
        public static object Parse(string s)
        {
            string str = s;
            string ints = "0123456789";

            // The number must be exactly seven digits, so "123456" fails the length test.
            if (s.Length != 7)
            {
                throw new ArgumentException("Неверный формат номера \"9999999\"");
            }
            foreach (char ch in str.ToCharArray())
            {
                if (ints.IndexOf(ch) == -1)
                {
                    throw new ArgumentException("Неверный формат номера \"9999999\"");
                }
            }
            return new AbroadPassportNumber(str);
        }
    }
    public struct NavyPassportSerie
    {
        char[] _part1;

        public NavyPassportSerie(char[] part1)
        {
            _part1 = part1;

        }

        public NavyPassportSerie(string part1)
        {
            _part1 = part1.ToCharArray();

        }

        public static object Parse(string s)
        {
            string str = s;
            // Despite its name, ints holds Cyrillic letters here, so the series must be two
            // letters such as "АБ" and digits are rejected.
            string ints = "АБИВГДЕЁЖЗИКЛМНОРПСТУФХЦЧШЩЪЫЬЭЮЯ";


            if (s.Length != 2)
            {
                throw new ArgumentException("Неверный формат серии \"ББ\"");
            }
            foreach (char ch in str.ToCharArray())
            {
                if (ints.IndexOf(ch) == -1)
                {
                    throw new ArgumentException("Неверный формат серии \"ББ\"");
                }
            }
            return new NavyPassportSerie(str);
        }
    }
    public struct NavyPassportNumber
    {
        char[] _part1;

        public NavyPassportNumber(char[] part1)
        {
            _part1 = part1;

        }

        public NavyPassportNumber(string part1)
        {
            _part1 = part1.ToCharArray();

        }
        public static object Parse(string s)
        {
            string str = s;
            string ints = "0123456789";

            // The number must be exactly six digits, the same rule as PassportUSSRNumber.
            if (s.Length != 6)
            {
                throw new ArgumentException("Неверный формат номера \"999999\"");
            }
            foreach (char ch in str.ToCharArray())
            {
                if (ints.IndexOf(ch) == -1)
                {
                    throw new ArgumentException("Неверный формат номера \"999999\"");
                }
            }
            return new NavyPassportNumber(str);
        }
    }
    public struct AbroadUSSRPassportSerie
    {
        char[] _part1;

        public AbroadUSSRPassportSerie(char[] part1)
        {
            _part1 = part1;

        }

        public AbroadUSSRPassportSerie(string part1)
        {
            _part1 = part1.ToCharArray();

        }

        public static object Parse(string s)
        {
            string str = s;
            string ints = "0123456789";


            // The series must be two digits, the same rule as AbroadPassportSerie.
            if (s.Length != 2)
            {
                throw new ArgumentException("Неверный формат серии  \"99\"");
            }
            foreach (char ch in str.ToCharArray())
            {
                if (ints.IndexOf(ch) == -1)
                {
                    throw new ArgumentException("Неверный формат серии \"99\"");
                }
            }
            return new AbroadUSSRPassportSerie(str);
        }
    }
    public struct AbroadUSSRPassportNumber
    {
        char[] _part1;

        public AbroadUSSRPassportNumber(char[] part1)
        {
            _part1 = part1;

        }

        public AbroadUSSRPassportNumber(string part1)
        {
            _part1 = part1.ToCharArray();

        }
        public static object Parse(string s)
        {
            string str = s;
            string ints = "0123456789";

            // Both six- and seven-digit values are accepted here.
            if ((s.Length != 6) && (s.Length != 7))
            {
                throw new ArgumentException("Неверный формат номера \"0999999\"");
            }
            foreach (char ch in str.ToCharArray())
            {
                if (ints.IndexOf(ch) == -1)
                {
                    throw new ArgumentException("Неверный формат номера \"0999999\"");
                }
            }
            return new AbroadUSSRPassportNumber(str);
        }
    }
    public struct ForeignPassportSerie
    {
        char[] _part1;

        public ForeignPassportSerie(char[] part1)
        {
            _part1 = part1;

        }

        public ForeignPassportSerie(string part1)
        {
            _part1 = part1.ToCharArray();

        }

        public static object Parse(string s)
        {
            // Only an upper bound of eight characters is checked, so letters, spaces and the empty
            // string are all accepted.
            if (s.Length > 8)
            {
                throw new ArgumentException("Неверный формат серии \"SSSSSSSS\"");
            }
            return new ForeignPassportSerie(s);
        }
    }
    public struct ForeignPassportNumber
    {
        char[] _part1;

        public ForeignPassportNumber(char[] part1)
        {
            _part1 = part1;

        }

        public ForeignPassportNumber(string part1)
        {
            _part1 = part1.ToCharArray();

        }
        public static object Parse(string s)
        {
            string str = s;
            string ints = "0123456789";

            // At most eight characters, all of them digits, are allowed. An empty string passes,
            // because the loop below has nothing to examine.
            if (s.Length > 8)
            {
                throw new ArgumentException("Неверный формат номреа \"99999999\"");
            }
            foreach (char ch in str.ToCharArray())
            {
                if (ints.IndexOf(ch) == -1)
                {
                    throw new ArgumentException("Неверный формат номера \"99999999\"");
                }
            }
            return new ForeignPassportNumber(str);
        }
    }
    public struct OtherSerie
    {
        char[] _part1;

        public OtherSerie(char[] part1)
        {
            _part1 = part1;

        }

        public OtherSerie(string part1)
        {
            _part1 = part1.ToCharArray();

        }

        public static object Parse(string s)
        {
            string str = s;
            string ints = "0123456789";


            // Unlike ForeignPassportSerie, this series must be digits only: up to eight of them,
            // with the empty string accepted.
            if (s.Length > 8)
            {
                throw new ArgumentException("Неверный формат серии \"99999999\"");
            }
            foreach (char ch in str.ToCharArray())
            {
                if (ints.IndexOf(ch) == -1)
                {
                    throw new ArgumentException("Неверный формат серии \"99999999\"");
                }
            }
            return new OtherSerie(str);
        }
    }
    public struct OtherNumber
    {
        char[] _part1;

        public OtherNumber(char[] part1)
        {
            _part1 = part1;

        }

        public OtherNumber(string part1)
        {
            _part1 = part1.ToCharArray();

        }
        public static object Parse(string s)
        {
            string str = s;
            string ints = "0123456789";

            // Up to eight digits are allowed, so "00123" passes with its leading zeros kept, while
            // "123456789" fails the length test.
            if (s.Length > 8)
            {
                throw new ArgumentException("Неверный формат номера \"99999999\"");
            }
            foreach (char ch in str.ToCharArray())
            {
                if (ints.IndexOf(ch) == -1)
                {
                    throw new ArgumentException("Неверный формат номера \"99999999\"");
                }
            }
            return new OtherNumber(str);
        }
    }

   
}
