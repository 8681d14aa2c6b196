using System;
using System.IO;
using Microsoft.Win32;
using NUnit.Framework;

namespace RM.Product.Model.Client.Tests
{
    [TestFixture]
    public class UserManagerTests
    {
        private class MemoryStore : ILicenseStorage
        {
            public string Key, Code;
            public DateTime Expiry;

            public void SaveLicenseDetails(string licenseKey, string licenseCode, DateTime licenseExpiry)
            {
                Key = licenseKey;
                Code = licenseCode;
                Expiry = licenseExpiry;
            }

            public string GetLicenseKey() { return Key; }
            public string GetLicenseCode() { return Code; }
            public DateTime GetLicenseExpiry() { return Expiry; }
        }

        private class FailingStore : ILicenseStorage
        {
            public void SaveLicenseDetails(string licenseKey, string licenseCode, DateTime licenseExpiry) { throw new IOException(); }
            public string GetLicenseKey() { throw new IOException(); }
            public string GetLicenseCode() { throw new IOException(); }
            public DateTime GetLicenseExpiry() { throw new IOException(); }
        }

        private class EntryWindow : IEntryWindow
        {
            public int Shown;

            public void ShowWindow(UserManager userManager, IntPtr ownerHandle) { Shown++; }
        }

        private EntryWindow window;
        private MemoryStore store;

        [SetUp]
        public void NothingStored()
        {
            window = new EntryWindow();
            store = new MemoryStore();
        }

        private UserManager NewManager()
        {
            var userManager = new UserManager();
            userManager.SetLicenseStore(store);
            userManager.SetEntryWindow(window);
            return userManager;
        }

        [Test]
        public void WithNothingStoredTheEntryWindowIsShownAndThereIsNoLicence()
        {
            UserCheckResult result = NewManager().CheckCurrentUser();

            Assert.AreEqual(1, window.Shown);
            Assert.IsFalse(result.IsValid);
            Assert.AreEqual("No current license", result.Message);
        }

        [TestCase("", "", "Product is not activated. Please enter a valid license key")]
        [TestCase("JOHN SMITH", "ABCD-EFGH-IJKL", "Invalid license key format")]
        [TestCase("JOHN SMITH", "ABCD-EFGH-IJKL-MNOP-QRST-UVWX-YZAB-CDEF-GHIJ-KLMN-OPQR-ab12", "Invalid license key format")]
        [TestCase("JOHN SMITH", "ABCD-EFGH-IJKL-MNOP-QRST-UVWX-YZ12-3456-ABCD-EFGH-IJKL-MNOP", "Invalid license key format")]
        [TestCase("JOHN SMITH", "ABCD-EFGH-IJKL-MNOP-QRST-UVWX-YZ12-3456-ABCD-EFGH-IJKL-MNOP-QRST", "Invalid license key")]
        public void EnteredDetailsThatAreNoLicenceGetTheirMessage(string key, string code, string message)
        {
            UserCheckResult result = NewManager().ValidateLicense(key, code);

            Assert.IsFalse(result.IsValid);
            Assert.AreEqual(message, result.Message);
        }

        [Test]
        public void DetailsFromTheEntryWindowAreStoredUpperCasedAndChecked()
        {
            UserManager userManager = NewManager();
            userManager.SetLicenseDetails("JOHN SMITH", "abcd-efgh-ijkl-mnop-qrst-uvwx-yz12-3456-abcd-efgh-ijkl-mnop");

            UserCheckResult result = userManager.CheckCurrentUser();

            Assert.AreEqual("ABCD-EFGH-IJKL-MNOP-QRST-UVWX-YZ12-3456-ABCD-EFGH-IJKL-MNOP", store.Code);
            Assert.AreEqual(1, window.Shown);
            Assert.AreEqual("Invalid license key format", result.Message);
        }

        [Test]
        public void AStartedEvaluationIsValidForThirtyDaysAndImportantInItsLastDays()
        {
            NewManager().ForceEvaluationModeIfAvailable();
            UserCheckResult started = NewManager().CheckCurrentUser();

            Assert.IsTrue(started.IsValid);
            Assert.IsFalse(started.IsImportantMessage);
            Assert.AreEqual("Valid until 30 days.", started.Message);

            store.Expiry = DateTime.UtcNow.AddDays(3);
            UserCheckResult nearEnd = NewManager().CheckCurrentUser();

            Assert.IsTrue(nearEnd.IsValid);
            Assert.IsTrue(nearEnd.IsImportantMessage);
            Assert.AreEqual("Valid until 3 days.", nearEnd.Message);
            Assert.AreEqual(0, window.Shown);
        }

        [Test]
        public void AnEndedEvaluationIsRefusedAndClearingTheKeyDoesNotRestartIt()
        {
            NewManager().ForceEvaluationModeIfAvailable();
            DateTime ended = store.Expiry = DateTime.UtcNow.AddDays(-1);
            UserManager userManager = NewManager();

            Assert.AreEqual("Your evaluation period has expired", userManager.CheckCurrentUser(false).Message);

            userManager.ClearLicenseDetails();
            userManager = NewManager();
            userManager.ForceEvaluationModeIfAvailable();
            UserCheckResult result = userManager.CheckCurrentUser(false);

            Assert.IsFalse(result.IsValid);
            Assert.AreEqual("Your evaluation has expired", result.Message);
            Assert.AreEqual(ended, store.Expiry);
        }

        [Test]
        public void TheStoreChainReadsBackWhatItSavedPassingOverAStoreThatFails()
        {
            string productName = "RM.Tests." + Guid.NewGuid().ToString("N");
            DateTime expiry = new DateTime(2030, 1, 2, 3, 4, 5);
            try
            {
                new FallbackStore(new ILicenseStorage[]
                {
                    new FailingStore(), new RegistryStore(productName), new RoamingFolderLocation(productName),
                    new LocalFolderLocation(productName)
                }).SaveLicenseDetails("JOHN SMITH", "CODE", expiry);

                foreach (ILicenseStorage stored in new ILicenseStorage[]
                {
                    new FallbackStore(new ILicenseStorage[] { new FailingStore(), new MemoryStore(), new LocalFolderLocation(productName) }),
                    new RegistryStore(productName), new RoamingFolderLocation(productName)
                })
                {
                    Assert.AreEqual("JOHN SMITH", stored.GetLicenseKey());
                    Assert.AreEqual("CODE", stored.GetLicenseCode());
                    Assert.AreEqual(expiry, stored.GetLicenseExpiry());
                }
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(@"Software\" + productName, false);
                foreach (Environment.SpecialFolder folder in new[] { Environment.SpecialFolder.ApplicationData, Environment.SpecialFolder.LocalApplicationData })
                    Directory.Delete(Path.Combine(Environment.GetFolderPath(folder), productName), true);
            }
        }
    }
}
