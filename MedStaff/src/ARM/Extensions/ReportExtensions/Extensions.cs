namespace MedStaff.ARM.Extensions.ReportExtensions
{
    using System;

    /// <summary>
    /// Представляет класс расширений для csmodel-отчетов
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// Сегодняшняя дата
        /// </summary>
        private static DateTime _today;

        /// <summary>
        /// Строковое представление сегодняшней даты
        /// </summary>
        private static string _todayString;

        /// <summary>
        /// Статический конструктор
        /// </summary>
        static Extensions()
        {
            // The date and its text are cached together so the getter can compare against the date
            // alone.
            _todayString = (_today = DateTime.Today).ToString("dd.MM.yyyy");
        }

        /// <summary>
        /// Возвращает строковое представление сегодняшнего дня (поддерживает полночь и кэширует результат)
        /// </summary>
        public static string TodayString
        {            
            // этот метод сделан для повышения производительности CSModel-отчетов,
            // которые вызывают этот метод на каждой строке таблицы!
            get
            {
                // A single date comparison per call; the string is rebuilt only after midnight
                // changes DateTime.Today.
                if (DateTime.Today == _today)
                {
                    return _todayString;
                }

                // Two threads crossing midnight may both rebuild the cache; each writes the same
                // value, so the result stays the same.
                return _todayString = (_today = DateTime.Today).ToString("dd.MM.yyyy");
            }
        }
    }
}
