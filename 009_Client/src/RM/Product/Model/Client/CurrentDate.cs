using System;

namespace RM.Product.Model.Client
{
    /// <summary>
    /// The one clock that licence and version checks read.
    /// </summary>
    internal static class CurrentDate
    {
        public static DateTime UtcNow
        {
            get { return DateTime.UtcNow; }
        }
    }
}
