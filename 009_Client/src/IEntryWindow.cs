/*
 * Shows the entry dialog for a UserManager, owned by the given window handle.
 */
using System;

internal interface IEntryWindow
{
    void ShowWindow(RM.Product.Model.Client.UserManager userManager, IntPtr ownerHandle);
}
