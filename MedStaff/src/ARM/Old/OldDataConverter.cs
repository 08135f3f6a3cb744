/*
 * Maps records of the older data model onto the Domain types: user settings, employees with all
 * their nested lists, and staff-table rows. Each public MagicConvert overload builds fresh target
 * objects and copies fields into them. The employee overload passes every nested source list
 * through ConvertList, with a lambda that fills one target item from one source item. Lookup-style
 * values are rebuilt as new objects by the dynamic ConvertDic, which keeps only an ID and a Name,
 * and ValueOrDefault replaces missing nullable values with type defaults. Card records also remap
 * old entry and exit codes onto the newer classification, using fixed IDs and names.
 */
using MedStaff.ARM.Domain;
using System;
using System.Collections.Generic;

namespace MedStaff.ARM.Old {
    /// <summary>
    /// Holds no fields, so one instance can serve any number of conversions in any order.
    /// </summary>
    public class OldDataConverter {
        /// <summary>
        /// OID and organization name fall back to the user's UZ object and then to an empty string,
        /// so they are never null. For example, a null OID with UZ.OID set takes UZ.OID, and a null
        /// UZ gives "". The remaining fields are copied as they are, nulls included.
        /// </summary>
        public UserSettings MagicConvert(User origin) {
            var res = new UserSettings {
                IsVUS = origin.IsFGU,
                OID = origin.OID ?? (origin.UZ == null ? "" : origin.UZ.OID ?? ""),
                OrganizationName = origin.Organization ?? (origin.UZ == null ? "" : origin.UZ.Name ?? ""),
                ResponsiblePerson = origin.FIO,
                ResponsiblePersonPost = origin.Post
            };
            return res;
        }

