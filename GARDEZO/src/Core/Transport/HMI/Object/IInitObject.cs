/*
 * Declares a device's initialization queries and commands and the enums they use. Most calls
 * return a bool and pass a short status out. GetPowerUnitState returns its enum directly,
 * ResetDevice returns only a bool, and GetFirmwareVectorDef gives no status. Device data can be
 * requested either by raw ushort number or by TypeOfDevice.
 */
using System.Collections.Generic;
using GARDEZO.Core.Common.Identification;
using GARDEZO.Core.Common.Parameter;

namespace GARDEZO.Core.Transport.HMI.Object
{
    public interface IInitObject
    {
        bool GetVersion(out byte version, out short status);
        bool GetDeviceData(ushort deviceNumber, out IIdentificationStructure identification, out short status);
        bool GetDeviceData(TypeOfDevice typeOfDevice, out IIdentificationStructure identification, out short status);
        bool GetSoftwarePackageName(out string name, out short status);
        bool SetSoftwarePackageName(string name, out short status);
        bool GetActiveApplication(out byte application, out byte directory, out short status);
        PowerUnitState GetPowerUnitState();
        bool ResetDevice();

        bool GetFirmwareVectorDef(out List<IVectorDefinition> vectorDefsList);

        bool SetActiveApplication(byte applicationNumber, out short status);
    }

    public enum TypeOfDevice
    {
        ControlCard = 0,
        ControlUnit,
        SystemSoftware,
        PowerCard,
        PowerUnit,
        OptionCardSlotA,
        OptionCardSlotB,
        OptionCardSlotC,
        OptionCardSlotD,
        OptionCardSlotE,
        Bus2Power,
        StarAdapterCard,
        StarAdapterUnit,
        StarPowerCard1,
        StarPowerUnit1,
        StarPowerCard2,
        StarPowerUnit2,
        StarPowerCard3,
        StarPowerUnit3,
        StarPowerCard4,
        StarPowerUnit4,
        /// <summary>
        /// Each Previous member is its counterpart plus 100: PowerCard 3 gives PreviousPowerCard
        /// 103, and StarPowerCard1 13 gives PreviousStarPowerCard1 113. The values 21 to 102 have
        /// no names.
        /// </summary>
        PreviousPowerCard = 103,
        PreviousPowerUnit,
        PreviousStarPowerCard1 = 113,
        PreviousStarPowerUnit1,
        PreviousStarPowerCard2,
        PreviousStarPowerUnit2
    }

    public enum PowerUnitState
    {
        /// <summary>
        /// These members have no explicit values, so PowerUnitIsConnected is 0, which is also what
        /// an unset PowerUnitState field holds.
        /// </summary>
        PowerUnitIsConnected,
        PowerUnitIsNotConnected,
        PowerUnitWasConnectedPreviously,
        PowerUnitWasNeverConnected
    }
}
