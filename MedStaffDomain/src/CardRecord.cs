/*
 * Models one employment-history entry: scalar values such as duration, population, rate, order
 * numbers and start and end dates, plus links to dictionary entries for care, conditions,
 * position, subdivision, regime and others, each tagged with BarCode and ExcelName attributes.
 * Most links have a read-only Name property that turns the link into display text and yields an
 * empty string when the link is missing. The subdivision name works differently: it needs
 * SubdivisionList assigned before it is read, so the hierarchical name can be built, and it keeps
 * the last result in a private field. Records sort by start date, then by post.
 */
using System;
using System.Xml.Serialization;
using MedStaff.Dictionaries;
using System.Collections.Generic;
using MedStaff.Domain.Utils;

namespace MedStaff.Domain
{
    /// <summary>
    /// Запись трудовой истории
    /// </summary>
    [Serializable, BarCode("REC", ElementType.Class)]
    public class CardRecord : IComparable
    {
        #region Свойства
        
        /// <summary>
        /// Lookup list that RecordSubdivision.GetFullName walks to build the hierarchical
        /// subdivision name. XmlIgnore keeps XmlSerializer from writing or reading it, so after XML
        /// deserialization it is null and must be assigned again before RecrodSubdivisionName can
        /// produce a fresh value.
        /// </summary>
        [XmlIgnore]
        public IList<Subdivision> SubdivisionList { get; set; }

        /// <summary>
        /// Продолжительность трудовых отношений
        /// </summary>
        [BarCode("DU", ElementType.Value)]
        [ExcelName("Продолжительность трудовых отношений")]
        public decimal Duration { get; set; }

        /// <summary>
        /// Численность прикрепленного населения
        /// </summary>
        [BarCode("POP", ElementType.Value)]
        [ExcelName("Численность прикрепленного населения")]
        public decimal Population { get; set; }

        /// <summary>
        /// Наименование организации
        /// </summary>
        [BarCode("ORG", ElementType.Value, true)]
        [ExcelName("Организация")]        
        public string Organisation { get; set; }

        /// <summary>
        /// Вид медицинской помощи
        /// </summary>
        [ExcelName("Вид медицинской помощи")]
        [BarCode("MCA", ElementType.Link)]
        public MedicalCare Care { get; set; }

        /// <summary>
        /// Link to the medical-care conditions entry; ConditionsName below turns it into text.
        /// </summary>
        [BarCode("MCO", ElementType.Link)]
        [ExcelName("Условия медицинской помощи")]
        public MedicalCondition Conditions { get; set; }

        /// <summary>
        /// Наименование условия оказания МП
        /// </summary>
        public string ConditionsName
        {
            get
            {
                // The result starts empty and the Name is appended to it, so a missing link and a
                // link whose Name is null both yield an empty string, never null; the other Name
                // properties in this class follow the same pattern.
                string rt = string.Empty;
                if (this.Conditions != null)
                {
                    rt += this.Conditions.Name;
                }

                return rt;
            }
        }
        
        /// <summary>
        /// Наименование вида медицинской помощи
        /// </summary>
        public string CareName 
        {
            get
            {
                string rt = string.Empty;
                if (this.Care != null)
                {
                    rt += this.Care.Name;
                }

                return rt;
            }
        }

        /// <summary>
        /// Вид должности
        /// </summary>
        [ExcelName("Вид должности")]
        [BarCode("RP", ElementType.Link)]
        public Position RecrodPosition { get; set; }
        /// <summary>
        /// Название подразделения
        /// </summary>
        [BarCode("UN", ElementType.Value, true)]
        [ExcelName("Название подразделения")]
        public string Unit { get; set; }
        /// <summary>
        /// Profile link of the subdivision; its full hierarchical text comes from
        /// RecrodSubdivisionName, not from this entry alone.
        /// </summary>
        [ExcelName("Профиль подразделения")]
        [BarCode("RS", ElementType.Link)]
        public Subdivision RecordSubdivision { get; set; }

        /// <summary>
        /// Наименование подразделения (+этап иерархии)
        /// </summary>
        private string _recordSubdivision;

        /// <summary>
        /// Each read first calls PrepareRecrodSubdivisionName. When SubdivisionList is null, that
        /// call leaves the cached field alone, so the getter returns the last name built, or an
        /// empty string if none was ever built.
        /// </summary>
        public string RecrodSubdivisionName
        {
            get 
            {
                PrepareRecrodSubdivisionName();
                if (_recordSubdivision == null)
                {
                    _recordSubdivision = string.Empty;
                }

                return _recordSubdivision;   
            }
        }

        /// <summary>
        /// Rebuilds the cached name from RecordSubdivision and SubdivisionList. It returns without
        /// any change when the list is missing, and it stores an empty string when a list is
        /// present but no subdivision is linked.
        /// </summary>
        public void PrepareRecrodSubdivisionName()
        {
            if (SubdivisionList == null)
            {
                return;
            }
            _recordSubdivision = RecordSubdivision != null ? RecordSubdivision.GetFullName(SubdivisionList) : string.Empty;
        }
        
        /// <summary>
        /// Наименование должности
        /// </summary>
        public string RecrodPositionName
        {
            get
            {
                string rt = string.Empty;
                if (RecrodPosition != null)
                {
                    rt += RecrodPosition.Name;
                }

                return rt;
            }
        }

        /// <summary>
        /// Код основания возникновения трудовых отношений
        /// </summary>
        [ExcelName("Основание начала трудовых отношений")]
        [BarCode("TI", ElementType.Link)]
        public RecordTypeIn TypeIn { get; set; }

