using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using KladrSupport;
using MedStaff.Domain;
using System.Windows.Forms;
using MedStaff.Dictionaries;
using System.ComponentModel;

namespace MedStaff
{
    public enum BackupPreiod
    {
        /// <summary>
        /// NotSet is -1 so the defined periods start at 0.
        /// </summary>
        NotSet = -1,
        Daily = 0,
        Weekly = 1,
        Monthly = 2
    }

    /// <summary>
    /// Delegate - Возвращает иерархический список в виде обобщенного списка классов
    /// </summary>
    /// <returns>Список иерархических объектов</returns>
    public delegate List<KladrSupport.Kladr> ComputeKladrListDelegate(long territoryId);

    /// <summary>
    /// Receives the worker so a load can report progress or check for cancellation; the bool is the
    /// load's result.
    /// </summary>
    public delegate bool DelegateLoad(BackgroundWorker worker);
}
