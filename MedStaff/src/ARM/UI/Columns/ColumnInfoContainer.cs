using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace MedStaff.ARM.UI.Columns
{
  /// <summary>
  /// Контейнер для описания колонок и групп колонок
  /// </summary>
  public abstract partial class ColumnInfoContainer 
  {
    /// <summary>
    /// One converter serves every container, since the static constructor creates it once per type.
    /// </summary>
    private static readonly DataGridLengthConverter _converter;

    /// <summary>
    /// Список описаний групп
    /// </summary>
    public virtual List<CategoryInfo> Categories { get; set; }

    /// <summary>
    /// Список описаний колонок
    /// </summary>
    public virtual List<ColumnInfo> Columns { get; set; }

    /// <summary>
    /// Статическая инициализация.
    /// </summary>
    static ColumnInfoContainer()
    {
      _converter = new DataGridLengthConverter();
    }

    /// <summary>
    /// Возвращает ширину
    /// </summary>
    /// <param name="column"></param>
    /// <returns></returns>
    protected virtual DataGridLength GetColumnWidth(ColumnInfo column)
    {
      // A column without a width is sized to its widest cell.
      if (column.Width == null)
        return DataGridLength.SizeToCells;

      // Width is text in the converter's syntax, e.g. "*" gives a star width that takes the
      // remaining space, and "120" gives 120 pixels.
      return (DataGridLength)_converter.ConvertFrom(column.Width);
    }

    /// <summary>
    /// Установка списка групп
    /// </summary>
    /// <returns></returns>
    public virtual void ResetCategories() { }

    /// <summary>
    /// Установка списка полей
    /// </summary>
    /// <returns></returns>
    public virtual void ResetColumns() { }


    /// <summary>
    /// Установка списка
    /// </summary>
    /// <returns></returns>
    public virtual void Reset()
    {
      // Categories must be created before columns, because column descriptions may reference the
      // category instances made here.
      ResetCategories();
      ResetColumns();
    }

    /// <summary>
    /// Привязка групп к полям.
    /// </summary>
    public virtual void BindCategories()
    {
      // Replaces each column's category with the instance from Categories that has the same code,
      // ignoring case. Columns then share one object per group. A category with no match is left
      // as it is.
      foreach (var item in Columns)
      {
        if (item.Category != null)
        {
          var res = Categories.Find(e => string.Equals(e.Code, item.Category.Code, StringComparison.InvariantCultureIgnoreCase));
          if (res != null)
            item.Category = res;
        }
      }
    }

    /// <summary>
    /// Создает коллекцию колонок для заданного корневого элемента.
    /// </summary>
    public virtual IEnumerable<DataGridColumn> CreateAllGridColumns(FrameworkElement root, bool includeHidden = false)
    {
      if (includeHidden)
      {
        // The query is deferred: CreateGridColumn runs when the result is enumerated, not when
        // this method returns. Columns are ordered by Order, and codes without a grid column are
        // dropped.
        var result = from e in Columns.OrderBy(e => e.Order) 
                     let col = CreateGridColumn(root, e) 
                     where col != null 
                     select col;
        return result;
      }

      {
        // Same query, but hidden columns are removed before any grid column is created.
        var result = from e in Columns.OrderBy(e => e.Order).Where(e => e.IsVisible)
                     let col = CreateGridColumn(root, e)
                     where col != null
                     select col;
        return result;
      }
    }

    /// <summary>
    /// Создает колонку для таблицы
    /// </summary>
    /// <param name="root"></param>
    /// <param name="column"></param>
    /// <returns></returns>
    public abstract DataGridColumn CreateGridColumn(FrameworkElement root, ColumnInfo column);
  }
}
