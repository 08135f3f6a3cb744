/*
 * Decides whether an Employee matches the search criteria held in two optional sub-filters, a
 * general one and an extended one, and notifies bound views when a filter or the enabled flag is
 * replaced. Check runs the general criteria first and then the extended ones, and stops at the
 * first criterion that fails. Both sub-filters are read through the fields at the moment Check
 * runs, so callers configure FilterGeneral and FilterExtended before calling Check. A single
 * shared instance is reached through Instance. The Validator singleton is taken once at
 * construction and is only used for the INN and SNILS correctness criteria.
 */
using System;
using System.ComponentModel;
using System.Linq;
using MedStaff.ARM.Domain;
using MedStaff.ARM.Valid;

namespace MedStaff.ARM.UI.Filters
{
	/// <summary>
	///     Фильтр для поиска пользователей
	/// </summary>
	public sealed class EmpFilter : INotifyPropertyChanged
	{
		/// <summary>
		/// Cached at construction and used only by CheckExtended for the INN and SNILS correctness
		/// tests.
		/// </summary>
		private readonly Validator _validator;

		/// <summary>
		/// When null, Check skips every extended criterion.
		/// </summary>
		private EmpFilterExtended _filterExtended;

		/// <summary>
		/// When null, Check skips every general criterion, including the name, SNILS and
		/// card-record date tests.
		/// </summary>
		private EmpFilterGeneral _filterGeneral;

		/// <summary>
		/// Backing field for IsEnabled. Check does not read this flag, so it only affects whoever
		/// observes the property.
		/// </summary>
		private bool _isEnabled;

		/// <summary>
		/// Private, so the only way to get an instance is through Instance.
		/// </summary>
		private EmpFilter()
		{
			_validator = Validator.Instance;
		}

		/// <summary>
		///		Расширенный фильтр
		/// </summary>
		public EmpFilterExtended FilterExtended
		{
			get
			{
				return _filterExtended;
			}
			set
			{
				// Raises PropertyChanged only when the new value differs from the stored one under
				// !=, so assigning the same filter again does not refresh listeners.
				if (_filterExtended != value)
				{
					_filterExtended = value;
					OnPropertyChanged("FilterExtended");
				}
			}
		}

		/// <summary>
		///		Общий фильтр
		/// </summary>
		public EmpFilterGeneral FilterGeneral
		{
			get
			{
				return _filterGeneral;
			}
			set
			{
				if (_filterGeneral != value)
				{
					_filterGeneral = value;
					OnPropertyChanged("FilterGeneral");
				}
			}
		}

		/// <summary>
		///		Включён ли фильтр?
		/// </summary>
		public bool IsEnabled
		{
			get
			{
				return _isEnabled;
			}
			set
			{
				// Same change-only notification as the filter properties.
				if (_isEnabled != value)
				{
					_isEnabled = value;
					OnPropertyChanged("IsEnabled");
				}
			}
		}
		#region static members

		/// <summary>
		/// Null until Instance is first read.
		/// </summary>
		private static EmpFilter _instance;

		/// <summary>
		///     Единственный экземпляр этого класса
		/// </summary>
		public static EmpFilter Instance
		{
			get
			{
				// Creates the instance on first access and returns the same object on every later
				// access, so all callers share one filter state.
				return _instance ?? (_instance = new EmpFilter());
			}
		}

		#endregion

		#region INotifyPropertyChanged implementors

		/// <summary>
		/// Raised by OnPropertyChanged with the name of the property that changed.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		#endregion

		#region Private methods

