using System.Text.RegularExpressions;
using System.Collections;

namespace MedStaff.ARM.Valid
{
    /// <summary>
    /// Класс для кеширования объктов типа <b>Regex</b>
    /// </summary>
    public sealed class RegexManager
    {
        #region Private Fields
        /// <summary>
        /// Cache keyed by pattern text alone; each pattern maps to one Regex for the life of the
        /// instance.
        /// </summary>
        private Hashtable _hash;
        #endregion

        #region Static Fields
        private static RegexManager _instance;
        #endregion
        #region Public Properties

        /// <summary>
        /// Признак компиляции регулярного выражения
        /// </summary>
        public bool CompileRegex
        {
            get;
            set;
        }

        /// <summary>
        /// Регулярное выражение для проверки фамилии.
        /// Должно допускать буквы русского алфавита, буду латинского, 
        /// пробелы и символ <b>'-'</b>
        /// </summary>
        public Regex SurnameRegex
        {
            get;
            set;
        }

        /// <summary>
        /// Регулярное выражение для проверки значения идентификатора объекта
        /// или <b>-1</b> если объект не идентифицирован.
        /// </summary>
        public Regex OIDRegex {
            get;
            set;
        }
        #endregion

        /// <summary>
        /// Получить объект типа <b>RegexManager</b>
        /// </summary>
        public static RegexManager Instance {
            get {
                // Created on first access; the constructor also builds the surname and identifier
                // expressions.
                return _instance ?? (_instance = new RegexManager());
            }
        }

        /// <summary>
        /// Получить объект типа <b> Regex</b> 
        /// </summary>
        /// <param name="pattern">Регулярное выражение</param>
        /// <returns>Ссылка на объект типа <b>Regex</b></returns>
        public Regex this[string pattern] {
            get {
                return GetRegex(pattern);
            }
        }

        #region Constant Fields
        /// <summary>
        /// The trailing * lets an empty string match; only Cyrillic letters including ё and Ё,
        /// Latin letters, hyphen and space are allowed.
        /// </summary>
        private string SURNAME_PATTERN = @"^[А-Яа-яёЁA-Za-z\- ]*$";
        /// <summary>
        /// Accepts exactly -1, or the fixed dotted prefix followed by three dot-separated digit
        /// groups, anchored at both ends.
        /// </summary>
        private string OID_PATTERN = @"^(\-1|1\.2\.643\.5\.1\.13\.3\.\d+\.\d+\.\d+)$";
        #endregion

        private RegexManager()
        {
            _hash = new Hashtable();
            // Must be set before the two GetRegex calls below, since the flag is read only when a
            // Regex is first created.
            CompileRegex = true;
            SurnameRegex = GetRegex(SURNAME_PATTERN, RegexOptions.None);
            OIDRegex = GetRegex(OID_PATTERN, RegexOptions.None);
        }

        /// <summary>
        /// Получить объект типа <b> Regex</b> 
        /// </summary>
        /// <param name="pattern">Регулярное выражение</param>
        /// <returns>Ссылка на объект типа <b>Regex</b></returns>
        public Regex GetRegex(string pattern)
        {
            Regex regex = _hash[pattern] as Regex;
            if (regex == null)
            {
                // Changing CompileRegex later does not affect expressions already cached.
                regex = new Regex(pattern, CompileRegex ? RegexOptions.Compiled : RegexOptions.None);
                _hash.Add(pattern, regex);
            }
            return regex;
        }

        /// <summary>
        /// Получить объект типа <b> Regex</b> 
        /// </summary>
        /// <param name="pattern">Регулярное выражение</param>
        /// <param name="options">Опции компиляции регулярного выражения</param>
        /// <returns>Ссылка на объект типа <b>Regex</b></returns>
        public Regex GetRegex( string pattern, RegexOptions options)
        {
            Regex regex = _hash[pattern] as Regex;
            if (regex == null)
            {
                // Options take effect only on the first call for a pattern; a later call with the
                // same pattern and other options gets the cached instance unchanged.
                regex = new Regex(pattern, CompileRegex ? options | RegexOptions.Compiled : options);
                _hash.Add(pattern, regex);
            }
            return regex;
        }
    }
}
