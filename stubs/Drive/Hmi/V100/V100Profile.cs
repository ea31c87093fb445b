// Stand-in for a V100 drive's identity and contents (a device we lack): builds its HMI object model.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Drive.Stub.Hmi.Nx;
using GARDEZO.Core.Transport.HMI.Object;
using GARDEZO.Core.Variable;

namespace Drive.Stub.Hmi.V100
{
    /// <summary>
    /// The V100 drive the stand-in plays: system software "M02" (which picks the V100 service graph),
    /// an application with a parameter and a monitoring menu, identification tables and variables,
    /// a power unit, a fault log, a file system and datalogger 1 with one logged data file. It is
    /// served on its own TCP port beside the NXP drive.
    /// </summary>
    public class V100Profile
    {
        public const int TcpPort = 65382;
        public const string SerialNumber = "M0212345";
        public const string DriveName = "Pump 1";
        public const string ApplicationName = "Pump Control";

        public const short ApplicationModule = 4;
        public const short VariableTable = 80;
        public const short TextTable = 450;
        public const short RootMenuTable = 100;
        public const short MonitorMenuTable = 101;

        /// <summary>Max frequency parameter, row 1 of the application table (Hz × 100).</summary>
        public const short MaxFrequencyRow = 1;

        /// <summary>Output frequency, row 2 of the application table (Hz × 100, read-only).</summary>
        public const short OutputFrequencyRow = 2;

        /// <summary>A log table of 200 rows, larger than one ReadColumn reply.</summary>
        public const short LogModule = 5;
        public const short LogTable = 60;
        public const int LogRows = 200;

        public const byte PowerUnit = 1;
        public const byte PowerModule = 1;
        public const byte DcVoltageVariable = 1;

        public const string ReadmePath = "/readme.txt";
        public const string FirmwarePath = "/system/firmware.bin";

        /// <summary>Output frequency samples in the datalogger's data file, 10 ms apart.</summary>
        public static readonly int[] LoggedSamples = { 1000, 2000, 3000, 4000 };

        public V100Profile()
        {
            Model = new HmiObjectModel();
            Variables = new V100Variables();
            Tables = new V100DataTables();
            PowerUnits = new V100PowerUnit();
            Files = new V100FileSystem();

            var init = new NxInitObject();
            init.Devices[(ushort)TypeOfDevice.SystemSoftware] = NxInitObject.Identification("M02", SerialNumber, "02022021", 102, 1);

            AddApplication();
            AddIdentification();
            AddLog();
            PowerUnits.Add(PowerUnit, PowerModule, DcVoltageVariable, new V100Variable("DCVoltage", (ushort)IecDataType.UInt16, 540, true));

            Faults = new V100FaultMenu(Tables, Variables);
            Faults.Faults.Add(new V100Fault(1, "Overcurrent", true));
            Faults.Faults.Add(new V100Fault(9, "Undervoltage", false));
            Tool = new V100ToolInterface(Faults);

            Files.Add(ReadmePath, Encoding.UTF8.GetBytes("V100 stand-in drive"));
            Files.Add(FirmwarePath, Enumerable.Range(0, 600).Select(i => (byte)i).ToArray(), true);
            var signal = ApplicationModule + ":" + VariableTable + ":" + OutputFrequencyRow;
            Datalogger = new V100Datalogger(Files, V100DataloggerFiles.Settings(signal, (ushort)IecDataType.UInt16, 2000, 10));
            Files.Add(V100Datalogger.Directory + "/data1.vbn", V100DataloggerFiles.Data(signal, (ushort)IecDataType.UInt16,
                new uint[] { 0, 10, 20, 30 }, LoggedSamples));
            Files.Add(V100Datalogger.Directory + "/metadata1.vdb", V100DataloggerFiles.Metadata(new Dictionary<string, string>
            {
                { "Drive", DriveName }, { "Trigger", "2021-02-02 10:00:00" }
            }));
            Datalogger.LatestFile = 1;

            Model.Add(init);
            Model.Add(new V100DataAccess(Variables));
            Model.Add(Tables);
            Model.Add(PowerUnits);
            Model.Add(Tool);
            Model.Add(Files);
            Model.Add(Datalogger);
        }

        public HmiObjectModel Model { get; }

        public V100Variables Variables { get; }

        public V100DataTables Tables { get; }

        public V100PowerUnit PowerUnits { get; }

        public V100FaultMenu Faults { get; }

        public V100ToolInterface Tool { get; }

        public V100FileSystem Files { get; }

        public V100Datalogger Datalogger { get; }

