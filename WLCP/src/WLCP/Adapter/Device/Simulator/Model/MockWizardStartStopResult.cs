/*
 * Result stub that always reports success with WizardStatus.OK and carries no text or help,
 * neither as ids nor as strings.
 */
using WLCP.Core.Device;

namespace WLCP.Adapter.Device.Simulator.Model
{
    class MockWizardStartStopResult : IWizardStartStopResult
    {
        public bool Ok => true;

        public WizardStatus ErrorCode => WizardStatus.OK;

        public ushort? TextId => null;

        public string Text => null;

        public ushort? HelpId => null;

        public string Help => null;
    }
}
