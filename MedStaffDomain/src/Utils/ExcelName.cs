namespace MedStaff.Domain.Utils
{
    using System;

    /// <summary>
    /// Атрибут имени для Excel выгрузки
    /// </summary>
    public class ExcelName : Attribute
    {
        /// <summary>
        /// Null when the parameterless constructor is used.
        /// </summary>
        protected string iName;

        /// <summary>
        /// Конструктор
        /// </summary>
        public ExcelName() { }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="t">Имя</param>
        public ExcelName(string t)
        {
            iName = t;
        }

        /// <summary>
        /// Текстовый идентификатор
        /// </summary>
        public string Name
        {
            get { return iName; }
            set { iName = value; }
        }
    }
}
