/*
 * Declares exporting a typed list, with an integer result per export.
 */
using System.Collections.Generic;


namespace MedStaffBusiness
{
    public interface IExportContext
    {
        int Export<T>(IList<T> data);

    }
}
