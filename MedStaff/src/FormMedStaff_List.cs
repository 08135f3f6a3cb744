namespace MedStaff
{
	using System.Collections.Generic;

	/// <summary>
	/// Список выбора с выделенным текущим значением (TreeHelper.ShowModalList)
	/// </summary>
	public class FormMedStaff_List<T> : Form_List<T>
	{
		public FormMedStaff_List(string name, List<T> MyList, object value) : base(name, MyList, value)
		{
		}
	}
}
