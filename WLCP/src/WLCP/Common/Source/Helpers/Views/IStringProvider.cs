namespace WLCP.Common.Source.Helpers.Views
{
    /// <summary>
    /// Texts shared by the screens' buttons.
    /// </summary>
    public interface IStringProvider
    {
        string ConfirmText { get; }

        string CancelText { get; }
    }
}
