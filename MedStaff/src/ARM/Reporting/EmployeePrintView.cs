/*
 * Presents an Employee as ready-to-print strings for a report. Each property reads the wrapped
 * model or, for job data, the current card record, and puts fallback text in place of an absent
 * value. GetActualCardRecordData finds that record once and reuses it for all the job properties.
 */
using System;
using System.Linq;
using MedStaff.ARM.Domain;
using ARMCore;

namespace MedStaff.ARM.Reporting
{
    public class EmployeePrintView
    {
        public EmployeePrintView()
        { 
        }

        public EmployeePrintView(Employee model)
        {
            _model = model;
        }

        private Employee _model;
        public Employee _Model
        {
            get { return _model; }
        }

         public string FIO
        {
            get { return _model.FIO; }
        }
        public string Birthdate
        {
            get { return _model.General.Birthdate.ToLongDateString(); }
        }
        public string SNILS
        {
            get { return _model.Document.SNILS ?? "не указан"; }
        }
        public string Organization
        {
            get
            {
                // Organization and DateEnd append a comma even to their fallback text.
                return (GetActualCardRecordData<String>(e => e.Organization != null ?  e.Organization.Name : (String) null) ?? "организация не указана") + ",";
            }
        }
        public string Subdivision
        {
            get
            {
                return GetActualCardRecordData<String>(e => e.SubdivisionName) ?? "подразделение не указано";
            }
        }
        public string Post
        {
            get
            {
                return GetActualCardRecordData<String>(e => e.Post != null ? e.Post.Name : (String) null) ?? "(не указана)";
            }
        }
        public string DateBegin
        {
            get
            {
                // DateBegin alone has no fallback. It yields null when there is no current record
                // or when the date equals DateTime.MinValue, which serves as the unset marker.
                return GetActualCardRecordData<String>(e => e.DateBegin != DateTime.MinValue ? e.DateBegin.ToLongDateString() : (String)null);
            }
        }
        public string DateEnd
        {
            get
            {
                // The end date counts as open when it is null or MinValue, and the fallback text
                // is printed in its place.
                return (GetActualCardRecordData<String>(e => e.DateEnd != null && e.DateEnd != DateTime.MinValue ? e.DateEnd.Value.ToLongDateString() : (String)null) ?? "настоящее время") + ",";
            }
        }

        /// <summary>
        /// Once the list has been scanned, actualRecord stays fixed, even when it is null or
        /// CardRecordList changes later.
        /// </summary>
        private Boolean hasActualRecordSearched;
        private CardRecord actualRecord;
        /// <summary>
        /// Возвращает данные, полученные из свойства actualRecord. Значения доступны после получения _model.
        /// </summary>
        /// <typeparam name="T">Возвращаемый тип данных.</typeparam>
        /// <param name="selector">Делегат для выборки необходимого значения из объекта типа CardRecord.</param>
        /// <param name="defaultValue">Значение по умолчанию, если необходимо возвращать не null, когда актуальная запись не найдена в коллекции _model.CardRecordList.</param>
        /// <returns>Возвращает значение типа T либо null, если выборка не была произведена.</returns>
        private T GetActualCardRecordData<T>(Func<CardRecord, T> selector, T defaultValue = default(T))
        {
            // The flag is set only when both a model and a list exist. A view without them
            // searches again on every call and returns defaultValue, which is null for the string
            // callers here.
            if (!hasActualRecordSearched && _model != null && _model.CardRecordList != null)
            {
                // The first record that is actual and not a vacation wins. For [actual vacation,
                // actual regular], the second record is chosen.
                actualRecord = _model.CardRecordList.FirstOrDefault(e => e.IsActual && !e.IsVacation);
                hasActualRecordSearched = true;
            }

            if (actualRecord != null)
            {
                return selector(actualRecord);
            }

            return defaultValue;
        }
    }
}
