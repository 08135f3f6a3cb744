namespace MedStaff.Errors
{
	using System.Collections.Generic;
	using System.Text.RegularExpressions;
	using MedStaff.Domain;

	/// <summary>
	/// Собирает ошибки проверки карточки: каждый код один раз, в порядке обнаружения.
	/// </summary>
	public class ErrorWriter : IErrorWriter
	{
		public IList<Error> list = new List<Error>();

		public bool Exists(IList<Error> l, Error e)
		{
			return l.Contains(e);
		}

		/// <summary>
		/// skip = true - условие выполнено, ошибки нет
		/// </summary>
		public void Write(Error e, bool skip)
		{
			if (!skip && !Exists(list, e))
			{
				list.Add(e);
			}
		}

		/// <summary>
		/// Тексты ошибок: имя кода, разбитое на слова ("НеУказанаФамилия" - "Не указана фамилия")
		/// </summary>
		public IList<string> ErrorsList()
		{
			List<string> result = new List<string>();
			foreach (Error e in list)
			{
				string[] words = Regex.Replace(e.ToString(), "(?<=[а-яёa-z0-9])(?=[А-ЯЁA-Z])|(?<=[А-ЯЁA-Z])(?=[А-ЯЁA-Z][а-яёa-z])", " ").Split(' ');
				for (int i = 1; i < words.Length; i++)
				{
					// Сокращения (СНИЛС, КЛАДР, РФ) остаются прописными
					if (words[i].Length == 1 || words[i] != words[i].ToUpper())
					{
						words[i] = words[i].ToLower();
					}
				}
				result.Add(string.Join(" ", words));
			}
			return result;
		}
	}
}
