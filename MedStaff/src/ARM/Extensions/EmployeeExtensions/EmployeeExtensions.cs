using System;
using System.Collections.Generic;
using System.Linq;
using ARMCore;
using MedStaff.ARM.Domain;

namespace MedStaff.ARM.Extensions.EmployeeExtensions
{
    public static class EmployeeExtensions
    {
        /// <summary>
        /// Определяет все должности
        /// </summary>
        /// <param name="item">Карточка о сотруднике</param>
        /// <returns>Строка всех должностей (можно как одна должность, так и объеденение)</returns>
        public static string GetPost(this Employee item)
        {
            // A null or empty record list gives null rather than an empty string.
            if(item.CardRecordList != null && item.CardRecordList.Count > 0)
                return GetFullString(item.CardRecordList.Where(e => !e.DateEnd.HasValue).Select(e => e.Post.GetName()));

            return null;
        }

        /// <summary>
        /// Создает полную строку со значением серии и номера документа об образовании
        /// </summary>
        /// <param name="item">Документ об образовании</param>
        /// <returns>Строка серии и номера документа об образовании</returns>
        public static string GetSerieAndNumber(this DiplomaEducation item)
        {
            // Null parts are skipped so no stray space appears; both parts null gives null.
            if(item == null)
                return null;

            if(item.DiplomaSerie == null)
                return item.DiplomaNumber;

            if(item.DiplomaNumber == null)
                return item.DiplomaSerie;

            // Both parts present are joined by one space, e.g. serie "AB" and number "123" give
            // "AB 123".
            return String.Format("{0} {1}", item.DiplomaSerie, item.DiplomaNumber);
        }

        /// <summary>
        /// Создает полную строку со значением серии и номера документа об образовании
        /// </summary>
        /// <param name="item">Документ об образовании</param>
        /// <returns>Строка серии и номера документа об образовании</returns>
        public static string GetSerieAndNumber(this CertificateEducation item)
        {
            // Same rule as the diploma overload: a null document or null parts yield no extra
            // space.
            if(item == null)
                return null;

            if(item.CertificateSerie == null)
                return item.CertificateNumber;

            if(item.CertificateNumber == null)
                return item.CertificateSerie;

            return String.Format("{0} {1}", item.CertificateSerie, item.CertificateNumber);
        }

        /// <summary>
        /// Объединяет значения в одну строку через разделитель
        /// </summary>
        /// <param name="values">Значения</param>
        /// <returns>Объединенная строка значений</returns>
        static string GetFullString(IEnumerable<string> values, bool distinct = true, bool sort = false, string separator = ", ")
        {
            if(values != null)
            {
                // Duplicates are removed by default while first-seen order is kept; sorting is off
                // unless asked for.
                if(distinct)
                    values = values.Select(e => e).Distinct();
                if(sort)
                    values = values.OrderBy(e => e);
                // An empty sequence gives an empty string, not null.
                return String.Join(separator, values.ToArray());
            }
            
            return null;
        }
    }
}
