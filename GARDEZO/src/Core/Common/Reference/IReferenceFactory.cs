/*
 * Builds IReference objects. The DDCP and FC methods take a parameter or menu number with optional
 * index, setup and last index, each defaulting to 0, and the DDCP method adds allIndices,
 * defaulting to false. The HMI methods take a power-unit triple, an index with slot, an
 * identifier, a module-table-row or a name.
 */
namespace GARDEZO.Core.Common.Reference
{
    public interface IReferenceFactory
    {
        IReference CreateDdcpReference(
            ushort parameterOrMenuNumber, byte parameterIndex = 0,
                byte parameterSetup = 0, byte lastParameterIndex = 0, bool allIndices = false);

        IReference CreateFcReference(ushort parameterOrMenuNumber, byte parameterIndex = 0,
            byte parameterSetup = 0, byte lastParameterIndex = 0);

        IReference CreateHmiPowerUnitReference(byte powerUnit, byte module, byte variable);

        IReference CreateHmiIndexReference(short index, bool isSystemIndex = false, byte slot = 0);

        IReference CreateHmiIdentifierReference(short identifier);

        IReference CreateHmiMtrReference(short module, short table, short row = 0 );

        IReference CreateHmiNameReference(string name);
    }
}
