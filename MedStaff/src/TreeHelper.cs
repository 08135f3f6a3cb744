/*
 * Lets a text box pick a value through a modal selection dialog. ShowTree and ShowList pass the
 * box's Tag to a tree or list form as the current value. On confirmation they store the chosen
 * object in Tag and its Name in the text. ShowModalTree and ShowModalList open the dialog and
 * return the selection, or null when it does not close with OK.
 */
namespace MedStaff
{
	using System.Collections.Generic;
	using System.Windows.Forms;

	public static class TreeHelper
	{
		public static void ShowTree<T>(string name, List<T> list, object control)
		{
			object selectedItem = null;
			// Any control other than a TextBox is ignored, and no dialog opens.
			if (control is TextBox)
			{
				TextBox box = (TextBox)control;
				selectedItem = ShowModalTree<T>(name, list, box.Tag);
				if (selectedItem != null)
				{
					box.Select();
					box.Tag = selectedItem;
					// The selected object's type must have a public Name property with a non-null
					// value, read here by reflection.
					box.Text = selectedItem.GetType().GetProperty("Name").GetValue(selectedItem, null).ToString();
				}
			}
		}

		public static void ShowList<T>(string name, List<T> list, object control)
		{
			object selectedItem = null;
			if (control is TextBox)
			{
				TextBox box = (TextBox) control;
				selectedItem = ShowModalList<T>(name, list, box.Tag);
				if (selectedItem != null)
				{
					box.Select();
					box.Tag = selectedItem;
					box.Text = selectedItem.GetType().GetProperty("Name").GetValue(selectedItem, null).ToString();
				}
			}
		}

		public static object ShowModalTree<T>(string name, List<T> MyList, object value)
		{
			FormMedStaff_Tree<T> TreeForm = new FormMedStaff_Tree<T>(name, MyList, value);
			object MySelectedItem = null;
			// Only an OK result yields SelectedItem; cancelling or closing returns null, which
			// leaves the caller's box unchanged.
			if (DialogResult.OK == TreeForm.ShowDialog())
			{
				MySelectedItem = TreeForm.SelectedItem;
			}
			return MySelectedItem;
		}

		public static object ShowModalList<T>(string name, List<T> MyList, object value)
		{
			FormMedStaff_List<T> ListForm = new FormMedStaff_List<T>(name, MyList, value);
			object MySelectedItem = null;
			if (DialogResult.OK == ListForm.ShowDialog())
			{
				MySelectedItem = ListForm.SelectedItem;
			}
			return MySelectedItem;
		}
	}
}
