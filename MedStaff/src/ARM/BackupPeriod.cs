/*
 * Three backup intervals; Daily is zero, so it is the default value.
 */
using ARMCore;

namespace MedStaff.ARM
{
    public enum BackupPeriod
    {
        Daily,

        Weekly,

        Monthly
    }
}
