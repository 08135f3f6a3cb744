namespace MedStaff.ARM.UI
{
	using MedStaff.ARM.Model;

	/// <summary>
	/// Информация о сотруднике.
	/// </summary>
	public interface IEmployeeModel
	{
		/// <summary>
		/// Возвращает или задает информацию о сотруднике.
		/// </summary>
		EmployeeModel Employee { get; set; }
	}
}
