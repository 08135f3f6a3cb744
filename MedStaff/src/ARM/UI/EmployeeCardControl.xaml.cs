/*
 * Provides the employee card editor and the checks it runs before saving. IsValid first runs the
 * general control validation. It then rejects an employee that duplicates an existing one,
 * validates the address and award rows, and requires at least one address. If everything passes,
 * it trims the name parts in the model. The event handlers switch fields between required and
 * optional from the selected dictionary values, copy the postal index from the KLADR selection and
 * refresh the registration end-date binding. CheckWarnings collects passport warnings into
 * Warning.
 */
using System.Windows;
using System.Windows.Controls;

using ARMCore;
using ARMCore.UI;
using ARMCore.UI.Controls;

using MedStaff.ARM.Domain;
using MedStaff.ARM.Extensions;

namespace MedStaff.ARM.UI
{
	public partial class EmployeeCardControl : EmployeeEditorControl
	{
		/// <summary>
		/// The getter has side effects. It selects tabs, marks fields invalid, moves focus, shows
		/// message boxes and trims the model's name fields on success. The checks stop at the first
		/// failure.
		/// </summary>
		public override bool IsValid
		{
			get
			{
				if (!ARMCore.UI.ValidationHelper.CheckValid(this))
					return false;

				var validator = Core.Instance.Validator;

				var employee = Employee.__Model;

				// Проверим, не существует ли сотрудника с такими данными
				var sameEmployee = Helper.FindSameEmployee(employee, null, false);
				// The document tab is selected first so the SNILS box is visible before it is
				// marked and focused. With SNILS filled, the error is shown on that box; otherwise
				// it appears in a message box. Either way the found employee's FIO is named.
				if (sameEmployee != null)
				{
					tabDocument.IsSelected = true;

					if (!string.IsNullOrEmpty(employee.Document.SNILS))
					{
						var errorMessage = string.Format("Сотрудник с таким СНИЛС уже существует ({0})", sameEmployee.FIO);
						ARMCore.UI.ValidationHelper.MarkInvalid(txtDocumentSNILS, TextBox.TextProperty, errorMessage);
						// Both logical focus and keyboard focus are moved to the box.
						txtDocumentSNILS.Focus();
						System.Windows.Input.Keyboard.Focus(txtDocumentSNILS);
					}
					else
					{
						var errorMessage = string.Format("Сотрудник с такой серией, номером документа и датой рождения уже существует ({0})",
							sameEmployee.FIO);
						MessageBoxHelper.ShowError(errorMessage, null, MessageBoxButton.OK);
					}

					return false;
				}

				// Адреса
				if (!ARMCore.UI.ValidationHelper.CheckListValid(employee.AddressList, tabAddress, datAddressList, e => IsListItemValid(validator, e, employee.AddressList, tabAddress)))
					return false;

				// Поощрения
				if (!ARMCore.UI.ValidationHelper.CheckListValid(employee.AwardList, tabAwards, datAwardList, e => IsListItemValid(validator, e, employee.AwardList, tabAwards)))
					return false;

				// This runs after row validation, so an invalid address row is reported before the
				// missing-address message.
				if (employee.AddressList.Count == 0)
				{
					tabAddress.IsSelected = true;
					MessageBoxHelper.ShowError("Введите хотя бы один адрес", null, MessageBoxButton.OK);
					return false;
				}

				// удаляем пробелы в начале и конце строки перед сохранением
				employee.General.Surname = TrimString(employee.General.Surname);
				employee.General.Name = TrimString(employee.General.Name);
				employee.General.Patroname = TrimString(employee.General.Patroname);

				return true;
			}
		}

		public EmployeeCardControl()
		{
			InitializeComponent();
		}

		private string TrimString(string value)
		{
			if (value == null)
				return null;
			return value.Trim();
		}

		private void DocumentType_ValueChanged(object sender, RoutedEventArgs e)
		{
			var documentType = (sender as DictionarySelector).Value as DocumentType;
			// SNILS stays required when no type is selected or its ID is anything other than 9.
			var required = documentType == null || documentType.ID != 9;

			ValidationHelper.SetRequired(txtDocumentSNILS, TextBox.TextProperty, required, null);
			ValidationHelper.SetLabelRequired(lblDocumentSNILS, required);
		}

		private void RegistrationDate_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
		{
			// UpdateTarget re-reads the bound source value into the end-date picker after the
			// start date changes.
			dpRegistrationDateEnd.GetBindingExpression(DatePicker.SelectedDateProperty).UpdateTarget();
		}

		private void RegistrationType_ValueChanged(object sender, RoutedEventArgs e)
		{
			var registrationType = (sender as DictionarySelector).Value as RegistrationType;
			// Both date pickers and both labels become required together, only when the selection
			// converts to 2.
			var required = (long?)registrationType == 2;

			ValidationHelper.SetRequired(dpRegistrationDate, DatePicker.SelectedDateProperty, required, null);
			ValidationHelper.SetRequired(dpRegistrationDateEnd, DatePicker.SelectedDateProperty, required, null);
			ValidationHelper.SetLabelRequired(lblRegistrationDate, required);
			ValidationHelper.SetLabelRequired(lblRegistrationDateEnd, required);
		}

		private void KLADR_ValueChanged(object sender, RoutedEventArgs e)
		{
			var kladr = (sender as DictionarySelector).Value as Kladr;
			if (kladr != null && !string.IsNullOrWhiteSpace(kladr.PostIndex))
			{
				// устанавливаем почтовый индекс из кладра
				long postIndex;
				// The index is set only when the text is non-blank and parses as a long, as
				// "123456" gives 123456; otherwise numPostIndex keeps its value.
				if (long.TryParse(kladr.PostIndex, out postIndex))
					numPostIndex.Value = postIndex;
			}
		}

		private void Address_CurrentChanged(object sender, System.EventArgs e)
		{
			// Reuses the start-date handler to refresh the end date for the newly current row; the
			// nulls are safe because that handler ignores its arguments.
			RegistrationDate_SelectedDateChanged(null, null);
		}

		protected override void CheckWarnings()
		{
			var employee = Employee.__Model;

			var sb = new System.Text.StringBuilder();
			string warningText = null;

			// Срок действия паспорта
			if (employee.IsPassportExpired(ref warningText))
				sb.AppendLine(warningText);

			// IsPassportExpired fills warningText through ref. Warning is null when nothing was
			// appended; otherwise it is the text with its trailing newline trimmed.
			Warning = sb.Length == 0 ? null : sb.ToString().Trim();
		}
	}
}
