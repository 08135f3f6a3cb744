/*
 * Describes the columns of the employee grid and builds them. ResetCategories creates four groups
 * and keeps them in fields, ResetColumns creates column descriptions that point at those groups,
 * and CreateGridColumn turns one description into a WPF DataGrid column chosen by its code. The
 * base Reset calls ResetCategories before ResetColumns, and that order matters: if ResetColumns
 * ran first, every Category would be null. CreateAllGridColumns in the base class sorts the
 * descriptions by Order, drops hidden ones unless asked not to, and skips any null that
 * CreateGridColumn returns. IsVersionChanged compares the Version set in the constructor with a
 * fixed string.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace MedStaff.ARM.UI.Columns
{
  /// <summary>
  /// Контейнер для всех полей справочника СВЕДЕНИЯ О СОТРУДНИКАХ
  /// </summary>
  public partial class EmployeeDataColumns : ColumnInfoContainer
  {
    /// <summary>
    /// ResetCategories fills these fields so that ResetColumns can attach the same group instances
    /// to each column. They are null until ResetCategories has run.
    /// </summary>
    CategoryInfo _category_0, _category_1, _category_2, _category_3;

    /// <summary>
    /// Версия описателя
    /// </summary>
    public string Version { get; set; }

    /// <summary>
    /// Конструктор
    /// </summary>
    public EmployeeDataColumns()
    {
      // Version has a public setter. Any later assignment makes IsVersionChanged return true
      // unless the new value equals this literal, ignoring case.
      Version = "1.0.3";
    }
    
    #region Переопределение ResetCategories и ResetColumns

    /// <summary>
    /// Установка списка групп
    /// </summary>
    /// <returns></returns>
    public override void ResetCategories()
    {
      // A new list is assigned instead of clearing the old one. Anything still holding the
      // previous list keeps the previous group objects.
      Categories = new List<CategoryInfo>();

      // Order values 0 to 3 follow the insertion order. BindCategories matches columns to these
      // groups by Code, ignoring case.
      Categories.Add(_category_0 = new CategoryInfo { Code = "Common", Header = "Общие данные", Order = 0 });
      Categories.Add(_category_1 = new CategoryInfo { Code = "PrivateAffair", Header = "Личное дело", Order = 1 });
      Categories.Add(_category_2 = new CategoryInfo { Code = "Education", Header = "Образование", Order = 2 });
      Categories.Add(_category_3 = new CategoryInfo { Code = "Other", Header = "Прочее", Order = 3 });
    }
    
    /// <summary>
    /// Установка списка полей
    /// </summary>
    /// <returns></returns>
    public override void ResetColumns()
    {
      Columns = new List<ColumnInfo>();

      // Only State and FIO are marked IsFixed. Six columns are visible by default: State, FIO,
      // Edit, Gender, Birthdate and SNILS. So CreateAllGridColumns without includeHidden yields
      // exactly those six.
      Columns.Add(new ColumnInfo { Code = "State", Category = _category_0, Header = "Ст.", IsFixed = true, IsVisible = true, Order = 0 });
      // GetColumnWidth passes "*" through DataGridLengthConverter, which gives star sizing, so FIO
      // takes the remaining width. Every other column here has a null Width and gets SizeToCells.
      Columns.Add(new ColumnInfo { Code = "FIO", Category = _category_0, Header = "ФИО", IsFixed = true, IsVisible = true, Order = 1, Width = "*" });
      Columns.Add(new ColumnInfo { Code = "Edit", Category = _category_0, Header = "Редактирование", IsVisible = true, Order = 2 });
      Columns.Add(new ColumnInfo { Code = "Gender", Category = _category_0, Header = "Пол", IsVisible = true, Order = 3 });
      Columns.Add(new ColumnInfo { Code = "Birthdate", Category = _category_0, Header = "Дата рождения", IsVisible = true, Order = 4 });
      Columns.Add(new ColumnInfo { Code = "Age", Category = _category_0, Header = "Полных лет", Order = 5 });
      Columns.Add(new ColumnInfo { Code = "SNILS", Category = _category_0, Header = "СНИЛС", IsVisible = true, Order = 6  });
      // The embedded "\r\n" makes this header show on two lines in the grid header.
      Columns.Add(new ColumnInfo { Code = "TabCard", Category = _category_0, Header = "Карточка\r\nсотрудника", Order = 7 });
      Columns.Add(new ColumnInfo { Code = "TabPrivateAffair", Category = _category_0, Header = "Личное\r\nдело", Order = 8 });
      Columns.Add(new ColumnInfo { Code = "TabEducation", Category = _category_0, Header = "Образование", Order = 9 });
      Columns.Add(new ColumnInfo { Code = "TabNonPayments", Category = _category_0, Header = "Невыплаты", Order = 10 });

      // Order keeps counting across groups, from 11 up to 18. Sorting by Order therefore keeps
      // each group's columns together and in group order.
      Columns.Add(new ColumnInfo { Code = "Subdivision", Category = _category_1, Header = "Подразделение", Order = 11 });
      Columns.Add(new ColumnInfo { Code = "Post", Category = _category_1, Header = "Должность", Order = 12 });
      Columns.Add(new ColumnInfo { Code = "Wage", Category = _category_1, Header = "Сумма ставок", Order = 13 });

      Columns.Add(new ColumnInfo { Code = "Speciality", Category = _category_2, Header = "Специальность по диплому", Order = 14 });
      Columns.Add(new ColumnInfo { Code = "Certificate", Category = _category_2, Header = "Дата выдачи сертификата", Order = 15 });
      Columns.Add(new ColumnInfo { Code = "Category", Category = _category_2, Header = "Квалиф. категория", Order = 16 });
      Columns.Add(new ColumnInfo { Code = "CategoryDate", Category = _category_2, Header = "Дата присвоения категории", Order = 17 });

      Columns.Add(new ColumnInfo { Code = "LastChange", Category = _category_3, Header = "Дата изменения", Order = 18 });
    }
    #endregion

    #region Переопределение функции CreateGridColumn

    /// <summary>
    /// Создает колонку для таблицы
    /// </summary>
    /// <param name="root"></param>
    /// <param name="column"></param>
    /// <returns></returns>
    public override DataGridColumn CreateGridColumn(FrameworkElement root, ColumnInfo column)
    {
      // The code is upper-cased with the invariant culture, so "fio", "Fio" and "FIO" all reach
      // the same case. A null Code throws NullReferenceException before any case is tried.
      switch (column.Code.ToUpperInvariant())
      {
        // Template columns get their cell content from a DataTemplate found through
        // root.FindResource. FindResource throws if the key is not in root's resource scope, so
        // root must be an element that can reach these keys. Unlike the other header cases, this
        // column sets no HeaderStyle.
        case "STATE":
          return new DataGridTemplateColumn
          {
            Header = column.Header,
            Width = GetColumnWidth(column),
            MinWidth = 32,
            CellTemplate = (DataTemplate)root.FindResource(@"templateState"),
          };
        // FIO is the only text column with MinWidth 200. Star sizing can shrink it, but not below
        // that.
        case "FIO":
          return new DataGridTextColumn
          {
            Header = column.Header,
            Width = GetColumnWidth(column),
            MinWidth = 200,
            HeaderStyle = (Style)root.FindResource(@"centerHeader"),
            Binding = new Binding { Path = new PropertyPath(@"FIO") }
          };
        case "EDIT":
          return new DataGridTemplateColumn
          {
            Header = column.Header,
            Width = GetColumnWidth(column),
            MinWidth = 80,
            HeaderStyle = (Style)root.FindResource(@"centerHeader"),
            CellTemplate = (DataTemplate)root.FindResource(@"templateEdit"),
          };
        case "GENDER":
          return new DataGridTextColumn
          {
            Header = column.Header,
            Width = GetColumnWidth(column),
            MinWidth = 80,
            HeaderStyle = (Style)root.FindResource(@"centerHeader"),
            Binding = new Binding { Path = new PropertyPath(@"Gender") }
          };
        // Birthdate uses the composite form "{0:dd.MM.yyyy}", while the date columns further down
        // use the bare form "dd.MM.yyyy". WPF Binding.StringFormat accepts both, so both show
        // day.month.year, for example 05.03.1990.
        case "BIRTHDATE":
          return new DataGridTextColumn
          {
            Header = column.Header,
            Width = GetColumnWidth(column),
            MinWidth = 80,
            HeaderStyle = (Style)root.FindResource(@"centerHeader"),
            
            Binding = new Binding { Path = new PropertyPath(@"Birthdate"), StringFormat = @"{0:dd.MM.yyyy}" }
          };
        case "AGE":
          return new DataGridTextColumn
          {
            Header = column.Header,
            Width = GetColumnWidth(column),
            MinWidth = 80,
            HeaderStyle = (Style)root.FindResource(@"centerHeader"),
            Binding = new Binding { Path = new PropertyPath(@"Age") }
          };
        case "SNILS":
          return new DataGridTextColumn
          {
            Header = column.Header,
            Width = GetColumnWidth(column),
            MinWidth = 80,
            HeaderStyle = (Style)root.FindResource(@"centerHeader"),
            Binding = new Binding { Path = new PropertyPath(@"SNILS") }
          };
        // The four Tab columns differ only in the DataTemplate key they look up. The pattern is
        // "template" plus the code without its "Tab" prefix.
        case "TABCARD":
          return new DataGridTemplateColumn
          {
            Header = column.Header,
            Width = GetColumnWidth(column),
            MinWidth = 80,
            HeaderStyle = (Style)root.FindResource(@"centerHeader"),
            CellTemplate = (DataTemplate)root.FindResource(@"templateCard"),
          };
        case "TABPRIVATEAFFAIR":
          return new DataGridTemplateColumn
          {
            Header = column.Header,
            Width = GetColumnWidth(column),
            MinWidth = 80,
            HeaderStyle = (Style)root.FindResource(@"centerHeader"),
            CellTemplate = (DataTemplate)root.FindResource(@"templatePrivateAffair"),
          };
        case "TABEDUCATION":
          return new DataGridTemplateColumn
          {
            Header = column.Header,
            Width = GetColumnWidth(column),
            MinWidth = 80,
            HeaderStyle = (Style)root.FindResource(@"centerHeader"),
            CellTemplate = (DataTemplate)root.FindResource(@"templateEducation"),
          };
        case "TABNONPAYMENTS":
          return new DataGridTemplateColumn
          {
            Header = column.Header,
            Width = GetColumnWidth(column),
            MinWidth = 80,
            HeaderStyle = (Style)root.FindResource(@"centerHeader"),
            CellTemplate = (DataTemplate)root.FindResource(@"templateNonPayments"),
          };

        // From here on the columns set no HeaderStyle, so their headers use the grid's default
        // header style instead of "centerHeader".
        case "SUBDIVISION":
          return new DataGridTextColumn
          {
            Header = column.Header,
            Width = GetColumnWidth(column),
            MinWidth = 80,
            Binding = new Binding { Path = new PropertyPath(@"Subdivision") }
          };
        case "POST":
          return new DataGridTextColumn
          {
            Header = column.Header,
            Width = GetColumnWidth(column),
            MinWidth = 80,
            Binding = new Binding { Path = new PropertyPath(@"Post") }
          };
        case "WAGE":
          return new DataGridTextColumn
          {
            Header = column.Header,
            Width = GetColumnWidth(column),
            MinWidth = 80,
            Binding = new Binding { Path = new PropertyPath(@"Wage") }
          };
        case "SPECIALITY":
          return new DataGridTextColumn
          {
            Header = column.Header,
            Width = GetColumnWidth(column),
            MinWidth = 80,
            Binding = new Binding { Path = new PropertyPath(@"Speciality") }
          };
        // The bare format string is applied to the bound value itself. A non-date value such as a
        // string ignores the date pattern.
        case "CERTIFICATE":
          return new DataGridTextColumn
          {
            Header = column.Header,
            Width = GetColumnWidth(column),
            MinWidth = 80,
            Binding = new Binding { Path = new PropertyPath(@"Certificate"), StringFormat = "dd.MM.yyyy" }
          };
        case "CATEGORY":
          return new DataGridTextColumn
          {
            Header = column.Header,
            Width = GetColumnWidth(column),
            MinWidth = 80,
            Binding = new Binding { Path = new PropertyPath(@"Category") }
          };
        case "CATEGORYDATE":
          return new DataGridTextColumn
          {
            Header = column.Header,
            Width = GetColumnWidth(column),
            MinWidth = 80,
            Binding = new Binding { Path = new PropertyPath(@"CategoryDate"), StringFormat = "dd.MM.yyyy" }
          };
        // HH is the 24-hour clock, so a change at five past two in the afternoon shows its time as
        // 14:05 after the date.
        case "LASTCHANGE":
          return new DataGridTextColumn
          {
            Header = column.Header,
            Width = GetColumnWidth(column),
            MinWidth = 80,
            Binding = new Binding { Path = new PropertyPath(@"LastChange"), StringFormat = "dd.MM.yyyy HH:mm" }
          };
        // An unknown code returns null, and CreateAllGridColumns drops it. A ColumnInfo whose code
        // is not listed here is therefore never shown and raises no error.
        default:
          return null;
      }
    }
    #endregion
    
    /// <summary>
    /// Возвращает признак того, что контейнер имеет другую версию колонок
    /// </summary>
    /// <returns></returns>
    public bool IsVersionChanged()
    {
      // Right after construction Version is "1.0.3", so this returns false. It returns true only
      // after Version has been set to some other text, ignoring case.
      return !string.Equals(Version, @"1.0.3", StringComparison.InvariantCultureIgnoreCase);
    }
  }
}
