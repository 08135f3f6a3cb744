/*
 * Implements ILogger with a Write method that ignores every message.
 */
using MedStaffBusiness;

namespace MedStaff
{
    public class Logger : ILogger
    {
        #region ILogger Members

        public void Write(string message)
        {
        }

        #endregion
    }
}
