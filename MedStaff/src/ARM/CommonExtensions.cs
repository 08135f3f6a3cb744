/*
 * Extension helpers that render a date as a short string or a default, build organization info
 * from user settings, and load per-account UI settings with defaults filled in.
 */
using System;
using MedStaff.ARM.Domain;

namespace MedStaff.ARM
{
    /// <summary>
    /// Extensions class with commonly required methods.
    /// </summary>
    public static class CommonExtensions
    {
        public static string ToShortDateStringOrNull(this DateTime value, string defaultValue = null)
        {
            // Both DateTime.MinValue and DateTime.MaxValue count as no date, so either one yields
            // defaultValue (null unless given).
            return (value == DateTime.MinValue || value == DateTime.MaxValue) ? defaultValue : value.ToShortDateString();
        }

        public static OrganizationInfo GetOrganizationInfo(this UserSettings settings)
        {
            if(settings == null)
                return null;

            return new OrganizationInfo(settings.OrganizationName, settings.OID);
        }

        public static UISettings GetUISettings(this Core core)
        {
            // With no stored data for the account, UISettings.Default is used; NetworkSettings is
            // then filled separately if still null.
            UISettings settings = core.AccountManager.LoadUserData<UISettings>(core.CurrentAccount) ?? UISettings.Default;
            //Убеждаемся, что сетевые значения всегда есть
            if(settings.NetworkSettings == null)
                settings.NetworkSettings = NetworkSettings.Default;

            return settings;
        }
    }
}
