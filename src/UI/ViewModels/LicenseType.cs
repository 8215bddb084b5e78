namespace Alravio.UI.ViewModels
{
    /// <summary>
    /// The licence the service answers at sign-in; Invalid until one answers.
    /// </summary>
    public enum LicenseType
    {
        Trial,
        Commercial,
        Expired,
        Invalid
    }
}