		/// <summary>
		/// Returns false as soon as one criterion set in _filterGeneral fails and true otherwise.
		/// Blank or whitespace text criteria and null selections are treated as "not set", so an
		/// empty general filter accepts every employee.
		/// </summary>
		private bool CheckGeneral(Employee value)
		{
			#region Вставить в общем поиске текст

			// Free-text part matches when it appears as a case-insensitive substring of any one of
			// surname, name or patronymic. Null name parts count as empty strings, which never
			// contain a non-blank part.
			if (!String.IsNullOrWhiteSpace(_filterGeneral.FIOPart))
			{
				var part = _filterGeneral.FIOPart;
				if (
					(value.General.Surname ?? String.Empty).IndexOf(part, StringComparison.InvariantCultureIgnoreCase) < 0
					&& (value.General.Name ?? String.Empty).IndexOf(part, StringComparison.InvariantCultureIgnoreCase) < 0
					&& (value.General.Patroname ?? String.Empty).IndexOf(part, StringComparison.InvariantCultureIgnoreCase) < 0)
				{
					return false;
				}
			}

			#endregion

			#region Фамилия

			if (!String.IsNullOrWhiteSpace(_filterGeneral.Surname))
			{
				// Each of the surname, first-name and patronymic criteria here and below is a
				// case-insensitive substring test against its own field only, and all the ones
				// that are set must hold.
				if ((value.General.Surname ?? String.Empty).IndexOf(_filterGeneral.Surname, StringComparison.InvariantCultureIgnoreCase) < 0)
				{
					return false;
				}
			}

			#endregion

			#region Имя

			if (!String.IsNullOrWhiteSpace(_filterGeneral.FirstName))
			{
				if ((value.General.Name ?? String.Empty).IndexOf(_filterGeneral.FirstName, StringComparison.InvariantCultureIgnoreCase) < 0)
				{
					return false;
				}
			}

			#endregion

			#region Отчество

			if (!String.IsNullOrWhiteSpace(_filterGeneral.Patronymic))
			{
				if ((value.General.Patroname ?? String.Empty).IndexOf(_filterGeneral.Patronymic, StringComparison.InvariantCultureIgnoreCase) < 0)
				{
					return false;
				}
			}

			#endregion

			#region СНИЛС

			if (!String.IsNullOrWhiteSpace(_filterGeneral.SNILS))
			{
				// Unlike the name criteria, SNILS must match the stored value exactly, with no
				// trimming or case folding.
				if (value.Document.SNILS != _filterGeneral.SNILS)
				{
					return false;
				}
			}

			#endregion

			#region Должность, тип подразделения, дата приёма и дата увольнения

			// The date window is applied inside whichever card-record branch below is chosen. The
			// branches are exclusive and checked in order: post and subdivision type together,
			// post only, subdivision type only, then dates only.
			var dateBegin = _filterGeneral.DateBegin;
			var dateEnd = _filterGeneral.DateEnd;
			//Если выбраны и должность и тип подразделения
			if (_filterGeneral.Post != null && _filterGeneral.SubdivisionType != null)
			{
				var post = _filterGeneral.Post.ID;
				var subdivType = _filterGeneral.SubdivisionType.ID;
				var b = false;
				foreach (var cardRecord in value.CardRecordList)
				{
					//Только действующие кадровые записи
					if (cardRecord.IsActual
						&& cardRecord.Post != null && cardRecord.Post.ID == post
						&& cardRecord.SubdivisionType != null && cardRecord.SubdivisionType.ID == subdivType)
					{
						// A record qualifies only if it starts on or after the filter start. For
						// example, a record that begins one day before DateBegin is skipped even
						// if it ends inside the window.
						if (dateBegin.HasValue && cardRecord.DateBegin < dateBegin.Value)
						{
							continue;
						}
						// When DateEnd is set, open-ended records (no DateEnd) are skipped, as are
						// records ending after the filter end, so only employment periods closed
						// inside the window count.
						if (dateEnd.HasValue && (!cardRecord.DateEnd.HasValue || cardRecord.DateEnd.Value > dateEnd.Value))
						{
							continue;
						}
						b = true;
						// One qualifying record is enough, so the loop stops at the first one.
						break;
					}
				}

				// No record matched all of post, subdivision type and date window, so the employee
				// is excluded.
				if (!b)
				{
					return false;
				}
			}
			else
			//Если выбрана только должность
			if (_filterGeneral.Post != null)
			{
				// Same search as above, but only the post ID and the date window are compared, and
				// the record must still be actual.
				var post = _filterGeneral.Post.ID;
				var b = false;
				foreach (var cardRecord in value.CardRecordList)
				{
					//Только действующие кадровые записи
					if (cardRecord.IsActual
						&& cardRecord.Post != null && cardRecord.Post.ID == post)
					{
						if (dateBegin.HasValue && cardRecord.DateBegin < dateBegin.Value)
						{
							continue;
						}
						if (dateEnd.HasValue && (!cardRecord.DateEnd.HasValue || cardRecord.DateEnd.Value > dateEnd.Value))
						{
							continue;
						}
						b = true;
						break;
					}
				}

				if (!b)
				{
					return false;
				}
			}
			else
			//Если выбран только тип подразделения
			if (_filterGeneral.SubdivisionType != null)
			{
				// Same search again, using only the subdivision type ID and the date window.
				var subdivType = _filterGeneral.SubdivisionType.ID;
				var b = false;
				foreach (var cardRecord in value.CardRecordList)
				{
					//Только действующие кадровые записи
					if (cardRecord.IsActual
						&& cardRecord.SubdivisionType != null && cardRecord.SubdivisionType.ID == subdivType)
					{
						if (dateBegin.HasValue && cardRecord.DateBegin < dateBegin.Value)
						{
							continue;
						}
						if (dateEnd.HasValue && (!cardRecord.DateEnd.HasValue || cardRecord.DateEnd.Value > dateEnd.Value))
						{
							continue;
						}
						b = true;
						break;
					}
				}

				if (!b)
				{
					return false;
				}
			}
			else
			//Если не выбрана ни должность, ни тип подразделения, но выбран интервал дат
			if (dateBegin.HasValue || dateEnd.HasValue)
			{
				// With neither post nor subdivision type chosen, any card record counts, including
				// records that are not actual, as long as it fits the date window.
				var b = false;
				foreach (var cardRecord in value.CardRecordList)
				{
					if (dateBegin.HasValue && cardRecord.DateBegin < dateBegin.Value)
					{
						continue;
					}
					if (dateEnd.HasValue && (!cardRecord.DateEnd.HasValue || cardRecord.DateEnd.Value > dateEnd.Value))
					{
						continue;
					}
					b = true;
					break;
				}

				if (!b)
				{
					return false;
				}
			}

			#endregion

			// Reached only when every criterion that was set passed.
			return true;
		}

