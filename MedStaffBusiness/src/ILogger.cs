/*
 * Declares writing a single text message to a log.
 */
using System;

namespace MedStaffBusiness
{
    public interface ILogger
    {
        void Write(String message);
    }
}
