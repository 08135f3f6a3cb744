using System;
using System.Globalization;
using System.Windows.Data;

namespace MedStaff.ARM.UI
{
	/// <summary>
	/// Конвертер для форматирования числительных.
	/// </summary>

	public class TotalConverter : IValueConverter
	{
		#region Fields

		private string _format;
		private string[] _wordForms;

		#endregion Fields

		#region Properties

		/// <summary>
		/// Строка форматирования.
		/// </summary>
		public string StringFormat
		{
			get { return _format; }
			set { _format = value; }
		}

		/// <summary>
		/// Словоформы для числительного.
		/// </summary>
		/// <remarks>
		/// Строка, содержащая все формы числительного. 
		/// Формы указаны в виде слов с разделителем |, в порядке следования в строке форматирования. 
		/// Внутри каждого отдельного элемента формы указываются через запятую.
		/// </remarks>
		public string WordForms
		{
			get
			{
				return _wordForms == null ? null : string.Join("|", _wordForms);
			}
			set
			{
				// Null is stored as a single empty element, not as null, which avoids a null
				// reference in Convert. An empty value still matches none of the 3 or 6 form
				// cases.
				_wordForms = (value ?? "").Split('|');
			}
		}

		#endregion Properties

		#region Methods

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
			// A null value is formatted as 0.
			var result = 0;
			if (value != null)
				result = System.Convert.ToInt32(value);

			// Placeholder {0} is always the number, and {1}, {2}… are the word forms, one per
			// group of three. For example, with forms "день,дня,дней" and format "{0} {1}", 5
			// gives "5 дней". The group is chosen by Helper.WordForm.
			if (_wordForms.Length == 3)
				return string.Format(_format, result, Helper.WordForm(result, _wordForms[0], _wordForms[1], _wordForms[2]));
			else if (_wordForms.Length == 6)
				return string.Format(_format, result, Helper.WordForm(result, _wordForms[0], _wordForms[1], _wordForms[2]), Helper.WordForm(result, _wordForms[3], _wordForms[4], _wordForms[5]));
			else
			{
				// Leftover forms beyond a multiple of three are ignored. For 7 forms, count is 2
				// and the seventh form is unused.
				var count = _wordForms.Length / 3;
				var args = new object[count + 1];
				var k = 0;

				args[0] = result;

				for (var i = 1; i <= count; i++)
					args[i] = Helper.WordForm(result, _wordForms[k++], _wordForms[k++], _wordForms[k++]);

				return string.Format(_format, args);
			}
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

		#endregion Methods
	}
}
