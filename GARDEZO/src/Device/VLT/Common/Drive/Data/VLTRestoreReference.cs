/*
 * Pairs a parameter or menu number with restore option flags that are fixed at construction, for
 * use as an IRestoreReference.
 */
using GARDEZO.Core.Drive.Data;

namespace GARDEZO.Device.VLT.Common.Drive.Data
{
    public class VLTRestoreReference : GARDEZO.Common.Utils.DeviceReference, IRestoreReference
    {
        public VLTRestoreReference(ushort parameterOrMenuNumber, RestoreParameterFlag options) 
            : base(parameterOrMenuNumber)
        {
            Options = options;
        }

        public RestoreParameterFlag Options { get; }

        public override string ToString()
        {
            // Appends the flags after the base reference text, separated by one space.
            return base.ToString() + " " + Options;
        }
    }
}
