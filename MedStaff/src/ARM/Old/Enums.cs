namespace MedStaff.ARM.Old
{
	/// <summary>
	/// Пол сотрудника.
	/// </summary>
	public enum SexEnum
	{
		/// <summary>
		/// Мужской.
		/// </summary>
		Male,

		/// <summary>
		/// Женский.
		/// </summary>
		Female,
	}

	/// <summary>
	/// Роль пользователя.
	/// </summary>
	public enum Role
	{
		/// <summary>
		/// Пользователь.
		/// </summary>
		User,

		/// <summary>
		/// Администратор.
		/// </summary>
		Admin,
	}
}
