/*
 * Builds the baseline card for the validation tests and collects what validation reports. Valid()
 * returns a card that passes ValidateEmployee, so each test changes one field to trigger one
 * error. ErrorList is the IErrorWriter that those calls write into.
 */
using System;
using System.Collections.Generic;
using KladrSupport;
using MedStaff.Dictionaries;
using MedStaff.Domain;

namespace MedStaff.Foundation.Tests
{
    /// <summary>
    /// Карточка, проходящая все проверки ValidateEmployee, и запись ошибок проверки
    /// </summary>
    internal static class Cards
    {
        public static Employee Valid()
        {
            var address = new AddressEntity
            {
                Registration = new RegistrationType { ID = 1, Name = "Постоянная" },
                RegistrationDate = new DateTime(2000, 5, 1),
                PostIndex = "125009"
            };
            // The tests show that a Moscow subject passes without a deeper KLADR code, unlike
            // other subjects.
            address.SubRf = new KladrTerritory { ID = 7700000000000, Name = "Москва", ParentType = -103 };
            // Each call makes a new ID but reuses the same SNILS, INN and passport, so two Valid()
            // cards are distinct cards with duplicate documents. The SNILS and INN values are the
            // ones that pass their checksums in ControlSumsOfSnilsAndInn.
            return new Employee
            {
                ID = Guid.NewGuid(),
                Surname = "Иванов",
                Name = "Пётр",
                Patroname = "Сергеевич",
                Birthdate = new DateTime(1980, 3, 15),
                SNILS = "112-233-445-95",
                INN = "500100732259",
                TabelNumber = "17",
                Region = new Territory { ID = 77, KLADR = 7700000000000, Name = "Москва" },
                Document = new DocumentEntity
                {
                    Type = new DocumentType { ID = 14, Name = "Паспорт гражданина Российской Федерации" },
                    Serie = "45 01",
                    Number = "123456",
                    Issued = "ОВД района Арбат города Москвы",
                    IssueDate = new DateTime(2001, 4, 2)
                },
                Addresses = new List<AddressEntity> { address }
            };
        }
    }

    internal class ErrorList : IErrorWriter
    {
        /// <summary>
        /// Holds each reported error once, in the order it was first written.
        /// </summary>
        public readonly List<Error> Errors = new List<Error>();

        public bool Exists(IList<Error> l, Error e)
        {
            return l.Contains(e);
        }

        public void Write(Error e, bool skip)
        {
            // Writes with skip set are ignored, and repeated errors are dropped.
            if (!skip && !Errors.Contains(e))
            {
                Errors.Add(e);
            }
        }

        public IList<string> ErrorsList()
        {
            // Gives the string forms of the errors, which are used as assertion messages.
            return Errors.ConvertAll(x => x.ToString());
        }
    }
}
