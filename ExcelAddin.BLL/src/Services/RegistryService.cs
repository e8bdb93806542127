/*
 * Stores and reads string values under one current-user registry key, where DataService keeps its
 * session map. It also removes the session entries on sign-out and reads the installed version
 * from a second key.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;

namespace ExcelAddin.BLL.Services
{
    public static class RegistryService
    {
        /// <summary>
        /// Does nothing for a null or empty map. Values that are already stored but missing from
        /// the map are left in place.
        /// </summary>
        public static void Write(Dictionary<string, string> value)
        {
            if (value?.Keys?.Any() != true)
            {
                return;
            }

            // CreateSubKey opens the key, or creates it when it is missing.
            using (var rkBase = Registry.CurrentUser.CreateSubKey(SettingsService.RegistryDataPath))
            {
                foreach (var key in value.Keys)
                {
                    rkBase?.SetValue(key, value[key]);
                }
            }
        }

        public static Dictionary<string, string> GetAll()
        {
            // A missing key gives an empty dictionary, and each value is turned into a string with
            // ToString.
            using (RegistryKey rk = Registry.CurrentUser.OpenSubKey(SettingsService.RegistryDataPath))
            {
                return rk?.GetValueNames()?.ToDictionary(key => key, key => rk.GetValue(key)?.ToString()) ?? new Dictionary<string, string>();
            }
        }

        public static void Clear()
        {
            // The key is opened writable so that values can be deleted. If the key is missing, the
            // loop does nothing.
            using (var rkBase = Registry.CurrentUser.OpenSubKey(SettingsService.RegistryDataPath, true))
            {
                var keys = new[]
                {
                    SettingsService.RegistryToken,
                    SettingsService.RegistryRefreshToken,
                    SettingsService.RegistryAccount,
                    SettingsService.RegistryBank
                };
                foreach (var key in keys)
                {
                    // Passing false means a value that is already gone is skipped without an
                    // error. Other values under the key remain.
                    rkBase?.DeleteValue(key, false);
                }
            }
        }

        /// <summary>
        /// Reads from the add-in key, not the data key. It gives null when the key or the value is
        /// missing.
        /// </summary>
        public static string GetVersion()
        {
            using (RegistryKey rk = Registry.CurrentUser.OpenSubKey(SettingsService.RegistryRootAddinPath, false))
            {
                return rk?.GetValue(SettingsService.RegistryVersion)?.ToString();
            }
        }
    }
}
