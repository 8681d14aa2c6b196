/*
 * Saves and reads back a license key, a license code and an expiry date as one set.
 */
using System;

internal interface ILicenseStorage
{
    void SaveLicenseDetails(string licenseKey, string licenseCode, DateTime licenseExpiry);

    string GetLicenseKey();

    string GetLicenseCode();

    DateTime GetLicenseExpiry();
}
