// Replacement of the outside library ServiceCore, written from its callers in MedStaff/src/ARM.
using System.Linq;
using System.Reflection;
using ServiceCore.Excel.Data;

namespace ServiceCore.Excel.Spreadsheet
{
    /// <summary>
    /// Построение книги: BeginBook создает книгу со стилями "Default" (обычный) и "sHeader"
    /// (заголовок); BeginSheet&lt;T&gt; добавляет в нее лист с именем из [ExcelDataClass] и строкой
    /// заголовков из свойств с [ExcelDataColumn] в порядке их объявления.
    /// </summary>
    public class XmlExcelHelper
    {
        private const string DefaultStyleID = "Default";
        private const string HeaderStyleID = "sHeader";

        private XmlExcelBook _book;

        public XmlExcelBook BeginBook()
        {
            _book = new XmlExcelBook();
            _book.Styles.Add(XmlExcelStyle.CreateDefaultCellStyle(DefaultStyleID, "Normal"));
            _book.Styles.Add(XmlExcelStyle.CreateDefaultHeaderStyle(HeaderStyleID, "Header"));
            return _book;
        }

        public XmlExcelSheet BeginSheet<T>()
        {
            var type = typeof(T);
            var classAttribute = type.GetCustomAttributes(typeof(ExcelDataClassAttribute), true).OfType<ExcelDataClassAttribute>().FirstOrDefault();
            var sheet = _book.AddSheet(classAttribute == null ? type.Name : classAttribute.Name);

            var header = sheet.NewRow();
            foreach (var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance).OrderBy(p => p.MetadataToken))
            {
                var column = property.GetCustomAttributes(typeof(ExcelDataColumnAttribute), true).OfType<ExcelDataColumnAttribute>().FirstOrDefault();
                if (column != null)
                    header.Cells.Add(new XmlExcelCell(typeof(string), column.Header, HeaderStyleID));
            }
            return sheet;
        }
    }
}
