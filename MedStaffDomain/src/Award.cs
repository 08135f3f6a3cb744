/*
 * Holds one award record: its number, name and optional receipt date, with attributes tagging each
 * property for barcode and Excel export. IssuedHasValue and IssuedValue split the nullable date
 * into a flag and a plain DateTime. CompareTo orders awards by that plain value.
 */
#region Using Directives

using System;
using MedStaff.Domain.Utils;

#endregion

namespace MedStaff.Domain
{
    /// <summary>
    /// Поощрения
    /// </summary>
    [BarCode ("AWR", ElementType.Class)]
    [Serializable]
    public class Award : IComparable
    {
        [BarCode ("NU", ElementType.Value, true), ExcelName("Номер")]
        /// <summary>
        /// Номер удостоверения
        /// </summary>
        public string Number
        {
            get;
            set;
        }
        [BarCode ("NA", ElementType.Value, true), ExcelName("Название")]
        /// <summary>
        /// Название
        /// </summary>
        public string Name
        {
            get;
            set;
        }
        [BarCode ("IS", ElementType.Value), ExcelName("Дата получения")]
        /// <summary>
        /// Дата получения
        /// </summary>
        public DateTime? Issued
        {
            get;
            set;
        }

        public Boolean IssuedHasValue
        {
            get
            {
                return this.Issued.HasValue;
            }
        }

        public DateTime IssuedValue
        {
            get
            {
                // A missing date becomes DateTime.MinValue, so in CompareTo an undated award sorts
                // before every dated one.
                return (DateTime)(this.Issued ?? DateTime.MinValue);
            }
        }

        #region IComparable Members

        /// <summary>
        /// Метод сравнения поощрения 
        /// </summary>
        /// <param name="obj">сравниваемый объект</param>
        /// <returns></returns>
        public int CompareTo(object obj)
        {
            // Throws InvalidCastException when obj is not an Award.
            Award award = (Award)obj;
            return this.IssuedValue.CompareTo(award.IssuedValue);
        }

        #endregion
    }
}
