/*
 * Decides whether the product may run: Initialise sets it up, then callers check the current user,
 * show the entry window or force evaluation mode.
 */
using System;

namespace RM.Product.Model.Client
{
    public interface IUserManager
    {
        void Initialise(
                IntPtr mainWindowHandle,
                string productName,
                byte[] applicableProductAuthenticationData,
                DateTime applicableLicensesStartDate);

        UserCheckResult ShowEntryWindow();

        UserCheckResult CheckCurrentUser(bool allowShowEntryWindow = true);

        void ForceEvaluationModeIfAvailable();
    }
}
