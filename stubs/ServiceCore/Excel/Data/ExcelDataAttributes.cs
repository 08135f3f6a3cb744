// Replacement of the outside library ServiceCore, written from its callers in MedStaff/src/ARM.
using System;

namespace ServiceCore.Excel.Data
{
    /// <summary>
    /// Имя листа, который XmlExcelHelper.BeginSheet&lt;T&gt; создает для элементов класса.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public class ExcelDataClassAttribute : Attribute
    {
        public ExcelDataClassAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    /// <summary>
    /// Столбец листа: заголовок, который XmlExcelHelper.BeginSheet&lt;T&gt; пишет в первую строку,
    /// тип данных столбца и произвольная метка Tag.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class ExcelDataColumnAttribute : Attribute
    {
        public ExcelDataColumnAttribute(string header)
        {
            Header = header;
        }

        public ExcelDataColumnAttribute(string header, Type type)
            : this(header)
        {
            Type = type;
        }

        public string Header { get; private set; }

        public Type Type { get; private set; }

        public object Tag { get; set; }
    }
}
