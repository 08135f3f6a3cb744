/*
 * Builds test cards for the analytics tests. It starts from NewCard and adds one CardRecord whose
 * post, subdivision and condition are the first items of Program's dictionary lists.
 */
using System;
using MedStaff.Domain;

namespace MedStaff.Tests
{
    internal sealed partial class App
    {
        /// <summary>
        /// Карточка, как ее создает Form_Employee, с записью личного дела (закрытой, если уволен)
        /// </summary>
        public static Employee Card(string surname, string name, string patroname, bool dismissed)
        {
            Employee e = NewCard(surname, name, patroname);
            e.SNILS = "112-233-445 95";
            CardRecord r = new CardRecord();
            r.Organisation = "ГБУЗ Городская больница";
            r.RecordPost = First<Dictionaries.Post>("m_PostList");
            r.RecordSubdivision = First<Dictionaries.Subdivision>("m_SubdivisionList");
            r.Conditions = First<Dictionaries.MedicalCondition>("m_MedicalConditionList");
            r.DateBegin = new DateTime(2010, 3, 1);
            // A DateEnd makes the record closed, which is what the analytics filter treats as a
            // dismissed card.
            if (dismissed)
            {
                r.DateEnd = new DateTime(2020, 8, 31);
            }
            e.EmployeeRecords.Add(r);
            return e;
        }
    }
}
