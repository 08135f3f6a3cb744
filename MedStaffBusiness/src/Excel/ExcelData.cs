/*
 * Writes lists and grid contents into a spreadsheet through a late-bound Excel application and
 * saves them to a file. Export creates an ExcelData, asks GetExcelSheet for a new workbook, runs
 * the caller's writer (ListExcelSerialize, DataGridToExcel or LightExcelExport), then closes the
 * workbook and quits the application. The reflection-based writers use only the properties of T
 * that carry both a BarCode and an ExcelName attribute, and BarCode.Type decides whether a
 * property fills one cell or a nested block. MergeX, BuildHeader and BuildBody recurse through
 * nested blocks and must agree on column widths. Coordinates are a zero-based column (x) and row
 * (y), which Range turns into sheet addresses.
 */
namespace MedStaffBusiness.Excel
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Reflection;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;
    using MedStaff.Domain.Utils;

    /// <summary>
    /// Контекст работы с Excel
    /// </summary>
    public class ExcelData
    {
        private int ticker;

        /// <summary>
        /// Цвет фона ячеек
        /// </summary>
        private int ColorIndex;

        /// <summary>
        /// Количество колонок
        /// </summary>
        private int length;

        /// <summary>
        /// Приложение Excel
        /// </summary>
        public Application ExcelApplication { get; private set; }

        #region Constructor.

        /// <summary>
        /// Each instance creates its own Application object, and Export quits that same object
        /// whether the writer succeeds or fails.
        /// </summary>
        public ExcelData()
        {
           ExcelApplication = new Application();
        }

        #endregion

        #region Factory.

        /// <summary>
        /// Создает книгу, выполняет выгрузку write и закрывает Excel; возвращает ее результат
        /// </summary>
        public static int Export(Func<ExcelData, Workbook, int> write)
        {
            int counter = 0;
            // A new instance is made on every call, so each export runs against its own
            // application and workbook.
            ExcelData xls = new ExcelData();

            try
            {
                Workbook m_book = xls.GetExcelSheet();
                // The writer gets both the context and the new workbook, and its return value
                // becomes Export's result. The writers in this class save the file themselves
                // through SaveAs before they return.
                counter = write(xls, m_book);
                // The workbook is closed before the application is quit.
                m_book.Close();
                xls.ExcelApplication.Quit();
            }
            catch (Exception ex)
            {
                // On failure the application is quit before the exception is rethrown. The
                // original exception is kept as the inner exception, so callers see a single
                // ApplicationException type.
                xls.ExcelApplication.Quit();
                throw new ApplicationException("Ошибка экспорта в Excel", ex);
            }

            return counter;
        }

        /// <summary>
        /// Создает книгу Excel
        /// </summary>
        /// <returns></returns>
        public Workbook GetExcelSheet()
        {
            Workbook workbook = null;
            // The current culture is captured only so that its name can appear in the error
            // message below.
            CultureInfo oldCI = Thread.CurrentThread.CurrentCulture;
            try
            {
                // The application runs hidden and without user control while the workbook is
                // built.
                ExcelApplication.Visible = false;
                ExcelApplication.UserControl = false;

                workbook = ExcelApplication.Workbooks.Add();
            }
            catch (Exception ex)
            {
                // The version is read up front so that it can be put into the message for the
                // general error case.
                Version v = ExcelApplication.ApplicationVersion;
                // If the exception has no inner exception, neither branch throws and null is
                // returned. The writers then reject the null book with an ArgumentException, which
                // Export wraps in turn.
                if (ex.InnerException != null)
                {
                    // One specific error code in the inner message is reported as a mismatch
                    // between the system culture and Excel. Any other inner error is reported
                    // together with the Excel version.
                    if (ex.InnerException.Message.IndexOf("0x80028018") != -1)
                    {
                        throw new ApplicationException("Языковые настройки системы " + oldCI.Name + " отличаются от версии Excel");
                    }
                    else
                    {
                        throw new ApplicationException("Ошибка формирования рабочей книги. Версия Excel " + v, ex);
                    }
                }
            }
            return workbook;
        }

        #endregion

        /// <summary>
        /// Выгружает список в файл Excel
        /// </summary>
        /// <typeparam name="T">Тип элемента списка</typeparam>
        /// <param name="list">Список</param>
        /// <param name="book">Рабочая книга</param>
        /// <returns></returns>
        public int ListExcelSerialize<T>(IList<T> list, Workbook book, string path)
        {
            // _first and _last bracket the rows that were written, and their difference is
            // returned. This can exceed list.Count, because a nested list spreads one element over
            // several rows.
            int _last = 0;
            int _first = 0;

            if (book == null)
            {
                throw new ArgumentException("Рабочая книга не создана");
            }

            // Per-element error messages are appended here. An element that throws is skipped and
            // the loop moves on to the next one.
            StringBuilder sb = new StringBuilder();

            try
            {
                // Everything goes to the first worksheet of the book.
                Worksheet sheetExcel = book.Worksheets.get_Worksheet(1);

                int _x = 0;
                int _y = 0;

                // The header loop and the body loop walk this same array, which keeps captions and
                // values in the same column order.
                PropertyInfo[] pz = typeof(T).GetProperties();

                foreach (PropertyInfo propInfo in pz)
                {
                    MedStaff.Domain.Utils.BarCode _b =
                        (MedStaff.Domain.Utils.BarCode)Attribute.GetCustomAttribute(propInfo, typeof(MedStaff.Domain.Utils.BarCode));
                    MedStaff.Domain.Utils.ExcelName _e =
                        (MedStaff.Domain.Utils.ExcelName)Attribute.GetCustomAttribute(propInfo, typeof(MedStaff.Domain.Utils.ExcelName));

                    // A property that lacks either attribute gets no column at all, neither a
                    // caption nor a value.
                    if (_b != null && _e != null)
                    {
                        // Box and Reference properties each take one column, with their caption on
                        // row 0.
                        if (_b.Type == MedStaff.Domain.ElementType.Box || _b.Type == MedStaff.Domain.ElementType.Reference)
                        {
                            sheetExcel.get_Cells().Cell(_x, _y).Value2 = _e.Name;
                            _x++;
                        }
                        else if (_b.Type == MedStaff.Domain.ElementType.Structure)
                        {
                            // _x_ is the first column after the block. For example, a structure
                            // holding one Box and one Reference at _x = 2 gives _x_ = 4, so
                            // columns 2 to 3 are merged for its caption and its own captions go on
                            // row 1.
                            int _x_ = _x + MergeX(propInfo.PropertyType);
                            sheetExcel.get_Cells().Region(_x, _y, _x_ - 1, _y).Merge();
                            sheetExcel.get_Cells().Cell(_x, _y).Value2 = _e.Name;
                            BuildHeader(_x, _y + 1, propInfo.PropertyType, sheetExcel);
                            _x = _x_;
                        }
                        else
                        {
                            // Any other kind is treated as a generic list, and its first generic
                            // argument is the item type whose properties give the columns.
                            int _x_ = _x + MergeX(propInfo.PropertyType.GetGenericArguments()[0]);
                            sheetExcel.get_Cells().Region(_x, _y, _x_ - 1, _y).Merge();
                            sheetExcel.get_Cells().Cell(_x, _y).Value2 = _e.Name;
                            BuildHeader(_x, _y + 1, propInfo.PropertyType.GetGenericArguments()[0], sheetExcel);
                            _x = _x_;
                        }
                    }
                }

                // length is the zero-based index of the last column, not a count. Four columns
                // leave _x at 4 and length at 3. It serves as the right edge of every row fill
                // below.
                length = _x - 1;

                // Data starts at row index 2 (sheet row 3), under the caption row and one row of
                // nested captions.
                _y = 2;

                _first = _y;

                int _yy = _y;

                ticker = 0;
                int the_end = 0;
                // the_end starts at Count + 1 and counts down once per element, so its parity
                // alternates the fill. With 3 elements it runs 4, 3, 2, which gives the first and
                // third elements index 15 and the second index 37.
                if (list != null)
                {
                    the_end = list.Count + 1;
                }
                foreach (T element in list)
                {
                    try
                    {
                        _x = 0;
                        // _yy is one past the last row this element uses. It starts one row below
                        // _y and grows when a nested list needs more rows.
                        _yy = _y + 1;
                        foreach (PropertyInfo propInfo in pz)
                        {
                            MedStaff.Domain.Utils.BarCode _b =
                                (MedStaff.Domain.Utils.BarCode)Attribute.GetCustomAttribute(propInfo, typeof(MedStaff.Domain.Utils.BarCode));
                            MedStaff.Domain.Utils.ExcelName _e =
                                (MedStaff.Domain.Utils.ExcelName)Attribute.GetCustomAttribute(propInfo, typeof(MedStaff.Domain.Utils.ExcelName));

                            if (_b != null && _e != null)
                            {
                                // Box writes the value's ToString, and Reference writes the Name
                                // of the referenced object. Anything else is a nested block that
                                // BuildBody handles.
                                if (_b.Type == MedStaff.Domain.ElementType.Box)
                                {
                                    // A null value leaves the cell empty but still takes its
                                    // column, so later values stay under their captions.
                                    if (propInfo.GetValue(element, null) != null)
                                    {
                                        // The text format is set before the value, so Excel keeps
                                        // the string as text instead of converting it (for
                                        // example, a code with leading zeros).
                                        sheetExcel.get_Cells().Cell(_x, _y).NumberFormat = "@";
                                        sheetExcel.get_Cells().Cell(_x, _y).Value2 = propInfo.GetValue(element, null).ToString();
                                    }
                                    _x++;
                                }
                                else if (_b.Type == MedStaff.Domain.ElementType.Reference)
                                {
                                    object _objref = propInfo.GetValue(element, null);
                                    if (_objref != null)
                                    {
                                        // Name is looked up on the runtime type of the referenced
                                        // object.
                                        PropertyInfo _rp = _objref.GetType().GetProperty("Name");

                                        sheetExcel.get_Cells().Cell(_x, _y).NumberFormat = "@";
                                        sheetExcel.get_Cells().Cell(_x, _y).Value2 = _rp.GetValue(_objref, null).ToString();
                                    }
                                    _x++;
                                }
                                else
                                {
                                    int _x_;
                                    int _y_;
                                    // BuildBody writes the nested block starting at (_x, _y).
                                    // Through _x_ and _y_ it returns the next free column and the
                                    // row after its last list item.
                                    BuildBody(
                                        _x,
                                        _y,
                                        out _x_,
                                        out _y_,
                                        propInfo,
                                        propInfo.GetValue(element, null),
                                        sheetExcel);
                                    _x = _x_;
                                    // The element's block is as tall as its tallest nested part. A
                                    // list of 3 items returns _y_ = _y + 3, so _yy moves from _y +
                                    // 1 to _y + 3.
                                    _yy = (_y_ > _yy) ? _y_ : _yy;
                                }
                            }
                        }

                        if (the_end % 2 == 0)
                        {
                            ColorIndex = 15;
                        }
                        else
                        {
                            ColorIndex = 37;
                        }
                        the_end--;

                        // The whole block is filled from column 0 to length across all its rows,
                        // so a multi-row element shows as one coloured band. The text format also
                        // covers cells that received no value.
                        sheetExcel.get_Cells().Region(0, _y, length, _yy - 1).NumberFormat = "@";
                        sheetExcel.get_Cells().Region(0, _y, length, _yy - 1).Interior.Pattern = XlPattern.xlPatternSolid;
                        sheetExcel.get_Cells().Region(0, _y, length, _yy - 1).Interior.ColorIndex = ColorIndex;

                        // The next element starts on the row after this block, and _last follows
                        // that row. Example: starting at row 2, an element with a 3-item list
                        // followed by a one-row element ends with _last = 6, so the method returns
                        // 4.
                        _y = _yy - 1;
                        _y++;
                        _last = _y;


                    }
                    catch (Exception ex)
                    {
                        // A failing element does not move _y, so the next element is written
                        // starting from the same row.
                        sb.Append(element + " - " + ex.Message + "\n");
                    }
                }
                // The file is saved once, after all elements. A failure here or while reading the
                // worksheet is wrapped in the outer ApplicationException.
                book.SaveAs(path);
            }
            catch (Exception ex)
            {
                throw new ApplicationException("Ошибка формирования данных для рабочей книги Excel ", ex);
            }

            return (_last - _first);
        }

        /// <summary>
        /// Copies the visible grid columns, except those whose DataPropertyName is in the list
        /// below, onto the first worksheet. Captions go on row 0 and each grid row gets one sheet
        /// row starting at row 1. The book is then saved to path, and the method returns the number
        /// of grid rows written.
        /// </summary>
        public int DataGridToExcel(DataGridView datagrid, Workbook book, string path)
        {
            int _yy = 0;
            int the_begin = 0;

            if (book == null)
            {
                throw new ArgumentException("Рабочая книга не создана");
            }

            try
            {
                Worksheet sheetExcel = book.Worksheets.get_Worksheet(1);

                int _x = 0;
                int _y = 0;

                foreach (DataGridViewColumn vColumn in datagrid.Columns)
                {
                    if (vColumn.Visible)
                    {
                        // This exclusion list must match the one in the row loop, or values would
                        // shift under the wrong captions.
                        if (vColumn.DataPropertyName != "EditCard"
                            && vColumn.DataPropertyName != "EditEducation"
                            && vColumn.DataPropertyName != "EditJob"
                            && vColumn.DataPropertyName != "EditHistory"
                            && vColumn.DataPropertyName != "ImageHint"
                            )
                        {
                            // _x is post-incremented only for exported columns, so the captions
                            // are packed with no gaps where hidden or excluded columns are.
                            sheetExcel.get_Cells().Cell(_x++, _y).Value2 = vColumn.HeaderText;
                        }
                    }
                }

                _x = 0;
                _y = 1;
                the_begin = _y;
                foreach (DataGridViewRow vRow in datagrid.Rows)
                {
                    foreach (DataGridViewColumn vColumn in datagrid.Columns)
                    {
                        if (vColumn.Visible)
                        {
                            if (vColumn.DataPropertyName != "EditCard"
                                && vColumn.DataPropertyName != "EditEducation"
                                && vColumn.DataPropertyName != "EditJob"
                                && vColumn.DataPropertyName != "EditHistory"
                                && vColumn.DataPropertyName != "ImageHint"
                                )
                            {
                                // The value is read by column Name, not by index, and is written
                                // as it is, without a text format.
                                sheetExcel.get_Cells().Cell(_x++, _y).Value2 = vRow.Cells[vColumn.Name].Value;
                            }
                        }
                    }
                    _x = 0;
                    _y++;
                    // _yy ends one past the last written row, so subtracting the_begin (1) gives
                    // the number of grid rows visited.
                    _yy = _y;
                }
                book.SaveAs(path);
            }
            catch (Exception ex)
            {
                throw new ApplicationException("Ошибка формирования данных для рабочей книги Excel ", ex);
            }

            return (_yy - the_begin);
        }

        /// <summary>
        /// A flat variant of ListExcelSerialize that writes one sheet row per element. Captions
        /// appear only for Box and Reference properties, on row 0, with data from row 1. The book
        /// is saved to path and the method returns list.Count.
        /// </summary>
        public int LightExcelExport<T>(IList<T> list, Workbook book, string path)
        {
            if (book == null)
            {
                throw new ArgumentException("Рабочая книга не создана");
            }

            try
            {
                Worksheet sheetExcel = book.Worksheets.get_Worksheet(1);

                int _x = 0;
                int _y = 0;

                PropertyInfo[] pz = typeof(T).GetProperties();

                foreach (PropertyInfo propInfo in pz)
                {
                    MedStaff.Domain.Utils.BarCode _b =
                        (MedStaff.Domain.Utils.BarCode)Attribute.GetCustomAttribute(propInfo, typeof(MedStaff.Domain.Utils.BarCode));
                    MedStaff.Domain.Utils.ExcelName _e =
                        (MedStaff.Domain.Utils.ExcelName)Attribute.GetCustomAttribute(propInfo, typeof(MedStaff.Domain.Utils.ExcelName));

                    if (_b != null && _e != null)
                    {
                        if (_b.Type == MedStaff.Domain.ElementType.Box || _b.Type == MedStaff.Domain.ElementType.Reference)
                        {
                            sheetExcel.get_Cells().Cell(_x, _y).Value2 = _e.Name;
                            _x++;
                        }
                    }
                }

                int counter = 0;
                foreach (T element in list)
                {
                    // _y is incremented before anything is written, so the first element lands on
                    // row 1 under the captions.
                    _y++;
                    _x = 0;
                    int ColorIndex;
                    // The first element gets index 15 and the indexes then alternate by element
                    // position. This does not depend on the list size, unlike the countdown in
                    // ListExcelSerialize.
                    if (counter % 2 == 0)
                    {
                        ColorIndex = 15;
                    }
                    else
                    {
                        ColorIndex = 37;
                    }
                    counter++;

                    foreach (PropertyInfo propInfo in pz)
                    {
                        MedStaff.Domain.Utils.BarCode _b =
                            (MedStaff.Domain.Utils.BarCode)Attribute.GetCustomAttribute(propInfo, typeof(MedStaff.Domain.Utils.BarCode));
                        MedStaff.Domain.Utils.ExcelName _e =
                            (MedStaff.Domain.Utils.ExcelName)Attribute.GetCustomAttribute(propInfo, typeof(MedStaff.Domain.Utils.ExcelName));

                        if (_b != null && _e != null)
                        {
                            if (_b.Type == MedStaff.Domain.ElementType.Box)
                            {
                                // Box values are written as the raw objects, not through ToString.
                                sheetExcel.get_Cells().Cell(_x, _y).Value2 = propInfo.GetValue(element, null);
                            }
                            else
                            {
                                // Every attributed kind other than Box, not only Reference, is
                                // read through its Name property here, and _x advances for each of
                                // them.
                                object _objref = propInfo.GetValue(element, null);
                                if (_objref != null)
                                {
                                    sheetExcel.get_Cells().Cell(_x, _y).Value2 = _objref.GetType().GetProperty("Name").GetValue(_objref, null);
                                }
                            }
                            _x++;
                        }
                    }

                    // The row's fill spans column 0 to _x - 1, the last column this element
                    // reached. Here the text format is applied after the values are already
                    // written.
                    sheetExcel.get_Cells().Region(0, _y, _x - 1, _y).NumberFormat = "@";
                    sheetExcel.get_Cells().Region(0, _y, _x - 1, _y).Interior.Pattern = XlPattern.xlPatternSolid;
                    sheetExcel.get_Cells().Region(0, _y, _x - 1, _y).Interior.ColorIndex = ColorIndex;
                }

                book.SaveAs(path);
            }
            catch (Exception ex)
            {
                throw new ApplicationException("Ошибка формирования данных для рабочей книги Excel ", ex);
            }

            return list.Count;
        }

        /// <summary>
        /// Writes one nested value starting at column _x, row _y. For a structure, its attributed
        /// fields go side by side on the same row. For a list, each item takes its own row, and
        /// every item starts at column _x. The out values give the next free column and the row
        /// after the block. _i must carry a BarCode attribute, and every caller checks this
        /// beforehand.
        /// </summary>
        private void BuildBody(int _x, int _y, out int _x_new, out int _y_new, PropertyInfo _i, object item, Worksheet sheet)
        {
            _x_new = _x;
            _y_new = _y;

            MedStaff.Domain.Utils.BarCode _box = (MedStaff.Domain.Utils.BarCode)Attribute.GetCustomAttribute(_i, typeof(MedStaff.Domain.Utils.BarCode));

            if (_box.Type == MedStaff.Domain.ElementType.Structure)
            {
                Type _structType = _i.PropertyType;
                PropertyInfo[] _sz = _structType.GetProperties();

                foreach (PropertyInfo _propInfo in _sz)
                {
                    MedStaff.Domain.Utils.BarCode _role_b = (MedStaff.Domain.Utils.BarCode)Attribute.GetCustomAttribute(_propInfo, typeof(MedStaff.Domain.Utils.BarCode));
                    MedStaff.Domain.Utils.ExcelName _role_e = (MedStaff.Domain.Utils.ExcelName)Attribute.GetCustomAttribute(_propInfo, typeof(MedStaff.Domain.Utils.ExcelName));

                    if (_role_b != null && _role_e != null)
                    {
                        if (_role_b.Type == MedStaff.Domain.ElementType.Box)
                        {
                            if (_propInfo.GetValue(item, null) != null)
                            {
                                sheet.get_Cells().Cell(_x_new, _y_new).NumberFormat = "@";
                                sheet.get_Cells().Cell(_x_new, _y_new).Value2 = _propInfo.GetValue(item, null).ToString();
                            }
                            _x_new++;
                        }
                        else if (_role_b.Type == MedStaff.Domain.ElementType.Reference)
                        {
                            object _objref = _propInfo.GetValue(item, null);
                            if (_objref != null)
                            {
                                PropertyInfo _rp = _objref.GetType().GetProperty("Name");
                                sheet.get_Cells().Cell(_x_new, _y_new).NumberFormat = "@";
                                sheet.get_Cells().Cell(_x_new, _y_new).Value2 = _rp.GetValue(_objref, null).ToString();
                            }
                            _x_new++;
                        }
                        else
                        {
                            int _x_;
                            int _y_;
                            // A nested list inside a structure moves _y_new down, so the
                            // structure's later fields are written on the row after that list.
                            BuildBody(_x_new, _y_new, out _x_, out _y_, _propInfo, _propInfo.GetValue(item, null), sheet);
                            _x_new = _x_;
                            _y_new = _y_;
                        }
                    }
                }
            }
            else
            {
                Type _listType = _i.PropertyType.GetGenericArguments()[0];
                PropertyInfo[] _lz = _listType.GetProperties();

                System.Collections.IList _il = (System.Collections.IList)item;
                // An empty or null list writes nothing but still advances the column by the item
                // type's width, which keeps later columns under their captions. The row stays
                // unchanged.
                if (_il == null || _il.Count == 0)
                {
                    _x_new = _x_new + MergeX(_listType);
                }

                // A null list is iterated as empty, so only its columns are reserved.
                foreach (object _listItem in _il ?? new object[0])
                {
                    // Each item restarts at the block's first column. After the loop, _x_new is
                    // one past the last item's columns.
                    _x_new = _x;

                    foreach (PropertyInfo _propInfo in _lz)
                    {
                        MedStaff.Domain.Utils.BarCode _role_b = (MedStaff.Domain.Utils.BarCode)Attribute.GetCustomAttribute(_propInfo, typeof(MedStaff.Domain.Utils.BarCode));
                        MedStaff.Domain.Utils.ExcelName _role_e = (MedStaff.Domain.Utils.ExcelName)Attribute.GetCustomAttribute(_propInfo, typeof(MedStaff.Domain.Utils.ExcelName));

                        if (_role_b != null && _role_e != null)
                        {
                            if (_role_b.Type == MedStaff.Domain.ElementType.Box)
                            {
                                if (_propInfo.GetValue(_listItem, null) != null)
                                {
                                    sheet.get_Cells().Cell(_x_new, _y_new).NumberFormat = "@";
                                    sheet.get_Cells().Cell(_x_new, _y_new).Value2 = _propInfo.GetValue(_listItem, null).ToString();
                                }
                                _x_new++;
                            }
                            else if (_role_b.Type == MedStaff.Domain.ElementType.Reference)
                            {
                                object _objref = _propInfo.GetValue(_listItem, null);
                                if (_objref != null)
                                {
                                    PropertyInfo _rp = _objref.GetType().GetProperty("Name");
                                    sheet.get_Cells().Cell(_x_new, _y_new).NumberFormat = "@";
                                    sheet.get_Cells().Cell(_x_new, _y_new).Value2 = _rp.GetValue(_objref, null).ToString();
                                }
                                _x_new++;
                            }
                            else
                            {
                                int _x_;
                                int _y_;
                                // A structure or list inside an item starts on this item's row,
                                // and _y_new takes the row that call returns before the item's own
                                // increment.
                                BuildBody(_x_new, _y_new, out _x_, out _y_, _propInfo, _propInfo.GetValue(_listItem, null), sheet);
                                _x_new = _x_;
                                _y_new = _y_;
                            }
                        }
                    }

                    // Each item advances one row, so 3 items starting at row 5 return _y_new = 8.
                    _y_new++;
                }
            }
        }

        /// <summary>
        /// Writes the captions for the attributed properties of _i on row _y, starting at column
        /// _x. Each nested caption is merged across the width that MergeX gives, and the method
        /// recurses one row down for its members. Its column advance matches MergeX(_i) because
        /// both apply the same per-kind rules.
        /// </summary>
        private void BuildHeader(int _x, int _y, Type _i, Worksheet sheet)
        {
            int _x_ = _x;
            int _y_ = _y;

            PropertyInfo[] _pz = _i.GetProperties();

            foreach (PropertyInfo _propInfo in _pz)
            {
                MedStaff.Domain.Utils.BarCode _role_b =
                    (MedStaff.Domain.Utils.BarCode)Attribute.GetCustomAttribute(_propInfo, typeof(MedStaff.Domain.Utils.BarCode));
                MedStaff.Domain.Utils.ExcelName _role_e =
                    (MedStaff.Domain.Utils.ExcelName)Attribute.GetCustomAttribute(_propInfo, typeof(MedStaff.Domain.Utils.ExcelName));

                if (_role_b != null && _role_e != null)
                {
                    if (_role_b.Type == MedStaff.Domain.ElementType.Box || _role_b.Type == MedStaff.Domain.ElementType.Reference)
                    {
                        sheet.get_Cells().Cell(_x_, _y_).Value2 = _role_e.Name;
                        _x_++;
                    }
                    else if (_role_b.Type == MedStaff.Domain.ElementType.Structure)
                    {
                        sheet.get_Cells().Cell(_x_, _y_).Value2 = _role_e.Name;
                        int xMergeCount = _x_ + MergeX(_propInfo.PropertyType);
                        sheet.get_Cells().Region(_x_, _y_, xMergeCount - 1, _y_).Merge();
                        // The child captions start at the caption's column on the next row. Later
                        // siblings stay on the caption's row.
                        BuildHeader(_x_, _y_ + 1, _propInfo.PropertyType, sheet);
                        _x_ = xMergeCount;
                    }
                    else
                    {
                        sheet.get_Cells().Cell(_x_, _y_).Value2 = _role_e.Name;
                        int xMergeCount = _x_ + MergeX(_propInfo.PropertyType.GetGenericArguments()[0]);
                        sheet.get_Cells().Region(_x_, _y_, xMergeCount - 1, _y_).Merge();
                        BuildHeader(_x_, _y_ + 1, _propInfo.PropertyType.GetGenericArguments()[0], sheet);
                        _x_ = xMergeCount;
                    }
                }
            }
        }

        /// <summary>
        /// Подсчитывает количество необходимых колонок
        /// </summary>
        /// <param name="_i">Элемент</param>
        /// <returns></returns>
        private int MergeX(Type _i)
        {
            // Counts leaf columns: Box and Reference count 1, and nested types add their own
            // count. For example, a type with a Box, a structure of two Boxes, and a list whose
            // item has one Reference gives 1 + 2 + 1 = 4. A type with no attributed properties
            // gives 0.
            int x = 0;

            PropertyInfo[] pz = _i.GetProperties();

            foreach (PropertyInfo propInfo in pz)
            {
                MedStaff.Domain.Utils.BarCode _role_b =
                    (MedStaff.Domain.Utils.BarCode)Attribute.GetCustomAttribute(propInfo, typeof(MedStaff.Domain.Utils.BarCode));
                MedStaff.Domain.Utils.ExcelName _role_e =
                    (MedStaff.Domain.Utils.ExcelName)Attribute.GetCustomAttribute(propInfo, typeof(MedStaff.Domain.Utils.ExcelName));

                if (_role_b != null && _role_e != null)
                {
                    if (_role_b.Type == MedStaff.Domain.ElementType.Box || _role_b.Type == MedStaff.Domain.ElementType.Reference)
                    {
                        x++;
                    }
                    else if (_role_b.Type == MedStaff.Domain.ElementType.Structure)
                    {
                        x = x + MergeX(propInfo.PropertyType);
                    }
                    else
                    {
                        x = x + MergeX(propInfo.PropertyType.GetGenericArguments()[0]);
                    }
                }
            }
            return x;
        }
    }
}
