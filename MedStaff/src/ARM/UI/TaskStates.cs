namespace MedStaff.ARM.UI
{
	using ServiceCore;

	/// <summary>
	/// Состояние задачи.
	/// </summary>
	public enum TaskStates
	{
		/// <summary>
		///  неопределено.
		/// </summary>
		[Description(null)]
		None,

		/// <summary>
		/// В работе.
		/// </summary>
		[Description("В работе")]
		Current,

		/// <summary>
		/// Ошибка.
		/// </summary>
		[Description("Завершено с ошибкой")]
		Error,

		/// <summary>
		/// Успешно завершено.
		/// </summary>
		[Description("Завершено успешно")]
		Success,

		/// <summary>
		/// Завершено с предупреждением.
		/// </summary>
		[Description("Завершено с предупреждением")]
		Warning,
	}
}
