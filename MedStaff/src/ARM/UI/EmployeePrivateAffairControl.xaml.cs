/*
 * Edits an employee's card records. It shows, hides and requires fields according to the selected
 * entry and exit types, and clears values that no longer apply. It also checks that primary posts
 * do not overlap in time and that the total rate per post stays within the staffing schedule. The
 * StaffData singleton, kept in _staffData, supplies vacation status, employee rates and schedule
 * rates. The dictionary value-change handlers all funnel into CheckRecord, while IsValid runs its
 * checks in a fixed order and stops at the first failure.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using ARMCore;
using ARMCore.UI;
using ARMCore.UI.Controls;
using MedStaff.ARM.Domain;
using MedStaff.ARM.Valid;

namespace MedStaff.ARM.UI
{
	/// <summary>
	/// Interaction logic for EmployeePrivateAffairControl.xaml
	/// </summary>

	public partial class EmployeePrivateAffairControl : EmployeeEditorControl
	{
		#region Fields

		/// <summary>
		/// Assigned from StaffData.Instance in the constructor; GetDictionaryKey and IsWageExcess
		/// read it, so neither may run before construction finishes.
		/// </summary>
		private StaffData _staffData;

		#endregion Fields

		#region Properties

		/// <summary>
		/// Некорректно заполнен контрол.
		/// </summary>
		public override bool IsValid
		{
			// The getter has UI side effects on failure: it switches tabs, selects the offending
			// record, shows a message box, marks the control invalid and moves focus. Reading it
			// is therefore not a passive query.
			get
			{
				if (!ValidationHelper.CheckValid(this))
					return false;

				var validator = Core.Instance.Validator;
				var item = Employee.__Model;

				CardRecord record = null;
				string error = null;

				// The overlap check runs before the per-record list validation, so an overlap is
				// reported even when individual records are otherwise valid.
				if (IsManyPrimaryPosts(item, out record))
				{
					tabWage.IsSelected = true;
					datCardRecordList.SelectedItem = record;

					error = "Медработник не может работать одновременно на двух и более основных должностях";
					MessageBoxHelper.ShowError(error);
					ValidationHelper.MarkInvalid(dicPositionType, DictionarySelector.ValueProperty, error);

					dicPositionType.Focus();

					return false;
				}

				if (!ValidationHelper.CheckListValid(item.CardRecordList, new[] { tabGeneral }, datCardRecordList, e => IsListItemValid(validator, e, item.CardRecordList, tabGeneral)))
					return false;

				// The rate check runs last and only once every record has passed list validation.
				if (IsWageExcess(item, out record, out error))
				{
					tabWage.IsSelected = true;
					datCardRecordList.SelectedItem = record;

					MessageBoxHelper.ShowError(error);
					ValidationHelper.MarkInvalid(numWage, DoubleUpDown.ValueProperty, error);

					numWage.Focus();

					return false;
				}

				return true;
			}
		}

		#endregion Properties

		#region Construct and Destruct

		public EmployeePrivateAffairControl()
		{
			InitializeComponent();

			_staffData = StaffData.Instance;
		}

		#endregion Construct and Destruct

		#region Methods

		/// <summary>
		/// A newly created record gets the organization from the current user settings before it is
		/// edited.
		/// </summary>
		private void OnNewCardRecord(object sender, RoutedEventArgs e)
		{
			var record = e.OriginalSource as CardRecord;
			if (record != null)
				record.Organization = Core.Instance.UserSettings.GetOrganizationInfo();
		}

		/// <summary>
		/// Passing nulls is harmless because the date handler ignores its arguments and only
		/// refreshes the end-date picker.
		/// </summary>
		private void Record_CurrentChanged(object sender, EventArgs e)
		{
			DateBegin_SelectedDateChanged(null, null);	// Обновление дат окончания трудового договора
		}

		/// <summary>
		/// Derives visibility flags from the IDs of TypeIn, TypeInAdd, TypeOut and TypeOutDel, then
		/// clears every field whose branch is inactive, and finally sets visibility and required
		/// state. TypeOut is examined only when TypeIn is set. Example: with TypeIn ID 9 and
		/// TypeInAdd ID 3, vsTypeIn8 and vsLiveTown become true, so TypeInAdd and TypeInTerr stay,
		/// while TypeInStudType, TypeInStudTarget, TypeInCountry and TypeInGoIn are set to null.
		/// </summary>
		private void CheckRecord()
		{
			var record = datCardRecordList.SelectedItem as CardRecord;
			if (record != null)
			{
				bool haveTypeIn = false, requeredDateBegin = false, vsIsActive = false, vsLiveTown = false;
				bool vsTypeIn8 = false, vsTypeInAdd = false;
				bool havetypeOut = false, vsTypeOutDel = false;
				bool vsTypeOutDel3 = false, vsTypeOutDel4 = false, vsTypeOut2 = false;

				if (record.TypeIn != null)
				{
					haveTypeIn = true;
					switch (record.TypeIn.ID)
					{
						case 8: requeredDateBegin = true; break;
						case 9:
							vsTypeIn8 = true;
							if (record.TypeInAdd != null)
								switch (record.TypeInAdd.ID)
								{
									case 2: vsIsActive = true; break;
									case 3: vsLiveTown = true; break;
									case 4: vsTypeInAdd = true; break;
								}
							break;
					}

					if (record.TypeOut != null)
					{
						havetypeOut = true;
						switch (record.TypeOut.ID)
						{
							case 2: 
							case 3: 
								vsTypeOutDel = true;
								if (record.TypeOutDel != null)
									switch (record.TypeOutDel.ID)
									{
										case 3: vsTypeOutDel3 = true; break;
										case 4: vsTypeOutDel4 = true; break;
									}
								break;
							case 12: vsTypeOut2 = true; break;
						}
					}
				}

				// Clearing precedes the visibility updates so hidden fields never keep stale
				// values that would still be saved. Without TypeIn, TypeOut is also dropped, and
				// so are the exit fields below, because havetypeOut stays false.
				if (!haveTypeIn)
				{
					record.DateBegin = DateTime.MinValue;
					record.OrderIn = null;
					record.TypeOut = null;
				}
				if (!vsTypeIn8)
				{
					record.TypeInAdd = null;
				}
				if (!vsIsActive)
				{
					record.TypeInStudType = null;
					record.TypeInStudTarget = null;
				}
				if (!vsLiveTown)
				{
					record.TypeInTerr = null;
				}
				if (!vsTypeInAdd)
				{
					record.TypeInCountry = null;
				}
				if (!requeredDateBegin)
				{
					record.TypeInGoIn = null;
				}
				if (!havetypeOut)
				{
					record.DateEnd = null;
					record.OrderOut = null;
				}
				if (!vsTypeOutDel)
				{
					record.TypeOutDel = null;
				}
				if (!vsTypeOutDel3)
				{
					record.TypeOutTerr = null;
				}
				if (!vsTypeOutDel4)
				{
					record.TypeOutCountry = null;
				}
				if (!vsTypeOut2)
				{
					record.TypeOutGoIn = null;
				}


				ValidationHelper.SetRequiredAndVisible(dpDateBegin, DatePicker.SelectedDateProperty, haveTypeIn);
				ValidationHelper.SetLabelRequiredAndVisible(lblDateBegin, haveTypeIn);
				ValidationHelper.SetRequiredAndVisible(txtOrderIn, TextBox.TextProperty, haveTypeIn);
				ValidationHelper.SetLabelRequiredAndVisible(lblOrderIn, haveTypeIn);

				ValidationHelper.SetRequiredAndVisible(dicTypeInAdd, DictionarySelector.ValueProperty, vsTypeIn8);
				ValidationHelper.SetLabelRequiredAndVisible(lblTypeInAdd, vsTypeIn8);

				ValidationHelper.SetRequiredAndVisible(dicTypeInStudType, DictionarySelector.ValueProperty, vsIsActive);
				ValidationHelper.SetLabelRequiredAndVisible(lblTypeInStudType, vsIsActive);
				// The target field is shown together with the study type but is not marked
				// required, although its label uses the required-style helper.
				ValidationHelper.SetVisible(dicTypeInStudTarget, vsIsActive);
				ValidationHelper.SetLabelRequiredAndVisible(lblTypeInStudTarget, vsIsActive);

				ValidationHelper.SetRequiredAndVisible(dicTypeInTerr, DictionarySelector.ValueProperty, vsLiveTown);
				ValidationHelper.SetLabelRequiredAndVisible(lblTypeInTerr, vsLiveTown);
				ValidationHelper.SetRequiredAndVisible(dicTypeInCountry, DictionarySelector.ValueProperty, vsTypeInAdd);
				ValidationHelper.SetLabelRequiredAndVisible(lblTypeInCountry, vsTypeInAdd);
				ValidationHelper.SetRequiredAndVisible(dicTypeInGoIn, DictionarySelector.ValueProperty, requeredDateBegin);
				ValidationHelper.SetLabelRequiredAndVisible(lblTypeInGoIn, requeredDateBegin);

				// The exit type selector is shown whenever an entry type exists, but it is never
				// made required.
				ValidationHelper.SetVisible(dicTypeOut, haveTypeIn);
				ValidationHelper.SetVisible(lblTypeOut, haveTypeIn);

				ValidationHelper.SetRequiredAndVisible(dpDateEnd, DatePicker.SelectedDateProperty, havetypeOut);
				ValidationHelper.SetLabelRequiredAndVisible(lblDateEnd, havetypeOut);
				ValidationHelper.SetRequiredAndVisible(txtOrderOut, TextBox.TextProperty, havetypeOut);
				ValidationHelper.SetLabelRequiredAndVisible(lblOrderOut, havetypeOut);

				ValidationHelper.SetRequiredAndVisible(dicTypeOutDel, DictionarySelector.ValueProperty, vsTypeOutDel);
				ValidationHelper.SetLabelRequiredAndVisible(lblTypeOutDel, vsTypeOutDel);
				ValidationHelper.SetRequiredAndVisible(dicTypeOutTerr, DictionarySelector.ValueProperty, vsTypeOutDel3);
				ValidationHelper.SetLabelRequiredAndVisible(lblTypeOutTerr, vsTypeOutDel3);
				ValidationHelper.SetRequiredAndVisible(dicTypeOutCountry, DictionarySelector.ValueProperty, vsTypeOutDel4);
				ValidationHelper.SetLabelRequiredAndVisible(lblTypeOutCountry, vsTypeOutDel4);
				ValidationHelper.SetRequiredAndVisible(dicTypeOutGoIn, DictionarySelector.ValueProperty, vsTypeOut2);
				ValidationHelper.SetLabelRequiredAndVisible(lblTypeOutGoIn, vsTypeOut2);
			}
		}

		private void TypeIn_ValueChanged(object sender, RoutedEventArgs e)
		{
			CheckRecord();
		}

		private void TypeInAdd_ValueChanged(object sender, RoutedEventArgs e)
		{
			CheckRecord();
		}

		private void TypeOut_ValueChanged(object sender, RoutedEventArgs e)
		{
			CheckRecord();
		}

		private void TypeOutDel_ValueChanged(object sender, RoutedEventArgs e)
		{
			CheckRecord();
		}

		private void DateBegin_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
		{
			// Forces the end-date picker to re-read its bound source, so a value that depends on
			// the start date is redisplayed.
			dpDateEnd.GetBindingExpression(DatePicker.SelectedDateProperty).UpdateTarget();
		}

		/// <summary>
		/// Returns null with no employee and the plain DictionaryKey for an employee on vacation.
		/// Otherwise it prefixes "Staff_" only when the control's DataContext is an actual
		/// CardRecord.
		/// </summary>
		private object GetDictionaryKey(DictionarySelector control)
		{
			if (Employee == null)
				return null;

			if (_staffData.IsEmployeeVacation(Employee.__Model))
				return control.DictionaryKey;

			var record = control.DataContext as CardRecord;
			return record != null && record.IsActual ? "Staff_" + control.DictionaryKey : control.DictionaryKey;
		}

		/// <summary>
		/// Only actual, non-vacation records with PositionType ID 1, a set DateBegin and a Post
		/// take part; a missing DateEnd counts as open-ended (DateTime.MaxValue). A record
		/// conflicts if an earlier interval contains its start, or if an earlier interval starts
		/// inside its own [begin, end). Example: an earlier record covering days 1–10 conflicts
		/// with a new one starting on day 5, but not with one starting on day 10, since the end is
		/// exclusive. The later record of the pair is returned, and last always equals
		/// intervals.Count.
		/// </summary>
		private bool IsManyPrimaryPosts(Employee value, out CardRecord record)
		{
			if (value.CardRecordList != null && value.CardRecordList.Count > 0)
			{
				var intervals = new List<Tuple<DateTime, DateTime>>();
				var last = 0;

				foreach (var item in value.CardRecordList)
				{
					if (!item.IsActual || item.IsVacation || item.PositionType == null || item.PositionType.ID != 1 || item.DateBegin == DateTime.MinValue || item.Post == null)
						continue;

					var end = item.DateEnd.HasValue ? item.DateEnd.Value : DateTime.MaxValue;
					if (last > 0)
						for (var i = 0; i < last; i++)
						{
							var prev = intervals[i];
							if (prev.Item1 <= item.DateBegin && prev.Item2 > item.DateBegin || prev.Item1 >= item.DateBegin && prev.Item1 < end)
							{
								record = item;
								return true;
							}
						}

					intervals.Add(Tuple.Create(item.DateBegin, end));
					last++;
				}
			}

			record = null;
			return false;
		}

		/// <summary>
		/// Compares the summed rate per post ID, computed from the employees returned by
		/// GetEmployeesWithCurrent, against the staffing-schedule rate. A post absent from either
		/// dictionary counts as 0, so any positive rate on a post missing from the schedule is an
		/// excess. Example: a rate of 1.5 against 1 returns the first record with that post.
		/// Numbers are formatted with the invariant culture, so a decimal point is always '.'.
		/// </summary>
		private bool IsWageExcess(Employee value, out CardRecord record, out string message)
		{
			if (value.CardRecordList != null && value.CardRecordList.Count > 0)
			{
				var wages = _staffData.GetEmployeeWages(GetEmployeesWithCurrent(value));
				var stavkas = _staffData.StaffWages;

				foreach (var item in value.CardRecordList)
				{
					var post = item.Post;
					if (post == null)
						continue;

					var postId = post.ID;
					double wage, stavka;
					if (!wages.TryGetValue(postId, out wage))
						wage = 0;
					if (!stavkas.TryGetValue(postId, out stavka))
						stavka = 0;

					if (wage > stavka)
					{
						record = item;
						message = string.Format("Количество ставок по должности \"{1}\": {2}.{0}Количество ставок в штатном расписании: {3}.", Environment.NewLine, post.GetName(), wage.ToString(CultureInfo.InvariantCulture), stavka.ToString(CultureInfo.InvariantCulture));
						return true;
					}
				}
			}

			record = null;
			message = null;
			return false;
		}

		#endregion Methods
	}
}
