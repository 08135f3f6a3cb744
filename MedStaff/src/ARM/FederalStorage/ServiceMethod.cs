using ARMCore;

namespace MedStaff.ARM.FederalStorage
{
    /// <summary>
    /// методы сервиса
    /// </summary>
    public enum ServiceMethod
    {
        /// <summary>
        /// загрузка штатного расписания
        /// </summary>
        PutStaff,

        /// <summary>
        /// загрузка информации о сотруднике
        /// </summary>        
        PutEmployee 
    }
}
