using System;

namespace RM.Product.Model.Client
{
    /// <summary>
    /// Saves the licence details in every store, and reads them back from the first store that
    /// holds some: a key, or an evaluation's finish date. A store that fails is passed over.
    /// </summary>
    internal class FallbackStore : ILicenseStorage
    {
        private readonly ILicenseStorage[] stores;

        public FallbackStore(ILicenseStorage[] stores)
        {
            this.stores = stores;
        }

        public void SaveLicenseDetails(string licenseKey, string licenseCode, DateTime licenseExpiry)
        {
            foreach (ILicenseStorage store in stores)
            {
                try
                {
                    store.SaveLicenseDetails(licenseKey, licenseCode, licenseExpiry);
                }
                catch
                {
                }
            }
        }

        public string GetLicenseKey()
        {
            return Read(store => store.GetLicenseKey(), null);
        }

        public string GetLicenseCode()
        {
            return Read(store => store.GetLicenseCode(), null);
        }

        public DateTime GetLicenseExpiry()
        {
            return Read(store => store.GetLicenseExpiry(), DateTime.MinValue);
        }

        private T Read<T>(Func<ILicenseStorage, T> read, T nothingStored)
        {
            foreach (ILicenseStorage store in stores)
            {
                try
                {
                    if (!string.IsNullOrEmpty(store.GetLicenseKey()) || store.GetLicenseExpiry() != DateTime.MinValue)
                        return read(store);
                }
                catch
                {
                }
            }

            return nothingStored;
        }
    }
}
