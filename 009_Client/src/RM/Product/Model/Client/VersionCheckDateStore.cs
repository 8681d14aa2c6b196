/*
 * Keeps one date per product and version in a small file under the local application data folder.
 * StoreVersionCheckDate writes it and RetrieveVersionCheckDate reads it back. Both swallow every
 * error: a failed store does nothing, and a failed or missing read gives null.
 */
using System;

namespace RM.Product.Model.Client
{
    public class VersionCheckDateStore
    {
        public void StoreVersionCheckDate(string productId, string versionId, DateTime expiryDate)
        {
            try
            {
                string storagePath = getStoragePath(productId, versionId);
                this.SaveDataToFile(storagePath, expiryDate);
            }
            catch
            {
            }
        }

        public DateTime? RetrieveVersionCheckDate(string productId, string versionId)
        {
            try
            {
                string storagePath = getStoragePath(productId, versionId);
                return this.ReadDataFromFile(storagePath);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// The path is the local application data folder, a fixed subfolder that is created when
        /// absent, and productId joined directly to versionId, e.g. "P1" and "2.0" give the file
        /// name "P12.0".
        /// </summary>
        public static string getStoragePath(string productId, string versionId)
        {
            string fileName = GetFileName(productId, versionId);

            string commonPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            commonPath = System.IO.Path.Combine(commonPath, "ObriRel");
            if (!System.IO.Directory.Exists(commonPath))
            {
                System.IO.Directory.CreateDirectory(commonPath);
            }

            return commonPath + @"\" + fileName;
        }

        static string GetFileName(string productId, string versionId)
        {
            return productId + versionId;
        }

        DateTime? ReadDataFromFile(string filePath)
        {
            if (!System.IO.File.Exists(filePath))
                return null;

            using (var fs = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
            using (var br = new System.IO.BinaryReader(fs))
            {
                // The date is kept as its tick count written as a length-prefixed string, so
                // ReadString must pair with the BinaryWriter.Write(string) in SaveDataToFile.
                return new DateTime(long.Parse(br.ReadString()));
            }
        }

        void SaveDataToFile(string fileNamePath, DateTime expiryDate)
        {
            // FileMode.Create replaces any earlier date for the same product and version.
            using (var fs = new System.IO.FileStream(fileNamePath, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.Read))
            using (var bw = new System.IO.BinaryWriter(fs))
            {
                bw.Write(expiryDate.Ticks.ToString());
            }
        }
    }
}
