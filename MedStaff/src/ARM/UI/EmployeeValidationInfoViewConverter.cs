using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;
using MedStaff.ARM.Domain;
using MedStaff.ARM.Valid;

namespace MedStaff.ARM.UI
{
	/// <summary>
	/// Конвертер коллекции сотрудников в <see cref="EmployeeValidationInfo"/>.
	/// </summary>

	public class EmployeeValidationInfoViewConverter : IValueConverter
	{
		/// <summary>
		/// Преобразует источник в цель.
		/// </summary>
		/// <returns>Значение, произведенное конвертером привязки.</returns>
		/// <param name="value">Значение - источник, произведенное исходным значением привязки.</param>
		/// <param name="targetType">Тип цель этой привязки.</param>
		/// <param name="parameter">Используемый параметр.</param>
		/// <param name="culture">Культура - информация для использования.</param>

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Any other input, including null, yields null instead of an empty list.
			if (value is IEnumerable<Employee>)
			{
				var result = new List<EmployeeValidationInfo>();
				var validator = Validator.Instance;

				// Each employee is validated in full on every conversion, so the cost grows with
				// the collection size.
				foreach (var item in value as IEnumerable<Employee>)
				{
					var validationResult = validator.Validate(item);
					result.Add(new EmployeeValidationInfo(item, validationResult.IsValid, EmployeeValidator.GetValidationErrorMessage(validationResult.AsValidationError())));
				}

				return result;
			}
			else
				return null;
		}

		/// <summary>
		/// Преобразует цель в источник.
		/// </summary>
		/// <returns>Значение, которое преобразуется обратно.</returns>
		/// <param name="value">Значение - цель, произведенное целевым значением привязки.</param>
		/// <param name="targetType">Тип источник этой привязки.</param>
		/// <param name="parameter">Используемый параметр.</param>
		/// <param name="culture">Культура - информация для использования.</param>
		/// <exception cref="NotSupportedException"></exception>

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
