/*
 * A dialog for choosing which data columns are shown and in what order. Assigning Columns clones
 * the input and calls Refresh, which splits the clones by IsVisible into SelectedColumns and
 * AvailableColumns, each sorted by Order. The buttons move grid selections between the two lists
 * through MoveColumns. Header cells can be renamed from the keyboard. OnSave writes a new Order
 * and IsVisible onto every column object in the two lists, selected ones first, then closes with
 * DialogResult true.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using MedStaff.ARM.UI.Columns;
using ARMCore;
using ARMCore.UI;

namespace MedStaff.ARM.UI
{
	public partial class DataColumnsWindow : Window
	{
		#region dependency properties

		/// <summary>
		/// The visible columns in display order. Like AvailableColumns, it stays null until Columns
		/// is assigned.
		/// </summary>
		public ObservableCollection<ColumnInfo> SelectedColumns
		{
			get { return (ObservableCollection<ColumnInfo>)GetValue( SelectedColumnsProperty ); }
			set { SetValue( SelectedColumnsProperty, value ); }
		}
		private static DependencyProperty SelectedColumnsProperty =
			DependencyProperty.Register( "SelectedColumns",
				typeof( ObservableCollection<ColumnInfo> ), typeof( DataColumnsWindow ) );

		public ObservableCollection<ColumnInfo> AvailableColumns
		{
			get { return (ObservableCollection<ColumnInfo>)GetValue( AvailableColumnsProperty ); }
			set { SetValue( AvailableColumnsProperty, value ); }
		}
		private static DependencyProperty AvailableColumnsProperty =
			DependencyProperty.Register( "AvailableColumns",
				typeof( ObservableCollection<ColumnInfo> ), typeof( DataColumnsWindow ) );

		/// <summary>
		/// Read only by RestoreDefault. When it is null, restoring just rebuilds both lists from
		/// the current columns.
		/// </summary>
		public Func<IEnumerable<ColumnInfo>> GetDefaultColumns
		{
			get { return (Func<IEnumerable<ColumnInfo>>)GetValue( GetDefaultColumnsProperty ); }
			set { SetValue( GetDefaultColumnsProperty, value ); }
		}
		private static DependencyProperty GetDefaultColumnsProperty =
			DependencyProperty.Register( "GetDefaultColumns",
				typeof( Func<IEnumerable<ColumnInfo>> ), typeof( DataColumnsWindow ) );
		#endregion

		private IEnumerable<ColumnInfo> _columns;
		public IEnumerable<ColumnInfo> Columns
		{
			get { return _columns; }
			set
			{
				// _columns holds a cloned list, never the caller's object, so assigning the same
				// source again still re-clones it and refreshes.
				if (_columns != value)
				{
					// Edits made in the dialog land on these clones, not on the caller's objects.
					_columns = value.Select(e => CloneColumn(e)).ToList();
					Refresh();
				}
			}
		}

		public DataColumnsWindow()
		{
			InitializeComponent();
			// Both handlers are queued through the Dispatcher, so they run after the event that
			// triggered them has finished.
			this.handlerSelectAll = (s, e) => (s as TextBox).SelectAll();
			this.handlerBeginEdit = (s, e) =>
			{
				if (_lastFocusedList != null && _lastFocusedList.SelectedIndex >= 0)
				{
					// Takes cell 0 of the focused grid's selected row. If no grid has had focus,
					// or nothing is selected, nothing happens.
					DataGridCell cell = ARMCore.UI.DataGridHelper.GetCell(_lastFocusedList, _lastFocusedList.SelectedIndex, 0);
					cell.IsSelected = true;
					cell.Focus();
					_lastFocusedList.BeginEdit();
				}
			};
		}

		private void Refresh()
		{
			ObservableCollection<ColumnInfo> selected = new ObservableCollection<ColumnInfo>();
			ObservableCollection<ColumnInfo> available = new ObservableCollection<ColumnInfo>();
			if (_columns != null)
				foreach (ColumnInfo column in _columns.OrderBy(e => e.Order))
				{
					if (column.IsVisible)
						selected.Add(column);
					else
						available.Add(column);
				}
			SelectedColumns = selected;
			AvailableColumns = available;
		}

		private void OnSave(object sender, RoutedEventArgs e)
		{
			List<ColumnInfo> columns = new List<ColumnInfo>();
			int order = 0;
			foreach (ColumnInfo column in SelectedColumns)
			{
				// Example: two selected and one available give Order 1 and 2, both visible, then
				// Order 3, hidden.
				column.Order = ++order;
				column.IsVisible = true;
				columns.Add(column);
			}
			foreach (ColumnInfo column in AvailableColumns)
			{
				column.Order = ++order;
				column.IsVisible = false;
				columns.Add(column);
			}
			this.DialogResult = true;
		}

		private ColumnInfo CloneColumn(ColumnInfo column)
		{
			ColumnInfo _column = column.Clone();
			// Assigned after cloning, so the clone carries the source's Category whatever Clone
			// does with it.
			_column.Category = column.Category;
			return _column;
		}

		#region buttons handlers

		private void Add_Click(object sender, RoutedEventArgs e)
		{
			MoveColumns( AvailableColumns, SelectedColumns, lstAvailable.SelectedItems.Cast<ColumnInfo>() );
		}

		private void Remove_Click(object sender, RoutedEventArgs e)
		{
			MoveColumns( SelectedColumns, AvailableColumns, lstSelected.SelectedItems.Cast<ColumnInfo>() );
		}

		private void AddAll_Click(object sender, RoutedEventArgs e)
		{
			MoveColumns( AvailableColumns, SelectedColumns, AvailableColumns );
		}

		private void RemoveAll_Click(object sender, RoutedEventArgs e)
		{
			MoveColumns( SelectedColumns, AvailableColumns, SelectedColumns );
		}

		private EventHandler handlerBeginEdit;
		private void Rename_Click(object sender, RoutedEventArgs e)
		{
			this.Dispatcher.BeginInvoke( this.handlerBeginEdit, sender, e );
		}

		private EventHandler handlerSelectAll;
		private void Header_Loaded(object sender, RoutedEventArgs e)
		{
			this.Dispatcher.BeginInvoke( this.handlerSelectAll, sender, e);
		}

		private void Header_KeyDown(object sender, KeyEventArgs e)
		{
			// if CTRL+ENTER then put CRLF into text
			if (e.Key == Key.Return && (e.KeyboardDevice.IsKeyDown( Key.LeftCtrl ) || e.KeyboardDevice.IsKeyDown( Key.RightCtrl )))
			{
				TextBox t = sender as TextBox;
				int index = t.SelectionStart;
				if (index >= 0)
				{
					string s = t.Text;
					// Replaces the selection with a line break. Example: text "AB" with the caret
					// at 1 and no selection gives "A", newline, "B", with the caret just after the
					// newline.
					t.Text = s.Substring( 0, index ) + Environment.NewLine + s.Substring( index + t.SelectionLength );
					t.SelectionStart = index + Environment.NewLine.Length;
				}
				// Handled, so this Enter does not reach the grid's own Enter handling.
				e.Handled = true;
			}
		}

		private void RestoreDefault(object sender, RoutedEventArgs e)
		{
			if (MessageBoxHelper.AskYesNo( "Восстановить значения по умолчанию?" ))
			{
				if (this.GetDefaultColumns != null)
					_columns = this.GetDefaultColumns();
				// Without a defaults provider, this only undoes list moves made since loading;
				// header edits remain.
				Refresh();
			}
		}

		#endregion

		#region editing columns

		private DataGrid _lastFocusedList;

		private void List_Focus(object sender, RoutedEventArgs e)
		{
			_lastFocusedList = sender as DataGrid;
		}

		private string _editingColumnHeader;
		private void List_BeginningEdit(object sender, DataGridBeginningEditEventArgs e)
		{
			if (e.EditingEventArgs is MouseEventArgs)
				e.Cancel = true;
			ColumnInfo column = e.Row.Item as ColumnInfo;
			this._editingColumnHeader = column.Header;
		}

		private void List_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
		{
			ColumnInfo column = e.Row.Item as ColumnInfo;
			if (column != null)
			{
				if (!string.IsNullOrWhiteSpace(column.Header))
					column.Header = column.Header.Trim();
				else
					column.Header = this._editingColumnHeader;
			}
		}

		#endregion

		private void MoveColumns(IList<ColumnInfo> source, IList<ColumnInfo> dest, IEnumerable<ColumnInfo> selection)
		{
			// cancel editing
			lstAvailable.CancelEdit();
			lstSelected.CancelEdit();
			// move columns
			int index;
			// ToArray takes a snapshot because selection may be source itself, as in AddAll. Fixed
			// columns and items not found in source stay where they are, and moved items are
			// appended to the end of dest.
			foreach (ColumnInfo item in selection.Where(e => !e.IsFixed).ToArray())
				if ((index = source.IndexOf(item)) >= 0)
				{
					source.RemoveAt(index);
					dest.Add(item);
				}
		}

	}
}
