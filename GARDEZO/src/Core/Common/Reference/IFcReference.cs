/*
 * Parameter or menu number with index and setup; only LastParameterIndex is settable.
 */
namespace GARDEZO.Core.Common.Reference
{
    public interface IFcReference
    {
        ushort ParameterOrMenuNumber { get;  }

        byte ParameterIndex { get; }

        byte ParameterSetup { get; }

        byte LastParameterIndex { get; set; }
    }
}
