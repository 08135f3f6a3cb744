namespace MedStaffBusiness.Excel
{
    /// <summary>
    /// Узор заливки ячеек (значения Excel)
    /// </summary>
    public enum XlPattern
    {
        xlPatternSolid = 1
    }
}
