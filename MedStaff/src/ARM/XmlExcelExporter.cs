/*
 * Writes lists of staff records or employees to a spreadsheet file in the XML spreadsheet format,
 * using the ServiceCore.Excel helper types. Each Export overload builds its cell styles from the
 * color, border and merge settings, then adds one sheet. It writes a header of two or three rows
 * whose merged captions fix the column layout, emits the records in two alternating color bands,
 * and saves the book to the given file name. The employee overload spreads each employee over as
 * many rows as its longest nested list. It writes single-valued fields on the block's first row
 * and each list section at a fixed column. The settings are read during each Export call and stay
 * on the one shared exporter returned by Instance, so they carry over between calls.
 */
using System;
using ServiceCore.Excel;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using ServiceCore.Excel.Spreadsheet;
using MedStaff.ARM.Domain;

namespace MedStaff.ARM
{
    /// <summary>
    /// The constructor is private, so Instance is the only way to get an exporter. Every caller
    /// therefore shares one object and the color, border and merge settings stored on it.
    /// </summary>
    public sealed class XmlExcelExporter
    {
        /// <summary>
        /// Maps SexEnum values to the Russian labels written in the sex column of the employee
        /// export. It is filled once, in the constructor. A value with no entry looks up as null,
        /// which the as-cast keeps as a null cell value.
        /// </summary>
        private Hashtable hashEnums = new Hashtable();

        /// <summary>
        /// Color and weight passed to XSBorders.CreateAll for every data and header style built in
        /// Export. White with weight 1 by default; neither value is checked here.
        /// </summary>
        private string _borderColor = "#FFFFFF";
        private int _borderWeight = 1;

        /// <summary>
        /// Fill and text colors for both header styles. A null value skips that assignment and
        /// leaves whatever the default header style already has.
        /// </summary>
        private string _headerBackground = "#4F81BD";
        private string _headerForeground = "#FFFFFF";

        /// <summary>
        /// Fill colors for the two alternating data bands. The first, third and fifth records use
        /// the ...1 pair; the second, fourth and sixth use the ...2 pair.
        /// </summary>
        private string _cellBackground1 = "#DDD9C4";
        /// <summary>
        /// Starts as null, which leaves the default cell font color alone; only a non-null value
        /// touches the font.
        /// </summary>
        private string _cellForeground1;
        private string _cellBackground2 = "#DCE6F1";
        /// <summary>
        /// Same rule as the first band: null keeps the default font color of the second band style.
        /// </summary>
        private string _cellForeground2;

        /// <summary>
        /// When true, each record's single-valued cells are merged down over all of that record's
        /// rows. Each list section is always placed by explicit column index.
        /// </summary>
        private bool _mergeCells = true;

        /// <summary>
        /// Each Export call builds its styles anew from these fields, so a change takes effect on
        /// the next call and stays for later callers of the shared instance.
        /// </summary>
        public string BorderColor
        {
            get { return this._borderColor; }
            set { this._borderColor = value; }
        }

        /// <summary>
        /// Passed together with BorderColor to XSBorders.CreateAll for every style.
        /// </summary>
        public int BorderWeight
        {
            get { return this._borderWeight; }
            set { this._borderWeight = value; }
        }

        /// <summary>
        /// Setting null skips the Interior assignment for the header style, so the header keeps the
        /// default style's fill.
        /// </summary>
        public string HeaderBackground
        {
            get { return this._headerBackground; }
            set { this._headerBackground = value; }
        }

        /// <summary>
        /// When not null, the header font is created with this color, or the existing font is
        /// recolored.
        /// </summary>
        public string HeaderForeground
        {
            get { return this._headerForeground; }
            set { this._headerForeground = value; }
        }

        /// <summary>
        /// Fill of the first band, used by records at odd positions (1, 3, 5, ...) and by the date
        /// styles derived from it.
        /// </summary>
        public string CellBackground1
        {
            get { return this._cellBackground1; }
            set { this._cellBackground1 = value; }
        }

        /// <summary>
        /// A null value leaves the first band's font untouched.
        /// </summary>
        public string CellForeground1
        {
            get { return this._cellForeground1; }
            set { this._cellForeground1 = value; }
        }

        /// <summary>
        /// Fill of the second band, used by records at even positions (2, 4, 6, ...) and by the
        /// date styles derived from it.
        /// </summary>
        public string CellBackground2
        {
            get { return this._cellBackground2; }
            set { this._cellBackground2 = value; }
        }

        public string CellForeground2
        {
            get { return this._cellForeground2; }
            set { this._cellForeground2 = value; }
        }

        /// <summary>
        /// Read in both Export overloads. It decides whether the band styles get top-left
        /// alignment. In the employee export it also decides how far the single-valued cells merge
        /// down over an employee's rows.
        /// </summary>
        public bool MergeCells
        {
            get { return this._mergeCells; }
            set { this._mergeCells = value; }
        }

        /// <summary>
        /// Stays null until Instance is first read.
        /// </summary>
        private static XmlExcelExporter _instance = null;
        public static XmlExcelExporter Instance
        {
            // The null-coalescing assignment builds the exporter on first access and returns that
            // same object on every later access.
            get { return _instance ?? (_instance = new XmlExcelExporter()); }
        }

        /// <summary>
        /// Runs once, when Instance first builds the exporter, and fills the sex label table used
        /// by the employee export.
        /// </summary>
        private XmlExcelExporter()
        {
            hashEnums[Domain.SexEnum.Male] = "Мужской";
            hashEnums[Domain.SexEnum.Female] = "Женский";
        }

        /// <summary>
        /// Turns a date into the sortable "s" text form that the date cells carry. For example, 5
        /// March 2020 14:07 becomes 2020-03-05T14:07:00. The default DateTime value, midnight on 1
        /// January of year 1, stands for "no date" and becomes null, so the cell gets a null value
        /// instead of that date.
        /// </summary>
        private string FormatDate(DateTime date)
        {
            if (date == default(DateTime))
                return null;
            else
                return date.ToString("s");
        }

