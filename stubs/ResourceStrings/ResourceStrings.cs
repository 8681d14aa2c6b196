// Stand-in for the product's hidden string table. It decodes nothing: each id gets an opaque token
// that stays the same from run to run, so a value stored under one (the evaluation marker) is
// recognised again.

/// <summary>
/// Gives each string id an opaque, stable token in place of the product's text.
/// </summary>
internal static class ResourceStrings
{
    public static string DecodeString(int id)
    {
        return "resource-" + id.ToString("x8");
    }
}
