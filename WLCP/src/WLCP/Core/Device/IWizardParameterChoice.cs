namespace WLCP.Core.Device
{
    /// <summary>
    /// One choice of a wizard choice-list parameter.
    /// </summary>
    public interface IWizardParameterChoice
    {
        int Value { get; }

        bool IsVisible { get; }

        string Text { get; }
    }
}
