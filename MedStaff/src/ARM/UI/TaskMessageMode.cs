namespace MedStaff.ARM.UI
{
	/// <summary>
	/// Режим сообщения о результате задачи.
	/// </summary>
	public enum TaskMessageMode
	{
		/// <summary>
		/// Не требуется.
		/// </summary>
		None,

		/// <summary>
		/// Информационное сообщение.
		/// </summary>
		Message,

		/// <summary>
		/// Сообщение об успешном завершении.
		/// </summary>
		Success,

		/// <summary>
		/// Сообщение об ошибке.
		/// </summary>
		Error,

		/// <summary>
		/// Сложное сообщение на разные случаи, например, ошибка + информация о месте размещения сообщения на сервере
		/// </summary>
		Complex,
	}
}
