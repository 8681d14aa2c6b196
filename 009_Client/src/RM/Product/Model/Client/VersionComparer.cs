using System;
using System.Collections.Generic;
using System.Linq;

namespace RM.Product.Model.Client
{
    /// <summary>
    /// Missing trailing parts count as zero, so 1.2 equals 1.2.0 and 1.10 is higher than 1.9.
    /// </summary>
    public class VersionComparer
    {
        /// <summary>
        /// compares the first version with the second one.
        /// If the first version is superior to the second one, then it returns true, otherwise false.
        /// </summary>
        /// <param name="firstVersion"></param>
        /// <param name="secondVersion"></param>
        /// <returns></returns>
        public bool IsFirstVersionHigherThanSecond(string firstVersion, string secondVersion)
        {
            // Each part is parsed with int.Parse, so a non-numeric or empty part throws
            // FormatException.
            var versionFirstParts = firstVersion.Split('.').Select(int.Parse).ToArray();
            var versionSecondParts = secondVersion.Split('.').Select(int.Parse).ToArray();

            int maxLength = Math.Max(versionFirstParts.Length, versionSecondParts.Length);

            versionFirstParts = this.GetArrayWithDefaults(versionFirstParts, maxLength);
            versionSecondParts = this.GetArrayWithDefaults(versionSecondParts, maxLength);

            for (var i = 0; i < maxLength; i++)
            {
                if (versionFirstParts[i] > versionSecondParts[i])
                    return true;
                if (versionFirstParts[i] < versionSecondParts[i])
                    return false;
            }
            return false;
        }

        private int[] GetArrayWithDefaults(int[] input, int length)
        {
            var list = new List<int>(input);
            for (int i = input.Length; i < length; i++)
            {
                list.Add(0);
            }
            return list.ToArray();
        }
    }
}
