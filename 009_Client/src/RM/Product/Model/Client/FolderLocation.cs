using System;
using System.IO;

namespace RM.Product.Model.Client
{
    /// <summary>
    /// Keeps the licence details in {folder}\{productName}\license.txt: key, code and expiry ticks,
    /// one a line.
    /// </summary>
    internal abstract class FolderLocation : ILicenseStorage
    {
        private readonly string filePath;

        protected FolderLocation(Environment.SpecialFolder folder, string productName)
        {
            filePath = Path.Combine(Environment.GetFolderPath(folder), productName, "license.txt");
        }

        public void SaveLicenseDetails(string licenseKey, string licenseCode, DateTime licenseExpiry)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(filePath));
            File.WriteAllLines(filePath, new[] { licenseKey, licenseCode, licenseExpiry.Ticks.ToString() });
        }

        public string GetLicenseKey()
        {
            return Read(0);
        }

        public string GetLicenseCode()
        {
            return Read(1);
        }

        public DateTime GetLicenseExpiry()
        {
            string ticks = Read(2);
            return ticks == null ? DateTime.MinValue : new DateTime(long.Parse(ticks));
        }

        private string Read(int line)
        {
            return File.Exists(filePath) ? File.ReadAllLines(filePath)[line] : null;
        }
    }
}
