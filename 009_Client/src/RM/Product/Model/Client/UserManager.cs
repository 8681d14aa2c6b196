/*
 * Decides whether the product may run, either in an evaluation period or with a license key and
 * code that it decodes and checks against the user name, the product's authentication bytes and
 * dates. Initialise must be called first, since it builds the license store and dialog that every
 * later call uses. CheckCurrentUser loads the stored key, code and evaluation end date when none
 * is held, then takes the evaluation branch or runs ValidateLicense. When a check fails and the
 * dialog is allowed, it shows the dialog once and rechecks with the dialog turned off. Results
 * come back as UserCheckResult values whose messages give the time left.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;

namespace RM.Product.Model.Client
{
    public class UserManager : IUserManager
    {
        /// <summary>
        /// Key loaded from the store or set through the dialog; while it is null or empty,
        /// CheckCurrentUser reloads all three values from the store.
        /// </summary>
        private string storedUser;
        private string storedPassword;
        private IEntryWindow userDialog;
        private string productAuthenticationDataHex;
        private ILicenseStorage licenseManager;
        /// <summary>
        /// DateTime.MinValue means no evaluation has been started; ActivateEvaluationMode then sets
        /// it 30 days ahead.
        /// </summary>
        private DateTime evaluationsFinishDate;

        private IntPtr mainWindowHandle;
        private DateTime applicableLicensesStartDate;

        public void Initialise(IntPtr mainWindowHandle, string productName, byte[] applicableProductAuthenticationData,
            DateTime applicableLicensesStartDate)
        {
            this.applicableLicensesStartDate = applicableLicensesStartDate;
            this.mainWindowHandle = mainWindowHandle;
            // BitConverter.ToString gives dash-separated hex, e.g. bytes 0x0A, 0xFF give "0A-FF";
            // IsNotApplicableToThisProductOrVersion compares a key's product bytes in this same
            // format.
            this.productAuthenticationDataHex = BitConverter.ToString(applicableProductAuthenticationData);
            // Wraps three stores in a FallbackStore, in the order registry, roaming folder, local
            // folder.
            this.licenseManager = new FallbackStore(new ILicenseStorage[]
                                                                      {
                                                                          new RegistryStore(productName),
                                                                          new RoamingFolderLocation(productName),
                                                                          new LocalFolderLocation(productName)
                                                                      });
            this.userDialog = new LoginForm();
        }


        /// <summary>
        /// Loads stored details without showing the dialog, then starts evaluation only when none
        /// was started or the existing one has not yet ended.
        /// </summary>
        public void ForceEvaluationModeIfAvailable()
        {
            this.CheckCurrentUser(false);

            if (CanStartEvaluation())
                ActivateEvaluationMode();
        }

        /// <summary>
        /// Takes object and casts, so a value that does not implement ILicenseStorage throws
        /// InvalidCastException here rather than at first use.
        /// </summary>
        internal void SetLicenseStore(object licenseManager)
        {
            this.licenseManager = (ILicenseStorage)licenseManager;
        }

        internal void SetEntryWindow(object userDialog)
        {
            this.userDialog = (IEntryWindow)userDialog;
        }

        /// <summary>
        /// The recheck passes false so the dialog cannot open a second time.
        /// </summary>
        public UserCheckResult ShowEntryWindow()
        {
            userDialog.ShowWindow(this, mainWindowHandle);
            return this.CheckCurrentUser(false);
        }

        /// <summary>
        /// Evaluation mode needs the fixed evaluation user name, an empty code and a finish date
        /// before DateTime.MaxValue.
        /// </summary>
        internal bool IsEvaluationMode()
        {
            if (storedUser == ResourceStrings.DecodeString(2111862335))
            {
                if (storedPassword == string.Empty)
                {
                    if (evaluationsFinishDate < DateTime.MaxValue)
                        return true;
                }
            }

            return false;
        }

        internal string GetLicenseKeyOrEmpty()
        {
            return storedUser ?? string.Empty;
        }

        internal string GetLicenseCodeOrEmpty()
        {
            return storedPassword ?? string.Empty;
        }

        /// <summary>
        /// Turns the code into bytes, then reads fields from the front in this order: 8-byte user
        /// hash, 4 unused bytes, 4 product bytes, 4-byte day count, 8-byte tick value, 2-byte check
        /// value. Any exception, such as too few bytes, ends in the generic "Invalid license key"
        /// result.
        /// </summary>
        internal UserCheckResult ValidateLicense(string user, string password)
        {
            try
            {
                bool[] passwordBits;
                int[] packedPasswordAsIntArray;

                // Both empty means nothing has been entered yet, reported apart from a badly
                // formed key.
                if (string.IsNullOrEmpty(password) && string.IsNullOrEmpty(user)) return new UserCheckResult(
                    false, true, "Product is not activated. Please enter a valid license key");
                if (IsInvalidLicenseKeyString(user, password)) return new UserCheckResult(false, true, "Invalid license key format");

                // Gives one integer per non-dash symbol, in a fixed array of 48.
                packedPasswordAsIntArray = UnpackLicenseParts(password);

                // Undoes the chaining of neighbouring symbols before the values are split into
                // bits.
                int[] inverted = InvertPackedLicenseBytes(packedPasswordAsIntArray);
                passwordBits = BitPacker.UnpackBits(inverted);

                byte[] bytesOfPasswordCharacters = BitPacker.PackBits(passwordBits);

                List<byte> retrievedLicenseKeyRaw = NameUtility.ApplyMask(bytesOfPasswordCharacters).ToList();
                // A copy, so that zeroing its last two bytes for the checksum leaves the list that
                // the field reads consume unchanged.
                byte[] UserKeys_Last = retrievedLicenseKeyRaw.ToArray();
                UserKeys_Last[UserKeys_Last.Length - 1] = 0;
                UserKeys_Last[UserKeys_Last.Length - 2] = 0;
                short checkValueFromLicenseKey = NameUtility.ComputeChecksum(UserKeys_Last);

                // GetBytes removes bytes from the front of the list, so the order of these calls
                // fixes which bytes each field gets; reordering them shifts every field.
                long checkUserComputedValue = BitConverter.ToInt64(GetBytes(retrievedLicenseKeyRaw, 8), 0);
                long expectedUserComputedValue = NameUtility.ComputeHash(NameUtility.ShortenName(user));

                GetBytes(retrievedLicenseKeyRaw, 4); // unused.
                byte[] productHmacBytes = GetBytes(retrievedLicenseKeyRaw, 4);
                byte[] expiryDaysBytes = GetBytes(retrievedLicenseKeyRaw, 4);
                DateTime dateOfCreation = new DateTime(BitConverter.ToInt64(GetBytes(retrievedLicenseKeyRaw, 8), 0));
                short checkValue = BitConverter.ToInt16(GetBytes(retrievedLicenseKeyRaw, 2), 0);

                if (checkValue != checkValueFromLicenseKey)
                {
                    return new UserCheckResult(false, true, "Invalid license key format");
                }

                if (checkUserComputedValue != expectedUserComputedValue)
                {
                    return new UserCheckResult(
                        false,
                        true,
                        "License is not valid for this user.");
                }

                // The day count is measured from DateTime.MinValue, e.g. 365 gives 1 January of
                // year 2; a key whose date is before applicableLicensesStartDate is rejected.
                DateTime expiryDateAfterCreation = DateTime.MinValue + new TimeSpan(BitConverter.ToInt32(expiryDaysBytes, 0), 0, 0, 0);

                if ((IsNotApplicableToThisProductOrVersion(productHmacBytes)) ||
                    (expiryDateAfterCreation < this.applicableLicensesStartDate))
                {
                    // not applicable to this product/version.
                    return new UserCheckResult(false, true, "This license key is no longer valid");
                }

                // A tick value earlier than the current UTC time is rejected with a clock message;
                // otherwise the same value serves as the expiry date below.
                if (dateOfCreation < CurrentDate.UtcNow)
                {
                    return new UserCheckResult(false, true, "Invalid Windows PC time - please adjust time in Date and Time settings");
                }

                // Null means no warning is due, so the plain valid result follows.
                UserCheckResult retVal = CheckLicenseStillValid(dateOfCreation);
                if (retVal != null) return retVal;

                return new UserCheckResult(true, false, "Valid license for user " + user);
            }
            catch
            {
                return new UserCheckResult(false, true, "Invalid license key");
            }
        }

        /// <summary>
        /// Runs from the last element down so each one is XORed with the still unchanged previous
        /// element; element 0 stays as it is. Example: [5, 6, 3] becomes [5, 6^5=3, 3^6=5], i.e.
        /// [5, 3, 5]. The array is changed in place and returned.
        /// </summary>
        private int[] InvertPackedLicenseBytes(int[] packedPasswordAsIntArray)
        {
            for (int ixSymbol = packedPasswordAsIntArray.Length - 1; ixSymbol > 0; ixSymbol--)
            {
                packedPasswordAsIntArray[ixSymbol] = packedPasswordAsIntArray[ixSymbol] ^ packedPasswordAsIntArray[ixSymbol - 1];
            }
            return packedPasswordAsIntArray;
        }

        /// <summary>
        /// With allowShowEntryWindow true, any failing path shows the dialog once and returns the
        /// recheck made with false; with false, no dialog is shown.
        /// </summary>
        public UserCheckResult CheckCurrentUser(bool allowShowEntryWindow = true)
        {
            // Reloads only when no key is held, so values set by SetLicenseDetails or
            // ActivateEvaluationMode during this run are kept.
            if (string.IsNullOrEmpty(storedUser))
            {
                storedUser = this.licenseManager.GetLicenseKey();
                storedPassword = this.licenseManager.GetLicenseCode();
                evaluationsFinishDate = this.licenseManager.GetLicenseExpiry();

                if (string.IsNullOrEmpty(storedUser))
                {
                    if (allowShowEntryWindow)
                    {
                        userDialog.ShowWindow(this, mainWindowHandle);
                        return this.CheckCurrentUser(false);
                    }

                    // The message tells apart an evaluation that can still start from one that has
                    // run out.
                    return new UserCheckResult(false, true,
                                                   this.CanStartEvaluation() ? "No current license" : "Your evaluation has expired");
                }
            }

            if (IsEvaluationMode())
            {
                // possibly ok, need to check if still in trial period
                if (evaluationsFinishDate <= CurrentDate.UtcNow)
                {
                    if (allowShowEntryWindow)
                    {
                        this.userDialog.ShowWindow(this, mainWindowHandle);
                        return CheckCurrentUser(false);
                    }

                    return new UserCheckResult(false, true, "Your evaluation period has expired");
                }

                return CalculateGeneralCaseResult(this.evaluationsFinishDate);
            }

            // Anything other than a running evaluation is checked as a license key.
            UserCheckResult checkUserResult = ValidateLicense(storedUser, storedPassword);
            if ((!checkUserResult.IsValid))
            {
                if (allowShowEntryWindow)
                {
                    this.userDialog.ShowWindow(this, mainWindowHandle);
                    // The result of the recheck replaces the failed one.
                    checkUserResult = CheckCurrentUser(false);
                }
            }

            return checkUserResult;
        }

        internal string GetTrialMessage()
        {
            // When no evaluation was ever started, reports as if a 30-day evaluation began now.
            return this.CalculateGeneralCaseResult(this.evaluationsFinishDate == DateTime.MinValue ? CurrentDate.UtcNow.AddDays(30) : this.evaluationsFinishDate).Message;
        }

        /// <summary>
        /// Always reports valid; seven minutes are added to the time left, and the result is marked
        /// important under 8 days, e.g. 7 days 23 hours 50 minutes plus 7 minutes is still under 8
        /// days.
        /// </summary>
        private UserCheckResult CalculateGeneralCaseResult(DateTime initialExpiryDate)
        {
            const int margin = 7;

            TimeSpan timeRemaining = (initialExpiryDate - CurrentDate.UtcNow).Add(new TimeSpan(0, margin, 0));

            bool isImportant = (timeRemaining.TotalDays < 8);

            return new UserCheckResult(true, isImportant, "Valid until " + this.GetExpirationCaption(timeRemaining));
        }

        /// <summary>
        /// DateTime.MaxValue means no expiry. Returns a warning only when less than 8 days remain,
        /// margin included, and null otherwise so the caller gives the plain valid message.
        /// </summary>
        private UserCheckResult CheckLicenseStillValid(DateTime expiryDate)
        {
            if (expiryDate == DateTime.MaxValue)
            {
                return null;
            }

            const int margin = 7;

            TimeSpan timeRemaining = (expiryDate - CurrentDate.UtcNow).Add(new TimeSpan(0, margin, 0));

            if (timeRemaining.TotalDays < 8)
            {
                return new UserCheckResult(true, true, "Expires " + this.GetExpirationCaption(timeRemaining));
            }

            return null;
        }

        /// <summary>
        /// Uses only the hours part of the span: 2 days 13 hours gives 3, while 2 days 12 hours
        /// gives 2.
        /// </summary>
        private int GetRoundedDaysLeft(TimeSpan timeSpan)
        {
            if (timeSpan.Hours > 12)
            {
                return (int)timeSpan.TotalDays + 1;
            }

            return (int)timeSpan.TotalDays;
        }

        /// <summary>
        /// Two or more days give a count, one day gives "tomorrow at midnight.", and under a day
        /// the hours part decides between "in less than one hour." and a number of hours, e.g. 5
        /// hours gives "5 hours.".
        /// </summary>
        private string GetExpirationCaption(TimeSpan timeSpan)
        {
            int daysLeft = this.GetRoundedDaysLeft(timeSpan);

            if (daysLeft >= 2)
            {
                return daysLeft + " days."; // examples: 16 days. 5 days.
            }

            if (daysLeft >= 1)
            {
                return "tomorrow at midnight.";
            }

            if (timeSpan.Hours == 0)
            {
                return "in less than one hour.";
            }

            return timeSpan.Hours + " hours.";
        }

        private bool IsNotApplicableToThisProductOrVersion(byte[] retrievedHmacAsBytes)
        {
            string retrievedKeyHmBHex = BitConverter.ToString(retrievedHmacAsBytes);
            return this.productAuthenticationDataHex != retrievedKeyHmBHex;
        }

        /// <summary>
        /// A key needs at least 12 dash-separated groups of exactly 4 characters, using only
        /// upper-case letters, digits and dashes. Lower case fails here; SetLicenseDetails
        /// upper-cases the code before it is stored.
        /// </summary>
        private bool IsInvalidLicenseKeyString(string user, string passw)
        {
            if (passw == null || user == null) return true;

            string[] passwords = passw.Split('-');

            if (passwords.Length < 12) return true;
            if (passwords.Any(password => password.Length != 4)) 
                return true;

            if (passw.Any(passwordChar => !char.IsUpper(passwordChar) && !char.IsDigit(passwordChar) && passwordChar != '-')) 
                return true;
            return false;
        }

        /// <summary>
        /// Takes the items from the front of the list and removes them, so successive calls read
        /// consecutive fields; asking for more than remain throws.
        /// </summary>
        private byte[] GetBytes(IList<byte> resultKeys, int numberOfBytes)
        {
            byte[] bytes = new byte[numberOfBytes];
            for (int ix = 0; ix < numberOfBytes; ix++)
            {
                bytes[ix] = resultKeys[0];
                resultKeys.RemoveAt(0);
            }
            return bytes;
        }

        /// <summary>
        /// Letters map to their offset from 'A' and digits to 25 plus their value, e.g. "B" gives 1
        /// and "7" gives 32. More than 48 symbols overflow the array and throw.
        /// </summary>
        private int[] UnpackLicenseParts(string user)
        {
            int length = 48;

            int[] resultKeys = new int[length];
            int ixResultArray = 0;

            for (int ix = 0; ix < user.Length; ix++)
            {
                char currentChar = user[ix];
                if (currentChar == '-') continue;

                int currentConvertedCharacter = char.IsDigit(currentChar)
                    ? int.Parse(currentChar.ToString()) + 25
                    : Encoding.ASCII.GetBytes(new[] { currentChar })[0] - 65;

                resultKeys[ixResultArray] = currentConvertedCharacter;
                ixResultArray++;
            }
            return resultKeys;
        }

        /// <summary>
        /// Keeps evaluationsFinishDate, so the saved evaluation end date survives clearing the key.
        /// </summary>
        public void ClearLicenseDetails()
        {
            this.storedUser = string.Empty;
            this.storedPassword = string.Empty;
            this.licenseManager.SaveLicenseDetails(this.storedUser, this.storedPassword, this.evaluationsFinishDate);
        }

        /// <summary>
        /// The code is upper-cased so lower-case input still meets the format rule in
        /// IsInvalidLicenseKeyString.
        /// </summary>
        internal void SetLicenseDetails(string user, string password)
        {
            this.storedUser = user ?? string.Empty;
            this.storedPassword = password?.ToUpper() ?? string.Empty;

            this.licenseManager.SaveLicenseDetails(this.storedUser, this.storedPassword, this.evaluationsFinishDate);
        }

        /// <summary>
        /// An existing finish date is kept, so starting evaluation again does not extend it; only a
        /// never-started evaluation gets 30 days from now.
        /// </summary>
        internal void ActivateEvaluationMode()
        {
            this.storedUser = ResourceStrings.DecodeString(2111862335);
            this.storedPassword = string.Empty;

            if (this.evaluationsFinishDate == DateTime.MinValue)
                this.evaluationsFinishDate = CurrentDate.UtcNow.AddDays(30);

            this.licenseManager.SaveLicenseDetails(this.storedUser, this.storedPassword, this.evaluationsFinishDate);
        }

        /// <summary>
        /// True when no evaluation was ever started or the started one has not yet reached its end
        /// date.
        /// </summary>
        internal bool CanStartEvaluation()
        {
            if (this.evaluationsFinishDate == DateTime.MinValue)
                return true;

            return this.evaluationsFinishDate > CurrentDate.UtcNow;
        }
    }
}
