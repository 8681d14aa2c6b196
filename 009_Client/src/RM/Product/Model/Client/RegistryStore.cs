using System;
using Microsoft.Win32;

namespace RM.Product.Model.Client
{
    /// <summary>
    /// Keeps the licence details under HKEY_CURRENT_USER\Software\{productName}.
    /// </summary>
    internal class RegistryStore : ILicenseStorage
    {
        private readonly string keyPath;

        public RegistryStore(string productName)
        {
            keyPath = @"Software\" + productName;
        }

        public void SaveLicenseDetails(string licenseKey, string licenseCode, DateTime licenseExpiry)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(keyPath))
            {
                key.SetValue("LicenseKey", licenseKey);
                key.SetValue("LicenseCode", licenseCode);
                key.SetValue("LicenseExpiry", licenseExpiry.Ticks.ToString());
            }
        }

        public string GetLicenseKey()
        {
            return Read("LicenseKey");
        }

        public string GetLicenseCode()
        {
            return Read("LicenseCode");
        }

        public DateTime GetLicenseExpiry()
        {
            string ticks = Read("LicenseExpiry");
            return ticks == null ? DateTime.MinValue : new DateTime(long.Parse(ticks));
        }

        private string Read(string name)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(keyPath))
            {
                return (string)key?.GetValue(name);
            }
        }
    }
}