        /// <summary>
        /// Writes one row per StaffEntry under a two-row header of eight columns and saves the book
        /// to filename. Only a null list throws. An empty list still produces a file that holds
        /// just the two header rows.
        /// </summary>
        public void Export(IList<StaffEntry> list, string filename, string sheetName = "Результат экспорта")
        {
            if (list == null) throw new ArgumentNullException("list", "список не должен быть пустым");

            // BeginBook returns the sheet data object that collects the styles and the sheet. That
            // same object is saved at the end.
            var book = new XmlExcelHelper();
            var sheetdata = book.BeginBook();

            // Style for the first band. Top-left alignment is added only when merging is on. No
            // staff-export cell is merged down, so here the alignment only changes where text sits
            // inside each cell.
            var style = XmlExcelStyle.CreateDefaultCellStyle("cellStyle1ID", null);
            if (_mergeCells)
                style.Alignment = new XSAlignment(HorizontalAlignment.Left, VerticalAlignment.Top);
            // Borders are set on every band and header style, so the grid looks the same in header
            // and data rows.
            style.Borders = XSBorders.CreateAll(_borderColor, _borderWeight);
            if (_cellBackground1 != null)
                style.Interior = _cellBackground1;
            // If the default style has no font, a new one is created that carries only the color.
            // Otherwise only the color of the existing font is replaced, and its other settings
            // stay.
            if (_cellForeground1 != null) {
                if (style.Font == null)
                    style.Font = new XSFont { Color = _cellForeground1 };
                else
                    style.Font.Color = _cellForeground1;
            }
            // Registered on the book so that rows can refer to it by the ID read next.
            sheetdata.Styles.Add(style);

            string id1 = style.ID;

            // Second band style, built the same way from the ...2 colors. Records alternate
            // between id1 and id2.
            var style2 = XmlExcelStyle.CreateDefaultCellStyle("cellStyle2ID", null);
            if (_mergeCells)
                style2.Alignment = new XSAlignment(HorizontalAlignment.Left, VerticalAlignment.Top);
            style2.Borders = XSBorders.CreateAll(_borderColor, _borderWeight);
            if (_cellBackground2 != null)
                style2.Interior = _cellBackground2;
            if (_cellForeground2 != null) {
                if (style2.Font == null)
                    style2.Font = new XSFont { Color = _cellForeground2 };
                else
                    style2.Font.Color = _cellForeground2;
            }
            sheetdata.Styles.Add(style2);

            string id2 = style2.ID;

            // Header style for the uncentered subheaders. It gets the border and the header colors
            // but keeps the default alignment.
            var styleH = XmlExcelStyle.CreateDefaultHeaderStyle("headerStyleID", null);
            styleH.Borders = XSBorders.CreateAll(_borderColor, _borderWeight);
            if (_headerBackground != null)
                styleH.Interior = _headerBackground;
            if (_headerForeground != null) {
                if (styleH.Font == null)
                    styleH.Font = new XSFont { Color = _headerForeground };
                else
                    styleH.Font.Color = _headerForeground;
            }

            // Only the ID is read here, so taking it before the style is added to the book changes
            // nothing.
            string idH = styleH.ID;
            sheetdata.Styles.Add(styleH);

            // Centered header style, created with styleH as its third argument and then given
            // centered alignment both ways. Captions that merge across or down use id3; the plain
            // subheaders beneath a merged caption use idH.
            var style3 = new XmlExcelStyle("headerCenteredStyleID", null, styleH);
            style3.Alignment = new XSAlignment(HorizontalAlignment.Center, VerticalAlignment.Center);

            sheetdata.Styles.Add(style3);

            string id3 = style3.ID;

            // The sheet is added only after every style is in the book.
            var sheet = sheetdata.AddSheet(sheetName);

            // Rows are created in sheet order: rowH1 becomes row 1, rowH2 row 2, and each data row
            // from NewRow follows them.
            var rowH1 = sheet.NewRow();
            var rowH2 = sheet.NewRow();
            XmlExcelRow row;

            // Comment takes column 1 and spans rows 1 and 2. Организация takes columns 2 and 3 in
            // row 1, because MergeAcross = 1 adds one column, and its two subheaders sit below it
            // in row 2. Cells for rowH1 and rowH2 are interleaved here, but only the order within
            // each row matters.
            rowH1.Cells.Add(new XmlExcelCell(typeof(string), "Комментарий", id3) { MergeDown = 1 });
            rowH1.Cells.Add(new XmlExcelCell(typeof(string), "Организация", id3) { MergeAcross = 1 });
            // Index = 2 is needed because column 1 of row 2 is covered by the Comment cell merged
            // down from row 1. The next subheader follows in column 3 without an Index.
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Наименование организации", idH) { Index = 2 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Уникальный идентификатор организации", idH));
            // These five captions follow Организация in row 1, so they take columns 4 to 8 and
            // each spans both header rows.
            rowH1.Cells.Add(new XmlExcelCell(typeof(string), "Должность", id3) { MergeDown = 1 });
            rowH1.Cells.Add(new XmlExcelCell(typeof(string), "Название подразделения", id3) { MergeDown = 1 });
            rowH1.Cells.Add(new XmlExcelCell(typeof(string), "Тип подразделения", id3) { MergeDown = 1 });
            rowH1.Cells.Add(new XmlExcelCell(typeof(string), "Количество штатных единиц", id3) { MergeDown = 1 });
            rowH1.Cells.Add(new XmlExcelCell(typeof(string), "Полное название типа подразделения", id3) { MergeDown = 1 });

