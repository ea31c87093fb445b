// Stand-in for an NXP drive's identity and contents (a device we lack): builds its HMI object model.
using GARDEZO.Core.Transport.HMI.Object;
using GARDEZO.Core.Variable;
using Drive.Stub.Hmi.Nx;

namespace Drive.Stub.Hmi
{
    /// <summary>
    /// The NXP drive the stand-in plays: system software "NXP" (which picks the NXP service graph),
    /// a control unit, a power unit, one option board in slot A, one application, a handful of
    /// variables, a fault in the history, a safety board, a datalogger and an application menu.
    /// </summary>
    public class NxpProfile
    {
        public const string SerialNumber = "V1234567";
        public const string ApplicationName = "Multi-Ctrl";
        public const string PackageName = "NXP00002V190";

        /// <summary>Output frequency, application variable 1 (Hz × 100).</summary>
        public const short OutputFrequencyIndex = 1;

        /// <summary>Motor current, application variable 2 (A, real).</summary>
        public const short MotorCurrentIndex = 2;

        /// <summary>Max frequency parameter, application variable 102 (Hz × 100).</summary>
        public const short MaxFrequencyIndex = 102;

        public const short UnitSizeIndex = 563;
        public const short VoltageSizeIndex = 565;

        /// <summary>Datalogger status word (DataloggerStatus 2 = waiting for trigger).</summary>
        public const short DataloggerStatusIndex = -1107;

        public NxpProfile()
        {
            Model = new HmiObjectModel();
            Variables = new NxVariables();
            Variables.AddIndex(OutputFrequencyIndex, (ushort)IecDataType.Int16, 5000, "FreqOut");
            Variables.AddIndex(MotorCurrentIndex, (ushort)IecDataType.Real4, 12.5, "MotCurrent");
            Variables.AddIndex(MaxFrequencyIndex, (ushort)IecDataType.UInt16, 5000, "MaxFreq");
            Variables.AddIndex(UnitSizeIndex, (ushort)IecDataType.UInt16, 7);
            Variables.AddIndex(VoltageSizeIndex, (ushort)IecDataType.UInt16, 5);
            Variables.AddIndex(DataloggerStatusIndex, (ushort)IecDataType.UInt16, 2);

            Init = new NxInitObject { PackageName = PackageName };
            Init.Devices[(ushort)TypeOfDevice.SystemSoftware] = NxInitObject.Identification("NXP", "SW001", "12032019", 190, 2);
            Init.Devices[(ushort)TypeOfDevice.ControlUnit] = NxInitObject.Identification("NXP3", "CU001", "12032019");
            Init.Devices[(ushort)TypeOfDevice.ControlCard] = NxInitObject.Identification("NXP3", "CC001", "12032019");
            Init.Devices[(ushort)TypeOfDevice.PowerUnit] = NxInitObject.Identification("NX_5", SerialNumber, "11032019");
            Init.Devices[(ushort)TypeOfDevice.PowerCard] = NxInitObject.Identification("NX_5", "PC001", "11032019");
            Init.Devices[(ushort)TypeOfDevice.OptionCardSlotA] = NxInitObject.Identification("OPTA1", "OA001", "10032019");

            Applications = new NxApplicationNameObject();
            Applications.Add(ApplicationName, "APFIFF09", 12, 3);

            ActiveFaults = new NxFaultObject((byte)TransportObject.NX_ACTIVE_FAULT_CODE_OBJECT);
            FaultHistory = new NxFaultObject((byte)TransportObject.NX_FAULT_HISTORY_DATA_OBJECT);
            FaultHistory.Add(2, "Overvoltage");
            ControlPlace = new NxControlPlaceObject(Variables, ActiveFaults);
            Safety = new NxSafetyObject();

            Model.Add(Init);
            var versions = new NxVersionObject();
            versions.Versions[(byte)TransportObject.NX_DEBUG_OBJECT] = 3;
            Model.Add(versions);
            Model.Add(new NxVariableObject(Variables));
            Model.Add(new NxSystemVariableObject());
            Model.Add(Applications);
            Model.Add(ControlPlace);
            Model.Add(ActiveFaults);
            Model.Add(FaultHistory);
            Model.Add(new NxMeasureObject(Model, Variables));
            Model.Add(Safety);
            Model.Add(new NxSerialChannelObject());
            Datalogger = new NxDebugObject(Variables, NxVariables.WireReference(OutputFrequencyIndex), LoggedSamples);
            Model.Add(Datalogger);
            DataModel = new NxpDataModel(this);
        }

        /// <summary>Output frequency samples in the datalogger's log.</summary>
        public static readonly short[] LoggedSamples = { 1000, 2000, 3000, 4000 };

        public HmiObjectModel Model { get; }

        public NxDebugObject Datalogger { get; }

        public NxVariables Variables { get; }

        public NxInitObject Init { get; }

        public NxApplicationNameObject Applications { get; }

        public NxFaultObject ActiveFaults { get; }

        public NxFaultObject FaultHistory { get; }

        public NxControlPlaceObject ControlPlace { get; }

        public NxSafetyObject Safety { get; }

        /// <summary>Application menu, definitions and VFS.</summary>
        public NxpDataModel DataModel { get; }
    }
}
