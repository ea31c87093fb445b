/*
 * Bundles a reference, a data type and a format string so a variable value can later be read
 * through a variable value service with those settings.
 */
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Common.Return;
using GARDEZO.Core.Common.Variable;
using GARDEZO.Core.Variable;

namespace GARDEZO.Device.VLT.Common.Variable
{
    public class ReferenceParameter
    {
        public IReference Reference { get; set; }

        public ushort DataType { get; set; }

        public string Formatter { get; set; }

        public ReferenceParameter(IReference reference, ushort dataType, string format, byte activeSetup = 0)
        {
            Reference = reference;
            DataType = dataType;
            Formatter = format;
        }

        /// <summary>
        /// Passes the stored reference, data type and formatter to the service and returns its
        /// result as is.
        /// </summary>
        public static IServiceReturn<IVariableValue> Get(IVariableValueService valueService, ReferenceParameter param)
        {
           return valueService.GetVariableValue(param.Reference, param.DataType, param.Formatter);
        }
    }
}
