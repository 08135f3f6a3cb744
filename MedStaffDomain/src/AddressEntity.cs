/*
 * Holds a home address: free-text street, house and apartment parts, plus a chain of KLADR
 * classifier levels from the federal subject (SubRf) down to level6. Each level setter stores its
 * value and then calls FillKladrExport, which points KladrExport at the deepest level that is set.
 * The level properties are XML-ignored, so KladrExport is the KLADR value that XML serialization
 * carries for them. The *Text getters turn each level into its name through ReturnNameForm, and
 * TextAddress joins them for Excel. Registration type and date come with getters that tolerate
 * null.
 */
using System;
using MedStaff.Domain;
using MedStaff.Dictionaries;
using KladrSupport;
using System.Xml.Serialization;
using MedStaff.Domain.Utils;

namespace MedStaff.Domain
{
    /// <summary>
    /// Сущность домашний адрес
    /// </summary>
    [Serializable]
    [BarCode(PreAmbule = "AE", ElType = ElementType.Class)]
    public class AddressEntity
    {
        /// <summary>
        /// Для получения в Excel
        /// </summary>
        [BarCode(PreAmbule = "AD", ElType = ElementType.Value)]
        [ExcelName(Name = "Адрес")]
        [XmlIgnore]
        public string TextAddress
        {
            // Joins SubRf and levels 2 to 5 with single spaces; level6 is not part of it. A
            // missing level becomes an empty string but keeps its separator, so with only SubRf
            // named "X" the result is "X" followed by four spaces.
            get
            {
                return this.SubRfText + " " + this.Level2Text + " " + this.Level3Text + " " + this.Level4Text + " " + this.Level5Text;
            }
            // Assignments are discarded; the value is always recomputed from the KLADR levels.
            set { }
        }

        /// <summary>
        /// Уровень 1 КЛАДР
        /// </summary>
        public Territory Region { get; set; }

        /// <summary>
        /// Уровень 2 КЛАДР
        /// </summary>
        public KLADR District { get; set; }

        public KLADR City { get; set; }

        /// <summary>
        /// Yields the registration type's name, or an empty string when Registration is null. It
        /// has only a getter, so XmlSerializer does not write it.
        /// </summary>
        public string RegistrationName
        {
            get
            {
                string s = string.Empty;
                if (this.Registration != null)
                {
                    s += this.Registration.Name;
                }
                return s;
            }
        }

        [BarCode(PreAmbule = "ST", ElType = ElementType.Value, Ignore = true)]
        [ExcelName(Name = "Улица")]
        public string Street { get; set; }
        [BarCode(PreAmbule = "HO", ElType = ElementType.Value, Ignore = true)]
        [ExcelName(Name = "Дом")]
        public string House { get; set; }
        [BarCode(PreAmbule = "KP", ElType = ElementType.Value, Ignore = true)]
        [ExcelName(Name = "Корпус")]
        public string Housing { get; set; }
        [BarCode(PreAmbule = "BU", ElType = ElementType.Value, Ignore = true)]
        [ExcelName(Name = "Строение")]
        public string Building { get; set; }
        [BarCode(PreAmbule = "AP", ElType = ElementType.Value, Ignore = true)]
        [ExcelName(Name = "Квартира")]
        public string Apartment { get; set; }

        [BarCode(PreAmbule = "RT", ElType = ElementType.Link, Ignore = false)]
        [ExcelName(Name = "Тип регистрации")]
        public RegistrationType Registration { get; set; }

        [BarCode(PreAmbule = "RD", ElType = ElementType.Value, Ignore = false)]
        [ExcelName(Name = "Дата регистрации")]
        public DateTime? RegistrationDate { get; set; }

        public bool RegistrationDateHasValue
        {
            get { return this.RegistrationDate.HasValue; }
        }

        /// <summary>
        /// Substitutes the current local time when RegistrationDate is null, so callers must check
        /// RegistrationDateHasValue to tell a real date from the fallback. Two reads of an unset
        /// date can return different times.
        /// </summary>
        public DateTime RegistrationDateValue
        {
            get
            {
                return RegistrationDate.HasValue ? RegistrationDate.Value : System.DateTime.Now;
            }            
        }

        [BarCode(PreAmbule = "ZP", ElType = ElementType.Value, Ignore = true)]
        [ExcelName(Name = "Почтовый индекс")]
        public string PostIndex { get; set; }

        /// <summary>
        /// Имя
        /// </summary>
        [XmlIgnore]
        public string SubRfText
        {
            // Empty string when SubRf is null.
            get
            {
                return this.ReturnNameForm<KladrTerritory>(this.SubRf);
            }
        }

        [XmlIgnore]
        public string Level2Text
        {
            get
            {
                return this.ReturnNameForm<KladrTerritory>(this.level2);
            }
        }

        [XmlIgnore]
        public string Level3Text
        {
            get
            {
                return this.ReturnNameForm<KladrTerritory>(this.level3);
            }
        }

