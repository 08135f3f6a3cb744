/*
 * Validates staff-record domain objects and collects every failure instead of stopping at the
 * first. A single lazily created instance keeps a table that maps each supported type to a private
 * per-type method. The public Validate<T> looks that method up by the static type argument and
 * runs it with a root object. Nested calls pass the root down unchanged, so date checks on child
 * records can read the employee's birthdate from it. Each method fills a class-level error with
 * field errors, nested class errors and indexed list errors, and returns it with a validity flag.
 * CheckINN and CheckSNILS verify identifier check digits.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MedStaff.ARM.Domain;

namespace MedStaff.ARM.Valid
{
    // Класс-валидатор
    public sealed class Validator
    {
        #region Singleton
        
        /// <summary>
        /// The constructor is private, so this property is the only way to get a validator. Every
        /// read after the first returns the same object, so the delegate table built in the
        /// constructor is shared by all callers.
        /// </summary>
        public static Validator Instance
        {
            get { return _instance ?? (_instance = new Validator()); }
        }

        /// <summary>
        /// Builds the type-to-delegate table that Validate&lt;T&gt; consults. Each key is an exact
        /// Type, and its value is a ValidateDelegate with that same type argument.
        /// Validate&lt;T&gt; casts the stored value back with as ValidateDelegate&lt;T&gt;, so
        /// pairing a key with a delegate of another type would make that lookup yield null and
        /// throw. Hashtable.Add throws on a duplicate key, so each type can be registered only
        /// once.
        /// </summary>
        private Validator()
        {
            // The initial capacity of 22 equals the number of registrations that follow.
            _hash = new Hashtable(22);
            // Registering a type here is what lets Validate<T> accept it. A type with no entry
            // reaches the NotImplementedException in Validate<T>, and so does a subclass of a
            // registered type, because the lookup uses the exact Type as its key.
            _hash.Add(typeof(NetworkSettings), new ValidateDelegate<NetworkSettings>(Validate_NetworkSettings));
            _hash.Add(typeof(SortDescriptionInfo), new ValidateDelegate<SortDescriptionInfo>(Validate_SortDescriptionInfo));
            _hash.Add(typeof(GeneralData), new ValidateDelegate<GeneralData>(Validate_GeneralData));
            _hash.Add(typeof(ExtendedData), new ValidateDelegate<ExtendedData>(Validate_ExtendedData));
            _hash.Add(typeof(UISettings), new ValidateDelegate<UISettings>(Validate_UISettings));
            _hash.Add(typeof(Address), new ValidateDelegate<Address>(Validate_Address));
            _hash.Add(typeof(Award), new ValidateDelegate<Award>(Validate_Award));
            _hash.Add(typeof(OrganizationInfo), new ValidateDelegate<OrganizationInfo>(Validate_OrganizationInfo));
            _hash.Add(typeof(CardRecord), new ValidateDelegate<CardRecord>(Validate_CardRecord));
            _hash.Add(typeof(StaffEntry), new ValidateDelegate<StaffEntry>(Validate_StaffEntry));
            _hash.Add(typeof(Qualification), new ValidateDelegate<Qualification>(Validate_Qualification));
            _hash.Add(typeof(Retrainment), new ValidateDelegate<Retrainment>(Validate_Retrainment));
            _hash.Add(typeof(SkillImprovement), new ValidateDelegate<SkillImprovement>(Validate_SkillImprovement));
            _hash.Add(typeof(CertificateEducation), new ValidateDelegate<CertificateEducation>(Validate_CertificateEducation));
            _hash.Add(typeof(PostGraduateEducation), new ValidateDelegate<PostGraduateEducation>(Validate_PostGraduateEducation));
            _hash.Add(typeof(DiplomaEducation), new ValidateDelegate<DiplomaEducation>(Validate_DiplomaEducation));
            _hash.Add(typeof(TimeFact), new ValidateDelegate<TimeFact>(Validate_TimeFact));
            _hash.Add(typeof(Vocation), new ValidateDelegate<Vocation>(Validate_Vocation));
            _hash.Add(typeof(SkipPayment), new ValidateDelegate<SkipPayment>(Validate_SkipPayment));
            _hash.Add(typeof(DocumentData), new ValidateDelegate<DocumentData>(Validate_DocumentData));
            _hash.Add(typeof(UserSettings), new ValidateDelegate<UserSettings>(Validate_UserSettings));
            _hash.Add(typeof(Employee), new ValidateDelegate<Employee>(Validate_Employee));
        }
        /// <summary>
        /// Has no rules, so it always reports valid with an empty class error. Its registration
        /// lets Validate_UISettings call Validate&lt;NetworkSettings&gt; instead of reaching the
        /// unregistered-type exception.
        /// </summary>
        private ValidationResult Validate_NetworkSettings(NetworkSettings value, object root, params object[] args)
        {
            var error = new ValidationClassError(value);
            bool valid = true;

            return new ValidationResult(valid, error);
        }

        /// <summary>
        /// Has no rules and always reports valid. It is registered so the per-item loop in
        /// Validate_UISettings can call Validate&lt;SortDescriptionInfo&gt; for each sort
        /// description.
        /// </summary>
        private ValidationResult Validate_SortDescriptionInfo(SortDescriptionInfo value, object root, params object[] args)
        {
            var error = new ValidationClassError(value);
            bool valid = true;

            return new ValidationResult(valid, error);
        }

        /// <summary>
        /// Checks the person's name parts and dates. Surname and Name are required, and a
        /// whitespace-only value counts as empty. All three name parts, when not null, must also
        /// match RegexManager's SurnameRegex, so a blank Surname can produce both the required
        /// error and the character error, depending on that pattern. Birthdate and Deathdate treat
        /// DateTime.MinValue as unset. Every check runs regardless of earlier failures, and errors
        /// accumulate in the order written.
        /// </summary>
        private ValidationResult Validate_GeneralData(GeneralData value, object root, params object[] args)
        {
            var error = new ValidationClassError(value);
            bool valid = true;

            if (string.IsNullOrWhiteSpace(value.Surname))
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Фамилия'", "Surname"));
            }
            if (value.Surname != null && !RegexManager.Instance.SurnameRegex.IsMatch(value.Surname))
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Неверные символы в фамилии", "Surname"));
            }
            
            if (string.IsNullOrWhiteSpace(value.Name))
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Имя'", "Name"));
            }
            if (value.Name != null && !RegexManager.Instance.SurnameRegex.IsMatch(value.Name))
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Неверные символы в имени", "Name"));
            }

            // Patroname is optional: null passes, but any non-null value, including an empty
            // string, is matched against the same pattern as the surname.
            if (value.Patroname != null && !RegexManager.Instance.SurnameRegex.IsMatch(value.Patroname))
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Неверные символы в отчестве", "Patroname"));
            }

            // An unset birthdate is reported here. It also skips every age check below, since each
            // of them first requires a value other than MinValue.
            if (value.Birthdate == DateTime.MinValue)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Дата рождения'", "Birthdate"));
            }

            if (value.Birthdate != DateTime.MinValue)
            {
                // Both sides are compared as calendar dates, so any time of day on the birthdate
                // is ignored for the age calculation.
                var birthdate = value.Birthdate.Date;
                var current = DateTime.Today;

                // A future birthdate gets the age-range message here, and the later check adds the
                // not-after-today message as well, so one bad value yields two errors.
                if (birthdate > current)
                {
                    valid = false;
                    error.AddError(new ValidationFieldError(value, "Возраст сотрудника должен быть в пределах от 16 до 110 лет",
                            "Birthdate"));
                }
                else
                {
                    // Counts full years between the birthdate and today. It takes the difference
                    // in years and subtracts one if this year's birthday has not yet come. When
                    // the months match the day decides; otherwise the later month decides.
                    // Example: born 20 May 2000, today 19 May 2016 gives 16 plus (same month, 19 <
                    // 20, so -1) = 15, which fails the range; on 20 May 2016 it gives 16 and
                    // passes.
                    int age = current.Year - birthdate.Year + (current.Month == birthdate.Month ? (current.Day >= birthdate.Day ? 0 : -1) : (current.Month > birthdate.Month ? 0 : -1));
                    // Both bounds are inclusive: ages 16 and 110 pass, while 15 and 111 fail.
                    if (age < 16 || age > 110)
                    {
                        valid = false;
                        error.AddError(new ValidationFieldError(value, "Возраст сотрудника должен быть в пределах от 16 до 110 лет",
                            "Birthdate"));
                    }
                }
            }

            // This comparison uses the full DateTime, time included, against today's midnight. It
            // adds its own message independently of the age block above.
            if (value.Birthdate != DateTime.MinValue && value.Birthdate > DateTime.Today)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Дата рождения: дата должна быть не больше текущей", "Birthdate"));
            }

            // The death date is optional. It is checked against the birthdate of the root
            // Employee's General part, not against value.Birthdate. When GeneralData is validated
            // on its own, the root is the GeneralData itself, so this comparison is skipped.
            if (value.Deathdate != null && value.Deathdate.Value != DateTime.MinValue)
            {
                var birthdate = default(DateTime);
                if (root is Employee)
                {
                    var employee = root as Employee;
                    if (employee.General != null)
                    {
                        birthdate = employee.General.Birthdate;
                    }
                }

                // The birthdate stays at default(DateTime), which equals MinValue, unless the root
                // is an Employee with General data and a set birthdate. In that case the whole
                // death-date comparison is skipped.
                if (birthdate != DateTime.MinValue)
                {
                    var deathdate = value.Deathdate.Value.Date;
                    // A death date before the birth date reuses the same message as the under-16
                    // case below.
                    if (birthdate.Date > deathdate.Date)
                    {
                        valid = false;
                        error.AddError(new ValidationFieldError(value, "Дата смерти ранее 16 лет от даты рождения",
                            "Deathdate"));
                    }
                    else
                    {
                        // Same full-years formula as above, measured at the death date. Example:
                        // born 10 March 1980 and died 9 March 1996 gives 16 plus (same month, 9 <
                        // 10, so -1) = 15, below 16, so an error is added. Died 10 March 1996
                        // gives 16 and passes.
                        int age = deathdate.Year - birthdate.Year + (deathdate.Month == birthdate.Month ? (deathdate.Day >= birthdate.Day ? 0 : -1) : (deathdate.Month > birthdate.Month ? 0 : -1));
                        if (age < 16)
                        {
                            valid = false;
                            error.AddError(new ValidationFieldError(value, "Дата смерти ранее 16 лет от даты рождения",
                            "Deathdate"));
                        }
                    }
                }
            }

            // True only when Deathdate holds a value other than MinValue that lies after today's
            // midnight. The repeated null tests do not change the result.
            if (value.Deathdate != null && (value.Deathdate != null && (value.Deathdate != null && value.Deathdate.Value != DateTime.MinValue) && value.Deathdate.Value > DateTime.Today))
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Дата смерти: дата должна быть не больше текущей", "Deathdate"));
            }

            // The validity flag is passed separately from the error object. The error object is
            // returned even when it holds no entries.
            return new ValidationResult(valid, error);
        }

        /// <summary>
        /// Has no rules and always reports valid. It is registered because Validate_Employee calls
        /// Validate&lt;ExtendedData&gt; whenever Extended is present.
        /// </summary>
        private ValidationResult Validate_ExtendedData(ExtendedData value, object root, params object[] args)
        {
            var error = new ValidationClassError(value);
            bool valid = true;
            
            return new ValidationResult(valid, error);
        }

        /// <summary>
        /// Validates the optional nested network settings and the optional list of sort
        /// descriptions. A null NetworkSettings or a null list is not an error. Nested failures are
        /// reported under the property that holds them, and the shared root is passed down.
        /// </summary>
        private ValidationResult Validate_UISettings(UISettings value, object root, params object[] args)
        {
            var error = new ValidationClassError(value);
            bool valid = true;

            if (value.NetworkSettings != null)
            {
                var result = Validate<NetworkSettings>(value.NetworkSettings, root);
                if (!result.IsValid)
                {
                    valid = false;
                    // The child result's error is cast to ValidationClassError, and its Message
                    // and FieldName are overwritten. As a result, the child failure appears in
                    // this object's error as one entry labelled with the property name.
                    var errorClass = result.AsValidationError() as ValidationClassError;
                    errorClass.Message = "Ошибка валидации класса 'Настройки сети'";
                    errorClass.FieldName = "NetworkSettings";
                    error.AddError(errorClass);
                }
            }

            if (value.EmployeeSortDescriptions != null)
            {
                // The list-level error is created only when the first item fails, and it is added
                // to this object's error once. Later failing items are appended to that same list
                // error. If no item fails, the list does not appear in the result at all.
                ValidationClassError listError = null;
                for (int i = 0, count = value.EmployeeSortDescriptions.Count; i < count; i++)
                {
                    SortDescriptionInfo item = value.EmployeeSortDescriptions[i];
                    // Null items are skipped without an error.
                    if (item != null)
                    {
                        var itemResult = Validate<SortDescriptionInfo>(item, root);
                        if (!itemResult.IsValid)
                        {
                            valid = false;
                            if (listError == null)
                            {
                                listError = new ValidationClassError(value.EmployeeSortDescriptions, "Ошибка валидации списка 'Направление сортировки для таблицы сотрудников'", "EmployeeSortDescriptions");
                                error.AddError(listError);
                            }
                            // Each failing item is wrapped together with its index i. The reported
                            // position therefore matches the item's place in the list, with null
                            // slots counted.
                            listError.AddError(new ValidationListError(itemResult.Error as ValidationClassError, i));
                        }
                    }
                }
            }

            return new ValidationResult(valid, error);
        }

        /// <summary>
        /// Checks one address record. Location and registration type are required, and registration
        /// code 2 additionally requires both a start and an end date. Dates are compared with the
        /// root employee's birthdate, with today, and with each other. A comparison whose inputs
        /// are missing or MinValue is skipped rather than reported.
        /// </summary>
        private ValidationResult Validate_Address(Address value, object root, params object[] args)
        {
            var error = new ValidationClassError(value);
            bool valid = true;
            
            if (value.Location == null)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Место проживания'", "Location"));
            }

            if (value.Registration == null)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Тип регистрации'", "Registration"));
            }

            // The registration value is converted to long? before it is compared with 2. For any
            // other code both registration dates stay optional.
            if (value.Registration != null && (long?)value.Registration == 2 && value.RegistrationDate == null)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Дата начала регистрации'", "RegistrationDate"));
            }

            // A start date earlier than the root Employee's birthdate is an error. The check is
            // skipped when the root is not an Employee, has no General part, or has a MinValue
            // birthdate.
            if (value.RegistrationDate != null && value.RegistrationDate.Value != DateTime.MinValue)
            {
                var birthdate = default(DateTime);
                if (root is Employee)
                {
                    var employee = root as Employee;
                    if (employee.General != null)
                    {
                        birthdate = employee.General.Birthdate;
                    }
                }

                if (birthdate != DateTime.MinValue)
                {
                    var registrationDate = value.RegistrationDate.Value.Date;
                    if (birthdate.Date > registrationDate.Date)
                    {
                        valid = false;
                        error.AddError(new ValidationFieldError(value, "Дата начала регистрации меньше даты рождения",
                            "RegistrationDate"));
                    }
                }
            }

            // True only when RegistrationDate holds a value other than MinValue that lies after
            // today's midnight.
            if (value.RegistrationDate != null && (value.RegistrationDate != null && (value.RegistrationDate != null && value.RegistrationDate.Value != DateTime.MinValue) && value.RegistrationDate.Value > DateTime.Today))
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Дата начала регистрации: дата должна быть не больше текущей", "RegistrationDate"));
            }

            if (value.Registration != null && (long?)value.Registration == 2 && value.RegistrationDateEnd == null)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Дата окончания регистрации'", "RegistrationDateEnd"));
            }

            // The end may equal the start. Only an end on an earlier calendar day fails, and the
            // check needs both dates present and not MinValue. Example: start 1 March with end 28
            // February adds an error, while end 1 March passes.
            if (value.RegistrationDateEnd != null && value.RegistrationDateEnd.Value != DateTime.MinValue)
            {
                DateTime? registrationDate = null;
                registrationDate = value.RegistrationDate;
                if (registrationDate != null && registrationDate.Value != DateTime.MinValue)
                {
                    DateTime registrationDateEnd = value.RegistrationDateEnd.Value;
                    if (registrationDateEnd.Date < registrationDate.Value.Date)
                    {
                        valid = false;
                        error.AddError(new ValidationFieldError(value, "Дата окончания регистрации меньше даты начала регистрации",
                            "RegistrationDateEnd"));
                    }
                }
            }
            
            return new ValidationResult(valid, error);
        }

        /// <summary>
        /// Requires a nomination, an issue date, a name and a number; blank strings count as empty.
        /// The date uses MinValue for unset, and a set date after today is reported separately. The
        /// two date conditions cannot both fire for one value.
        /// </summary>
        private ValidationResult Validate_Award(Award value, object root, params object[] args)
        {
            var error = new ValidationClassError(value);
            bool valid = true;

            if (value.AwardNomination == null)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Номинация'", "AwardNomination"));
            }

            if (value.Issued == DateTime.MinValue)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Дата'", "Issued"));
            }

            if (value.Issued != DateTime.MinValue && value.Issued > DateTime.Today)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Дата: дата должна быть не больше текущей", "Issued"));
            }

            if (string.IsNullOrWhiteSpace(value.Name))
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Название'", "Name"));
            }

            if (string.IsNullOrWhiteSpace(value.Number))
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Номер'", "Number"));
            }
            
            return new ValidationResult(valid, error);
        }

        /// <summary>
        /// Only the name is required, and a whitespace-only name counts as empty. This method also
        /// serves as the nested check for the organization fields of CardRecord, StaffEntry and
        /// Employee.
        /// </summary>
        private ValidationResult Validate_OrganizationInfo(OrganizationInfo value, object root, params object[] args)
        {
            var error = new ValidationClassError(value);
            bool valid = true;

            if (string.IsNullOrWhiteSpace(value.Name))
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Наименование организации'", "Name"));
            }
            
            return new ValidationResult(valid, error);
        }

        /// <summary>
        /// Checks one personnel card entry. It covers required classifiers, the begin and end sides
        /// of the record with their dependent fields, the dates, the nested organization, and the
        /// wage. Many rules compare code values converted to long? with literal numbers. A field
        /// tied to a code is required only when that code is present.
        /// </summary>
        private ValidationResult Validate_CardRecord(CardRecord value, object root, params object[] args)
        {
            var error = new ValidationClassError(value);
            bool valid = true;

            if (value.PostType == null)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Вид должности'", "PostType"));
            }
            
            if (value.Post == null)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Должность'", "Post"));
            }
            
            if (value.TypeIn == null)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Тип начала записи'", "TypeIn"));
            }

            // A future begin date is reported even when TypeIn is null. A missing begin date, by
            // contrast, is required only once TypeIn is set.
            if (value.DateBegin != DateTime.MinValue && value.DateBegin > DateTime.Today)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Дата начала записи: дата должна быть не больше текущей", "DateBegin"));
            }

            // Choosing a begin type makes the begin date and the begin order number required.
            if (value.TypeIn != null && value.DateBegin == DateTime.MinValue)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Дата начала записи'", "DateBegin"));
            }

            if (value.TypeIn != null && string.IsNullOrWhiteSpace(value.OrderIn))
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле '№ приказа начала записи'", "OrderIn"));
            }
            
            // Dependent fields cascade. Begin type 9 requires TypeInAdd, and TypeInAdd then
            // decides what else is needed: code 2 needs both TypeInStudType and TypeInStudTarget,
            // code 3 needs TypeInTerr, and code 4 needs TypeInCountry. These later rules test
            // TypeInAdd directly, so they apply whenever it is set, whatever TypeIn is.
            if (value.TypeIn != null && (long?)value.TypeIn == 9 && value.TypeInAdd == null)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Прибыл'", "TypeInAdd"));
            }

            if (value.TypeInAdd != null && (long?)value.TypeInAdd == 2 && value.TypeInStudType == null)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'После'", "TypeInStudType"));
            }

            if (value.TypeInAdd != null && (long?)value.TypeInAdd == 2 && value.TypeInStudTarget == null)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Целевой набор'", "TypeInStudTarget"));
            }
            
            if (value.TypeInAdd != null && (long?)value.TypeInAdd == 3 && value.TypeInTerr == null)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Субъект РФ (тип начала записи)'", "TypeInTerr"));
            }

            if (value.TypeInAdd != null && (long?)value.TypeInAdd == 4 && value.TypeInCountry == null)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Страна (тип начала записи)'", "TypeInCountry"));
            }

            // This rule compares against the named constant RecordTypeIn.MoveInOrganization rather
            // than a literal code.
            if (value.TypeIn != null && (long?)value.TypeIn == RecordTypeIn.MoveInOrganization && value.TypeInGoIn == null)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Движение кадров внутри организации (Начало)'", "TypeInGoIn"));
            }

            // True only when DateEnd holds a value other than MinValue that lies after today's
            // midnight. The repeated conditions do not change the result.
            if (value.DateEnd != null && value.DateEnd.Value != DateTime.MinValue && (value.DateEnd != null && value.DateEnd.Value != DateTime.MinValue) && value.DateEnd.Value > DateTime.Today)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Дата окончания записи: дата должна быть не больше текущей", "DateEnd"));
            }

            // The end may equal the begin. The comparison is skipped when either date is missing
            // or MinValue. Example: begin 10 May with end 9 May adds an error.
            if (value.DateEnd != null && value.DateEnd.Value != DateTime.MinValue)
            {
                DateTime dateBegin = value.DateBegin;
                if (dateBegin != DateTime.MinValue)
                {
                    DateTime dateEnd = value.DateEnd.Value;
                    if (dateEnd.Date < dateBegin.Date)
                    {
                        valid = false;
                        error.AddError(new ValidationFieldError(value, "Дата окончания записи меньше даты начала",
                            "DateEnd"));
                    }
                }
            }

            // Choosing an end type makes the end date and the end order number required. A DateEnd
            // holding MinValue is not null, so it passes this required check.
            if (value.TypeOut != null && value.DateEnd == null)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Дата окончания записи'", "DateEnd"));
            }

            if (value.TypeOut != null && string.IsNullOrWhiteSpace(value.OrderOut))
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле '№ приказа окончания записи'", "OrderOut"));
            }

            // End-side cascade: end type 2 or 3 requires TypeOutDel. TypeOutDel 3 then requires
            // TypeOutTerr, and TypeOutDel 4 requires TypeOutCountry. Separately, end type 12
            // requires TypeOutGoIn.
            if ((value.TypeOut != null && ((long?)value.TypeOut == 2 || (long?)value.TypeOut == 3)) && value.TypeOutDel == null)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Выбыл'", "TypeOutDel"));
            }

            if (value.TypeOutDel != null && (long?)value.TypeOutDel == 3 && value.TypeOutTerr == null)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Субъект РФ (тип окончания записи)'", "TypeOutTerr"));
            }

            if (value.TypeOutDel != null && (long?)value.TypeOutDel == 4 && value.TypeOutCountry == null)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Страна (тип окончания записи)'", "TypeOutCountry"));
            }

            if (value.TypeOut != null && (long?)value.TypeOut == 12 && value.TypeOutGoIn == null)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Движение кадров внутри организации (Окончание)'", "TypeOutGoIn"));
            }
            
            if (value.Care == null) 
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Вид МП'", "Care"));
            }

            if (value.Conditions == null)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Условия МП'", "Conditions"));
            }

            if (value.Military == null)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Отношение к военной службе'", "Military"));
            }

            // The organization is optional here. When present, its failures are nested under
            // 'Organization' with the same root.
            if (value.Organization != null)
            {
                var result = Validate<OrganizationInfo>(value.Organization, root);
                if (!result.IsValid)
                {
                    valid = false;
                    var errorClass = result.AsValidationError() as ValidationClassError;
                    errorClass.Message = "Ошибка валидации класса 'Организация'";
                    errorClass.FieldName = "Organization";
                    error.AddError(errorClass);
                }
            }

            if (value.PositionType == null)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Тип занятия должности'", "PositionType"));
            }

            if (value.Regime == null)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Режим работы'", "Regime"));
            }

            // A zero wage produces both this required error and the range error below, because 0
            // is also under 0.2.
            if (value.Wage == 0)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Ставка'", "Wage"));
            }

            // The range 0.2 to 3 is inclusive: 0.2 and 3 pass, while 0.15 and 3.5 fail. This is
            // plain double comparison, so a value such as 0.19999 fails.
            if (value.Wage < (double) 0.2 || value.Wage > 3)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Значение поля должно быть в диапазоне от 0.2 до 3", "Wage"));
            }

            string message;
            // StaffData.CheckWage runs only when a post is set and the root is an Employee. A true
            // result counts as a failure. The returned message is used as a format string with the
            // post's name as argument {0}, and the error is attached to Wage. When the condition
            // short-circuits, message is never read.
            if (value.Post != null && root is Employee && StaffData.Instance.CheckWage(root as Employee, value, out message))
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, string.Format(message, value.Post.Name), "Wage"));
            }
            
            return new ValidationResult(valid, error);
        }

        /// <summary>
        /// Checks a staff-schedule entry. The nested organization is optional; the post and
        /// subdivision type are required, and the count of staff units must be non-zero. Only zero
        /// is rejected for TotalWage, with no range check, unlike the wage on CardRecord.
        /// </summary>
        private ValidationResult Validate_StaffEntry(StaffEntry value, object root, params object[] args)
        {
            var error = new ValidationClassError(value);
            bool valid = true;

            if (value.Organization != null)
            {
                var result = Validate<OrganizationInfo>(value.Organization, root);
                if (!result.IsValid)
                {
                    valid = false;
                    var errorClass = result.AsValidationError() as ValidationClassError;
                    errorClass.Message = "Ошибка валидации класса 'Организация'";
                    errorClass.FieldName = "Organization";
                    error.AddError(errorClass);
                }
            }

            if (value.Post == null)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Должность'", "Post"));
            }

            if (value.SubdivisionType == null)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Тип подразделения'", "SubdivisionType"));
            }
            
            if (value.TotalWage == 0)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Количество штатных единиц'", "TotalWage"));
            }

            return new ValidationResult(valid, error);
        }

        /// <summary>
        /// Category is required, and Speciality is required unless the category converts to 999.
        /// The assignment date is required and must not be in the future. It must also fall at
        /// least 18 full years after the root employee's birthdate, when that birthdate is
        /// available.
        /// </summary>
        private ValidationResult Validate_Qualification(Qualification value, object root, params object[] args)
        {
            var error = new ValidationClassError(value);
            bool valid = true;

            if (value.Category == null)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Категория'", "Category"));
            }

            if ((long?)value.Category != 999 && value.Speciality == null)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Специальность'", "Speciality"));
            }

            if (value.DateGet == DateTime.MinValue)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Дата присвоения'", "DateGet"));
            }

            if (value.DateGet != DateTime.MinValue && value.DateGet > DateTime.Today)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Дата присвоения: дата должна быть не больше текущей", "DateGet"));
            }

            if (value.DateGet != DateTime.MinValue)
            {
                var birthdate = default(DateTime);
                if (root is Employee)
                {
                    var employee = root as Employee;
                    if (employee.General != null)
                    {
                        birthdate = employee.General.Birthdate;
                    }
                }

                if (birthdate != DateTime.MinValue)
                {
                    DateTime getDate = value.DateGet.Date;
                    if (birthdate.Date > getDate.Date)
                    {
                        valid = false;
                        error.AddError(new ValidationFieldError(value, "Дата присвоения категории должна превышать дату рождения на 18 лет", "DateGet"));
                    }
                    else
                    {
                        // Counts full years at the assignment date. Example: born 15 June 1990 and
                        // assigned 14 June 2008 gives 18 plus (same month, 14 < 15, so -1) = 17,
                        // so an error is added. Assigned 15 June 2008 gives 18 and passes.
                        int age = getDate.Year - birthdate.Year + (getDate.Month == birthdate.Month ? (getDate.Day >= birthdate.Day ? 0 : -1) : (getDate.Month > birthdate.Month ? 0 : -1));
                        if (age < 18)
                        {
                            valid = false;
                            error.AddError(new ValidationFieldError(value, "Дата присвоения категории должна превышать дату рождения на 18 лет", "DateGet"));
                        }
                    }
                }
            }

            return new ValidationResult(valid, error);
        }

        /// <summary>
        /// Requires an institution and a speciality. The passing year is checked against the
        /// current year and against the root employee's birthdate. A YearPassing of 0 skips the
        /// birthdate check, and there is no required check for the year.
        /// </summary>
        private ValidationResult Validate_Retrainment(Retrainment value, object root, params object[] args)
        {
            var error = new ValidationClassError(value);
            bool valid = true;

            if (value.Institution == null)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Учебное заведение'", "Institution"));
            }

            if (value.Speciality == null)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Специальность'", "Speciality"));
            }

            // Uses DateTime.Now.Year, so the current year itself is allowed and only later years
            // fail.
            if (value.YearPassing > DateTime.Now.Year)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Год прохождения: год должен быть не больше текущего", "YearPassing"));
            }
            if (value.YearPassing != 0)
            {
                var birthdate = default(DateTime);
                if (root is Employee)
                {
                    var employee = root as Employee;
                    if (employee.General != null)
                    {
                        birthdate = employee.General.Birthdate;
                    }
                }

                if (birthdate != DateTime.MinValue)
                {
                    // The year is turned into 31 December of that year. This reduces the
                    // full-years formula to YearPassing minus the birth year, since December is
                    // never before the birth month and day 31 is never before a December birth
                    // day. Example: born 1990 with year 2007 gives 17 and fails, while 2008 gives
                    // 18 and passes. A year outside 1 to 9999 makes this DateTime constructor
                    // throw ArgumentOutOfRangeException.
                    DateTime passingDate = new DateTime(value.YearPassing, 12, 31);
                    // Compares full DateTime values, so only a birthdate after that 31 December
                    // fails here.
                    if (birthdate > passingDate)
                    {
                        valid = false;
                        error.AddError(new ValidationFieldError(value, "Год прохождения должен превышать дату рождения на 18 лет", "YearPassing"));
                    }
                    else
                    {
                        int age = passingDate.Year - birthdate.Year + (passingDate.Month == birthdate.Month ? (passingDate.Day >= birthdate.Day ? 0 : -1) : (passingDate.Month > birthdate.Month ? 0 : -1));
                        if (age < 18)
                        {
                            valid = false;
                            error.AddError(new ValidationFieldError(value, "Год прохождения должен превышать дату рождения на 18 лет", "YearPassing"));
                        }
                    }
                }
            }
            
            return new ValidationResult(valid, error);
        }

        /// <summary>
        /// Requires a cycle, a certificate number, an institution, an issue date and a speciality.
        /// The 18-year rule is applied both to the issue date and to the passing year. The two
        /// birthdate blocks read the root independently and report separately, so a single
        /// birthdate can cause two errors.
        /// </summary>
        private ValidationResult Validate_SkillImprovement(SkillImprovement value, object root, params object[] args)
        {
            var error = new ValidationClassError(value);
            bool valid = true;

            if (string.IsNullOrWhiteSpace(value.Cycle))
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Цикл'", "Cycle"));
            }

            if (string.IsNullOrWhiteSpace(value.DiplomaNumber))
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Номер удостоверения'", "DiplomaNumber"));
            }

            if (value.Institution == null)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Учебное заведение'", "Institution"));
            }

            if (value.IssueDate == DateTime.MinValue)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Дата получения удостоверения'", "IssueDate"));
            }

            if (value.IssueDate != DateTime.MinValue && value.IssueDate > DateTime.Today)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Дата получения удостоверения: дата должна быть не больше текущей", "IssueDate"));
            }

            // Same full-years rule as in Validate_Qualification, measured at the certificate issue
            // date.
            if (value.IssueDate != DateTime.MinValue)
            {
                var birthdate = default(DateTime);
                if (root is Employee)
                {
                    var employee = root as Employee;
                    if (employee.General != null)
                    {
                        birthdate = employee.General.Birthdate;
                    }
                }

                if (birthdate != DateTime.MinValue)
                {
                    DateTime issueDate = value.IssueDate.Date;
                    if (birthdate.Date > issueDate.Date)
                    {
                        valid = false;
                        error.AddError(new ValidationFieldError(value, "Дата получения удостоверения должна превышать дату рождения на 18 лет", "IssueDate"));
                    }
                    else
                    {
                        int age = issueDate.Year - birthdate.Year + (issueDate.Month == birthdate.Month ? (issueDate.Day >= birthdate.Day ? 0 : -1) : (issueDate.Month > birthdate.Month ? 0 : -1));
                        if (age < 18)
                        {
                            valid = false;
                            error.AddError(new ValidationFieldError(value, "Дата получения удостоверения должна превышать дату рождения на 18 лет", "IssueDate"));
                        }
                    }
                }
            }

            if (value.Speciality == null)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Специальность'", "Speciality"));
            }

            // Same year rules as in Validate_Retrainment: a year after the current one fails, 0
            // skips the birthdate check, and a set year is read as 31 December.
            if (value.YearPassing > DateTime.Now.Year)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Год прохождения: год должен быть не больше текущего", "YearPassing"));
            }

            if (value.YearPassing != 0)
            {
                var birthdate = default(DateTime);
                if (root is Employee)
                {
                    var employee = root as Employee;
                    if (employee.General != null)
                    {
                        birthdate = employee.General.Birthdate;
                    }
                }

                if (birthdate != DateTime.MinValue)
                {
                    DateTime passingDate = new DateTime(value.YearPassing, 12, 31);
                    if (birthdate > passingDate)
                    {
                        valid = false;
                        error.AddError(new ValidationFieldError(value, "Год прохождения должен превышать дату рождения на 18 лет", "YearPassing"));
                    }
                    else
                    {
                        int age = passingDate.Year - birthdate.Year + (passingDate.Month == birthdate.Month ? (passingDate.Day >= birthdate.Day ? 0 : -1) : (passingDate.Month > birthdate.Month ? 0 : -1));
                        if (age < 18)
                        {
                            valid = false;
                            error.AddError(new ValidationFieldError(value, "Год прохождения должен превышать дату рождения на 18 лет", "YearPassing"));
                        }
                    }
                }
            }

            return new ValidationResult(valid, error);
        }

        /// <summary>
        /// Requires an institution, an issue date, a certificate number and a speciality. The issue
        /// date must not be in the future and must fall at least 18 full years after the root
        /// employee's birthdate, when that birthdate is known.
        /// </summary>
        private ValidationResult Validate_CertificateEducation(CertificateEducation value, object root, params object[] args)
        {
            var error = new ValidationClassError(value);
            bool valid = true;

            if (value.Institution == null)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Учебное заведение'", "Institution"));
            }

            if (value.IssueDate == DateTime.MinValue)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Дата получения'", "IssueDate"));
            }

            if (value.IssueDate != DateTime.MinValue && value.IssueDate > DateTime.Today)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Дата получения: дата должна быть не больше текущей", "IssueDate"));
            }

            if (value.IssueDate != DateTime.MinValue)
            {
                var birthdate = default(DateTime);
                if (root is Employee)
                {
                    var employee = root as Employee;
                    if (employee.General != null)
                    {
                        birthdate = employee.General.Birthdate;
                    }
                }

                if (birthdate != DateTime.MinValue)
                {
                    DateTime issueDate = value.IssueDate.Date;
                    if (birthdate.Date > issueDate.Date)
                    {
                        valid = false;
                        error.AddError(new ValidationFieldError(value, "Дата получения должна превышать дату рождения на 18 лет", "IssueDate"));
                    }
                    else
                    {
                        int age = issueDate.Year - birthdate.Year + (issueDate.Month == birthdate.Month ? (issueDate.Day >= birthdate.Day ? 0 : -1) : (issueDate.Month > birthdate.Month ? 0 : -1));
                        if (age < 18)
                        {
                            valid = false;
                            error.AddError(new ValidationFieldError(value, "Дата получения должна превышать дату рождения на 18 лет", "IssueDate"));
                        }
                    }
                }
            }

            if (string.IsNullOrWhiteSpace(value.CertificateNumber))
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Номер сертификата'", "CertificateNumber"));
            }
            
            if (value.Speciality == null)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Специальность'", "Speciality"));
            }

            return new ValidationResult(valid, error);
        }

        /// <summary>
        /// Checks three dates. DateBegin and DateEnd are optional nullable values; DateDocum is
        /// required. Each set date must not be after today and must be at least 18 full years after
        /// the root employee's birthdate, and DateEnd may not be before DateBegin. Type, diploma
        /// number, institution and speciality are required, and missing inputs skip the comparisons
        /// that need them.
        /// </summary>
        private ValidationResult Validate_PostGraduateEducation(PostGraduateEducation value, object root, params object[] args)
        {
            var error = new ValidationClassError(value);
            bool valid = true;
            
            if (value.Type == null)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Тип образования'", "Type"));
            }

            // True only when DateBegin holds a value other than MinValue that lies after today's
            // midnight.
            if (value.DateBegin != null && value.DateBegin.Value != DateTime.MinValue && (value.DateBegin != null && value.DateBegin.Value != DateTime.MinValue) && value.DateBegin.Value > DateTime.Today)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Начало прохождения: дата должна быть не больше текущей", "DateBegin"));
            }

            if (value.DateBegin != null && value.DateBegin.Value != DateTime.MinValue)
            {
                var birthdate = default(DateTime);
                if (root is Employee)
                {
                    var employee = root as Employee;
                    if (employee.General != null)
                    {
                        birthdate = employee.General.Birthdate;
                    }
                }

                if (birthdate != DateTime.MinValue)
                {
                    DateTime dateBegin = value.DateBegin.Value.Date;
                    if (birthdate.Date > dateBegin.Date)
                    {
                        valid = false;
                        error.AddError(new ValidationFieldError(value, "Дата начала прохождения должно превышать дату рождения на 18 лет", "DateBegin"));
                    }
                    else
                    {
                        // Counts full years at the start date. Example: born 1 January 2000 with
                        // start 31 December 2017 gives 17 plus (month 12 > 1, so 0) = 17, below
                        // 18, so an error is added. Start 1 January 2018 gives 18 plus (same
                        // month, equal day, so 0) = 18 and passes.
                        int age = dateBegin.Year - birthdate.Year + (dateBegin.Month == birthdate.Month ? (dateBegin.Day >= birthdate.Day ? 0 : -1) : (dateBegin.Month > birthdate.Month ? 0 : -1));
                        if (age < 18)
                        {
                            valid = false;
                            error.AddError(new ValidationFieldError(value, "Дата начала прохождения должно превышать дату рождения на 18 лет", "DateBegin"));
                        }
                    }
                }
            }

            // DateDocum is a non-nullable DateTime, so MinValue is what marks it as unset.
            if (value.DateDocum == DateTime.MinValue)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Дата получения документа'", "DateDocum"));
            }

            if (value.DateDocum != DateTime.MinValue && value.DateDocum > DateTime.Today)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Дата получения документа: дата должна быть не больше текущей", "DateDocum"));
            }

            if (value.DateDocum != DateTime.MinValue)
            {
                var birthdate = default(DateTime);
                if (root is Employee)
                {
                    var employee = root as Employee;
                    if (employee.General != null)
                    {
                        birthdate = employee.General.Birthdate;
                    }
                }

                if (birthdate != DateTime.MinValue)
                {
                    DateTime dateDocum = value.DateDocum.Date;
                    if (birthdate.Date > dateDocum.Date)
                    {
                        valid = false;
                        error.AddError(new ValidationFieldError(value, "Дата получения документа должна превышать дату рождения на 18 лет", "DateDocum"));
                    }
                    else
                    {
                        int age = dateDocum.Year - birthdate.Year + (dateDocum.Month == birthdate.Month ? (dateDocum.Day >= birthdate.Day ? 0 : -1) : (dateDocum.Month > birthdate.Month ? 0 : -1));
                        if (age < 18)
                        {
                            valid = false;
                            error.AddError(new ValidationFieldError(value, "Дата получения документа должна превышать дату рождения на 18 лет", "DateDocum"));
                        }
                    }
                }
            }

            if (value.DateEnd != null && value.DateEnd.Value != DateTime.MinValue && (value.DateEnd != null && value.DateEnd.Value != DateTime.MinValue) && value.DateEnd.Value > DateTime.Today)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Окончание прохождения: дата должна быть не больше текущей", "DateEnd"));
            }

            if (value.DateEnd != null && value.DateEnd.Value != DateTime.MinValue)
            {
                var birthdate = default(DateTime);
                if (root is Employee)
                {
                    var employee = root as Employee;
                    if (employee.General != null)
                    {
                        birthdate = employee.General.Birthdate;
                    }
                }

                if (birthdate != DateTime.MinValue)
                {
                    DateTime dateEnd = value.DateEnd.Value.Date;
                    if (birthdate.Date > dateEnd.Date)
                    {
                        valid = false;
                        error.AddError(new ValidationFieldError(value, "Дата окончания прохождения должно превышать дату рождения на 18 лет", "DateEnd"));
                    }
                    else
                    {
                        int age = dateEnd.Year - birthdate.Year + (dateEnd.Month == birthdate.Month ? (dateEnd.Day >= birthdate.Day ? 0 : -1) : (dateEnd.Month > birthdate.Month ? 0 : -1));
                        if (age < 18)
                        {
                            valid = false;
                            error.AddError(new ValidationFieldError(value, "Дата окончания прохождения должно превышать дату рождения на 18 лет", "DateEnd"));
                        }
                    }
                }
            }

            // The end may equal the begin. Both dates must be present and not MinValue for this
            // comparison to run.
            if (value.DateEnd != null && value.DateEnd.Value != DateTime.MinValue)
            {
                DateTime? dateBegin = null;
                dateBegin = value.DateBegin;
                if (dateBegin != null && dateBegin.Value != DateTime.MinValue)
                {
                    DateTime dateEnd = value.DateEnd.Value;
                    if (dateEnd.Date < dateBegin.Value.Date)
                    {
                        valid = false;
                        error.AddError(new ValidationFieldError(value, "Дата окончания прохождения меньше даты начала",
                            "DateEnd"));
                    }
                }
            }

            if (string.IsNullOrWhiteSpace(value.DiplomaNumber))
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Номер диплома'", "DiplomaNumber"));
            }

            if (value.Institution == null)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Базовая организация'", "Institution"));
            }

            if (value.Speciality == null)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Специальность'", "Speciality"));
            }

            return new ValidationResult(valid, error);
        }

        /// <summary>
        /// Checks one diploma. Type, institution and speciality are required. Number and series are
        /// required except for type codes 3 and 4, and a true Aim flag requires a territory. The
        /// graduation year must not exceed the current year and must lie at least 14 full years
        /// after the root employee's birthdate.
        /// </summary>
        private ValidationResult Validate_DiplomaEducation(DiplomaEducation value, object root, params object[] args)
        {
            var error = new ValidationClassError(value);
            bool valid = true;

            if (value.Type == null)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Тип образования'", "Type"));
            }

            // The type is converted to long? and compared with 3 and 4. For any other code,
            // DiplomaNumber and DiplomaSerie must each be non-blank, and each is reported on its
            // own.
            if ((long?)value.Type != 3 && ((long?)value.Type != 4) && string.IsNullOrWhiteSpace(value.DiplomaNumber))
            { 
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Номер диплома'", "DiplomaNumber"));
            }
            
            if ((long?)value.Type != 3 && ((long?)value.Type != 4) && string.IsNullOrWhiteSpace(value.DiplomaSerie))
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Серия диплома'", "DiplomaSerie"));
            }

            if (value.Institution == null)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Учебное заведение'", "Institution"));
            }

            if (value.Speciality == null)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Специальность'", "Speciality"));
            }

            // TerritoryRf is required only when Aim is true. A false Aim leaves it optional.
            if (value.Aim && value.TerritoryRf == null)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Субъект РФ по целевому набору'", "TerritoryRf"));
            }

            if (value.YearGraduation > DateTime.Now.Year)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Год окончания: год должен быть не больше текущего", "YearGraduation"));
            }

            if (value.YearGraduation != 0)
            {
                var birthdate = default(DateTime);
                if (root is Employee)
                {
                    var employee = root as Employee;
                    if (employee.General != null)
                    {
                        birthdate = employee.General.Birthdate;
                    }
                }

                if (birthdate != DateTime.MinValue)
                {
                    // As in Validate_Retrainment, using 31 December makes the age equal to
                    // YearGraduation minus the birth year; the threshold here is 14. Example: born
                    // 2000 with year 2013 gives 13 and fails, while 2014 gives 14 and passes.
                    DateTime graduationDate = new DateTime(value.YearGraduation, 12, 31);
                    if (birthdate > graduationDate)
                    {
                        valid = false;
                        error.AddError(new ValidationFieldError(value, "Год окончания должен превышать дату рождения на 14 лет", "YearGraduation"));
                    }
                    else
                    {
                        int age = graduationDate.Year - birthdate.Year + (graduationDate.Month == birthdate.Month ? (graduationDate.Day >= birthdate.Day ? 0 : -1) : (graduationDate.Month > birthdate.Month ? 0 : -1));
                        if (age < 14)
                        {
                            valid = false;
                            error.AddError(new ValidationFieldError(value, "Год окончания должен превышать дату рождения на 14 лет", "YearGraduation"));
                        }
                    }
                }
            }
            
            return new ValidationResult(valid, error);
        }

        /// <summary>
        /// Both dates are required, with MinValue meaning unset, and neither may be after today's
        /// midnight. The end may not fall on an earlier calendar day than the begin; equal days
        /// pass.
        /// </summary>
        private ValidationResult Validate_TimeFact(TimeFact value, object root, params object[] args)
        {
            var error = new ValidationClassError(value);
            bool valid = true;

            if (value.DateBegin == DateTime.MinValue)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Дата начала'", "DateBegin"));
            }

            if (value.DateBegin != DateTime.MinValue && value.DateBegin > DateTime.Today)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Дата начала: дата должна быть не больше текущей", "DateBegin"));
            }

            if (value.DateEnd == DateTime.MinValue)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Дата окончания'", "DateEnd"));
            }

            if (value.DateEnd != DateTime.MinValue && value.DateEnd > DateTime.Today)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Дата окончания: дата должна быть не больше текущей", "DateEnd"));
            }

            if (value.DateEnd != DateTime.MinValue)
            {
                DateTime dateBegin = value.DateBegin;
                if (dateBegin != DateTime.MinValue)
                {
                    if (value.DateEnd.Date < dateBegin.Date)
                    {
                        valid = false;
                        error.AddError(new ValidationFieldError(value, "Дата окончания меньше даты начала",
                            "DateEnd"));
                    }
                }
            }
            
            return new ValidationResult(valid, error);
        }

        /// <summary>
        /// Requires an absence reason, both dates, and an end that is not before the begin. Unlike
        /// Validate_TimeFact, there is no check against today, so future periods are accepted.
        /// </summary>
        private ValidationResult Validate_Vocation(Vocation value, object root, params object[] args)
        {
            var error = new ValidationClassError(value);
            bool valid = true;

            if (value.AbsenceReason == null)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Тип'", "AbsenceReason"));
            }

            if (value.DateBegin == DateTime.MinValue)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Дата начала'", "DateBegin"));
            }

            if (value.DateEnd == DateTime.MinValue)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Дата окончания'", "DateEnd"));
            }

            if (value.DateEnd != DateTime.MinValue)
            {
                DateTime dateBegin = value.DateBegin;
                if (dateBegin != DateTime.MinValue)
                {
                    if (value.DateEnd.Date < dateBegin.Date)
                    {
                        valid = false;
                        error.AddError(new ValidationFieldError(value, "Дата окончания меньше даты начала",
                            "DateEnd"));
                    }
                }
            }
            
            return new ValidationResult(valid, error);
        }

        /// <summary>
        /// Applies the same date rules as Validate_Vocation and also requires a reason. Future
        /// dates are accepted here as well.
        /// </summary>
        private ValidationResult Validate_SkipPayment(SkipPayment value, object root, params object[] args)
        {
            var error = new ValidationClassError(value);
            bool valid = true;

            if (value.DateBegin == DateTime.MinValue)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Дата начала'", "DateBegin"));
            }
            
            if (value.DateEnd == DateTime.MinValue)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Дата окончания'", "DateEnd"));
            }

            if (value.DateEnd != DateTime.MinValue)
            {
                DateTime dateBegin = value.DateBegin;
                if (dateBegin != DateTime.MinValue)
                {
                    if (value.DateEnd.Date < dateBegin.Date)
                    {
                        valid = false;
                        error.AddError(new ValidationFieldError(value, "Дата окончания меньше даты начала",
                            "DateEnd"));
                    }
                }
            }

            if (value.Reason == null)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Причина'", "Reason"));
            }

            return new ValidationResult(valid, error);
        }

        /// <summary>
        /// Checks the identity document and personal numbers. INN is optional but must pass the
        /// 12-digit check when given. SNILS must pass its check when given, and it is required
        /// unless the document type converts to 9. The issue date is required, may not be after
        /// today, and may not precede the root employee's birthdate. Issuer, number, series and
        /// personnel number must be non-blank.
        /// </summary>
        private ValidationResult Validate_DocumentData(DocumentData value, object root, params object[] args)
        {
            var error = new ValidationClassError(value);
            bool valid = true;

            // CheckINN returns true for null or empty input, so a missing INN is accepted.
            // Separators are ignored because only digits are counted. Since 12 is passed, a value
            // with 10 digits fails here.
            if (!CheckINN(value.INN, 12))
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Некорректное значение ИНН", "INN"));
            }

            if (value.Type == null)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Тип документа'", "Type"));
            }

            if (string.IsNullOrWhiteSpace(value.Issued))
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Кем выдан'", "Issued"));
            }

            // IssueDate is nullable here. A value of MinValue passes this required check but is
            // skipped by both comparisons below.
            if (value.IssueDate == null)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Дата выдачи'", "IssueDate"));
            }

            if (value.IssueDate != null && value.IssueDate.Value != DateTime.MinValue)
            {
                var birthdate = default(DateTime);
                if (root is Employee)
                {
                    var employee = root as Employee;
                    if (employee.General != null)
                    {
                        birthdate = employee.General.Birthdate;
                    }
                }

                if (birthdate != DateTime.MinValue)
                {
                    DateTime issueDate = value.IssueDate.Value.Date;
                    if (birthdate.Date > issueDate.Date)
                    {
                        valid = false;
                        error.AddError(new ValidationFieldError(value, "Дата выдачи документа меньше даты рождения",
                            "IssueDate"));
                    }
                }
            }

            if (value.IssueDate != null && (value.IssueDate != null && (value.IssueDate != null && value.IssueDate.Value != DateTime.MinValue) && value.IssueDate.Value > DateTime.Today))
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Дата выдачи: дата должна быть не больше текущей", "IssueDate"));
            }

            if (string.IsNullOrWhiteSpace(value.Number))
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Номер документа'", "Number"));
            }

            if (string.IsNullOrWhiteSpace(value.Serie))
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Серия документа'", "Serie"));
            }

            // An empty SNILS passes CheckSNILS, so its absence is reported only by the next check.
            // A non-empty SNILS with the wrong digit count or a wrong check number fails here.
            if (!CheckSNILS(value.SNILS))
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Некорректный СНИЛС", "SNILS"));
            }

            // For type code 9 SNILS may be blank; any other code needs it.
            if ((long?)value.Type != 9 && string.IsNullOrWhiteSpace(value.SNILS))
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'СНИЛС'", "SNILS"));
            }

            if (string.IsNullOrWhiteSpace(value.TabelNumber))
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Табельный номер'", "TabelNumber"));
            }

            return new ValidationResult(valid, error);
        }

        /// <summary>
        /// Checks the organization-level settings. The organization name, the responsible person
        /// and that person's post are required. OID is required and must match RegexManager's
        /// OIDRegex only when IsVUS is false; when IsVUS is true, OID is not examined at all.
        /// </summary>
        private ValidationResult Validate_UserSettings(UserSettings value, object root, params object[] args)
        {
            var error = new ValidationClassError(value);
            bool valid = true;

            if (string.IsNullOrWhiteSpace(value.OrganizationName))
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Наименование организации'", "OrganizationName"));
            }

            if (!value.IsVUS)
            {
                if (string.IsNullOrWhiteSpace(value.OID))
                {
                    valid = false;
                    error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Уникальный идентификатор организации'", "OID"));
                }

                // An empty OID is not null. It therefore gets the required error above and, if the
                // pattern rejects it, the format error as well.
                if (value.OID != null && !RegexManager.Instance.OIDRegex.IsMatch(value.OID))
                {
                    valid = false;
                    error.AddError(new ValidationFieldError(value, "Некорректный уникальный идентификатор организации", "OID"));
                }
            }
           
            if (string.IsNullOrWhiteSpace(value.ResponsiblePerson))
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Ответственное лицо'", "ResponsiblePerson"));
            }
            
            if (string.IsNullOrWhiteSpace(value.ResponsiblePersonPost))
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Должность ответственного лица'", "ResponsiblePersonPost"));
            }
            
            return new ValidationResult(valid, error);
        }

        /// <summary>
        /// Validates a whole employee record. When it is called through Validate or IsValid with no
        /// root, the employee itself becomes the root, so every nested check that reads the
        /// birthdate finds it in General. Missing required parts are reported: General, Document,
        /// Extended, Organization, and at least one address and one card record. Present parts are
        /// validated recursively, and card records are also checked for overlapping main positions.
        /// </summary>
        private ValidationResult Validate_Employee(Employee value, object root, params object[] args)
        {
            var error = new ValidationClassError(value);
            bool valid = true;

            // A missing General also disables every birthdate-based check in child records, since
            // those checks read the birthdate from the root's General.
            if (value.General == null)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Основные сведения'", "General"));
            }

            if (value.General != null)
            {
                // Passes the shared root on; for a top-level call, that root is this employee.
                var result = Validate<GeneralData>(value.General, root);
                if (!result.IsValid)
                {
                    valid = false;
                    var errorClass = result.AsValidationError() as ValidationClassError;
                    errorClass.Message = "Ошибка валидации класса 'Основные сведения'";
                    errorClass.FieldName = "General";
                    error.AddError(errorClass);
                }
            }

            if (value.Document == null)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Данные документа'", "Document"));
            }

            if (value.Document != null)
            {
                var result = Validate<DocumentData>(value.Document, root);
                if (!result.IsValid)
                {
                    valid = false;
                    var errorClass = result.AsValidationError() as ValidationClassError;
                    errorClass.Message = "Ошибка валидации класса 'Данные документа'";
                    errorClass.FieldName = "Document";
                    error.AddError(errorClass);
                }
            }

            if (value.Extended == null)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Расширенные сведения'", "Extended"));
            }

            if (value.Extended != null)
            {
                var result = Validate<ExtendedData>(value.Extended, root);
                if (!result.IsValid)
                {
                    valid = false;
                    var errorClass = result.AsValidationError() as ValidationClassError;
                    errorClass.Message = "Ошибка валидации класса 'Расширенные сведения'";
                    errorClass.FieldName = "Extended";
                    error.AddError(errorClass);
                }
            }

            // A null list and an empty list both count as missing. The per-item loop below still
            // runs for any non-null list.
            if (value.AddressList == null || value.AddressList.Count < 1)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнены адреса сотрудника", "AddressList"));
            }

            if (value.AddressList != null)
            {
                ValidationClassError listError = null;
                for (int i = 0, count = value.AddressList.Count; i < count; i++)
                {
                    Address item = value.AddressList[i];
                    if (item != null)
                    {
                        var itemResult = Validate<Address>(item, root);
                        if (!itemResult.IsValid)
                        {
                            valid = false;
                            if (listError == null)
                            {
                                listError = new ValidationClassError(value.AddressList, "Ошибка валидации списка 'Адрес'", "AddressList");
                                error.AddError(listError);
                            }
                            listError.AddError(new ValidationListError(itemResult.Error as ValidationClassError, i));
                        }
                    }
                }
            }

            // Awards are optional: a null or empty list is not an error.
            if (value.AwardList != null)
            {
                ValidationClassError listError = null;
                for (int i = 0, count = value.AwardList.Count; i < count; i++)
                {
                    Award item = value.AwardList[i];
                    if (item != null)
                    {
                        var itemResult = Validate<Award>(item, root);
                        if (!itemResult.IsValid)
                        {
                            valid = false;
                            if (listError == null)
                            {
                                listError = new ValidationClassError(value.AwardList, "Ошибка валидации списка 'Награды'", "AwardList");
                                error.AddError(listError);
                            }
                            listError.AddError(new ValidationListError(itemResult.Error as ValidationClassError, i));
                        }
                    }
                }
            }

            // Detects overlapping main positions. Qualifying periods are collected in list order,
            // and each new period is compared with all earlier ones.
            if (value.CardRecordList != null && value.CardRecordList.Count != 0)
            {
                var actualCardList = new List<Tuple<DateTime, DateTime>>();
                int actualCardCount = 0;
                foreach (var item in value.CardRecordList)
                {
                    // Records that are not actual, vacation records, records with another position
                    // type, and records without a begin date are left out of the overlap check
                    // entirely.
                    if (item.IsActual && !item.IsVacation &&
                        item.PositionType != null && item.PositionType.ID == 1 && item.DateBegin != DateTime.MinValue)
                    {
                        DateTime beginItem = item.DateBegin;
                        // A missing end date is treated as open-ended by substituting
                        // DateTime.MaxValue.
                        DateTime endItem = item.DateEnd ?? DateTime.MaxValue;
                        
                        if (actualCardCount != 0)
                        {
                            for (int i = 0; i < actualCardCount; i++)
                            {
                                var actualCard = actualCardList[i];

                                DateTime cardBegin = actualCard.Item1;
                                DateTime cardEnd = actualCard.Item2;
                                // Periods behave as begin-inclusive and end-exclusive. The first
                                // test catches an earlier period that contains the new begin; the
                                // second catches an earlier period that starts inside the new one.
                                // Example: an earlier period from 1 Jan 2010 to 1 Jan 2012 does
                                // not overlap a new start of 1 Jan 2012, because its end is not
                                // after that begin. A new start of 1 Jun 2011 does overlap. Full
                                // DateTime values are compared, time included.
                                if ((cardBegin <= beginItem && cardEnd > beginItem) || ((cardBegin >= beginItem && cardBegin < endItem)))
                                {
                                    valid = false;
                                    error.AddError(new ValidationFieldError(value, 
                                            "Медработник не может работать одновременно на двух и более основных должностях",
                                            "CardRecordList"));
                                    // Stops comparing this item after its first conflict, so one
                                    // item adds at most one overlap error. Each later item that
                                    // conflicts adds its own error, with the same message and
                                    // field.
                                    break;
                                }
                            }
                        }

                        // Every qualifying item is recorded, even one that conflicted, so later
                        // items are compared with it too.
                        actualCardList.Add(new Tuple<DateTime, DateTime>(beginItem, endItem));
                        // Kept equal to actualCardList.Count; the inner loop is bounded by it.
                        actualCardCount++;
                    }
                }
            }

            // This required check comes after the overlap check, so its error appears after any
            // overlap errors in the result.
            if (value.CardRecordList == null || value.CardRecordList.Count < 1)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено личное дело", "CardRecordList"));
            }

            // Each card record is then validated on its own with the same root, which lets
            // Validate_CardRecord pass the Employee to StaffData.CheckWage.
            if (value.CardRecordList != null)
            {
                ValidationClassError listError = null;
                for (int i = 0, count = value.CardRecordList.Count; i < count; i++)
                {
                    CardRecord item = value.CardRecordList[i];
                    if (item != null)
                    {
                        var itemResult = Validate<CardRecord>(item, root);
                        if (!itemResult.IsValid)
                        {
                            valid = false;
                            if (listError == null)
                            {
                                listError = new ValidationClassError(value.CardRecordList, "Ошибка валидации списка 'Личное дело'", "CardRecordList");
                                error.AddError(listError);
                            }
                            listError.AddError(new ValidationListError(itemResult.Error as ValidationClassError, i));
                        }
                    }
                }
            }

            // The remaining lists are optional and follow the address-list pattern. Null items are
            // skipped, a list-level error is created on the first failure, and each failing item
            // is stored with its index.
            if (value.CertificateEducationList != null)
            {
                ValidationClassError listError = null;
                for (int i = 0, count = value.CertificateEducationList.Count; i < count; i++)
                {
                    CertificateEducation item = value.CertificateEducationList[i];
                    if (item != null)
                    {
                        var itemResult = Validate<CertificateEducation>(item, root);
                        if (!itemResult.IsValid)
                        {
                            valid = false;
                            if (listError == null)
                            {
                                listError = new ValidationClassError(value.CertificateEducationList, "Ошибка валидации списка 'Специальность по сертификату специалиста'", "CertificateEducationList");
                                error.AddError(listError);
                            }
                            listError.AddError(new ValidationListError(itemResult.Error as ValidationClassError, i));
                        }
                    }
                }
            }

            if (value.DiplomaEducationList != null)
            {
                ValidationClassError listError = null;
                for (int i = 0, count = value.DiplomaEducationList.Count; i < count; i++)
                {
                    DiplomaEducation item = value.DiplomaEducationList[i];
                    if (item != null)
                    {
                        var itemResult = Validate<DiplomaEducation>(item, root);
                        if (!itemResult.IsValid)
                        {
                            valid = false;
                            if (listError == null)
                            {
                                listError = new ValidationClassError(value.DiplomaEducationList, "Ошибка валидации списка 'Специальность по диплому'", "DiplomaEducationList");
                                error.AddError(listError);
                            }
                            listError.AddError(new ValidationListError(itemResult.Error as ValidationClassError, i));
                        }
                    }
                }
            }

            if (value.PostGraduateEducationList != null)
            {
                ValidationClassError listError = null;
                for (int i = 0, count = value.PostGraduateEducationList.Count; i < count; i++)
                {
                    PostGraduateEducation item = value.PostGraduateEducationList[i];
                    if (item != null)
                    {
                        var itemResult = Validate<PostGraduateEducation>(item, root);
                        if (!itemResult.IsValid)
                        {
                            valid = false;
                            if (listError == null)
                            {
                                listError = new ValidationClassError(value.PostGraduateEducationList, "Ошибка валидации списка 'Послевузовское образование'", "PostGraduateEducationList");
                                error.AddError(listError);
                            }
                            listError.AddError(new ValidationListError(itemResult.Error as ValidationClassError, i));
                        }
                    }
                }
            }

            if (value.QualificationList != null)
            {
                ValidationClassError listError = null;
                for (int i = 0, count = value.QualificationList.Count; i < count; i++)
                {
                    Qualification item = value.QualificationList[i];
                    if (item != null)
                    {
                        var itemResult = Validate<Qualification>(item, root);
                        if (!itemResult.IsValid)
                        {
                            valid = false;
                            if (listError == null)
                            {
                                listError = new ValidationClassError(value.QualificationList, "Ошибка валидации списка 'Квалификационная категория'", "QualificationList");
                                error.AddError(listError);
                            }
                            listError.AddError(new ValidationListError(itemResult.Error as ValidationClassError, i));
                        }
                    }
                }
            }

            if (value.RetrainmentList != null)
            {
                ValidationClassError listError = null;
                for (int i = 0, count = value.RetrainmentList.Count; i < count; i++)
                {
                    Retrainment item = value.RetrainmentList[i];
                    if (item != null)
                    {
                        var itemResult = Validate<Retrainment>(item, root);
                        if (!itemResult.IsValid)
                        {
                            valid = false;
                            if (listError == null)
                            {
                                listError = new ValidationClassError(value.RetrainmentList, "Ошибка валидации списка 'Проф. переподготовка'", "RetrainmentList");
                                error.AddError(listError);
                            }
                            listError.AddError(new ValidationListError(itemResult.Error as ValidationClassError, i));
                        }
                    }
                }
            }

            if (value.SkillImprovementList != null)
            {
                ValidationClassError listError = null;
                for (int i = 0, count = value.SkillImprovementList.Count; i < count; i++)
                {
                    SkillImprovement item = value.SkillImprovementList[i];
                    if (item != null)
                    {
                        var itemResult = Validate<SkillImprovement>(item, root);
                        if (!itemResult.IsValid)
                        {
                            valid = false;
                            if (listError == null)
                            {
                                listError = new ValidationClassError(value.SkillImprovementList, "Ошибка валидации списка 'Повышение квалификации'", "SkillImprovementList");
                                error.AddError(listError);
                            }
                            listError.AddError(new ValidationListError(itemResult.Error as ValidationClassError, i));
                        }
                    }
                }
            }

            if (value.SkipPaymentList != null)
            {
                ValidationClassError listError = null;
                for (int i = 0, count = value.SkipPaymentList.Count; i < count; i++)
                {
                    SkipPayment item = value.SkipPaymentList[i];
                    if (item != null)
                    {
                        var itemResult = Validate<SkipPayment>(item, root);
                        if (!itemResult.IsValid)
                        {
                            valid = false;
                            if (listError == null)
                            {
                                listError = new ValidationClassError(value.SkipPaymentList, "Ошибка валидации списка 'Невыплаты'", "SkipPaymentList");
                                error.AddError(listError);
                            }
                            listError.AddError(new ValidationListError(itemResult.Error as ValidationClassError, i));
                        }
                    }
                }
            }

            if (value.TimeFactList != null)
            {
                ValidationClassError listError = null;
                for (int i = 0, count = value.TimeFactList.Count; i < count; i++)
                {
                    TimeFact item = value.TimeFactList[i];
                    if (item != null)
                    {
                        var itemResult = Validate<TimeFact>(item, root);
                        if (!itemResult.IsValid)
                        {
                            valid = false;
                            if (listError == null)
                            {
                                listError = new ValidationClassError(value.TimeFactList, "Ошибка валидации списка 'Фактически отработанное время'", "TimeFactList");
                                error.AddError(listError);
                            }
                            listError.AddError(new ValidationListError(itemResult.Error as ValidationClassError, i));
                        }
                    }
                }
            }

            if (value.VocationList != null)
            {
                ValidationClassError listError = null;
                for (int i = 0, count = value.VocationList.Count; i < count; i++)
                {
                    Vocation item = value.VocationList[i];
                    if (item != null)
                    {
                        var itemResult = Validate<Vocation>(item, root);
                        if (!itemResult.IsValid)
                        {
                            valid = false;
                            if (listError == null)
                            {
                                listError = new ValidationClassError(value.VocationList, "Ошибка валидации списка 'Отпуска и командировки'", "VocationList");
                                error.AddError(listError);
                            }
                            listError.AddError(new ValidationListError(itemResult.Error as ValidationClassError, i));
                        }
                    }
                }
            }

            // Organization is required here. On CardRecord and StaffEntry it is only validated
            // when present.
            if (value.Organization == null)
            {
                valid = false;
                error.AddError(new ValidationFieldError(value, "Не заполнено обязательное поле 'Организация'", "Organization"));
            }

            if (value.Organization != null)
            {
                var result = Validate<OrganizationInfo>(value.Organization, root);
                if (!result.IsValid)
                {
                    valid = false;
                    var errorClass = result.AsValidationError() as ValidationClassError;
                    errorClass.Message = "Ошибка валидации класса 'Организация'";
                    errorClass.FieldName = "Organization";
                    error.AddError(errorClass);
                }
            }
            
            return new ValidationResult(valid, error);
        }
        #endregion

        /// <summary>
        /// Runs Validate&lt;T&gt; and keeps only the flag. A null root becomes the value itself, so
        /// an explicitly passed root changes which object the birthdate checks read.
        /// </summary>
        public bool IsValid<T>(T value, object root = null, params object[] args) where T: class
        {
            return Validate<T>(value, root ?? value, args).IsValid;
        }

        /// <summary>
        /// Dispatches by the compile-time type argument T, not by the runtime type of value.
        /// Validate&lt;object&gt;(employee) therefore finds no entry, and neither does a call made
        /// with a subclass of a registered type. The delegate receives value, the root and the
        /// extra arguments, which the per-type methods accept but do not read. Every per-type
        /// method reads the members of value directly, so value must not be null.
        /// </summary>
        public ValidationResult Validate<T>(T value, object root = null, params object[] args) where T: class
        {
            // Hashtable returns null for a missing key, and the as cast returns null for a
            // mismatched delegate type. Both cases lead to the exception below.
            var validateFunc = _hash[typeof(T)] as ValidateDelegate<T>;
            if (validateFunc == null)
            {
                throw new NotImplementedException(string.Format("Валидатор для класса '{0}' не реализован", typeof(T).FullName));
            }

            // The root is defaulted here as well, so direct callers of Validate also get value as
            // the root when they pass none.
            return validateFunc(value, root ?? value, args);
        }

        // Проверка ИНН
        public bool CheckINN(string value, int codeLength)
        {
            // Null or empty input counts as valid, so callers decide separately whether the number
            // is required. Whitespace is not treated as empty: a string of spaces has no digits
            // and fails the length test.
            if (string.IsNullOrEmpty(value)) return true;

            // result stays false unless the digit count matches and the check digits agree.
            bool result = false;

            // Оставляем только цифровые символы
            var digits = value.Where(c => char.IsDigit(c)).Select(c => (int) c - '0').ToArray();

            // Only the digit count is tested, after every other character is dropped. A value such
            // as '1234-5678-9012' is therefore treated as its 12 digits.
            if (digits.Length == codeLength)
            {
                // codeLength selects the layout. Only 10 and 12 are handled; any other value takes
                // the 12-digit branch, which reads twelve digits. Validate_DocumentData passes 12.
                if (codeLength == 10)
                {
                    // Если остаток от деления контрольной суммы на 11 равен 10, то контрольное число равно 0.
                    int checkSum = 2*digits[0] + 4*digits[1] + 10*digits[2] + 3*digits[3] + 5*digits[4] + 9*digits[5] +
                                   4*digits[6] + 6*digits[7] + 8*digits[8];

                    // Example: the digits 1,2,3,4,5,6,7,8,9 give the sum 2+8+30+12+25+54+28+48+72
                    // = 279. Since 279 mod 11 = 4, the value '1234567894' passes.
                    checkSum = checkSum%11;
                    checkSum = checkSum == 10 ? 0 : checkSum;

                    // The tenth digit alone is the check digit for the 10-digit form.
                    result = checkSum == digits[9];
                }
                else
                {
                    // Проверка 12-значного ИНН (11-е и 12-е контрольные числа)
                    int checkSum1 = 7*digits[0] + 2*digits[1] + 4*digits[2] + 10*digits[3] + 3*digits[4] + 5*digits[5] +
                                    9*digits[6] + 4*digits[7] + 6*digits[8] + 8*digits[9];

                    // The second check digit is weighted over the first eleven digits, including
                    // the first check digit, so both checks must agree. Example: for
                    // 1,2,3,4,5,6,7,8,9,0 the first sum is 257, and 257 mod 11 = 4. With 4 as the
                    // eleventh digit the second sum is 282, and 282 mod 11 = 7, so '123456789047'
                    // passes.
                    int checkSum2 = 3*digits[0] + 7*digits[1] + 2*digits[2] + 4*digits[3] + 10*digits[4] + 3*digits[5] +
                                    5*digits[6] + 9*digits[7] + 4*digits[8] + 6*digits[9] + 8*digits[10];

                    // A remainder of 10 maps to 0, the same as in the 10-digit branch.
                    checkSum1 = checkSum1%11;
                    checkSum1 = checkSum1 == 10 ? 0 : checkSum1;

                    checkSum2 = checkSum2%11;
                    checkSum2 = checkSum2 == 10 ? 0 : checkSum2;

                    // Both check digits must match; either mismatch returns false.
                    result = checkSum1 == digits[10] && checkSum2 == digits[11];
                }
            }

            // Returns false for a wrong digit count or a failed check, and true only after a
            // successful check.
            return result;
        }

        // Проверка СНИЛС
        public bool CheckSNILS(string value)
        {
            // As in CheckINN, null or empty passes and anything else is reduced to its digits.
            // Nine number digits are followed by a two-digit check number.
            if (string.IsNullOrEmpty(value)) return true;

            bool result = false;

            // Оставляем только цифровые символы
            var digits = value.Where(c => char.IsDigit(c)).Select(c => (int) c - '0').ToArray();

            // Any digit count other than 11 fails.
            if (digits.Length == 11)
            {
                int checkSum = 0;

                // Контрольное число:
                for (var i = 0; i < 9; i++)
                {
                    // Weights run from 9 down to 1 over the first nine digits. Example: the digits
                    // 1,2,3,4,5,6,7,8,9 give 9+16+21+24+25+24+21+16+9 = 165.
                    checkSum += (9 - i)*digits[i];
                }

                // A sum below 100 is used as the check number unchanged. For example, a sum of 3
                // must appear as the final digits 0 and 3.
                if (checkSum >= 100)
                {
                    // A sum of 100 or more is reduced modulo 101, and a remainder of 100 becomes
                    // 0. Example: 165 mod 101 = 64, so the last two digits must be 64. A sum of
                    // exactly 100 or 101 needs 00.
                    checkSum = checkSum%101;
                    checkSum = checkSum == 100 || checkSum == 101 ? 0 : checkSum;
                }

                // The last two digits are read as one two-digit number before the comparison.
                result = checkSum == digits[9]*10 + digits[10];
            }
            return result;
        }

        /// <summary>
        /// Maps each registered Type to its boxed ValidateDelegate. It is filled once in the
        /// constructor and only read afterwards.
        /// </summary>
        private Hashtable _hash;
        /// <summary>
        /// Holds the single instance, which is null until Instance is first read.
        /// </summary>
        private static Validator _instance;

        /// <summary>
        /// The common signature of every per-type method: the object to check, the root passed
        /// through nested calls, and extra arguments. Its class constraint matches the one on
        /// Validate&lt;T&gt; and IsValid&lt;T&gt;.
        /// </summary>
        private delegate ValidationResult ValidateDelegate<T>(T value, object root, params object[] args) where T: class;
    }
}
