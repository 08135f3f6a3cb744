/*
 * Code-behind for an employee editor panel that edits six lists of education records: diplomas,
 * certificates, postgraduate studies, retrainments, skill improvements and qualifications. IsValid
 * first checks the control's own bound fields and then checks each list in turn. Event handlers
 * switch fields between required, optional, visible and hidden as selections change, and they
 * stamp newly added items with the current year. CheckWarnings collects expiry messages from the
 * employee model into the Warning property.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using ARMCore.UI;
using ARMCore.UI.Controls;
using ARMCore.UI.Validators;
using MedStaff.ARM.Domain;
using MedStaff.ARM.Extensions;

namespace MedStaff.ARM.UI
{
	public partial class EmployeeEducationControl : EmployeeEditorControl
	{
		/// <summary>
		/// The list checks run only after ValidationHelper.CheckValid(this) passes. Each list check
		/// gets its tab, its grid and a per-item predicate. The first failing list returns false
		/// and the later lists are not checked, so the order of the six calls decides which list
		/// fails first.
		/// </summary>
		public override bool IsValid
		{
			get
			{
				if (ValidationHelper.CheckValid(this))
				{
					// The validator and the model are read once and then captured by all six
					// lambdas.
					var validator = Core.Instance.Validator;
					var employee = Employee.__Model;

					if (!ValidationHelper.CheckListValid<DiplomaEducation>(employee.DiplomaEducationList, tabDiplomaEducation, datDiplomaEducationList, e => IsListItemValid(validator, e, employee.DiplomaEducationList, tabDiplomaEducation)))
						return false;

					if (!ValidationHelper.CheckListValid<CertificateEducation>(employee.CertificateEducationList, tabCertificateEducation, datCertificateEducationList, e => IsListItemValid(validator, e, employee.CertificateEducationList, tabCertificateEducation)))
						return false;

					if (!ValidationHelper.CheckListValid<PostGraduateEducation>(employee.PostGraduateEducationList, tabPostGraduateEducation, datPostGraduateEducationList, e => IsListItemValid(validator, e, employee.PostGraduateEducationList, tabPostGraduateEducation)))
						return false;

					if (!ValidationHelper.CheckListValid<Retrainment>(employee.RetrainmentList, tabRetrainment, datRetrainmentList, e => IsListItemValid(validator, e, employee.RetrainmentList, tabRetrainment)))
						return false;

					if (!ValidationHelper.CheckListValid<SkillImprovement>(employee.SkillImprovementList, tabSkillImprovement, datSkillImprovementList, e => IsListItemValid(validator, e, employee.SkillImprovementList, tabSkillImprovement)))
						return false;

					if (!ValidationHelper.CheckListValid<Qualification>(employee.QualificationList, tabQualification, datQualificationList, e => IsListItemValid(validator, e, employee.QualificationList, tabQualification)))
						return false;

					return true;
				}

				return false;
			}
		}

		public EmployeeEducationControl()
		{
			InitializeComponent();
		}

		protected override void OnEmployeeChanged()
		{
			base.OnEmployeeChanged();
		}

		/// <summary>
		/// The newly added item arrives as e.OriginalSource. If it is of another type, the as-cast
		/// yields null and nothing is set. Otherwise its year is set to the current calendar year.
		/// </summary>
		private void OnNewDiplomaEducation(object sender, RoutedEventArgs e) { var item = e.OriginalSource as DiplomaEducation; if (item != null) item.YearGraduation = DateTime.Today.Year; }
		private void OnNewRetrainment(object sender, RoutedEventArgs e) { var item = e.OriginalSource as Retrainment; if (item != null) item.YearPassing = DateTime.Today.Year; }
		private void OnNewSkillImprovement(object sender, RoutedEventArgs e) { var item = e.OriginalSource as SkillImprovement; if (item != null) item.YearPassing = DateTime.Today.Year; }

		/// <summary>
		/// Click and Checked work as a pair. Click clears the territory value when the chosen
		/// button's Tag is not "true", so a field that is about to be hidden keeps no old value.
		/// Checked then sets visibility and the required state. A null Tag counts as false.
		/// </summary>
		private void DiplomaAim_Click(object sender, RoutedEventArgs e)
		{
			var isEducationAimTreatment = string.Equals((sender as RadioButton).Tag as string, "true", StringComparison.InvariantCultureIgnoreCase);

			if (!isEducationAimTreatment)
				dicDiplomaEducationTerritoryRf.Value = null;
		}

		private void DiplomaAim_Checked(object sender, RoutedEventArgs e)
		{
			var isEducationAimTreatment = string.Equals((sender as RadioButton).Tag as string, "true", StringComparison.InvariantCultureIgnoreCase);

			ValidationHelper.SetRequiredAndVisible(dicDiplomaEducationTerritoryRf, DictionarySelector.ValueProperty, isEducationAimTreatment);
			ValidationHelper.SetLabelRequiredAndVisible(lblDiplomaEducationTerritoryRf, isEducationAimTreatment);
		}

		private void DiplomaEducation_Type_ValueChanged(object sender, RoutedEventArgs e)
		{
			var educationType = (sender as DictionarySelector).Value as EducationType;
			// A null type, or any ID other than 3 or 4 (for example 1), makes the year, number and
			// series fields required. IDs 3 and 4 make those fields optional. Each label is kept
			// in step with its field.
			var isRequired = (educationType == null) || (educationType.ID != 3L && educationType.ID != 4L);

			ValidationHelper.SetRequired(numDiplomaEducationYearGraduation, Int32UpDown.ValueProperty, isRequired);
			ValidationHelper.SetRequired(txtDiplomaEducationDiplomaNumber, TextBox.TextProperty, isRequired);
			ValidationHelper.SetRequired(txtDiplomaEducationDiplomaSerie, TextBox.TextProperty, isRequired);

			ValidationHelper.SetLabelRequired(lblDiplomaEducationYearGraduation, isRequired);
			ValidationHelper.SetLabelRequired(lblDiplomaEducationDiplomaNumber, isRequired);
			ValidationHelper.SetLabelRequired(lblDiplomaEducationDiplomaSerie, isRequired);
		}

		private void PostGraduateAim_Click(object sender, RoutedEventArgs e)
		{
			var isEducationAimTreatment = string.Equals((sender as RadioButton).Tag as string, "true", StringComparison.InvariantCultureIgnoreCase);

			if (!isEducationAimTreatment)
				dicPostGraduateTerritoryRf.Value = null;
		}

		/// <summary>
		/// Unlike the diploma handler, this one sets Visibility directly and then sets the required
		/// state as a separate step.
		/// </summary>
		private void PostGraduateAim_Checked(object sender, RoutedEventArgs e)
		{
			var isEducationAimTreatment = string.Equals((sender as RadioButton).Tag as string, "true", StringComparison.InvariantCultureIgnoreCase);
			var visibility = isEducationAimTreatment ? Visibility.Visible : Visibility.Collapsed;

			dicPostGraduateTerritoryRf.Visibility = visibility;
			lblPostGraduateTerritoryRf.Visibility = visibility;

			ValidationHelper.SetRequired(dicPostGraduateTerritoryRf, DictionarySelector.ValueProperty, isEducationAimTreatment);
			ValidationHelper.SetLabelRequired(lblPostGraduateTerritoryRf, isEducationAimTreatment);
		}

		private void PostGraduate_DateBegin_SelectedDateChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
		{
			// UpdateTarget re-reads the end date from its binding source, so the end picker shows
			// the current source value once the begin date has changed.
			dpPostGraduateDateEnd.GetBindingExpression(DatePicker.SelectedDateProperty).UpdateTarget();
		}

		void PostGraduate_CurrentChanged(object sender, EventArgs e)
		{
			// The refresh ignores its arguments, so it can be reused with nulls whenever the
			// current postgraduate item changes.
			PostGraduate_DateBegin_SelectedDateChanged(null, null);
		}

		private void Qualification_Category_ValueChanged(object sender, RoutedEventArgs e)
		{
			var qualificationCategory = (sender as DictionarySelector).Value as QualificationCategory;
			// A null category, or any ID other than 999, makes the speciality field required. ID
			// 999 makes it optional.
			var isRequired = (qualificationCategory == null) || (qualificationCategory.ID != 999L);

			ValidationHelper.SetRequired(dicQualificationSpeciality, DictionarySelector.ValueProperty, isRequired);
			ValidationHelper.SetLabelRequired(lblQualificationSpeciality, isRequired);
		}

		protected override void CheckWarnings()
		{
			var employee = Employee.__Model;
			var sb = new StringBuilder();

			// One warning variable is passed by ref to all three checks. A line is appended only
			// when a check returns true.
			string warning = null;
			if (employee.IsCertificateEducationExpired(ref warning))
			{
				sb.AppendLine(warning);
			}

			if (employee.IsSkillImprovementExpired(ref warning))
			{
				sb.AppendLine(warning);
			}

			if (employee.IsQualificationCategoryExpired(ref warning))
			{
				sb.AppendLine(warning);
			}

			// If no check returned true, Warning is set to null. Otherwise Trim removes the
			// trailing newline left by the last AppendLine.
			Warning = sb.Length == 0 ? null : sb.ToString().Trim();
		}
	}
}
