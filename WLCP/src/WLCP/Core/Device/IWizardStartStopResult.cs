namespace WLCP.Core.Device
{
    /// <summary>
    /// Result of starting or stopping a wizard.
    /// </summary>
    public interface IWizardStartStopResult
    {
        bool Ok { get; }

        WizardStatus ErrorCode { get; }

        ushort? TextId { get; }

        string Text { get; }

        ushort? HelpId { get; }

        string Help { get; }
    }
}
