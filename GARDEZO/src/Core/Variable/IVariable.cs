/*
 * Combines every reference kind, so a variable can be passed as an IMtrReference or IPMVReference
 * to the transport calls.
 */
using GARDEZO.Core.Common.Reference;

namespace GARDEZO.Core.Variable
{ 
    public interface IVariable : IReference, 
        IIdOrIndexReference, IIdReference, IIndexReference, IMtrReference, IMtReference,
        IDdcpReference, IFcReference, IPMVReference, INameReference
    {
        string FullName { get; }

        string Name { get; }
        ushort DataType { get; }
        uint Address { get; }
        bool ReadOnly { get; }
    }
}
