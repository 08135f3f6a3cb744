/*
 * Builds list grids for card forms: Setup binds a grid and hooks shared event handlers, Page wraps
 * a new grid in a tab with Add and Delete buttons, and Text and Pick add columns. Pick columns are
 * read-only and carry a Func<object, object> in their Tag. OnCellFormatting uses that Tag as the
 * marker for showing a reference item by name, and OnCellDoubleClick uses it to open the picker
 * and write the chosen item back through reflection.
 */
namespace MedStaff
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    /// <summary>
    /// Таблица списка карточки: строки привязаны к списку через BindingSource, поля справочников
    /// показываются по имени и выбираются двойным щелчком.
    /// </summary>
    internal static class ListGrid
    {
        public static void Setup(DataGridView grid, BindingSource bind)
        {
            // Columns are not generated from the item type, so only those added by Text or Pick
            // appear; rows are added and deleted only through the Helper calls behind the buttons.
            grid.AutoGenerateColumns = false;
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.RowHeadersWidth = 24;
            grid.BackgroundColor = System.Drawing.Color.FromArgb(250, 250, 250);
            grid.DataSource = bind;
            grid.CellFormatting += new DataGridViewCellFormattingEventHandler(OnCellFormatting);
            grid.CellDoubleClick += new DataGridViewCellEventHandler(OnCellDoubleClick);
            // A value the grid cannot convert to the property type is reported by its column
            // header, and the edit is cancelled so the old value stays.
            grid.DataError += delegate (object sender, DataGridViewDataErrorEventArgs e)
            {
                MessageBox.Show(@"Неверное значение: " + grid.Columns[e.ColumnIndex].HeaderText, @"Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                e.Cancel = true;
            };
        }

        /// <summary>
        /// Вкладка со списком: таблица и кнопки "Добавить", "Удалить"
        /// </summary>
        public static DataGridView Page<T>(TabControl tabs, string name, string caption, List<T> list)
        {
            TabPage page = new TabPage(caption);
            DataGridView grid = new DataGridView();
            grid.Name = name;
            grid.Dock = DockStyle.Fill;
            BindingSource bind = new BindingSource();
            bind.DataSource = list;
            Setup(grid, bind);
            Panel panel = new Panel();
            panel.Dock = DockStyle.Bottom;
            panel.Height = 32;
            Button add = new Button();
            add.Text = @"Добавить";
            add.Location = new System.Drawing.Point(4, 4);
            add.Size = new System.Drawing.Size(90, 23);
            // EndEdit runs first so a cell still being edited is committed to its item before the
            // list changes.
            add.Click += delegate { grid.EndEdit(); Helper.AddNewRecordToBind<T>(bind); };
            Button delete = new Button();
            delete.Text = @"Удалить";
            delete.Location = new System.Drawing.Point(100, 4);
            delete.Size = new System.Drawing.Size(90, 23);
            delete.Click += delegate { grid.EndEdit(); Helper.DeletSelectedRecordFromBind(bind); };
            panel.Controls.Add(add);
            panel.Controls.Add(delete);
            page.Controls.Add(grid);
            // The panel is added last, so it docks to the bottom first and the filled grid takes
            // the remaining space.
            page.Controls.Add(panel);
            tabs.TabPages.Add(page);
            return grid;
        }

        public static DataGridViewTextBoxColumn Text(DataGridView grid, string property, string header)
        {
            DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
            column.DataPropertyName = property;
            column.Name = property;
            column.HeaderText = header;
            column.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            column.MinimumWidth = 60;
            grid.Columns.Add(column);
            return column;
        }

        /// <summary>
        /// Поле справочника: выбор из дерева (справочники с Parent) или из списка
        /// </summary>
        public static DataGridViewTextBoxColumn Pick<T>(DataGridView grid, string property, string header, List<T> list, bool tree)
        {
            return Pick(grid, property, header, delegate (object item)
            {
                // The row's current value is read by the same property name and passed to the
                // dialog as the preselected item.
                object value = item.GetType().GetProperty(property).GetValue(item, null);
                return tree ? TreeHelper.ShowModalTree<T>(header, list, value) : TreeHelper.ShowModalList<T>(header, list, value);
            });
        }

        /// <summary>
        /// Поле, значение которого выбирает pick по строке; null - значение не меняется
        /// </summary>
        public static DataGridViewTextBoxColumn Pick(DataGridView grid, string property, string header, Func<object, object> pick)
        {
            DataGridViewTextBoxColumn column = Text(grid, property, header + @" ...");
            // Read-only stops typed input, so the value changes only by double-click. The Tag
            // delegate is what the formatting and double-click handlers look for.
            column.ReadOnly = true;
            column.Tag = pick;
            column.DefaultCellStyle.BackColor = System.Drawing.Color.FromArgb(235, 240, 250);
            return column;
        }

        /// <summary>
        /// Имя элемента справочника для показа в поле
        /// </summary>
        public static string NameOf(object value)
        {
            if (value == null)
            {
                return string.Empty;
            }
            // Example: an item whose Name is "Surgery" gives "Surgery", an item without a Name
            // property gives its ToString(), and null or a null Name gives an empty string.
            System.Reflection.PropertyInfo name = value.GetType().GetProperty("Name");
            object text = name == null ? value : name.GetValue(value, null);
            return text == null ? string.Empty : text.ToString();
        }

        private static void OnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            DataGridView grid = (DataGridView)sender;
            if (e.Value is DateTime)
            {
                // Dates are shortened in every column, not just in pick columns.
                e.Value = ((DateTime)e.Value).ToShortDateString();
                e.FormattingApplied = true;
            }
            else if (e.ColumnIndex >= 0 && grid.Columns[e.ColumnIndex].Tag is Func<object, object> && !(e.Value is string))
            {
                // Only non-string values in pick columns are converted, so a pick column whose
                // property already holds text is shown unchanged.
                e.Value = NameOf(e.Value);
                e.FormattingApplied = true;
            }
        }

        private static void OnCellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView grid = (DataGridView)sender;
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }
            Func<object, object> pick = grid.Columns[e.ColumnIndex].Tag as Func<object, object>;
            BindingSource bind = (BindingSource)grid.DataSource;
            // Columns without a picker and row indexes past the bound list are ignored; negative
            // indexes above are header clicks.
            if (pick == null || e.RowIndex >= bind.Count)
            {
                return;
            }
            object item = bind[e.RowIndex];
            object selected = pick(item);
            // A null result means no choice was made, and the value stays.
            if (selected != null)
            {
                item.GetType().GetProperty(grid.Columns[e.ColumnIndex].DataPropertyName).SetValue(item, selected, null);
            }
            // The property is set outside the grid's binding, so the row is invalidated to repaint
            // with the new name.
            grid.InvalidateRow(e.RowIndex);
        }
    }
}
