/*
 * Bit-flag answers whose to-all forms add the All bit.
 */
using System;

namespace MedStaff.ARM.Import
{
    [Flags]
    public enum YesNoAllCancel
    {
        None,
        Yes         = 1,
        No          = 2,
        Cancel      = 4,
        All         = 8,
        /// <summary>
        /// Yes | All is 1 | 8 = 9; NotToAll is 2 | 8 = 10.
        /// </summary>
        YesToAll    = Yes   | All,
        NotToAll    = No    | All
    }
}