        public string TypeInName 
        {
            get
            {
                string rt = string.Empty;
                if (this.TypeIn != null)
                {
                    rt += this.TypeIn.Name;
                }

                return rt;
            }
        }
        
        /// <summary>
        /// Номер приказа на зачисление
        /// </summary>
        [ExcelName("Приказ на начало трудовых отношений")]
        [BarCode("OI", ElementType.Value, true)]
        public string OrderIn { get; set; }

        /// <summary>
        /// Код основания прекращения трудовых отношений
        /// </summary>
        [BarCode("TO", ElementType.Link)]
        [ExcelName("Основание окончания трудовых отношений")]
        public RecordTypeOut TypeOut { get; set; }
        
        /// <summary>
        /// Наименование основания прекращения трудовых отношений
        /// </summary>
        public string TypeOutName 
        {
            get
            {
                string rt = string.Empty;
                if (this.TypeOut != null)
                {
                    rt += this.TypeOut.Name;
                }

                return rt;
            }
        }
        
        [BarCode("OO", ElementType.Value, true)]
        [ExcelName("Приказ на окончание трудовых отношений")]
        public string OrderOut { get; set; }

        /// <summary>
        /// Дата начала приема на работу
        /// </summary>
        [BarCode("DB", ElementType.Value)]
        [ExcelName("Дата начала трудовых отношений")]
        public DateTime? DateBegin { get; set; }

        public bool DateBeginHasValue
        {
            get { return DateBegin.HasValue; }
        }

        /// <summary>
        /// A missing DateBegin is reported as DateTime.MinValue, and CompareTo relies on this
        /// value, so undated records order before every dated one.
        /// </summary>
        public DateTime DateBeginValue
        {
            get { return DateBegin.HasValue ? DateBegin.Value : DateTime.MinValue; }
        }
        
        /// <summary>
        /// Дата окончания работы
        /// </summary>
        [ExcelName("Дата окончания трудовых отношений")]
        [BarCode("DE", ElementType.Value)]
        public DateTime? DateEnd { get; set; }

        public bool DateEndHasValue
        {
            get { return DateEnd.HasValue; }
        }

        /// <summary>
        /// Same MinValue substitution for DateEnd; check DateEndHasValue to tell a record with no
        /// end date from one that actually holds MinValue.
        /// </summary>
        public DateTime DateEndValue
        {
            get { return DateEnd.HasValue ? DateEnd.Value : DateTime.MinValue; }
        }

        /// <summary>
        /// Режим приема на работу
        /// </summary>
        [BarCode("RR", ElementType.Link)]
        [ExcelName("Режим работы")]
        public Regime RecordRegime { get; set; }
        
        /// <summary>
        /// Наименование режима проведения работ
        /// </summary>
        public string RecordRegimeName
        {
            get
            {
                string rt = string.Empty;
                if (this.RecordRegime != null)
                {
                    rt += this.RecordRegime.Name;
                }

                return rt;
            }
        }

        /// <summary>
        /// Отношение к воинской обязанности
        /// </summary>
        [BarCode("RM", ElementType.Link)]
        [ExcelName("Отношение к военной службе")]
        public Military RecordMilitary { get; set; }

        /// <summary>
        /// Отношение к воинской обязанности 
        /// </summary>
        public string RecordMilitaryName
        {
            get
            {
                string rt = string.Empty;
                if (this.RecordMilitary != null)
                {
                    rt += this.RecordMilitary.Name;
                }

                return rt;
            }
        }

        /// <summary>
        /// Количество ставок (доля от полной ставки)
        /// </summary>
        [ExcelName("Ставка")]
        [BarCode("WA", ElementType.Value)]
        public decimal Wage { get; set; }

        /// <summary>
        /// Вид занятия должности
        /// </summary>
        [ExcelName("Тип занятия должности")]
        [BarCode("RPT", ElementType.Link)]
        public PositionType RecordPositionType { get; set; }

        public string RecordPositionTypeName
        {
            get
            {
                string rt = string.Empty;
                if (this.RecordPositionType != null)
                {
                    rt += this.RecordPositionType.Name;
                }

                return rt;
            }
        }

        /// <summary>
        /// Должность
        /// </summary>
        [BarCode("RPO", ElementType.Link)]
        [ExcelName("Должность")]
        public Post RecordPost { get; set; }

        public string RecordPostName
        {
            get
            {
                string rt = string.Empty;
                if (this.RecordPost != null)
                {
                    rt += this.RecordPost.Name;
                }

                return rt;
            }
        }

        #endregion


        #region IComparable Members


        /// <summary>
        /// Orders by DateBeginValue first. Post.CompareTo decides only when the start dates are
        /// equal and this record has a RecordPost; otherwise equal dates give 0. obj must be a
        /// non-null CardRecord, or the cast or the access to p's members throws.
        /// </summary>
        public int CompareTo(object obj)
        {
            int rt = 0;
            CardRecord p = (CardRecord)obj;
            // Example: this record has no DateBegin, so it counts as MinValue, while p has a real
            // date; k is then negative and this record sorts first whatever its post.
            var k = DateBeginValue.CompareTo(p.DateBeginValue);
            rt = k;

            // When this record has no post, a tie on the start date stays 0 even if p has a post.
            if (k == 0 && RecordPost != null)
            {
                rt = this.RecordPost.CompareTo(p.RecordPost);
            }

            return rt;
        }

        #endregion
    }
}
