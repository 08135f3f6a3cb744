using System;

namespace MedStaff.Domain.Utils
{
    /// <summary>
    /// Атрибут штрихкодирования для показа в проекции
    /// </summary>
    public class BarCode : Attribute
    {
        protected string iTag;
        protected ElementType iType;
        /// <summary>
        /// Stays false when the two-argument constructor is used.
        /// </summary>
        protected Boolean iEncode;

        /// <summary>
        /// Конструктор
        /// </summary>
        public BarCode() { }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="t">Текстовый идентификатор</param>
        /// <param name="y">Тип элемента</param>
        public BarCode(string t, ElementType y)
        {
            iTag = t;
            iType = y;
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="t">Текстовый идентификатор</param>
        /// <param name="y">Тип элемента</param>
        /// <param name="e">Необходимо ли кодировать (применимо к элементам типа Value)</param>
        public BarCode(string t, ElementType y, Boolean e)
        {
            iTag = t;
            iType = y;
            iEncode = e;
        }

        /// <summary>
        /// Текстовый идентификатор
        /// </summary>
        public string Tag
        {
            get { return iTag; }
            set { iTag = value; }
        }

        /// <summary>
        /// Тип элемента
        /// </summary>
        public ElementType Type
        {
            get { return iType; }
            set { iType = value; }
        }

        /// <summary>
        /// Необходимо ли кодировать
        /// </summary>
        public Boolean Encode
        {
            get { return iEncode; }
            set { iEncode = value; }
        }

        /// <summary>
        /// Текстовый идентификатор (то же, что Tag)
        /// </summary>
        public string PreAmbule
        {
            get { return iTag; }
            set { iTag = value; }
        }

        /// <summary>
        /// Тип элемента (то же, что Type)
        /// </summary>
        public ElementType ElType
        {
            get { return iType; }
            set { iType = value; }
        }

        /// <summary>
        /// Признак пропуска элемента
        /// </summary>
        public Boolean Ignore { get; set; }
    }
}