        /// <summary>
        /// Converts each employee into a new Domain.Employee. Flat source fields are grouped into
        /// the Document, Extended and General parts, and each child collection becomes a list of
        /// Domain items.
        /// </summary>
        public List<Domain.Employee> MagicConvert(List<Employee> list) {
            // A null input list gives null, whereas null child collections inside an employee
            // become empty lists through ConvertList.
            if(list == null) return null;
            var res = new List<Domain.Employee>();
            foreach(var emp in list) {
                // Missing nullable flags and dates such as HasAuto or Birthdate become false or
                // DateTime.MinValue. Sex maps to Female only for ЖЕНСКИЙ, so null or any other
                // value becomes Male. Document fields are read with ?., so a missing Document
                // leaves them null and its Type null.
                var empl = new Domain.Employee {
                    EmployeeID = emp.ID,
                    LastChange = emp.ChangeTime,
                    Document = new DocumentData {
                        INN = emp.INN,
                        Issued = emp.Document?.Issued,
                        IssueDate = emp.Document?.IssueDate,
                        Number = emp.Document?.Number,
                        Serie = emp.Document?.Serie,
                        SNILS = emp.SNILS,
                        TabelNumber = emp.TabelNumber,
                        Type = ConvertDic<Domain.DocumentType>(emp.Document?.Type)
                    },
                    Extended = new ExtendedData {
                        CitezenshipState = ConvertDic<Domain.Citizenship>(emp.CitezenshipState),
                        HasAuto = ValueOrDefault(emp.HasAuto),
                        HasChildren = ValueOrDefault(emp.HasChildren),
                        MarriageState = ConvertDic<Domain.Marriage>(emp.MarriageState),
                        Phone = emp.Phone,
                    },
                    General = new GeneralData {
                        Birthdate = ValueOrDefault(emp.Birthdate),
                        Deathdate = emp.Deathdate,
                        Name = emp.Name,
                        Patroname = emp.Patroname,
                        Sex = emp.Sex == Sex.ЖЕНСКИЙ ? Domain.SexEnum.Female : Domain.SexEnum.Male,
                        Surname = emp.Surname
                    },
                    AddressList = ConvertList<AddressEntity, Address>(emp.Addresses, (a, b) => {
                        a.Apartment = b.Apartment;
                        a.Building = b.Building;
                        a.House = b.House;
                        a.Housing = b.Housing;
                        // Location is chosen by ConvertAddress from whichever of KladrExport, City
                        // or District is present.
                        a.Location = ConvertAddress(b);
                        a.Registration = ConvertDic<Domain.RegistrationType>(b.Registration);
                        a.RegistrationDate = b.RegistrationDate;
                        a.RegistrationDateEnd = b.RegistrationDateEnd;
                        a.Street = b.Street;
                        // The source PostIndex is parsed into a long. Anything that does not
                        // parse, including null or an empty string, is stored as 0: "123456" gives
                        // 123456, while "12-34" gives 0.
                        long ind;
                        if(!long.TryParse(b.PostIndex, out ind))
                            ind = 0;
                        a.PostIndex = ind;
                    }),
                    AwardList = ConvertList<Award, Domain.Award>(emp.EmployeeAwards, (a, b) => {
                        a.AwardNomination = ConvertDic<Domain.Nomination>(b.AwardNomination);
                        a.Issued = ValueOrDefault(b.Issued);
                        a.Name = b.Name;
                        a.Number = b.Number;
                    }),
                    CardRecordList = ConvertList<CardRecord, Domain.CardRecord>(emp.EmployeeRecords, (a, b) => {
                        a.AdditionalLaborAgreement = ConvertDic<Domain.YesNo>(b.AdditionalLaborAgreement);
                        a.Care = ConvertDic<Domain.MedicalCare>(b.Care);
                        a.Conditions = ConvertDic<Domain.MedicalCondition>(b.Conditions);
                        a.DateBegin = ValueOrDefault(b.DateBegin);
                        a.DateEnd = b.DateEnd;
                        a.Military = ConvertDic<Domain.Military>(b.RecordMilitary);
                        a.OrderIn = b.OrderIn;
                        a.OrderOut = b.OrderOut;
                        // Only the organization's name is carried over; no other field of the new
                        // OrganizationInfo is set here.
                        a.Organization = new OrganizationInfo { Name = b.Organisation };
                        a.Population = Convert.ToDouble(b.Population);
                        a.PositionType = ConvertDic<Domain.PositionType>(b.RecordPositionType);
                        a.Post = ConvertDic<Domain.Post>(b.RecordPost);
                        a.PostType = ConvertDic<Domain.Position>(b.RecrodPosition);
                        a.Regime = ConvertDic<Domain.Regime>(b.RecordRegime);
                        a.SubdivisionName = b.Unit;
                        a.SubdivisionType = ConvertDic<Domain.Subdivision>(b.RecordSubdivision);
                        // TypeIn starts as a plain ID/Name copy. The switch below replaces it for
                        // old codes 0 to 7, and any other code keeps the copy with no TypeInAdd or
                        // TypeInGoIn set.
                        a.TypeIn = ConvertDic<Domain.RecordTypeIn>(b.TypeIn);
                        if(b.TypeIn != null) {
                            //0 - прием
                            //1 - прием из той же МО
                            //2 - переход декретный отпуск
                            //3 - переход уход за ребенком до 3х лет
                            //4 - прием после интернатуры
                            //5 - прием после интернатуры целевой
                            //6 - прием из другого регионп
                            //7 - прием из другой страны
                            switch(b.TypeIn.ID) {
                                // Hiring codes set TypeIn to ID 9 and record the kind of hiring in
                                // TypeInAdd. Codes 2 and 3 instead become ID 8, with the kind of
                                // internal movement in TypeInGoIn.
                                case 0:
                                    a.TypeIn = new Domain.RecordTypeIn { ID = 9, Name = "Принят" };
                                    a.TypeInAdd = new RecordTypeInAdd { ID = 5, Name = "Другое" };
                                    break;
                                case 1:
                                    a.TypeIn = new Domain.RecordTypeIn { ID = 9, Name = "Принят" };
                                    a.TypeInAdd = new RecordTypeInAdd { ID = 1, Name = "Из мед. организации данного субъекта Российской Федерации" };
                                    break;
                                case 2:
                                    a.TypeIn = new Domain.RecordTypeIn { ID = 8, Name = "Движение кадров внутри организации" };
                                    a.TypeInGoIn = new RecordTypeMoveInOrg { ID = 1, Name = "Уход в декретный отпуск" };
                                    break;
                                case 3:
                                    a.TypeIn = new Domain.RecordTypeIn { ID = 8, Name = "Движение кадров внутри организации" };
                                    a.TypeInGoIn = new RecordTypeMoveInOrg { ID = 2, Name = "Уход в отпуск по уходу за ребенком" };
                                    break;
                                case 4:
                                    a.TypeIn = new Domain.RecordTypeIn { ID = 9, Name = "Принят" };
                                    a.TypeInAdd = new RecordTypeInAdd { ID = 2, Name = "После окончания интернатуры, ординатуры или аспирантуры в образовательной организации" };
                                    break;
                                // Code 5 maps like code 4, with TypeInAdd ID 2, and differs only
                                // by the TypeInStudTarget flag set to ID 1.
                                case 5:
                                    a.TypeIn = new Domain.RecordTypeIn { ID = 9, Name = "Принят" };
                                    a.TypeInAdd = new RecordTypeInAdd { ID = 2, Name = "После окончания интернатуры, ординатуры или аспирантуры в образовательной организации" };
                                    a.TypeInStudTarget = new Domain.YesNo { ID = 1, Name = "Да" };
                                    break;
                                // For codes 6 and 7, the region or country is also copied from the
                                // source record, next to the fixed TypeInAdd.
                                case 6:
                                    a.TypeIn = new Domain.RecordTypeIn { ID = 9, Name = "Принят" };
                                    a.TypeInAdd = new RecordTypeInAdd { ID = 3, Name = "Поступил на работу из другого субъекта Российской Федерации" };
                                    a.TypeInTerr = ConvertDic<Domain.Territory>(b.TypeInTerr);
                                    break;
                                case 7:
                                    a.TypeIn = new Domain.RecordTypeIn { ID = 9, Name = "Принят" };
                                    a.TypeInAdd = new RecordTypeInAdd { ID = 4, Name = "Поступил на работу из другой страны" };
                                    a.TypeInCountry = ConvertDic<Domain.Country>(b.TypeInCountry);
                                    break;
                            }
                        }
                        // Exit types follow the same pattern: the plain copy survives only for
                        // codes not listed below, such as 2, 3 or 12, which reach the empty
                        // default.
                        a.TypeOut = ConvertDic<Domain.RecordTypeOut>(b.TypeOut);
                        if(b.TypeOut != null) {
                            switch(b.TypeOut.ID) {
                                // Dismissal codes map to TypeOut ID 2, with the reason in
                                // TypeOutDel; codes 5 and 6 become ID 12, with TypeOutGoIn
                                // instead. For example, old code 9 gives TypeOut 2 and TypeOutDel
                                // 8.
                                case 1:
                                    a.TypeOut = new Domain.RecordTypeOut { ID = 2, Name = "Уволен в связи с окончанием трудового договора" };
                                    a.TypeOutDel = new RecordTypeOutDel { ID = 2, Name = "В другое МО данного субъекта Российской Федерации" };
                                    break;
                                case 4:
                                    a.TypeOut = new Domain.RecordTypeOut { ID = 2, Name = "Уволен в связи с окончанием трудового договора" };
                                    a.TypeOutDel = new RecordTypeOutDel { ID = 9, Name = "Другое" };
                                    break;
                                case 5:
                                    a.TypeOut = new Domain.RecordTypeOut { ID = 12, Name = "Движение кадров внутри организации" };
                                    a.TypeOutGoIn = new RecordTypeMoveOutOrg { ID = 1, Name = "Выход из декретного отпуска" };
                                    break;
                                case 6:
                                    a.TypeOut = new Domain.RecordTypeOut { ID = 12, Name = "Движение кадров внутри организации" };
                                    a.TypeOutGoIn = new RecordTypeMoveOutOrg { ID = 2, Name = "Выход из отпуска по уходу за ребенком" };
                                    break;
                                case 7:
                                    a.TypeOut = new Domain.RecordTypeOut { ID = 2, Name = "Уволен в связи с окончанием трудового договора" };
                                    a.TypeOutDel = new RecordTypeOutDel { ID = 6, Name = "По возрасту" };
                                    break;
                                case 8:
                                    a.TypeOut = new Domain.RecordTypeOut { ID = 2, Name = "Уволен в связи с окончанием трудового договора" };
                                    a.TypeOutDel = new RecordTypeOutDel { ID = 7, Name = "По инвалидности" };
                                    break;
                                case 9:
                                    a.TypeOut = new Domain.RecordTypeOut { ID = 2, Name = "Уволен в связи с окончанием трудового договора" };
                                    a.TypeOutDel = new RecordTypeOutDel { ID = 8, Name = "Смерть" };
                                    break;
                                // Codes 10 and 11 also copy the destination territory or country
                                // from the source record.
                                case 10:
                                    a.TypeOut = new Domain.RecordTypeOut { ID = 2, Name = "Уволен в связи с окончанием трудового договора" };
                                    a.TypeOutDel = new RecordTypeOutDel { ID = 3, Name = "В другой субъект Российской Федерации" };
                                    a.TypeOutTerr = ConvertDic<Domain.Territory>(b.TypeOutTerr);
                                    break;
                                case 11:
                                    a.TypeOut = new Domain.RecordTypeOut { ID = 2, Name = "Уволен в связи с окончанием трудового договора" };
                                    a.TypeOutDel = new RecordTypeOutDel { ID = 4, Name = "В другую страну" };
                                    a.TypeOutCountry = ConvertDic<Domain.Country>(b.TypeOutCountry);
                                    break;
                                default:
                                    break;
                            }
                        }
                        a.Wage = Convert.ToDouble(b.Wage);
                    }),
                    CertificateEducationList = ConvertList<SertificateEducation, CertificateEducation>(emp.EmployeeSertificateEducation, (a, b) => {
                        a.CertificateNumber = b.SertificateNumber;
                        a.CertificateSerie = b.SertificateSerie;
                        a.Institution = ConvertDic<Domain.EducationInstitution>(b.IssueOrg);
                        a.IssueDate = ValueOrDefault(b.IssueDate);
                        a.Speciality = ConvertDic<CertificateSpeciality>(b.EducationSpeciality);
                    }),
                    DiplomaEducationList = ConvertList<DiplomaEducation, Domain.DiplomaEducation>(emp.EmployeeSpecialities, (a, b) => {
                        a.Aim = b.Aim;
                        a.DiplomaNumber = b.DiplomaNumber;
                        a.DiplomaSerie = b.DiplomaSerie;
                        a.Institution = ConvertDic<Domain.EducationInstitution>(b.GraduatedFrom);
                        a.Speciality = ConvertDic<Domain.Speciality>(b.GraduationSpeciality);
                        a.TerritoryRf = ConvertDic<Domain.Territory>(b.TerritoryRf);
                        a.Type = ConvertDic<Domain.EducationType>(b.Type);
                        a.YearGraduation = Convert.ToInt32(b.GraduationDate);
                    }),
                    PostGraduateEducationList = ConvertList<PostGraduateEducation, Domain.PostGraduateEducation>(emp.EmployeePostGraduateEducation, (a, b) => {
                        a.Aim = b.Aim;
                        a.DateBegin = ValueOrDefault(b.DateBegin);
                        a.DateDocum = ValueOrDefault(b.DateDocum);
                        a.DateEnd = ValueOrDefault(b.DateEnd);
                        a.Degree = ConvertDic<Domain.AcademicDegree>(b.Degree);
                        a.DiplomaNumber = b.DiplomaNumber;
                        a.DiplomaSerie = b.DiplomaSerie;
                        a.Institution = ConvertDic<Domain.EducationInstitution>(b.BaseOrg);
                        a.Speciality = ConvertDic<CertificateSpeciality>(b.PostGraduationSpeciality);
                        a.TerritoryRf = ConvertDic<Domain.Territory>(b.TerritoryRf);
                        a.Type = ConvertDic<Domain.PostGraduationEducationType>(b.Type);
                    }),
                    QualificationList = ConvertList<Qualification, Domain.Qualification>(emp.EmployeeQualification, (a, b) => {
                        a.Category = ConvertDic<Domain.QualificationCategory>(b.Category);
                        // Only a year strictly between 1900 and 2100 becomes January 1 of that
                        // year. A year of 1900, 2100 or 0 gives DateTime.MinValue.
                        a.DateGet = b.Year > 1900 && b.Year < 2100 ? new DateTime(b.Year, 1, 1) : DateTime.MinValue;
                        a.Speciality = ConvertDic<CertificateSpeciality>(b.Speciality);
                    }),
                    RetrainmentList = ConvertList<Retrainment, Domain.Retrainment>(emp.EmployeeRetrainment, (a, b) => {
                        a.DiplomaNumber = b.DiplomaNumber;
                        a.DiplomaSerie = b.DiplomaSerie;
                        // Math.Round rounds midpoints to the even neighbour, so 6.5 hours becomes
                        // 6 and 7.5 becomes 8, before the value is narrowed to int.
                        a.Hours = Convert.ToInt32(Math.Round(b.Hours));
                        a.Institution = ConvertDic<Domain.EducationInstitution>(b.Organisation);
                        a.Speciality = ConvertDic<CertificateSpeciality>(b.EducationSpeciality);
                        a.YearPassing = Convert.ToInt32(b.TrainingDate);
                    }),
                    SkillImprovementList = ConvertList<SkillImprovement, Domain.SkillImprovement>(emp.EmployeeSkillImprovement, (a, b) => {
                        a.Cycle = b.Cycle;
                        a.DiplomaNumber = b.DiplomaNumber;
                        a.DiplomaSerie = b.DiplomaSerie;
                        a.Hours = Convert.ToInt32(Math.Round(b.Hours));
                        a.Institution = ConvertDic<Domain.EducationInstitution>(b.Organisation);
                        a.IssueDate = ValueOrDefault(b.IssueDate);
                        a.Speciality = ConvertDic<CertificateSpeciality>(b.EducationSpeciality);
                        a.YearPassing = Convert.ToInt32(b.Year);
                    }),
                    SkipPaymentList = ConvertList<SkipPayment, Domain.SkipPayment>(emp.EmployeeSkipPayment, (a, b) => {
                        a.DateBegin = ValueOrDefault(b.DateBegin);
                        a.DateEnd = ValueOrDefault(b.DateEnd);
                        a.Reason = ConvertDic<Domain.SkipPaymentReason>(b.Reason);
                    }),
                    TimeFactList = ConvertList<TimeFact, Domain.TimeFact>(emp.TimeFactList, (a, b) => {
                        a.DateBegin = ValueOrDefault(b.DateBegin);
                        a.DateEnd = ValueOrDefault(b.DateEnd);
                        a.Hours = Convert.ToDouble(b.Hours);
                    }),
                    VocationList = ConvertList<Vocation, Domain.Vocation>(emp.Vocations, (a, b) => {
                        a.AbsenceReason = ConvertDic<Domain.AbsenceType>(b.AbsenceReason);
                        a.DateBegin = ValueOrDefault(b.DateBegin);
                        a.DateEnd = ValueOrDefault(b.DateEnd);
                    })
                };
                res.Add(empl);
            }
            return res;
        }

