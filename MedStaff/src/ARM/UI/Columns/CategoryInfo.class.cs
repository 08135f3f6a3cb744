using System;

namespace MedStaff.ARM.UI.Columns
{
  // Информация о группе полей
  public partial class CategoryInfo : ICloneable
  {
    /// <summary>
    /// Описание CategoryInfo
    /// </summary>
    /// <returns>string</returns>
    public override string ToString()
    {
      return string.Format("Code = '{0}', Header = '{1}'", Code, Header);
    }
    
    /// <summary>
    /// Дубликат объекта
    /// </summary>
    /// <returns></returns>
    public CategoryInfo Clone()
    {
      // Makes a separate instance with the same Code, Header and Order, so changing the copy does
      // not change the category that columns reference.
      return new CategoryInfo { Code = Code, Header = Header, Order = Order };
    }
    
    /// <summary>
    /// Дубликат объекта (ICloneable)
    /// </summary>
    /// <returns></returns>
    object ICloneable.Clone()
    {
      // The explicit interface member forwards to the typed Clone, so both give the same copy.
      return Clone();
    }
  }
}
