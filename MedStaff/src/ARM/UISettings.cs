/*
 * Holds the state of the user interface: rows per page of the employee list, the employee sort
 * descriptions and the network settings. Each setter raises PropertyChanged only when the new
 * value differs from the stored one. Default builds a new instance on every read, and Clone builds
 * an independent copy for editing, so changes to the copy leave the source untouched.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace MedStaff.ARM
{
    /// <summary>
    /// Состояние пользовательского интерфейса (UI).
    /// </summary>
    public class UISettings : INotifyPropertyChanged, ICloneable
    {
        #region Properties

        /// <summary>
        /// A new object is built on every read, so callers may change it without affecting later
        /// reads. The sort list starts empty and the page size starts at 0.
        /// </summary>
        public static UISettings Default
        {
            get { return new UISettings { NetworkSettings = NetworkSettings.Default, EmployeePageSize = 0, EmployeeSortDescriptions = new List<SortDescriptionInfo>() }; }
        }

        /// <summary>
        /// Количество строк, отображаемых на одной странице.
        /// </summary>
        public int EmployeePageSize
        {
            get { return p_EmployeePageSize; }
            set
            {
                // Assigning the same value raises no notification, so bindings are not refreshed
                // needlessly.
                if (p_EmployeePageSize != value)
                {
                    p_EmployeePageSize = value;
                    OnPropertyChanged("EmployeePageSize");
                }
            }
        }

        /// <summary>
        /// Сортирока
        /// </summary>
        public List<SortDescriptionInfo> EmployeeSortDescriptions
        {
            get { return p_EmployeeSortDescriptions; }
            set
            {
                // This compares references. Assigning a different list with the same entries still
                // notifies, but adding to or removing from the current list in place raises
                // nothing.
                if (p_EmployeeSortDescriptions != value)
                {
                    p_EmployeeSortDescriptions = value;
                    OnPropertyChanged("EmployeeSortDescriptions");
                }
            }
        }

        /// <summary>
        /// Настройки сетевого взаимодействия.
        /// </summary>
        public NetworkSettings NetworkSettings
        {
            get { return p_NetworkSettings; }
            set
            {
                if (p_NetworkSettings != value)
                {
                    p_NetworkSettings = value;
                    OnPropertyChanged("NetworkSettings");
                }
            }
        }

        #endregion

        #region Private Members

        private int p_EmployeePageSize;
        private List<SortDescriptionInfo> p_EmployeeSortDescriptions;
        private NetworkSettings p_NetworkSettings;

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Methods

        /// <summary>
        /// Does nothing when there are no subscribers.
        /// </summary>
        public void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #region ICloneable Members

        /// <summary>
        /// The copy starts with no PropertyChanged subscribers. A null NetworkSettings or a null
        /// sort list stays null in the copy instead of being replaced by defaults.
        /// </summary>
        public UISettings Clone()
        {
            var s = new UISettings();
            if (NetworkSettings != null)
            {
                s.NetworkSettings = NetworkSettings.Clone();
            }
            s.EmployeePageSize = EmployeePageSize;
            if (EmployeeSortDescriptions != null)
            {
                var count = EmployeeSortDescriptions.Count;
                // The capacity is preset to the source count. Each entry is cloned instead of
                // shared, so editing the copy's sort entries does not touch the source list.
                s.EmployeeSortDescriptions = new List<SortDescriptionInfo>(count);
                for (int i = 0; i < count; i++)
                {
                    s.EmployeeSortDescriptions.Add(EmployeeSortDescriptions[i].Clone());
                }
            }
            return s;
        }

        /// <summary>
        /// The explicit interface member forwards to the typed Clone, so both calls give the same
        /// copy.
        /// </summary>
        object System.ICloneable.Clone()
        {
            return Clone();
        }

        #endregion

        #endregion
    }
}
