/*
 * Identity document type entry; Serializable so binary serialization can copy it whole.
 */
using System;

namespace MedStaff.Dictionaries
{
    /// <summary>
    /// Тип документа, удостоверяющего личность
    /// </summary>
    [Serializable]
    public class DocumentType
    {
        public int ID { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Shows as its Name.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