            // ii flips between 0 and 1 on each record to pick the band: record 1 uses id1, record
            // 2 id2, record 3 id1 again.
            int ii = 0;
            foreach (var entry in list) {
                var idC = ii == 0 ? id1 : id2;

                // The band style is set on the row, so the data cells below carry no style ID of
                // their own.
                row = sheet.NewRow();
                row.StyleID = idC;

                // The eight cells go in header order, columns 1 to 8, with no Index. So every
                // field must add exactly one cell, and a missing lookup value adds an empty cell
                // instead of shifting later columns left.
                row.Cells.Add(new XmlExcelCell(typeof(string), entry.Comment));

                // Organization has no null branch, unlike Post and SubdivisionType, so each entry
                // must carry one.
                row.Cells.Add(new XmlExcelCell(typeof(string), entry.Organization.Name));
                row.Cells.Add(new XmlExcelCell(typeof(string), entry.Organization.OID));

                if (entry.Post != null)
                    row.Cells.Add(new XmlExcelCell(typeof(string), entry.Post.Name));
                else
                    row.Cells.Add(new XmlExcelCell());

                row.Cells.Add(new XmlExcelCell(typeof(string), entry.SubdivisionName));

                if (entry.SubdivisionType != null)
                    row.Cells.Add(new XmlExcelCell(typeof(string), entry.SubdivisionType.Name));
                else
                    row.Cells.Add(new XmlExcelCell());

                // The value goes out as text with a dot and exactly two decimals, whatever the
                // current culture, and the cell is typed as a number. For example, 1.5 becomes
                // "1.50" and 12 becomes "12.00".
                row.Cells.Add(new XmlExcelCell(typeof(double), entry.TotalWage.ToString("0.00", CultureInfo.InvariantCulture)));
                row.Cells.Add(new XmlExcelCell(typeof(string), entry.SubdivisionTypeFullName));

                // Flips the band for the next record: 0 becomes 1, 1 becomes 0.
                ii = 1 - ii;
            }
            // The whole book is saved to filename only after every record has been added.
            sheetdata.Save(filename);
        }

        /// <summary>
        /// Writes each Employee as a block of rows under a three-row header spanning columns 1 to
        /// 120, then saves the book to filename. As in the staff overload, only a null list throws,
        /// and an empty list yields a header-only sheet.
        /// </summary>
        public void Export(IList<Domain.Employee> list, string filename, string sheetName = "Результат экспорта")
        {
            if (list == null) throw new ArgumentNullException("list", "список не должен быть пустым");

            var book = new XmlExcelHelper();
            var sheetdata = book.BeginBook();

            // Same band and header styles as the staff export, with the same IDs. Each call starts
            // a new book, so the IDs cannot clash between calls.
            var style = XmlExcelStyle.CreateDefaultCellStyle("cellStyle1ID", null);
            if (_mergeCells)
                style.Alignment = new XSAlignment(HorizontalAlignment.Left, VerticalAlignment.Top);
            style.Borders = XSBorders.CreateAll(_borderColor, _borderWeight);
            if (_cellBackground1 != null)
                style.Interior = _cellBackground1;
            if (_cellForeground1 != null) {
                if (style.Font == null)
                    style.Font = new XSFont { Color = _cellForeground1 };
                else
                    style.Font.Color = _cellForeground1;
            }
            sheetdata.Styles.Add(style);

            string id1 = style.ID;

            var style2 = XmlExcelStyle.CreateDefaultCellStyle("cellStyle2ID", null);
            if (_mergeCells)
                style2.Alignment = new XSAlignment(HorizontalAlignment.Left, VerticalAlignment.Top);
            style2.Borders = XSBorders.CreateAll(_borderColor, _borderWeight);
            if (_cellBackground2 != null)
                style2.Interior = _cellBackground2;
            if (_cellForeground2 != null) {
                if (style2.Font == null)
                    style2.Font = new XSFont { Color = _cellForeground2 };
                else
                    style2.Font.Color = _cellForeground2;
            }
            sheetdata.Styles.Add(style2);

            string id2 = style2.ID;

            var styleH = XmlExcelStyle.CreateDefaultHeaderStyle("headerStyleID", null);
            styleH.Borders = XSBorders.CreateAll(_borderColor, _borderWeight);
            if (_headerBackground != null)
                styleH.Interior = _headerBackground;
            if (_headerForeground != null) {
                if (styleH.Font == null)
                    styleH.Font = new XSFont { Color = _headerForeground };
                else
                    styleH.Font.Color = _headerForeground;
            }

            string idH = styleH.ID;
            sheetdata.Styles.Add(styleH);

            var style3 = new XmlExcelStyle("headerCenteredStyleID", null, styleH);
            style3.Alignment = new XSAlignment(HorizontalAlignment.Center, VerticalAlignment.Center);

            sheetdata.Styles.Add(style3);

            string id3 = style3.ID;

            // Date styles derived from each band style. sd2_1 and sd2_2 show a short date for the
            // first and second band; sd1_1 and sd1_2 show a date with time. The cells below refer
            // to these IDs by the same string literals, so renaming a style needs the matching
            // change in every date cell.
            var style5 = new XmlExcelStyle("sd2_1", null, style);
            style5.NumberFormat = "Short Date";
            sheetdata.Styles.Add(style5);

            var style6 = new XmlExcelStyle("sd2_2", null, style2);
            style6.NumberFormat = "Short Date";
            sheetdata.Styles.Add(style6);

            // General Date keeps the time part. It is used only for the last-change column.
            var style7 = new XmlExcelStyle("sd1_1", null, style);
            style7.NumberFormat = "General Date";
            sheetdata.Styles.Add(style7);

            var style8 = new XmlExcelStyle("sd1_2", null, style2);
            style8.NumberFormat = "General Date";
            sheetdata.Styles.Add(style8);

            var sheet = sheetdata.AddSheet(sheetName);

            // Three header rows. Row 1 holds group captions, row 2 the field captions, and row 3
            // only the two subheaders of the Организация group nested inside Личное дело. Every
            // other row-2 caption merges down one row to cover row 3.
            var rowH1 = sheet.NewRow();
            var rowH2 = sheet.NewRow();
            var rowH3 = sheet.NewRow();
            XmlExcelRow row;

            // These three columns have no group, so each spans all three header rows (MergeDown =
            // 2).
            rowH1.Cells.Add(new XmlExcelCell(typeof(string), "ФИО", id3) { MergeDown = 2 });
            rowH1.Cells.Add(new XmlExcelCell(typeof(string), "Время последнего изменения", id3) { MergeDown = 2 });
            rowH1.Cells.Add(new XmlExcelCell(typeof(string), "Возраст", id3) { MergeDown = 2 });

            // Each group caption uses MergeAcross equal to its field count minus one; here 5
            // covers the six columns 4 to 9. Its fields start in row 2 at an explicit Index,
            // because the columns before them in row 2 are covered by merges from row 1.
            rowH1.Cells.Add(new XmlExcelCell(typeof(string), "Основные сведения", id3) { MergeAcross = 5 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Фамилия", id3) { Index = 4, MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Имя", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Отчество", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Пол", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Дата рождения", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Дата смерти", id3) { MergeDown = 1 });

            // MergeAcross = 7 gives eight columns, 10 to 17, matching the eight captions that
            // start at Index 10.
            rowH1.Cells.Add(new XmlExcelCell(typeof(string), "Данные документа", id3) { MergeAcross = 7 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "ИНН", id3) { Index = 10, MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Тип документа", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Кем выдан", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Дата выдачи", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Номер документа", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Серия документа", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "СНИЛС", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Табельный номер", id3) { MergeDown = 1 });

            // Five columns, 18 to 22.
            rowH1.Cells.Add(new XmlExcelCell(typeof(string), "Расширенные сведения", id3) { MergeAcross = 4 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Гражданство", id3) { Index = 18, MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Наличие личного автомобиля", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Наличие детей младше 16 лет", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Семейное положение", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Номер телефона", id3) { MergeDown = 1 });

            // Columns 23 and 24, the last of the single-valued fields that each block writes on
            // its first row.
            rowH1.Cells.Add(new XmlExcelCell(typeof(string), "Организация", id3) { MergeAcross = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Наименование организации", id3) { Index = 23, MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Уникальный идентификатор организации", id3) { MergeDown = 1 });

            //// Адреса
            rowH1.Cells.Add(new XmlExcelCell(typeof(string), "Адрес", id3) { MergeAcross = 9 });
            // Addresses take columns 25 to 34. This Index must stay equal to the Index the address
            // loop uses for its first cell.
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Квартира", id3) { Index = 25, MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Корпус", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Дом", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Строение", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Место проживания", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Почтовый индекс", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Тип регистрации", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Дата начала регистрации", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Дата окончания регистрации", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Улица", id3) { MergeDown = 1 });

            //// Награды
            rowH1.Cells.Add(new XmlExcelCell(typeof(string), "Награды", id3) { MergeAcross = 3 });
            // Awards take columns 35 to 38. The award loop pins its first cell to the same Index
            // 35.
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Номинация", id3) { Index = 35, MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Дата", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Название", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Номер", id3) { MergeDown = 1 });

            //// Личное дело
            rowH1.Cells.Add(new XmlExcelCell(typeof(string), "Личное дело", id3) { MergeAcross = 31 });
            // The Личное дело caption spans 32 columns, 39 to 70. These are 22 plain captions (39
            // to 60), the nested Организация pair (61 and 62), and 8 more (63 to 70).
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Вид должности", id3) { Index = 39, MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Должность", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Тип начала записи", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Дата начала записи", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "№ приказа начала записи", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Прибыл", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "После", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Целевой набор", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Субъект РФ (тип начала записи)", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Страна (тип начала записи)", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Движение кадров внутри организации (Начало)", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Тип окончания записи", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Дата окончания записи", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "№ приказа окончания записи", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Выбыл", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Субъект РФ (тип окончания записи)", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Страна (тип окончания записи)", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Движение кадров внутри организации (Окончание)", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Наличие дополнительного трудового соглашения на получение денежных выплат", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Вид МП", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Условия МП", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Отношение к военной службе", id3) { MergeDown = 1 });

            //// НАЗНАЧЕНИЕ ЗАПИСИ
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Организация", id3) { MergeAcross = 1 });
            // The row-2 Организация caption merges across columns 61 and 62 but not down, which
            // leaves row 3 free for these two subheaders. Row 3 has no other cells and columns 1
            // to 60 there are covered by merges, so Index = 61 places the first one and the second
            // follows in column 62.
            rowH3.Cells.Add(new XmlExcelCell(typeof(string), "Наименование организации", idH) { Index = 61 });
            rowH3.Cells.Add(new XmlExcelCell(typeof(string), "Уникальный идентификатор организации", idH));

            // The row-2 captions go on in columns 63 to 70 after the two-column Организация
            // caption.
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Численность прикрепленного населения, чел.", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Тип занятия должности", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Режим работы", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Название подразделения", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Тип подразделения", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Ставка", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Признак актуальной записи", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Признак записи типа \"Отпуск\"", id3) { MergeDown = 1 });

            //// Сертификаты
            rowH1.Cells.Add(new XmlExcelCell(typeof(string), "Специальность по сертификату специалиста", id3) { MergeAcross = 4 });
            // Certificates take columns 71 to 75.
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Учебное заведение", id3) { Index = 71, MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Дата получения", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Номер сертификата", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Серия сертификата", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Специальность", id3) { MergeDown = 1 });

            // Diplomas take eight columns, 76 to 83.
            rowH1.Cells.Add(new XmlExcelCell(typeof(string), "Специальность по диплому", id3) { MergeAcross = 7 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Целевой набор", id3) { Index = 76, MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Тип образования", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Номер диплома", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Серия диплома", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Учебное заведение", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Специальность", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Субъект РФ по целевому набору", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Год окончания", id3) { MergeDown = 1 });

            //// Образование
            rowH1.Cells.Add(new XmlExcelCell(typeof(string), "Послевузовское образование", id3) { MergeAcross = 10 });
            // Post-graduate education takes eleven columns, 84 to 94.
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Тип образования", id3) { Index = 84, MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Целевой набор", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Начало прохождения", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Дата получения документа", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Окончание прохождения", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Ученая степень", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Номер диплома", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Серия диплома", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Базовая организация", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Специальность", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Субъект РФ по целевому набору", id3) { MergeDown = 1 });

            //// Аттестации
            rowH1.Cells.Add(new XmlExcelCell(typeof(string), "Квалификационная категория", id3) { MergeAcross = 2 });
            // Qualification categories take columns 95 to 97.
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Категория", id3) { Index = 95, MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Специальность", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Дата присвоения", id3) { MergeDown = 1 });

            //// Переподготовка
            rowH1.Cells.Add(new XmlExcelCell(typeof(string), "Проф. переподготовка", id3) { MergeAcross = 5 });
            // Retraining takes six columns, 98 to 103.
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Номер диплома", id3) { Index = 98, MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Серия диплома", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Учебное заведение", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Специальность", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Количество часов", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Год прохождения", id3) { MergeDown = 1 });

            //// Повышения квалификаций
            rowH1.Cells.Add(new XmlExcelCell(typeof(string), "Повышение квалификации", id3) { MergeAcross = 7 });
            // Skill improvement takes eight columns, 104 to 111.
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Цикл", id3) { Index = 104, MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Номер удостоверения", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Серия удостоверения", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Количество часов", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Учебное заведение", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Дата получения удостоверения", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Специальность", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Год прохождения", id3) { MergeDown = 1 });

            //// Невыплаты
            rowH1.Cells.Add(new XmlExcelCell(typeof(string), "Невыплаты", id3) { MergeAcross = 2 });
            // Skipped payments take columns 112 to 114.
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Дата начала", id3) { Index = 112, MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Дата окончания", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Причина", id3) { MergeDown = 1 });

            //// Отработанное время
            rowH1.Cells.Add(new XmlExcelCell(typeof(string), "Фактически отработанное время", id3) { MergeAcross = 2 });
            // Time facts take columns 115 to 117.
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Дата начала", id3) { Index = 115, MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Дата окончания", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Количество часов", id3) { MergeDown = 1 });

            //// Отпуска и командировки
            rowH1.Cells.Add(new XmlExcelCell(typeof(string), "Отпуска и командировки", id3) { MergeAcross = 2 });
            // Vacations and trips take columns 118 to 120, the last columns of the sheet.
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Тип", id3) { Index = 118, MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Дата начала", id3) { MergeDown = 1 });
            rowH2.Cells.Add(new XmlExcelCell(typeof(string), "Дата окончания", id3) { MergeDown = 1 });

            // Экспортирование значений
            int ii = 0;
            // ii picks the band for the whole block, so every row of one employee shares one
            // color.
            foreach (var entry in list) {
                // rowCount is the length of the longest nested list, but at least 1, so an
                // employee with no list items still gets a row for the single-valued fields. A
                // null list counts as 0. For example, 2 addresses, null awards, 3 card records and
                // all other lists empty give counts 2, 0 and 3, and a block of 3 rows.
                int rowCount = 1;

                int addressCount = entry.AddressList == null ? 0 : entry.AddressList.Count;
                if (addressCount > rowCount) rowCount = addressCount;
                int awardCount = entry.AwardList == null ? 0 : entry.AwardList.Count;
                if (awardCount > rowCount) rowCount = awardCount;
                int cardRecordCount = entry.CardRecordList == null ? 0 : entry.CardRecordList.Count;
                if (cardRecordCount > rowCount) rowCount = cardRecordCount;
                int certificateEducationCount = entry.CertificateEducationList == null ? 0 : entry.CertificateEducationList.Count;
                if (certificateEducationCount > rowCount) rowCount = certificateEducationCount;
                int diplomaEducationCount = entry.DiplomaEducationList == null ? 0 : entry.DiplomaEducationList.Count;
                if (diplomaEducationCount > rowCount) rowCount = diplomaEducationCount;
                int postGraduateEducationCount = entry.PostGraduateEducationList == null ? 0 : entry.PostGraduateEducationList.Count;
                if (postGraduateEducationCount > rowCount) rowCount = postGraduateEducationCount;
                int qualificationCount = entry.QualificationList == null ? 0 : entry.QualificationList.Count;
                if (qualificationCount > rowCount) rowCount = qualificationCount;
                int retrainmentCount = entry.RetrainmentList == null ? 0 : entry.RetrainmentList.Count;
                if (retrainmentCount > rowCount) rowCount = retrainmentCount;
                int skillImprovementCount = entry.SkillImprovementList == null ? 0 : entry.SkillImprovementList.Count;
                if (skillImprovementCount > rowCount) rowCount = skillImprovementCount;
                int skipPaymentCount = entry.SkipPaymentList == null ? 0 : entry.SkipPaymentList.Count;
                if (skipPaymentCount > rowCount) rowCount = skipPaymentCount;
                int timefactCount = entry.TimeFactList == null ? 0 : entry.TimeFactList.Count;
                if (timefactCount > rowCount) rowCount = timefactCount;
                int vocationCount = entry.VocationList == null ? 0 : entry.VocationList.Count;
                if (vocationCount > rowCount) rowCount = vocationCount;

                var idC = ii == 0 ? id1 : id2;

                // All rows of the block are created up front, in sheet order, so each list section
                // can later append to any of them. A section fills only rows 0 to its own count
                // minus one, and its columns stay empty in the rows below.
                var rows = new XmlExcelRow[rowCount];

                for (int i = 0; i < rowCount; i++) {
                    rows[i] = sheet.NewRow();
                    rows[i].StyleID = idC;
                }

                //// Основное содержимое
                row = rows[0];

                // With merging on, each single-valued cell spans the whole block; for a 3-row
                // block mg = 2 covers rows 0 to 2. With merging off, or in a 1-row block, mg = 0.
                // The values then appear only on the first row, and lower rows leave columns 1 to
                // 24 empty.
                int mg = _mergeCells ? (rowCount - 1) : 0;

                // The 24 single-valued cells are appended in column order 1 to 24 with no Index.
                // Each field must add exactly one cell even when its value is missing; dropping
                // one would shift every later column left.
                row.Cells.Add(new XmlExcelCell(typeof(string), entry.FIO) { MergeDown = mg });
                // The initializer assigns StyleID after the constructor has run, so the cell ends
                // up with sd1_1 or sd1_2 to match the block's band. LastChange keeps its time, and
                // a default value becomes null through FormatDate.
                row.Cells.Add(new XmlExcelCell(typeof(DateTime), FormatDate(entry.LastChange), "sd1") { MergeDown = mg, StyleID = ii == 0 ? "sd1_1" : "sd1_2" });
                // Age goes out as text, typed as a whole number.
                row.Cells.Add(new XmlExcelCell(typeof(int), entry.Age.ToString()) { MergeDown = mg });

                //// Основное
                row.Cells.Add(new XmlExcelCell(typeof(string), entry.General.Surname) { MergeDown = mg });
                // General, Document, Extended and Organization are read without null checks, so
                // each employee must carry all four. Only the lookup objects under them are
                // checked.
                row.Cells.Add(new XmlExcelCell(typeof(string), entry.General.Name) { MergeDown = mg });
                row.Cells.Add(new XmlExcelCell(typeof(string), entry.General.Patroname) { MergeDown = mg });
                // The label comes from the sex table; a value with no entry gives null through the
                // as-cast.
                row.Cells.Add(new XmlExcelCell(typeof(MedStaff.ARM.Domain.SexEnum), hashEnums[entry.General.Sex] as string) { MergeDown = mg });
                // Birthdate is a plain DateTime, so only its default value turns into an empty
                // cell. Deathdate on the next line is nullable, and a missing value also becomes
                // null.
                row.Cells.Add(new XmlExcelCell(typeof(DateTime), FormatDate(entry.General.Birthdate), "sd2") { MergeDown = mg, StyleID = ii == 0 ? "sd2_1" : "sd2_2" });
                row.Cells.Add(new XmlExcelCell(typeof(DateTime), entry.General.Deathdate.HasValue ? FormatDate(entry.General.Deathdate.Value) : null, "sd2") { MergeDown = mg, StyleID = ii == 0 ? "sd2_1" : "sd2_2" });

                //// Документ
                row.Cells.Add(new XmlExcelCell(typeof(string), entry.Document.INN) { MergeDown = mg });

                // A missing document type still adds an empty cell with the same MergeDown, so the
                // merge area stays in place and the following columns keep their positions.
                if (entry.Document.Type != null)
                    row.Cells.Add(new XmlExcelCell(typeof(string), entry.Document.Type.Name) { MergeDown = mg });
                else
                    row.Cells.Add(new XmlExcelCell() { MergeDown = mg });

                row.Cells.Add(new XmlExcelCell(typeof(string), entry.Document.Issued) { MergeDown = mg });
                row.Cells.Add(new XmlExcelCell(typeof(DateTime), entry.Document.IssueDate.HasValue ? FormatDate(entry.Document.IssueDate.Value) : null, "sd2") { MergeDown = mg, StyleID = ii == 0 ? "sd2_1" : "sd2_2" });
                row.Cells.Add(new XmlExcelCell(typeof(string), entry.Document.Number) { MergeDown = mg });
                row.Cells.Add(new XmlExcelCell(typeof(string), entry.Document.Serie) { MergeDown = mg });
                row.Cells.Add(new XmlExcelCell(typeof(string), entry.Document.SNILS) { MergeDown = mg });
                row.Cells.Add(new XmlExcelCell(typeof(string), entry.Document.TabelNumber) { MergeDown = mg });

                //// Расширенное
                if (entry.Extended.CitezenshipState != null)
                    row.Cells.Add(new XmlExcelCell(typeof(string), entry.Extended.CitezenshipState.Name) { MergeDown = mg });
                else
                    row.Cells.Add(new XmlExcelCell() { MergeDown = mg });

                // The flags are written as the text Да or Нет, not as boolean cells.
                row.Cells.Add(new XmlExcelCell(typeof(string), entry.Extended.HasAuto ? "Да" : "Нет") { MergeDown = mg });
                row.Cells.Add(new XmlExcelCell(typeof(string), entry.Extended.HasChildren ? "Да" : "Нет") { MergeDown = mg });

                if (entry.Extended.MarriageState != null)
                    row.Cells.Add(new XmlExcelCell(typeof(string), entry.Extended.MarriageState.Name) { MergeDown = mg });
                else
                    row.Cells.Add(new XmlExcelCell() { MergeDown = mg });

                row.Cells.Add(new XmlExcelCell(typeof(string), entry.Extended.Phone) { MergeDown = mg });

                //// Организация
                row.Cells.Add(new XmlExcelCell(typeof(string), entry.Organization.Name) { MergeDown = mg });
                row.Cells.Add(new XmlExcelCell(typeof(string), entry.Organization.OID) { MergeDown = mg });

                // Address i goes on row i of the block. addressCount never exceeds rowCount, so
                // rows[i] exists.
                for (int i = 0; i < addressCount; i++) {
                    row = rows[i];
                    // Index pins the section to column 25. This is needed because columns 1 to 24
                    // of lower rows are covered by merges or left empty, and because an empty
                    // earlier section writes nothing in front of it.
                    row.Cells.Add(new XmlExcelCell(typeof(string), entry.AddressList[i].Apartment) { Index = 25 });
                    row.Cells.Add(new XmlExcelCell(typeof(string), entry.AddressList[i].Building));
                    row.Cells.Add(new XmlExcelCell(typeof(string), entry.AddressList[i].House));
                    row.Cells.Add(new XmlExcelCell(typeof(string), entry.AddressList[i].Housing));
                    if (entry.AddressList[i].Location != null)
                        row.Cells.Add(new XmlExcelCell(typeof(string), entry.AddressList[i].Location.Name));
                    else
                        row.Cells.Add(new XmlExcelCell());
                    // PostIndex is converted with ToString and typed as a whole number.
                    row.Cells.Add(new XmlExcelCell(typeof(long), entry.AddressList[i].PostIndex.ToString()));
                    if (entry.AddressList[i].Registration != null)
                        row.Cells.Add(new XmlExcelCell(typeof(string), entry.AddressList[i].Registration.Name));
                    else
                        row.Cells.Add(new XmlExcelCell());
                    // Both registration dates are nullable. A missing value, or one holding the
                    // default date, leaves the cell null.
                    row.Cells.Add(new XmlExcelCell(typeof(DateTime), entry.AddressList[i].RegistrationDate.HasValue ? FormatDate(entry.AddressList[i].RegistrationDate.Value) : null, "sd2") { StyleID = ii == 0 ? "sd2_1" : "sd2_2" });
                    row.Cells.Add(new XmlExcelCell(typeof(DateTime), entry.AddressList[i].RegistrationDateEnd.HasValue ? FormatDate(entry.AddressList[i].RegistrationDateEnd.Value) : null, "sd2") { StyleID = ii == 0 ? "sd2_1" : "sd2_2" });
                    row.Cells.Add(new XmlExcelCell(typeof(string), entry.AddressList[i].Street));
                }

                //// Награда
                for (int i = 0; i < awardCount; i++) {
                    // The section loops run in rising column order (25, 35, 39, 71, 76, 84, 95,
                    // 98, 104, 112, 115, 118). That order matters because each row's cells are
                    // appended in sequence, and each section's first cell jumps forward by Index
                    // from whatever the row already holds.
                    row = rows[i];

                    // Both branches carry Index = 35, so even an empty nomination cell moves the
                    // row to the award columns.
                    if (entry.AwardList[i].AwardNomination != null)
                        row.Cells.Add(new XmlExcelCell(typeof(string), entry.AwardList[i].AwardNomination.Name) { Index = 35 });
                    else
                        row.Cells.Add(new XmlExcelCell() { Index = 35 });

                    // Issued is a plain DateTime, so only its default value becomes null.
                    row.Cells.Add(new XmlExcelCell(typeof(DateTime), FormatDate(entry.AwardList[i].Issued), "sd2") { StyleID = ii == 0 ? "sd2_1" : "sd2_2" });
                    row.Cells.Add(new XmlExcelCell(typeof(string), entry.AwardList[i].Name));
                    row.Cells.Add(new XmlExcelCell(typeof(string), entry.AwardList[i].Number));
                }

                //// Карьера
                for (int i = 0; i < cardRecordCount; i++) {
                    // The first card-record cell carries Index 39 in both branches. The 31 cells
                    // after it fill columns 40 to 70 in header order, each adding an empty cell
                    // when its lookup is null.
                    row = rows[i];

                    if (entry.CardRecordList[i].PostType != null)
                        row.Cells.Add(new XmlExcelCell(typeof(string), entry.CardRecordList[i].PostType.Name) { Index = 39 });
                    else
                        row.Cells.Add(new XmlExcelCell() { Index = 39 });

                    if (entry.CardRecordList[i].Post != null)
                        row.Cells.Add(new XmlExcelCell(typeof(string), entry.CardRecordList[i].Post.Name));
                    else
                        row.Cells.Add(new XmlExcelCell());

                    if (entry.CardRecordList[i].TypeIn != null)
                        row.Cells.Add(new XmlExcelCell(typeof(string), entry.CardRecordList[i].TypeIn.Name));
                    else
                        row.Cells.Add(new XmlExcelCell());

                    // DateBegin is a plain DateTime and is blanked only at its default value.
                    // DateEnd further down is nullable, and a missing value also gives null.
                    row.Cells.Add(new XmlExcelCell(typeof(DateTime), FormatDate(entry.CardRecordList[i].DateBegin), "sd2") { StyleID = ii == 0 ? "sd2_1" : "sd2_2" });
                    row.Cells.Add(new XmlExcelCell(typeof(string), entry.CardRecordList[i].OrderIn));

                    if (entry.CardRecordList[i].TypeInAdd != null)
                        row.Cells.Add(new XmlExcelCell(typeof(string), entry.CardRecordList[i].TypeInAdd.Name));
                    else
                        row.Cells.Add(new XmlExcelCell());

                    if (entry.CardRecordList[i].TypeInStudType != null)
                        row.Cells.Add(new XmlExcelCell(typeof(string), entry.CardRecordList[i].TypeInStudType.Name));
                    else
                        row.Cells.Add(new XmlExcelCell());

                    if (entry.CardRecordList[i].TypeInStudTarget != null)
                        row.Cells.Add(new XmlExcelCell(typeof(string), entry.CardRecordList[i].TypeInStudTarget.Name));
                    else
                        row.Cells.Add(new XmlExcelCell());

                    if (entry.CardRecordList[i].TypeInTerr != null)
                        row.Cells.Add(new XmlExcelCell(typeof(string), entry.CardRecordList[i].TypeInTerr.Name));
                    else
                        row.Cells.Add(new XmlExcelCell());

                    if (entry.CardRecordList[i].TypeInCountry != null)
                        row.Cells.Add(new XmlExcelCell(typeof(string), entry.CardRecordList[i].TypeInCountry.Name));
                    else
                        row.Cells.Add(new XmlExcelCell());

                    if (entry.CardRecordList[i].TypeInGoIn != null)
                        row.Cells.Add(new XmlExcelCell(typeof(string), entry.CardRecordList[i].TypeInGoIn.Name));
                    else
                        row.Cells.Add(new XmlExcelCell());

                    if (entry.CardRecordList[i].TypeOut != null)
                        row.Cells.Add(new XmlExcelCell(typeof(string), entry.CardRecordList[i].TypeOut.Name));
                    else
                        row.Cells.Add(new XmlExcelCell());

                    row.Cells.Add(new XmlExcelCell(typeof(DateTime), entry.CardRecordList[i].DateEnd.HasValue ? FormatDate(entry.CardRecordList[i].DateEnd.Value) : null, "sd2") { StyleID = ii == 0 ? "sd2_1" : "sd2_2" });
                    row.Cells.Add(new XmlExcelCell(typeof(string), entry.CardRecordList[i].OrderOut));

                    if (entry.CardRecordList[i].TypeOutDel != null)
                        row.Cells.Add(new XmlExcelCell(typeof(string), entry.CardRecordList[i].TypeOutDel.Name));
                    else
                        row.Cells.Add(new XmlExcelCell());

                    if (entry.CardRecordList[i].TypeOutTerr != null)
                        row.Cells.Add(new XmlExcelCell(typeof(string), entry.CardRecordList[i].TypeOutTerr.Name));
                    else
                        row.Cells.Add(new XmlExcelCell());

                    if (entry.CardRecordList[i].TypeOutCountry != null)
                        row.Cells.Add(new XmlExcelCell(typeof(string), entry.CardRecordList[i].TypeOutCountry.Name));
                    else
                        row.Cells.Add(new XmlExcelCell());

                    if (entry.CardRecordList[i].TypeOutGoIn != null)
                        row.Cells.Add(new XmlExcelCell(typeof(string), entry.CardRecordList[i].TypeOutGoIn.Name));
                    else
                        row.Cells.Add(new XmlExcelCell());

                    if (entry.CardRecordList[i].AdditionalLaborAgreement != null)
                        row.Cells.Add(new XmlExcelCell(typeof(string), entry.CardRecordList[i].AdditionalLaborAgreement.Name));
                    else
                        row.Cells.Add(new XmlExcelCell());

                    if (entry.CardRecordList[i].Care != null)
                        row.Cells.Add(new XmlExcelCell(typeof(string), entry.CardRecordList[i].Care.Name));
                    else
                        row.Cells.Add(new XmlExcelCell());

                    if (entry.CardRecordList[i].Conditions != null)
                        row.Cells.Add(new XmlExcelCell(typeof(string), entry.CardRecordList[i].Conditions.Name));
                    else
                        row.Cells.Add(new XmlExcelCell());

                    if (entry.CardRecordList[i].Military != null)
                        row.Cells.Add(new XmlExcelCell(typeof(string), entry.CardRecordList[i].Military.Name));
                    else
                        row.Cells.Add(new XmlExcelCell());

                    // The card record's own Organization is read without a check, so every card
                    // record must carry one. These two cells land in columns 61 and 62, under the
                    // row-3 subheaders.
                    row.Cells.Add(new XmlExcelCell(typeof(string), entry.CardRecordList[i].Organization.Name));
                    row.Cells.Add(new XmlExcelCell(typeof(string), entry.CardRecordList[i].Organization.OID));

                    // Population, Wage and Hours are written with the invariant culture, so the
                    // decimal separator is a dot whatever the current culture. For example, 0.5
                    // gives "0.5" where a comma culture would give "0,5".
                    row.Cells.Add(new XmlExcelCell(typeof(double), entry.CardRecordList[i].Population.ToString(CultureInfo.InvariantCulture)));

                    if (entry.CardRecordList[i].PositionType != null)
                        row.Cells.Add(new XmlExcelCell(typeof(string), entry.CardRecordList[i].PositionType.Name));
                    else
                        row.Cells.Add(new XmlExcelCell());

                    if (entry.CardRecordList[i].Regime != null)
                        row.Cells.Add(new XmlExcelCell(typeof(string), entry.CardRecordList[i].Regime.Name));
                    else
                        row.Cells.Add(new XmlExcelCell());

                    row.Cells.Add(new XmlExcelCell(typeof(string), entry.CardRecordList[i].SubdivisionName));

                    if (entry.CardRecordList[i].SubdivisionType != null)
                        row.Cells.Add(new XmlExcelCell(typeof(string), entry.CardRecordList[i].SubdivisionType.Name));
                    else
                        row.Cells.Add(new XmlExcelCell());

                    // Wage fills column 68 and is typed as a number.
                    row.Cells.Add(new XmlExcelCell(typeof(double), entry.CardRecordList[i].Wage.ToString(CultureInfo.InvariantCulture)));
                    // Columns 69 and 70 hold Да or Нет.
                    row.Cells.Add(new XmlExcelCell(typeof(string), entry.CardRecordList[i].IsActual ? "Да" : "Нет"));
                    row.Cells.Add(new XmlExcelCell(typeof(string), entry.CardRecordList[i].IsVacation ? "Да" : "Нет"));
                }

                //// Образование по сертификату
                for (int i = 0; i < certificateEducationCount; i++) {
                    row = rows[i];

                    // Certificates start at column 71. The empty branch keeps the Index, so the
                    // section stays in place when Institution is missing.
                    if (entry.CertificateEducationList[i].Institution != null)
                        row.Cells.Add(new XmlExcelCell(typeof(string), entry.CertificateEducationList[i].Institution.Name) { Index = 71 });
                    else
                        row.Cells.Add(new XmlExcelCell() { Index = 71 });
                    // IssueDate is a plain DateTime; only its default value becomes null.
                    row.Cells.Add(new XmlExcelCell(typeof(DateTime), FormatDate(entry.CertificateEducationList[i].IssueDate), "sd2") { StyleID = ii == 0 ? "sd2_1" : "sd2_2" });
                    row.Cells.Add(new XmlExcelCell(typeof(string), entry.CertificateEducationList[i].CertificateNumber));
                    row.Cells.Add(new XmlExcelCell(typeof(string), entry.CertificateEducationList[i].CertificateSerie));
                    if (entry.CertificateEducationList[i].Speciality != null)
                        row.Cells.Add(new XmlExcelCell(typeof(string), entry.CertificateEducationList[i].Speciality.Name));
                    else
                        row.Cells.Add(new XmlExcelCell());
                }

                //// Образование по диплому
                for (int i = 0; i < diplomaEducationCount; i++) {
                    row = rows[i];

                    // Diplomas start at column 76 with the Aim flag written as Да or Нет.
                    row.Cells.Add(new XmlExcelCell(typeof(string), entry.DiplomaEducationList[i].Aim ? "Да" : "Нет") { Index = 76 });
                    if (entry.DiplomaEducationList[i].Type != null)
                        row.Cells.Add(new XmlExcelCell(typeof(string), entry.DiplomaEducationList[i].Type.Name));
                    else
                        row.Cells.Add(new XmlExcelCell());
                    row.Cells.Add(new XmlExcelCell(typeof(string), entry.DiplomaEducationList[i].DiplomaNumber));
                    row.Cells.Add(new XmlExcelCell(typeof(string), entry.DiplomaEducationList[i].DiplomaSerie));
                    if (entry.DiplomaEducationList[i].Institution != null)
                        row.Cells.Add(new XmlExcelCell(typeof(string), entry.DiplomaEducationList[i].Institution.Name));
                    else
                        row.Cells.Add(new XmlExcelCell());
                    if (entry.DiplomaEducationList[i].Speciality != null)
                        row.Cells.Add(new XmlExcelCell(typeof(string), entry.DiplomaEducationList[i].Speciality.Name));
                    else
                        row.Cells.Add(new XmlExcelCell());
                    if (entry.DiplomaEducationList[i].TerritoryRf != null)
                        row.Cells.Add(new XmlExcelCell(typeof(string), entry.DiplomaEducationList[i].TerritoryRf.Name));
                    else
                        row.Cells.Add(new XmlExcelCell());
                    // The graduation year is typed as a whole number.
                    row.Cells.Add(new XmlExcelCell(typeof(int), entry.DiplomaEducationList[i].YearGraduation.ToString()));
                }

                //// Образование послевузовское
                for (int i = 0; i < postGraduateEducationCount; i++) {
                    row = rows[i];

                    // Post-graduate items start at column 84, with the Index kept in both
                    // branches.
                    if (entry.PostGraduateEducationList[i].Type != null)
                        row.Cells.Add(new XmlExcelCell(typeof(string), entry.PostGraduateEducationList[i].Type.Name) { Index = 84 });
                    else
                        row.Cells.Add(new XmlExcelCell() { Index = 84 });

                    row.Cells.Add(new XmlExcelCell(typeof(string), entry.PostGraduateEducationList[i].Aim ? "Да" : "Нет"));

                    // DateBegin and DateEnd are nullable, while DateDocum is not, so DateDocum is
                    // blanked only when it holds the default date.
                    row.Cells.Add(new XmlExcelCell(typeof(DateTime), entry.PostGraduateEducationList[i].DateBegin.HasValue ? FormatDate(entry.PostGraduateEducationList[i].DateBegin.Value) : null, "sd2") { StyleID = ii == 0 ? "sd2_1" : "sd2_2" });
                    row.Cells.Add(new XmlExcelCell(typeof(DateTime), FormatDate(entry.PostGraduateEducationList[i].DateDocum), "sd2") { StyleID = ii == 0 ? "sd2_1" : "sd2_2" });
                    row.Cells.Add(new XmlExcelCell(typeof(DateTime), entry.PostGraduateEducationList[i].DateEnd.HasValue ? FormatDate(entry.PostGraduateEducationList[i].DateEnd.Value) : null, "sd2") { StyleID = ii == 0 ? "sd2_1" : "sd2_2" });

                    if (entry.PostGraduateEducationList[i].Degree != null)
                        row.Cells.Add(new XmlExcelCell(typeof(string), entry.PostGraduateEducationList[i].Degree.Name));
                    else
                        row.Cells.Add(new XmlExcelCell());

                    row.Cells.Add(new XmlExcelCell(typeof(string), entry.PostGraduateEducationList[i].DiplomaNumber));
                    row.Cells.Add(new XmlExcelCell(typeof(string), entry.PostGraduateEducationList[i].DiplomaSerie));

                    if (entry.PostGraduateEducationList[i].Institution != null)
                        row.Cells.Add(new XmlExcelCell(typeof(string), entry.PostGraduateEducationList[i].Institution.Name));
                    else
                        row.Cells.Add(new XmlExcelCell());

                    if (entry.PostGraduateEducationList[i].Speciality != null)
                        row.Cells.Add(new XmlExcelCell(typeof(string), entry.PostGraduateEducationList[i].Speciality.Name));
                    else
                        row.Cells.Add(new XmlExcelCell());

                    if (entry.PostGraduateEducationList[i].TerritoryRf != null)
                        row.Cells.Add(new XmlExcelCell(typeof(string), entry.PostGraduateEducationList[i].TerritoryRf.Name));
                    else
                        row.Cells.Add(new XmlExcelCell());
                }

                //// Квалификация
                for (int i = 0; i < qualificationCount; i++) {
                    row = rows[i];

                    // Qualification categories start at column 95.
                    if (entry.QualificationList[i].Category != null)
                        row.Cells.Add(new XmlExcelCell(typeof(string), entry.QualificationList[i].Category.Name) { Index = 95 });
                    else
                        row.Cells.Add(new XmlExcelCell() { Index = 95 });

                    if (entry.QualificationList[i].Speciality != null)
                        row.Cells.Add(new XmlExcelCell(typeof(string), entry.QualificationList[i].Speciality.Name));
                    else
                        row.Cells.Add(new XmlExcelCell());

                    // DateGet is a plain DateTime; only its default value becomes null.
                    row.Cells.Add(new XmlExcelCell(typeof(DateTime), FormatDate(entry.QualificationList[i].DateGet), "sd2") { StyleID = ii == 0 ? "sd2_1" : "sd2_2" });
                }

                //// Перепод
                for (int i = 0; i < retrainmentCount; i++) {
                    row = rows[i];

                    // Retraining starts at column 98 with the diploma number, which has no null
                    // branch.
                    row.Cells.Add(new XmlExcelCell(typeof(string), entry.RetrainmentList[i].DiplomaNumber) { Index = 98 });
                    row.Cells.Add(new XmlExcelCell(typeof(string), entry.RetrainmentList[i].DiplomaSerie));

                    if (entry.RetrainmentList[i].Institution != null)
                        row.Cells.Add(new XmlExcelCell(typeof(string), entry.RetrainmentList[i].Institution.Name));
                    else
                        row.Cells.Add(new XmlExcelCell());

                    if (entry.RetrainmentList[i].Speciality != null)
                        row.Cells.Add(new XmlExcelCell(typeof(string), entry.RetrainmentList[i].Speciality.Name));
                    else
                        row.Cells.Add(new XmlExcelCell());

                    // Hours and year are typed as whole numbers.
                    row.Cells.Add(new XmlExcelCell(typeof(int), entry.RetrainmentList[i].Hours.ToString()));
                    row.Cells.Add(new XmlExcelCell(typeof(int), entry.RetrainmentList[i].YearPassing.ToString()));
                }

                //// Повышения квалификаций
                for (int i = 0; i < skillImprovementCount; i++) {
                    row = rows[i];
                    // Skill improvement starts at column 104 with the cycle text and fills eight
                    // cells, through column 111.
                    row.Cells.Add(new XmlExcelCell(typeof(string), entry.SkillImprovementList[i].Cycle) { Index = 104 });
                    row.Cells.Add(new XmlExcelCell(typeof(string), entry.SkillImprovementList[i].DiplomaNumber));
                    row.Cells.Add(new XmlExcelCell(typeof(string), entry.SkillImprovementList[i].DiplomaSerie));
                    row.Cells.Add(new XmlExcelCell(typeof(int), entry.SkillImprovementList[i].Hours.ToString()));

                    if (entry.SkillImprovementList[i].Institution != null)
                        row.Cells.Add(new XmlExcelCell(typeof(string), entry.SkillImprovementList[i].Institution.Name));
                    else
                        row.Cells.Add(new XmlExcelCell());

                    // IssueDate is a plain DateTime; only its default value becomes null.
                    row.Cells.Add(new XmlExcelCell(typeof(DateTime), FormatDate(entry.SkillImprovementList[i].IssueDate), "sd2") { StyleID = ii == 0 ? "sd2_1" : "sd2_2" });

                    if (entry.SkillImprovementList[i].Speciality != null)
                        row.Cells.Add(new XmlExcelCell(typeof(string), entry.SkillImprovementList[i].Speciality.Name));
                    else
                        row.Cells.Add(new XmlExcelCell());

                    row.Cells.Add(new XmlExcelCell(typeof(int), entry.SkillImprovementList[i].YearPassing.ToString()));
                }

                //// Невыплаты
                for (int i = 0; i < skipPaymentCount; i++) {
                    row = rows[i];
                    // The initializer sets both StyleID and Index: the cell moves to column 112
                    // and takes the band's short-date style.
                    row.Cells.Add(new XmlExcelCell(typeof(DateTime), FormatDate(entry.SkipPaymentList[i].DateBegin), "sd2") { StyleID = ii == 0 ? "sd2_1" : "sd2_2", Index = 112 });
                    row.Cells.Add(new XmlExcelCell(typeof(DateTime), FormatDate( entry.SkipPaymentList[i].DateEnd), "sd2") { StyleID = ii == 0 ? "sd2_1" : "sd2_2" });

                    if (entry.SkipPaymentList[i].Reason != null)
                        row.Cells.Add(new XmlExcelCell(typeof(string), entry.SkipPaymentList[i].Reason.Name));
                    else
                        row.Cells.Add(new XmlExcelCell());
                }

                //// Отработанное время
                for (int i = 0; i < timefactCount; i++) {
                    row = rows[i];
                    row.Cells.Add(new XmlExcelCell(typeof(DateTime), FormatDate(entry.TimeFactList[i].DateBegin), "sd2") { StyleID = ii == 0 ? "sd2_1" : "sd2_2", Index = 115 });
                    row.Cells.Add(new XmlExcelCell(typeof(DateTime), FormatDate(entry.TimeFactList[i].DateEnd), "sd2") { StyleID = ii == 0 ? "sd2_1" : "sd2_2" });
                    row.Cells.Add(new XmlExcelCell(typeof(double), entry.TimeFactList[i].Hours.ToString(CultureInfo.InvariantCulture)));
                }

                //// Отпуска, командировки
                for (int i = 0; i < vocationCount; i++) {
                    row = rows[i];

                    // Vacations and trips start at column 118, with the Index kept in both
                    // branches.
                    if (entry.VocationList[i].AbsenceReason != null)
                        row.Cells.Add(new XmlExcelCell(typeof(string), entry.VocationList[i].AbsenceReason.Name) { Index = 118 });
                    else
                        row.Cells.Add(new XmlExcelCell() { Index = 118 });

                    row.Cells.Add(new XmlExcelCell(typeof(DateTime), FormatDate(entry.VocationList[i].DateBegin), "sd2") { StyleID = ii == 0 ? "sd2_1" : "sd2_2" });
                    row.Cells.Add(new XmlExcelCell(typeof(DateTime), FormatDate(entry.VocationList[i].DateEnd), "sd2") { StyleID = ii == 0 ? "sd2_1" : "sd2_2" });
                }

                // The band flips once per employee, not once per row, so a whole block keeps one
                // color.
                ii = 1 - ii;
            }
            // The book is saved only after every employee block has been written.
            sheetdata.Save(filename);
        }
    }
}