        [XmlIgnore]
        public string Level4Text
        {
            get
            {
                return this.ReturnNameForm<KladrTerritory>(this.level4);
            }
        }

        [XmlIgnore]
        public string Level5Text
        {
            get
            {
                return this.ReturnNameForm<KladrTerritory>(this.level5);
            }
        }

        [XmlIgnore]
        public string Level6Text
        {
            get
            {
                // Level6Text is not included in TextAddress.
                return this.ReturnNameForm<KladrTerritory>(this.level6);
            }
        }

        #region Классификатор адреса населенных мест

        /// <summary>
        /// Субьект РФ - Регион
        /// </summary>
        [XmlIgnore]
        public KladrTerritory SubRf
        {
            get
            {
                return this._SubRf;
            }
            // Every level setter, this one included, recomputes KladrExport right after storing
            // its value. Levels can therefore be assigned in any order, and KladrExport still ends
            // on the deepest non-null one.
            set
            {
                this._SubRf = value;
                this.FillKladrExport();
            }
        }

        /// <summary>
        /// Административный район - район
        /// </summary>
        [XmlIgnore]
        public Kladr level2
        {
            get
            {
                return this._level2;
            }
            set
            {
                this._level2 = value;
                this.FillKladrExport();
            }
        }

        /// <summary>
        /// Муниципальный район - город
        /// </summary>
        [XmlIgnore]
        public Kladr level3
        {
            get
            {
                return this._level3;
            }
            set
            {
                this._level3 = value;
                this.FillKladrExport();
            }
        }

        /// <summary>
        /// Муниц. образ. город
        /// </summary>
        [XmlIgnore]
        public Kladr level4
        {
            get
            {
                return this._level4;
            }
            set
            {
                this._level4 = value;
                this.FillKladrExport();
            }
        }

        /// <summary>
        /// Муниц. образ. сельсовет
        /// </summary>
        [XmlIgnore]
        public Kladr level5
        {
            get
            {
                return this._level5;
            }
            set
            {
                this._level5 = value;
                this.FillKladrExport();
            }
        }

        /// <summary>
        /// Население
        /// </summary>
        [XmlIgnore]
        public Kladr level6
        {
            get
            {
                return this._level6;
            }
            set
            {
                this._level6 = value;
                this.FillKladrExport();
            }
        }
        #endregion

        #region Для шаблонов отчетов или для чтения

        /// <summary>
        /// Unlike SubRf and level2 to level6, this is not XML-ignored. After deserialization it is
        /// restored directly while those levels stay null, so the *Text properties and TextAddress
        /// come back empty. Its public setter can also be used directly, but the next level
        /// assignment overwrites it.
        /// </summary>
        public Kladr KladrExport { get; set; }

        #endregion

        #region Для работы с Clientform и для отчетов или для чтения

        [XmlIgnore]
        private KladrTerritory _SubRf;
        [XmlIgnore]
        private Kladr _level2;
        [XmlIgnore]
        private Kladr _level3;
        [XmlIgnore]
        private Kladr _level4;
        [XmlIgnore]
        private Kladr _level5;
        [XmlIgnore]
        private Kladr _level6;

        #endregion

        /// <summary>
        /// Checks levels from shallowest to deepest and overwrites KladrExport for each non-null
        /// one, so the deepest set level wins. For example, with SubRf and level3 set and level2
        /// null, KladrExport ends as level3. When all levels are null, KladrExport keeps its
        /// previous value rather than being cleared.
        /// </summary>
        public void FillKladrExport()
        {
            if (this.SubRf != null)
            {
                // SubRf is a KladrTerritory, not a Kladr, so a new Kladr is built from its ID and
                // Name with KladrLevel 1. PostIndex is copied as it stands at this call, so a
                // later PostIndex change reaches KladrExport only on the next call. It only
                // remains the result when no deeper level is set.
                Kladr temp = new Kladr();
                temp.ID = this.SubRf.ID;
                temp.Name = this.SubRf.Name;
                temp.KladrLevel = 1;
                temp.IndexCode = PostIndex;
                this.KladrExport = temp;
            }
            if (this.level2 != null)
            {
                this.KladrExport = level2;
            }
            if (this.level3 != null)
            {
                this.KladrExport = level3;
            }
            if (this.level4 != null)
            {
                this.KladrExport = level4;
            }
            if (this.level5 != null)
            {
                this.KladrExport = level5;
            }
            if (this.level6 != null)
            {
                this.KladrExport = level6;
            }
        }

        /// <summary>
        /// Returns Name when the value is a KladrTerritory or a Kladr. Null or any other type
        /// yields an empty string, because both is checks fail.
        /// </summary>
        private string ReturnNameForm<T>(object value)
        {
            string result = string.Empty;
            if (value is KladrTerritory)
            {
                KladrTerritory temp = (KladrTerritory)value;
                result = temp.Name;
            }
            if (value is Kladr)
            {
                Kladr temp = (Kladr)value;
                result = temp.Name;
            }
            return result;
        }
    }
}
