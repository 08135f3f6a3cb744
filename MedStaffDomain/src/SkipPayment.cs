/*
 * Records one period of unpaid leave: a reason link and optional start and end dates. Each date is
 * paired with a HasValue flag and a Value getter that returns a non-nullable DateTime.
 */
using System;
using MedStaff.Domain;
using MedStaff.Dictionaries;
using MedStaff.Domain.Utils;

namespace MedStaff.Domain
{
    /// <summary>
    /// Сущность Отпуск без сохранения заработной платы
    /// </summary>
    [Serializable]
    [BarCode(PreAmbule = "SP", ElType = ElementType.Class)]
    public class SkipPayment
    {
        [BarCode(PreAmbule = "RE", ElType = ElementType.Link, Ignore = false)]
        [ExcelName(Name = "Причина")]
        public SkipPaymentReason Reason { get; set; }

        /// <summary>
        /// Имя
        /// </summary>
        public string ReasonName
        {
            // Empty string when Reason is null, otherwise the reason's name.
            get
            {
                string s = string.Empty;
                if (this.Reason != null)
                {
                    s += this.Reason.Name;
                }
                return s;
            }
        }
        [BarCode(PreAmbule = "DB", ElType = ElementType.Value, Ignore = false)]
        [ExcelName(Name = "Дата начала")]
        public DateTime? DateBegin { get; set; }

        public DateTime DateBeginValue
        {
            // Falls back to the current local time when DateBegin is null; check DateBeginHasValue
            // to tell the fallback from a real date.
            get { return DateBegin.HasValue ? DateBegin.Value : System.DateTime.Now; }
        }

        public bool DateBeginHasValue
        {
            get { return this.DateBegin.HasValue; }
        }


        [BarCode(PreAmbule = "DE", ElType = ElementType.Value, Ignore = false)]
        [ExcelName(Name = "Дата конца")]
        public DateTime? DateEnd { get; set; }

        public DateTime DateEndValue
        {
            // Same fallback as DateBeginValue. With both dates unset, the two getters return two
            // separate reads of the current time rather than a stored period.
            get { return DateEnd.HasValue ? DateEnd.Value : System.DateTime.Now; }
        }

        public bool DateEndHasValue
        {
            get { return this.DateEnd.HasValue; }
        }
    }
}
