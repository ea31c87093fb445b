/*
 * Wraps a response to a DDCP command parameter so callers see only its dialog state; adapter code
 * can still reach the wrapped response.
 */
using WLCP.Core.Device;
using WLCP.Core.XmlParser;

namespace WLCP.Adapter.Device.GARDEZO.VLT
{
    public class CommandParameterResponse : ICommandParameterResponse
    {
        internal readonly global::GARDEZO.Core.Transport.DDCP.DataModel.ICommandParameterResponse CommandParameter;

        public CommandParameterResponse(global::GARDEZO.Core.Transport.DDCP.DataModel.ICommandParameterResponse commandResponse)
        {
            CommandParameter = commandResponse;
            // A byte copy is taken once, so this property keeps its value even if the wrapped
            // response changes later.
            DialogState = CommandParameter.DialogState;
        }

        public byte DialogState { get; }
    }
}
