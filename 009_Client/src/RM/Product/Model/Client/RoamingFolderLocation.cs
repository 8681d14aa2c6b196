using System;

namespace RM.Product.Model.Client
{
    /// <summary>
    /// The licence file in the user's roaming application-data folder.
    /// </summary>
    internal class RoamingFolderLocation : FolderLocation
    {
        public RoamingFolderLocation(string productName)
            : base(Environment.SpecialFolder.ApplicationData, productName)
        {
        }
    }
}