        /// <summary>
        /// Application table 4/80 with its variables, texts 4/450, the main menu 4/100 (a parameter
        /// and the monitor menu 4/101), parameter table 4/1 and value table 4/2.
        /// </summary>
        private void AddApplication()
        {
            var uint16 = (ushort)IecDataType.UInt16;
            Tables.Add(ApplicationModule, VariableTable, new V100Table(V100Column.Chars("VarName", 16), new V100Column("Type", uint16),
                    new V100Column("Address", (ushort)IecDataType.UDInt32))
                .Add("MaxFreq", uint16, 0x1000u)
                .Add("FreqOut", uint16, 0x1002u));
            var maxFrequency = Variables.Add(ApplicationModule, VariableTable, MaxFrequencyRow,
                new V100Variable("MaxFreq", uint16, 5000) { Min = 0, Max = 32000 });
            Variables.Add(ApplicationModule, VariableTable, OutputFrequencyRow, new V100Variable("FreqOut", uint16, 2500, true));

            Tables.Add(ApplicationModule, TextTable, V100Table.Texts("Max frequency", "Output frequency", "Monitor", "Hz"));
            Tables.Add(ApplicationModule, RootMenuTable, new V100Table(V100Column.Link("Text"), V100Column.Link("Var"))
                .Add(ApplicationModule, TextTable, (short)1, ApplicationModule, (short)1, (short)1)
                .Add(ApplicationModule, TextTable, (short)3, ApplicationModule, MonitorMenuTable, (short)0));
            Tables.Add(ApplicationModule, 1, new V100Table(V100Column.Link("Text"), V100Column.Link("Var"),
                    new V100Column("Min", (ushort)IecDataType.DInt32), new V100Column("Max", (ushort)IecDataType.DInt32),
                    V100Column.Link("UnitText"), new V100Column("VarID", (ushort)IecDataType.UDInt32))
                .Add(ApplicationModule, TextTable, (short)1, ApplicationModule, VariableTable, MaxFrequencyRow, maxFrequency.Min, maxFrequency.Max,
                    ApplicationModule, TextTable, (short)4, 102u));
            Tables.Add(ApplicationModule, MonitorMenuTable, new V100Table(V100Column.Link("Text"), V100Column.Link("Var"))
                .Add(ApplicationModule, TextTable, (short)2, ApplicationModule, (short)2, (short)1));
            Tables.Add(ApplicationModule, 2, new V100Table(V100Column.Link("Text"), V100Column.Link("Var"), V100Column.Link("UnitText"))
                .Add(ApplicationModule, TextTable, (short)2, ApplicationModule, VariableTable, OutputFrequencyRow,
                    ApplicationModule, TextTable, (short)4));
        }

        /// <summary>
        /// What the drive info service reads: language, application number, names, package ids,
        /// the energy counter with its unit pairs (303/3003), board label tables (module 338) and
        /// option boards in slots D and E (modules 349, 350).
        /// </summary>
        private void AddIdentification()
        {
            var text = (ushort)IecDataType.String251;
            Variables.Add(170, 80, 1, new V100Variable("Language", (ushort)IecDataType.Int16, 0));
            Variables.Add(302, 1, 1, new V100Variable("CurrentApp", (ushort)IecDataType.Int16, 0));
            Variables.Add(301, 80, 6, new V100Variable("DescriptionNumber", text, "1.2", true));
            Variables.Add(301, 80, 7, new V100Variable("DriveName", text, DriveName));
            Variables.Add(301, 80, 13, new V100Variable("UUID", text, "6f1c2a40-0b1e-4d5a-9c1d-2f0e5b7a9c11", true));
            Variables.Add(301, 80, 20, new V100Variable("CustomerCode", text, "C-001", true));
            Variables.Add(301, 80, 21, new V100Variable("SegmentLabel", text, "Water", true));
            Variables.Add(301, 2, 2, new V100Variable("PackageName", text, "M02FW0102", true));
            Variables.Add(3, 2, 4, new V100Variable("ApplicationName", text, ApplicationName, true));
            Variables.AddIdentifier(833, new V100Variable("SWPackageId", (ushort)IecDataType.UDInt32, 4711u, true));
            Variables.AddIdentifier(840, new V100Variable("SWPackageVersion", text, "1.02", true));
            Variables.AddIdentifier(2291, new V100Variable("EnergyCounter", (ushort)IecDataType.UDInt32, 12345u, true));
            Variables.AddIdentifier(2303, new V100Variable("EnergyFormat", (ushort)IecDataType.UInt16, 0, true));
            Variables.AddIdentifier(2305, new V100Variable("EnergyUnit", (ushort)IecDataType.UInt16, 2, true));

            Tables.Add(303, TextTable, V100Table.Texts("Wh", "kWh"));
            Tables.Add(303, 3003, new V100Table(V100Column.Link("Text"), new V100Column("Value", (ushort)IecDataType.DInt32))
                .Add((short)303, TextTable, (short)1, 1)
                .Add((short)303, TextTable, (short)2, 2));
            Tables.Add(338, 1501, Labels(("1P", "CTRL-BOARD"), ("S", "CB0001")));
            Tables.Add(349, 1504, Labels(("1P", "OPT-D1")));
            Tables.Add(349, 1501, Labels(("S", "D0001")));
            Tables.Add(350, 1504, Labels(("1P", "OPT-E2")));
            Tables.Add(350, 1501, Labels(("S", "E0002")));
        }

        /// <summary>
        /// Log table 5/60: an incrementing index and a constant level, 200 rows.
        /// </summary>
        private void AddLog()
        {
            var log = new V100Table(new V100Column("Index", (ushort)IecDataType.UDInt32), new V100Column("Level", (ushort)IecDataType.USInt8));
            for (var i = 1; i <= LogRows; i++)
            {
                log.Add((uint)i, 1);
            }
            Tables.Add(LogModule, LogTable, log);
        }

        private static V100Table Labels(params (string Identifier, string Value)[] rows)
        {
            var table = new V100Table(V100Column.Chars("DI", 4), V100Column.Chars("value", 16));
            foreach (var row in rows)
            {
                table.Add(row.Identifier, row.Value);
            }
            return table;
        }
    }
}
