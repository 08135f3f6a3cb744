/*
 * Describes an identity document: its dictionary type, series, number, issuing authority text and
 * optional issue date, each tagged for barcode and Excel export. TypeName and the IssueDate
 * helpers give display-ready values, so callers need no null checks.
 */
#region Using Directives

using MedStaff.Dictionaries;
using System;
using MedStaff.Domain.Utils;

#endregion

namespace MedStaff.Domain
{
    /// <summary>
    ///A documents's identity data
    /// </summary>
    [BarCode("DE", ElementType.Class)]
    [Serializable]
    public class DocumentEntity
    {
        [BarCode("TY", ElementType.Link), ExcelName("Тип документа")]
        /// <summary>
        /// Document's type
        /// </summary>
        public DocumentType Type
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the name of the type.
        /// </summary>
        /// <value>The name of the type.</value>
        public String TypeName
        {
            get
            {       
                // Appending to String.Empty makes a missing Type yield an empty name rather than
                // null.
                String result = String.Empty;
                if (Type != null)
                {
                    result += Type.Name;
                }
                return result;
            }
        }

        [BarCode("SE", ElementType.Value, true), ExcelName("Серия")]
        /// <summary>
        /// Serie
        /// </summary>
        public string Serie { get; set; }

        [BarCode("NU", ElementType.Value, true), ExcelName("Номер")]
        /// <summary>
        /// Number
        /// </summary>
        public string Number { get; set; }

        [BarCode("IS", ElementType.Value, true), ExcelName("Кем выдан")]
        /// <summary>
        /// Issued
        /// </summary>
        public string Issued { get; set; }
        [BarCode("ISD", ElementType.Value), ExcelName("Дата выдачи")]
        /// <summary>
        /// Дата выдачи
        /// </summary>
        public DateTime? IssueDate { get; set; }

        /// <summary>
        /// This is the only way to tell a real IssueDate from the fallback that IssueDateValue
        /// returns.
        /// </summary>
        public Boolean IssueDateHasValue
        {
            get
            {
                return this.IssueDate.HasValue;
            }
        }
        public DateTime IssueDateValue
        {
            get
            {
                // An absent IssueDate reads as the current time, so two reads of an undated
                // document can give different values.
                return (DateTime)(this.IssueDate ?? DateTime.Now);
            }
        }
    }
}
