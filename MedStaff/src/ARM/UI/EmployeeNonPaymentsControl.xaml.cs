/*
 * Provides the editor for an employee's periods without salary payment, vacation periods and
 * actually worked time. IsValid runs the general control validation, then checks each of the three
 * lists in turn and stops at the first invalid one. Each list has a start-date handler that
 * refreshes its end-date picker from the binding source. Each also has a current-row handler that
 * calls that start-date handler when the selected row changes.
 */
using System.Windows.Controls;

using ARMCore.UI;

using MedStaff.ARM.Domain;

namespace MedStaff.ARM.UI
{
	public partial class EmployeeNonPaymentsControl : EmployeeEditorControl
	{
		public override bool IsValid
		{
			get
			{
				if (!ARMCore.UI.ValidationHelper.CheckValid(this))
					return false;

				var validator = Core.Instance.Validator;

				var employee = Employee.__Model;

				// Периоды отсутствия выплаты заработной платы
				if (!ARMCore.UI.ValidationHelper.CheckListValid(employee.SkipPaymentList, tabSkipPayment, datSkipPaymentList, e => IsListItemValid(validator, e, employee.SkipPaymentList, tabSkipPayment)))
					return false;

				// Периоды отпусков
				if (!ARMCore.UI.ValidationHelper.CheckListValid(employee.VocationList, tabVocation, datVocationList, e => IsListItemValid(validator, e, employee.VocationList, tabVocation)))
					return false;

				// Фактически отработанное время
				if (!ARMCore.UI.ValidationHelper.CheckListValid(employee.TimeFactList, tabTimeFact, datTimeFactList, e => IsListItemValid(validator, e, employee.TimeFactList, tabTimeFact)))
					return false;

				return true;
			}
		}

		public EmployeeNonPaymentsControl()
		{
			InitializeComponent();
		}

		private void SkipPayment_DateBegin_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
		{
			// Pulls the bound end date back into the picker once the start date changes.
			dpSkipPaymentDateEnd.GetBindingExpression(DatePicker.SelectedDateProperty).UpdateTarget();
		}

		private void SkipPayment_CurrentChanged(object sender, System.EventArgs e)
		{
			// Calling the start-date handler with nulls works because it uses neither argument; it
			// refreshes the end date for the new current row.
			SkipPayment_DateBegin_SelectedDateChanged(null, null);
		}

		private void Vocation_DateBegin_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
		{
			dpVocationDateEnd.GetBindingExpression(DatePicker.SelectedDateProperty).UpdateTarget();
		}

		private void Vocation_CurrentChanged(object sender, System.EventArgs e)
		{
			// The same refresh is done for the vacation row that has just become current.
			Vocation_DateBegin_SelectedDateChanged(null, null);
		}

		private void TimeFact_DateBegin_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
		{
			dpTimeFactDateEnd.GetBindingExpression(DatePicker.SelectedDateProperty).UpdateTarget();
		}

		private void TimeFact_CurrentChanged(object sender, System.EventArgs e)
		{
			// The same refresh is done for the worked-time row that has just become current.
			TimeFact_DateBegin_SelectedDateChanged(null, null);
		}
	}
}