		/// <summary>
		/// Returns false at the first failing extended criterion. Groups are checked in order:
		/// card-record assignment and work status, INN/SNILS correctness, specialities, document
		/// types, latest years, expiry, and absence of documents.
		/// </summary>
		private bool CheckExtended(Employee value)
		{
			// True only when exactly one of "works" and "fired" is selected. Selecting both or
			// neither gives false, which disables the work-status test.
			var isWorks = (_filterExtended.IsWorks ^ _filterExtended.IsFired);
			#region Должность, тип подразделения, тип назначения

			// If any of the six assignment criteria is chosen, the employee needs at least one
			// card record that passes the status test and equals at least one of the chosen
			// criteria.
			if (_filterExtended.Care != null || _filterExtended.Conditions != null || _filterExtended.PositionType != null
				|| _filterExtended.Post != null || _filterExtended.PostType != null || _filterExtended.SubdivisionType != null)
			{
				if (value.CardRecordList != null && value.CardRecordList.Count > 0)
				{
					var isWorks1 = _filterExtended.IsWorks;
					var isFired = _filterExtended.IsFired;
					var care = (_filterExtended.Care != null) ? (long?) _filterExtended.Care.ID : null;
					var conditions = (_filterExtended.Conditions != null) ? (long?) _filterExtended.Conditions.ID : null;
					var positionType = (_filterExtended.PositionType != null) ? (long?) _filterExtended.PositionType.ID : null;
					var post = (_filterExtended.Post != null) ? (long?) _filterExtended.Post.ID : null;
					var postType = (_filterExtended.PostType != null) ? (long?) _filterExtended.PostType.ID : null;
					var subdivType = (_filterExtended.SubdivisionType != null) ? (long?) _filterExtended.SubdivisionType.ID : null;
					var bool0 = false;
					// With the status test on, "works" keeps only records without DateEnd, and
					// "fired" keeps only records with DateEnd.
					foreach (var cardRecord in value.CardRecordList)
					{
						//Если переключатель включён
						if (isWorks)
						{
							//Если "Работает"
							if (isWorks1 && cardRecord.DateEnd != null)
							{
								continue;
							}
							//Если "Уволен"
							if (isFired && cardRecord.DateEnd == null)
							{
								continue;
							}
						}

						// Criteria are combined with OR within a record. For example, with post P
						// and care C both chosen, a record matching only C is enough to accept the
						// employee.
						var bool1 = false;

						//Есть ли совпадение по Care?
						if (!bool1 && care != null)
						{
							if (cardRecord.Care == care)
							{
								bool1 = true;
							}
						}

						//Похоже, есть условия труда (работы)?
						if (!bool1 && conditions != null)
						{
							if (cardRecord.Conditions == conditions)
							{
								bool1 = true;
							}
						}

						//Похоже, есть тип назначения?
						if (!bool1 && positionType != null)
						{
							if (cardRecord.PositionType == positionType)
							{
								bool1 = true;
							}
						}

						//Похоже, есть должность?
						if (!bool1 && post != null)
						{
							if (cardRecord.Post == post)
							{
								bool1 = true;
							}
						}

						//Похоже, есть тип должности?
						if (!bool1 && postType != null)
						{
							if (cardRecord.PostType == postType)
							{
								bool1 = true;
							}
						}

						//Похоже, есть тип подразделения?
						if (!bool1 && subdivType != null)
						{
							if (cardRecord.SubdivisionType == subdivType)
							{
								bool1 = true;
							}
						}

						if (bool1)
						{
							bool0 = true;
							break;
						}
					}

					// No record satisfied both the status test and any chosen criterion.
					if (!bool0)
					{
						return false;
					}
				}
				else
				{
					// An employee with no card records cannot match an assignment criterion and is
					// excluded.
					return false;
				}
			}
			else
			if (isWorks)
			{
				// Status alone, with no assignment criteria. "Works" needs at least one open
				// record and rejects employees without records.
				if (_filterExtended.IsWorks)
				{
					if (value.CardRecordList.Count > 0)
					{
						if (!value.CardRecordList.Exists(x => x.DateEnd == null))
						{
							return false;
						}
					}
					else
					{
						return false;
					}
				}
				else
				{
					// "Fired" needs every record to be closed. An employee with no records passes
					// this test.
					if (value.CardRecordList.Count > 0)
						if (!value.CardRecordList.TrueForAll(x => x.DateEnd != null))
						{
							return false;
						}
				}
			}

			#endregion

			#region Корректность ИНН и СНИЛС

			//Корректность ИНН
			if (_filterExtended.IncorrectINN)
				if (_validator.CheckINN(value.Document.INN, 12))
				{
					// Each of these flags keeps only employees whose value fails the validator: a
					// value that passes CheckINN (called with 12) or CheckSNILS causes rejection.
					return false;
				}

			//Корректность СНИЛС
			if (_filterExtended.IncorrectSNILS)
				if (_validator.CheckSNILS(value.Document.SNILS))
				{
					return false;
				}

			#endregion

			#region Специальности

			//Специальность в "Диплом об образовании"
			if (_filterExtended.DiplomaEducationSpeciality != null)
			{
				// Each speciality criterion in this region requires at least one entry in the
				// matching document list whose Speciality has the chosen ID. An empty list always
				// rejects.
				if (value.DiplomaEducationList.Count > 0)
				{
					var speciality = _filterExtended.DiplomaEducationSpeciality.ID;
					var bool0 = false;
					foreach (var rec in value.DiplomaEducationList)
					{
						if (rec.Speciality != null && rec.Speciality.ID == speciality)
						{
							bool0 = true;
							break;
						}
					}
					if (!bool0)
					{
						return false;
					}
				}
				else
				{
					return false;
				}
			}

			//Специальность в "Сертификат"
			if (_filterExtended.CertificateEducationSpeciality != null)
			{
				if (value.CertificateEducationList.Count > 0)
				{
					var speciality = _filterExtended.CertificateEducationSpeciality.ID;
					var bool0 = false;
					foreach (var rec in value.CertificateEducationList)
					{
						if (rec.Speciality != null && rec.Speciality.ID == speciality)
						{
							bool0 = true;
							break;
						}
					}
					if (!bool0)
					{
						return false;
					}
				}
				else
				{
					return false;
				}
			}

			//Специальность в "Свидетельство последипломного образования"
			if (_filterExtended.PostGraduateEducationSpeciality != null)
			{
				if (value.PostGraduateEducationList.Count > 0)
				{
					var speciality = _filterExtended.PostGraduateEducationSpeciality.ID;
					var bool0 = false;
					foreach (var rec in value.PostGraduateEducationList)
					{
						if (rec.Speciality != null && rec.Speciality.ID == speciality)
						{
							bool0 = true;
							break;
						}
					}
					if (!bool0)
					{
						return false;
					}
				}
				else
				{
					return false;
				}
			}

			//Специальность в "Диплом о профессиональной переподготовке"
			if (_filterExtended.RetrainmentSpeciality != null)
			{
				if (value.RetrainmentList.Count > 0)
				{
					var speciality = _filterExtended.RetrainmentSpeciality.ID;
					var bool0 = false;
					foreach (var rec in value.RetrainmentList)
					{
						if (rec.Speciality != null && rec.Speciality.ID == speciality)
						{
							bool0 = true;
							break;
						}
					}
					if (!bool0)
					{
						return false;
					}
				}
				else
				{
					return false;
				}
			}

			//Специальность в "Удостоверение о повышении квалификации"
			if (_filterExtended.SkillImprovementSpeciality != null)
			{
				if (value.SkillImprovementList.Count > 0)
				{
					var speciality = _filterExtended.SkillImprovementSpeciality.ID;
					var bool0 = false;
					foreach (var rec in value.SkillImprovementList)
					{
						if (rec.Speciality != null && rec.Speciality.ID == speciality)
						{
							bool0 = true;
							break;
						}
					}
					if (!bool0)
					{
						return false;
					}
				}
				else
				{
					return false;
				}
			}

			//Специальность в "Квалификационная категория или врачебная категория"
			if (_filterExtended.QualificationSpeciality != null)
			{
				if (value.QualificationList.Count > 0)
				{
					var speciality = _filterExtended.QualificationSpeciality.ID;
					var bool0 = false;
					foreach (var rec in value.QualificationList)
					{
						if (rec.Speciality != null && rec.Speciality.ID == speciality)
						{
							bool0 = true;
							break;
						}
					}
					if (!bool0)
					{
						return false;
					}
				}
				else
				{
					return false;
				}
			}

			#endregion

			#region Типы документов

			//Тип документа в "Диплом об образовании"
			if (_filterExtended.DiplomaEducationType != null)
			{
				// Type, degree and category criteria follow the same pattern: some entry must
				// carry the chosen ID, and an empty list rejects.
				if (value.DiplomaEducationList.Count > 0)
				{
					var type = _filterExtended.DiplomaEducationType.ID;
					var bool0 = false;
					foreach (var rec in value.DiplomaEducationList)
					{
						if (rec.Type != null && rec.Type.ID == type)
						{
							bool0 = true;
							break;
						}
					}
					if (!bool0)
					{
						return false;
					}
				}
				else
				{
					return false;
				}
			}

			//Ученая степень в "Свидетельство последипломного образования"
			if (_filterExtended.PostGraduateEducationAcademicDegree != null)
			{
				if (value.PostGraduateEducationList.Count > 0)
				{
					var degree = _filterExtended.PostGraduateEducationAcademicDegree.ID;
					var bool0 = false;
					foreach (var rec in value.PostGraduateEducationList)
					{
						if (rec.Degree != null && rec.Degree.ID == degree)
						{
							bool0 = true;
							break;
						}
					}
					if (!bool0)
					{
						return false;
					}
				}
				else
				{
					return false;
				}
			}

			//Тип документа в "Свидетельство последипломного образования"
			if (_filterExtended.PostGraduateEducationType != null)
			{
				if (value.PostGraduateEducationList.Count > 0)
				{
					var type = _filterExtended.PostGraduateEducationType.ID;
					var bool0 = false;
					foreach (var rec in value.PostGraduateEducationList)
					{
						if (rec.Type != null && rec.Type.ID == type)
						{
							bool0 = true;
							break;
						}
					}
					if (!bool0)
					{
						return false;
					}
				}
				else
				{
					return false;
				}
			}

			//Категория в "Квалификационная категория или врачебная категория"
			if (_filterExtended.QualificationCategory != null)
			{
				if (value.QualificationList.Count > 0)
				{
					var category = _filterExtended.QualificationCategory.ID;
					var bool0 = false;
					foreach (var rec in value.QualificationList)
					{
						if (rec.Category != null && rec.Category.ID == category)
						{
							bool0 = true;
							break;
						}
					}
					if (!bool0)
					{
						return false;
					}
				}
				else
				{
					return false;
				}
			}

			#endregion

			#region Год

			//Год в "Сертификат"
			if (_filterExtended.CertificateEducationYear != null)
			{
				if (value.CertificateEducationList.Count > 0)
				{
					// Only the latest year counts. For example, certificates from years N and N+3
					// with a year filter of N give a maximum of N+3, so the employee is excluded.
					if (value.CertificateEducationList.Max(x => x.IssueDate.Year)
					    != _filterExtended.CertificateEducationYear.Value)
					{
						return false;
					}
				}
				else
				{
					return false;
				}
			}

			//Год в "Квалификационная категория или врачебная категория"
			if (_filterExtended.QualificationYear != null)
			{
				if (value.QualificationList.Count > 0)
				{
					// Compares the most recent DateGet year, as for certificates.
					if (value.QualificationList.Max(x => x.DateGet.Year) != _filterExtended.QualificationYear.Value)
					{
						return false;
					}
				}
				else
				{
					return false;
				}
			}

			//Год в "Удостоверение о повышении квалификации"
			if (_filterExtended.SkillImprovementYear != null)
			{
				if (value.SkillImprovementList.Count > 0)
				{
					// Compares the largest YearPassing, as for certificates.
					if (value.SkillImprovementList.Max(x => x.YearPassing)
					    != _filterExtended.SkillImprovementYear.Value)
					{
						return false;
					}
				}
				else
				{
					return false;
				}
			}

			#endregion

			#region Срок действия

			//Срок действия в "Сертификат"
			if (_filterExtended.CertificateEducationIsExpiredOnDate != null)
			{
				if (value.CertificateEducationList.Count > 0)
				{
					// Keeps employees who have a certificate issued on or before the chosen date D
					// and none issued in the five years up to D. For example, one certificate six
					// years before D passes, while an extra one two years before D rejects.
					var max = _filterExtended.CertificateEducationIsExpiredOnDate.Value;
					var min = max.AddYears(-5);
					if (value.CertificateEducationList.All(x => x.IssueDate > max))
					{
						return false;
					}
					if (value.CertificateEducationList.Any(x => x.IssueDate >= min && x.IssueDate <= max))
					{
						return false;
					}
				}
				else
				{
					return false;
				}
			}

			//Срок действия в "Удостоверение о повышении квалификации"
			if (_filterExtended.SkillImprovementIsExpiredOnDate != null)
			{
				if (value.SkillImprovementList.Count > 0)
				{
					// Same expiry rule as certificates, but on whole years: with D in year Y, any
					// YearPassing from Y-5 through Y rejects.
					var max = _filterExtended.SkillImprovementIsExpiredOnDate.Value.Year;
					var min = max - 5;
					if (value.SkillImprovementList.All(x => x.YearPassing > max))
					{
						return false;
					}
					if (value.SkillImprovementList.Any(x => x.YearPassing >= min && x.YearPassing <= max))
					{
						return false;
					}
				}
				else
				{
					return false;
				}
			}

			//Срок действия в "Квалификационная категория или врачебная категория"
			if (_filterExtended.QualificationCategoryIsExpiredOnDate != null)
			{
				if (value.QualificationList.Count > 0)
				{
					// Same five-year rule on DateGet. Entries with Category 999 are never counted
					// inside the window, and their presence also stops the all-after-D test from
					// rejecting.
					var max = _filterExtended.QualificationCategoryIsExpiredOnDate.Value;
					var min = max.AddYears(-5);
					if (value.QualificationList.All(x => x.DateGet > max && x.Category != 999))
					{
						return false;
					}
					if (value.QualificationList.Any(x => x.DateGet >= min && x.DateGet <= max && x.Category != 999))
					{
						return false;
					}
				}
				else
				{
					return false;
				}
			}

			#endregion

			#region Наличие

			//Наличие в "Сертификат"
			if (_filterExtended.CertificateEducationIsEmpty && value.CertificateEducationList.Count > 0)
			{
				// These flags keep only employees with no entries of that kind at all.
				return false;
			}

			//Наличие в "Удостоверение о повышении квалификации"
			if (_filterExtended.SkillImprovementIsEmpty && value.SkillImprovementList.Count > 0)
			{
				return false;
			}

			#endregion

			// Reached only when every extended criterion that was set passed.
			return true;
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Returns true when the employee passes both sub-filters that are present. With both
		/// sub-filters null, every employee passes.
		/// </summary>
		public bool Check(Employee value)
		{
			// The general criteria run first, so a general failure skips the extended checks
			// entirely.
			if (_filterGeneral != null) if (!CheckGeneral(value)) return false;

			if (_filterExtended != null) if (!CheckExtended(value)) return false;
			return true;

		}

        /// <summary>
        /// Public, so outside code can also raise change notifications for this object under any
        /// property name.
        /// </summary>
        public void OnPropertyChanged(string propertyName)
        {
            // With no subscribers the call does nothing.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }

        }

		#endregion
	}
}
