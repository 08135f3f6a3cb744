using System;
using System.Collections.Generic;

namespace MedStaff.Dictionaries
{
    /// <summary>
    /// Специальность по сертификату
    /// </summary>
    [Serializable]
    public class SertificateSpeciality
    {
        public int ID { get; set; }

        public string Name { get; set; }

        public int? Parent { get; set; }

        [NonSerialized]
        private string _fullName;

        /// <summary>
        /// Полное наименование, вычисленное последним вызовом GetFullName; до него - Name
        /// </summary>
        public string FullName
        {
            get { return _fullName ?? Name; }
        }

        /// <summary>
        /// Вычисляет и запоминает полное наименование по списку справочника
        /// </summary>
        public string GetFullName(IList<SertificateSpeciality> list)
        {
            _fullName = FullNameBuilder.Build(this, list, x => x.ID, x => x.Parent, x => x.Name);
            return _fullName;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
