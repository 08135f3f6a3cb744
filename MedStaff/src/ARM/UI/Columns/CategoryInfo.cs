namespace MedStaff.ARM.UI.Columns
{
  /// <summary>
  /// Информация о группе колонок
  /// </summary>
  public partial class CategoryInfo : System.ICloneable
  {
    /// <summary>
    /// Код группы
    /// </summary>
    public string Code { get; set; }

    /// <summary>
    /// Название группы
    /// </summary>
    public string Header { get; set; }

    /// <summary>
    /// Порядок группы
    /// </summary>
    public int Order { get; set; }

  }
}
