using System;

namespace RM.Product.Model.Client
{
    /// <summary>
    /// The licence file in the user's local application-data folder.
    /// </summary>
    internal class LocalFolderLocation : FolderLocation
    {
        public LocalFolderLocation(string productName)
            : base(Environment.SpecialFolder.LocalApplicationData, productName)
        {
        }
    }
}