        /// <summary>
        /// Picks the address location by priority. KladrExport is used through ConvertDic when
        /// present; otherwise City, then District, supplies ID and Name. The result is null when
        /// none is set, and a record with both City and District takes City.
        /// </summary>
        private Domain.Kladr ConvertAddress(AddressEntity origin) {
            if(origin.KladrExport != null)
                return ConvertDic<Domain.Kladr>(origin.KladrExport);
            if(origin.City != null)
                return new Domain.Kladr { ID = origin.City.ID, Name = origin.City.Name };
            if(origin.District != null)
                return new Domain.Kladr { ID = origin.District.ID, Name = origin.District.Name };
            return null;
        }

        public List<Domain.StaffEntry> MagicConvert(List<StaffEntry> list) {
            if(list == null) return null;
            var res = new List<Domain.StaffEntry>();
            foreach(var row in list)
                res.Add(new Domain.StaffEntry {
                    Comment = row.Comment,
                    Post = ConvertDic<Domain.Post>(row.StuffPost),
                    SubdivisionName = row.Unit,
                    SubdivisionType = ConvertDic<Domain.Subdivision>(row.Branch),
                    TotalWage = Convert.ToDouble(row.Quantity)
                });
            return res;
        }

        /// <summary>
        /// Builds a new T2 for each source item and lets the caller's lambda fill it; the lambda
        /// takes the target first and the source second. A null list gives an empty list rather
        /// than null, so Domain collections built here are never null.
        /// </summary>
        private List<T2> ConvertList<T1, T2>(List<T1> list, Action<T2, T1> act) where T1 : class where T2 : class, new() {
            var res = new List<T2>();
            if(list != null) {
                foreach(var item in list) {
                    // Null entries are skipped, so the result can be shorter than the input: [x,
                    // null, y] yields two items.
                    if(item != null) {
                        var obj = new T2();
                        act(obj, item);
                        res.Add(obj);
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Unwraps a nullable, giving default(T) when it is empty: false for bool, 0 for numbers,
        /// DateTime.MinValue for DateTime.
        /// </summary>
        private T ValueOrDefault<T>(T? origin) where T : struct {
            return origin == null ? new T() : origin.Value;
        }

        /// <summary>
        /// Builds a fresh T from any source object exposing ID and Name, bound at run time. A
        /// source without these members throws RuntimeBinderException when run, not a compile
        /// error. Null input returns null.
        /// </summary>
        private T ConvertDic<T>(dynamic origin) where T : class, ARMCore.IDictionary, new() {
            if(origin == null) return null;
            // obj is dynamic, so ID and Name are assigned through run-time binding on the new T
            // instance.
            dynamic obj = new T();
            // The ID is converted with Convert.ToInt64, so int and long source IDs both end up as
            // long.
            obj.ID = Convert.ToInt64(origin.ID);
            // The as cast leaves Name null when the source Name is not a string, instead of
            // throwing.
            obj.Name = origin.Name as String;
            return obj;
        }

        /// <summary>
        /// This overload serves LPU sources: it copies Name and OID into a new OrganizationInfo, or
        /// returns null for null input.
        /// </summary>
        private OrganizationInfo ConvertDic(LPU origin) {
            if(origin == null) return null;
            return new OrganizationInfo {
                Name = origin.Name,
                OID = origin.OID
            };
        }
    }
}
