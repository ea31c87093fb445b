// Stand-in for a VLT frequency converter (a device we lack): a small in-memory drive the DDCP server answers from.
using System.Collections.Generic;
using System.Linq;
using GARDEZO.Core.Transport.DDCP;
using GARDEZO.Core.Transport.DDCP.Control;

namespace Drive.Stub.Ddcp
{
    /// <summary>
    /// One drive parameter: texts, attributes and a value per array index (numbers, or one text for
    /// string types).
    /// </summary>
    public sealed class VltParameter
    {
        public ushort Number;
        public ushort TextId;
        public DataType Type;
        public byte Scale;
        public byte ArrayLength = 1;
        public ParameterAccess Access = ParameterAccess.AtReadwrite;
        public SetupType Setups = SetupType.Multisetup;
        public int Min;
        public int Max;
        public string Unit = "";
        /// <summary>
        /// Choice number and its text id; null for a parameter without choices.
        /// </summary>
        public ushort[][] Choices;
        public bool InRestoreList;
        /// <summary>
        /// Read-only until the drive password is entered.
        /// </summary>
        public bool Protected;
        public bool PowerSizeIndependent;
        public int[] Values = { 0 };
        public string Text;
        /// <summary>
        /// One text per array index, for a string array; null otherwise.
        /// </summary>
        public string[] Texts;

        public ushort HelpId => (ushort)(TextId + 1);
        public bool IsString => Type == DataType.VisibleString;
    }

    /// <summary>
    /// One entry of a menu: a sub menu (Menu set) or a parameter.
    /// </summary>
    public sealed class VltMenuEntry
    {
        public EntryType Type;
        public ushort TextId;
        public ushort MenuTextId;
        public ushort Id;
    }

    /// <summary>
    /// One wizard page: an overlay with a text, or one or two elements (drive or wizard parameters).
    /// </summary>
    public sealed class VltWizardPage
    {
        public byte ScreenType;
        public ushort TextId;
        public ushort HelpId;
        public List<VltWizardElement> Elements = new List<VltWizardElement>();
    }

    /// <summary>
    /// A wizard element: a drive parameter (DriveParameter set) or a value of the wizard's own with a
    /// choice list or a numeric range.
    /// </summary>
    public sealed class VltWizardElement
    {
        public ushort DriveParameter;
        public ushort TextId;
        public ushort HelpId;
        public ushort UnitTextId;
        public int Value;
        public int Min;
        public int Max;
        public int Scale;
        /// <summary>
        /// Choice value and its wizard text id; null for a numeric value.
        /// </summary>
        public int[][] Choices;
    }

    /// <summary>
    /// The drive: parameters, menus, alarms, hand/off/auto state, LCP copy, password and a wizard. All
    /// members are guarded by the drive itself as lock.
    /// </summary>
    public sealed class VltDrive
    {
        public const ushort MainMenu = 0;
        public const ushort QuickMenu = 10000;

        public readonly Dictionary<ushort, VltParameter> Parameters = new Dictionary<ushort, VltParameter>();
        public readonly Dictionary<ushort, List<VltMenuEntry>> Menus = new Dictionary<ushort, List<VltMenuEntry>>();
        public readonly List<ushort> LastChanges = new List<ushort>();

        /// <summary>
        /// Alarm number, text id (help text id is one more).
        /// </summary>
        public readonly Dictionary<ushort, ushort> AlarmTexts = new Dictionary<ushort, ushort>
        {
            [2] = 4002, [4] = 4004, [13] = 4013, [14] = 4015
        };
        public readonly List<ushort> TripLocks = new List<ushort>();
        public readonly List<ushort> Trips = new List<ushort> { 13 };
        public readonly List<ushort> Warnings = new List<ushort> { 4 };

        public uint Password = 100;
        public bool PasswordEntered;
        public bool LcpCopyRunning;
        public bool Winking;
        public int Winks;
        public int Connections;
        public int ClosedConnections;
        public int Pings;
        public Keys LastKeys;

        public ControlMode Mode = ControlMode.Off;
        /// <summary>
        /// Hand-on speed reference in thousandths of the reference unit.
        /// </summary>
        public int LocalReference;

        public readonly List<VltWizardPage> WizardPages = new List<VltWizardPage>();
        public bool WizardRunning;
        public int WizardPage;

        public enum ControlMode
        {
            Off,
            Hand,
            Auto
        }

        public VltDrive()
        {
            // Set-ups and display lines (0-**); the stand-in keeps one value per parameter, shared by all set-ups.
            Add(new VltParameter { Number = 12, TextId = 2012, Type = DataType.Unsigned8, Max = 4 });
            Add(new VltParameter { Number = 13, TextId = 2014, Type = DataType.Unsigned16, ArrayLength = 5, Access = ParameterAccess.AtReadOnly, Max = 65535, Values = new[] { 0, 2, 4, 8, 16 } });
            Add(new VltParameter { Number = 14, TextId = 2016, Type = DataType.Integer32, Access = ParameterAccess.AtReadOnly, Min = int.MinValue, Max = int.MaxValue, Values = new[] { unchecked((int)0xAAAAAAAA) } });
            Add(new VltParameter { Number = 15, TextId = 2018, Type = DataType.Unsigned8, Access = ParameterAccess.AtReadOnly, Max = 255, Values = new[] { 1 } });
            var readouts = new[] { new ushort[] { 0, 3010 }, new ushort[] { 1502, 2502 }, new ushort[] { 1610, 2610 }, new ushort[] { 1613, 2613 }, new ushort[] { 1614, 2616 }, new ushort[] { 1617, 2618 } };
            var lines = new[] { 1617, 1614, 1610, 1613, 1502 };
            for (var line = 0; line < lines.Length; line++)
            {
                Add(new VltParameter { Number = (ushort)(20 + line), TextId = (ushort)(2020 + 2 * line), Type = DataType.Unsigned16, Max = 1617, Choices = readouts, Values = new[] { lines[line] } });
            }
            Add(new VltParameter { Number = 120, TextId = 2120, Type = DataType.Unsigned32, Scale = 2, Min = 9, Max = 100000, Unit = "kW", Values = new[] { 750 }, InRestoreList = true, Protected = true });
            Add(new VltParameter { Number = 122, TextId = 2122, Type = DataType.Unsigned16, Min = 10, Max = 1000, Unit = "V", Values = new[] { 400 }, InRestoreList = true });
            Add(new VltParameter { Number = 123, TextId = 2124, Type = DataType.Unsigned16, Min = 20, Max = 1000, Unit = "Hz", Values = new[] { 50 }, InRestoreList = true });
            Add(new VltParameter { Number = 300, TextId = 2300, Type = DataType.Unsigned8, Max = 1, Setups = SetupType.Commonsetup, Choices = new[] { new ushort[] { 0, 3000 }, new ushort[] { 1, 3001 } }, InRestoreList = true, PowerSizeIndependent = true });
            Add(new VltParameter { Number = 301, TextId = 2302, Type = DataType.Unsigned8, Max = 3, Setups = SetupType.Commonsetupfact, Choices = new[] { new ushort[] { 0, 3010 }, new ushort[] { 1, 3011 }, new ushort[] { 2, 3012 }, new ushort[] { 3, 3013 } }, Values = new[] { 3 }, InRestoreList = true, PowerSizeIndependent = true });
            Add(new VltParameter { Number = 302, TextId = 2304, Type = DataType.Integer32, Scale = 3, Min = -999999, Max = 999999, Unit = "Hz", InRestoreList = true, PowerSizeIndependent = true });
            Add(new VltParameter { Number = 303, TextId = 2306, Type = DataType.Integer32, Scale = 3, Min = -999999, Max = 999999, Unit = "Hz", Values = new[] { 50000 }, InRestoreList = true, PowerSizeIndependent = true });
            Add(new VltParameter { Number = 313, TextId = 2313, Type = DataType.Unsigned8, Max = 2 });
            Add(new VltParameter { Number = 1500, TextId = 2500, Type = DataType.Unsigned32, Access = ParameterAccess.AtReadOnly, Max = int.MaxValue, Unit = "h", Values = new[] { 8760 } });
            Add(new VltParameter { Number = 1502, TextId = 2502, Type = DataType.Unsigned32, Access = ParameterAccess.AtReadOnly, Max = int.MaxValue, Unit = "kWh", Values = new[] { 1234 } });
            Add(new VltParameter { Number = 1530, TextId = 2530, Type = DataType.Unsigned8, ArrayLength = 10, Access = ParameterAccess.AtReadOnly, Max = 255, Values = new[] { 14, 13, 0, 0, 0, 0, 0, 0, 0, 0 } });
            Add(new VltParameter { Number = 1531, TextId = 2532, Type = DataType.Unsigned16, ArrayLength = 10, Access = ParameterAccess.AtReadOnly, Max = 65535, Values = new[] { 12, 7, 0, 0, 0, 0, 0, 0, 0, 0 } });
            Add(new VltParameter { Number = 1532, TextId = 2534, Type = DataType.Unsigned32, ArrayLength = 10, Access = ParameterAccess.AtReadOnly, Max = int.MaxValue, Unit = "s", Values = new[] { 7200, 3600, 0, 0, 0, 0, 0, 0, 0, 0 } });
            Add(new VltParameter { Number = 1540, TextId = 2540, Type = DataType.VisibleString, Access = ParameterAccess.AtReadOnly, Max = 20, Text = "FC-302" });
            Add(new VltParameter { Number = 1543, TextId = 2542, Type = DataType.VisibleString, Access = ParameterAccess.AtReadOnly, Max = 20, Text = "48.20" });
            Add(new VltParameter { Number = 1541, TextId = 2544, Type = DataType.VisibleString, Access = ParameterAccess.AtReadOnly, Max = 20, Text = "P7K5" });
            Add(new VltParameter { Number = 1542, TextId = 2546, Type = DataType.VisibleString, Access = ParameterAccess.AtReadOnly, Max = 20, Text = "380-500 V" });
            Add(new VltParameter { Number = 1548, TextId = 2548, Type = DataType.VisibleString, Access = ParameterAccess.AtReadOnly, Max = 20, Text = "130B1107 1.9" });
            Add(new VltParameter { Number = 1551, TextId = 2551, Type = DataType.VisibleString, Access = ParameterAccess.AtReadOnly, Max = 20, Text = "012345G123" });
            Add(new VltParameter { Number = 1560, TextId = 2560, Type = DataType.VisibleString, ArrayLength = 4, Access = ParameterAccess.AtReadOnly, Max = 20, Texts = new[] { "Fieldbus option", "No option", "Thermistor input", "No option" } });
            Add(new VltParameter { Number = 1563, TextId = 2563, Type = DataType.VisibleString, Access = ParameterAccess.AtReadOnly, Max = 20, Text = "123456G789" });
            Add(new VltParameter { Number = 1610, TextId = 2610, Type = DataType.Integer32, Scale = 2, Access = ParameterAccess.AtReadOnly, Min = -999999, Max = 999999, Unit = "kW" });
            Add(new VltParameter { Number = 1613, TextId = 2613, Type = DataType.Unsigned16, Scale = 1, Access = ParameterAccess.AtReadOnly, Max = 65535, Unit = "Hz" });
            Add(new VltParameter { Number = 1614, TextId = 2616, Type = DataType.Integer32, Scale = 2, Access = ParameterAccess.AtReadOnly, Min = -999999, Max = 999999, Unit = "A" });
            Add(new VltParameter { Number = 1617, TextId = 2618, Type = DataType.Integer32, Access = ParameterAccess.AtReadOnly, Min = -30000, Max = 30000, Unit = "RPM" });

            // Groups (1-**) hold sub-groups (1-2*), which hold the parameters (1-20).
            Menus[MainMenu] = new List<VltMenuEntry>
            {
                SubMenu(EntryType.MenuContainingMenus, 1010, 1),
                SubMenu(EntryType.MenuContainingMenus, 1030, 3),
                SubMenu(EntryType.MenuContainingMenus, 1150, 15),
                SubMenu(EntryType.MenuContainingMenus, 1160, 16),
            };
            Menus[1] = new List<VltMenuEntry> { SubMenu(EntryType.MenuContainingParameters, 1300, 12) };
            Menus[3] = new List<VltMenuEntry> { SubMenu(EntryType.MenuContainingParameters, 1303, 30) };
            Menus[15] = new List<VltMenuEntry>
            {
                SubMenu(EntryType.MenuContainingParameters, 1306, 150),
                SubMenu(EntryType.MenuContainingParameters, 1309, 153),
                SubMenu(EntryType.MenuContainingParameters, 1312, 154),
                SubMenu(EntryType.MenuContainingParameters, 1315, 155),
                SubMenu(EntryType.MenuContainingParameters, 1318, 156),
            };
            Menus[16] = new List<VltMenuEntry> { SubMenu(EntryType.MenuContainingParameters, 1321, 161) };
            Menus[12] = Entries(120, 122, 123);
            Menus[30] = Entries(300, 301, 302, 303);
            Menus[150] = Entries(1500, 1502);
            Menus[153] = Entries(1530, 1531, 1532);
            Menus[154] = Entries(1540, 1541, 1542, 1543, 1548);
            Menus[155] = Entries(1551);
            Menus[156] = Entries(1560, 1563);
            Menus[161] = Entries(1610, 1613, 1614, 1617);
            Menus[QuickMenu] = new List<VltMenuEntry>
            {
                SubMenu(EntryType.MenuContainingParameters, 1201, 10002),
                SubMenu(EntryType.MenuLast10Changes, 1210, 10052),
            };
            Menus[10002] = Entries(120, 122, 123, 303);

            WizardPages.Add(new VltWizardPage { ScreenType = 0, TextId = 1, HelpId = 2 });
            WizardPages.Add(new VltWizardPage { ScreenType = 2, Elements = { new VltWizardElement { DriveParameter = 122, TextId = 3, HelpId = 4 }, new VltWizardElement { DriveParameter = 123, TextId = 3, HelpId = 4 } } });
            WizardPages.Add(new VltWizardPage { ScreenType = 1, Elements = { new VltWizardElement { TextId = 5, HelpId = 6, Value = 1, Choices = new[] { new[] { 0, 7 }, new[] { 1, 8 }, new[] { 2, 9 } } } } });
            WizardPages.Add(new VltWizardPage { ScreenType = 1, Elements = { new VltWizardElement { TextId = 10, HelpId = 11, UnitTextId = 12, Value = 1000, Min = 100, Max = 360000, Scale = 2 } } });
            WizardPages.Add(new VltWizardPage { ScreenType = 0, TextId = 13, HelpId = 14 });
        }

        private void Add(VltParameter parameter)
        {
            Parameters.Add(parameter.Number, parameter);
        }

        private static VltMenuEntry SubMenu(EntryType type, ushort textId, ushort id)
        {
            return new VltMenuEntry { Type = type, TextId = textId, MenuTextId = (ushort)(textId + 1), Id = id };
        }

        private List<VltMenuEntry> Entries(params ushort[] numbers)
        {
            return numbers.Select(n => new VltMenuEntry
            {
                Type = Parameters[n].ArrayLength > 1 ? EntryType.ContinuousArrayParameter
                    : Parameters[n].Choices != null ? EntryType.ChoicelistParameter : EntryType.ContinuousParameter,
                TextId = Parameters[n].TextId,
                Id = n
            }).ToList();
        }

        /// <summary>
        /// The output frequency read-out follows the hand-on reference while the motor runs by hand.
        /// </summary>
        public int ActualSpeed => Mode == ControlMode.Hand ? LocalReference : Mode == ControlMode.Auto ? Parameters[303].Values[0] : 0;

        /// <summary>
        /// Writes one value; the write is checked against access and limits, and each accepted write
        /// goes to the front of the last-changes list.
        /// </summary>
        public ParameterError Write(ushort number, byte index, int value, string text)
        {
            if (!Parameters.TryGetValue(number, out var parameter))
            {
                return ParameterError.InvalidPnu;
            }
            if (parameter.Access != ParameterAccess.AtReadwrite)
            {
                return ParameterError.NoWriteAccess;
            }
            // A restore from the panel (LCP copy) writes protected parameters too.
            if (parameter.Protected && !PasswordEntered && !LcpCopyRunning)
            {
                return ParameterError.DdcpPasswordNeeded;
            }
            if (index >= parameter.ArrayLength)
            {
                return ParameterError.InvalidSubindex;
            }
            if (parameter.IsString)
            {
                if (text.Length > parameter.Max)
                {
                    return ParameterError.ExceedLimits;
                }
                parameter.Text = text;
            }
            else
            {
                if (value < parameter.Min || value > parameter.Max)
                {
                    return ParameterError.ExceedLimits;
                }
                parameter.Values[index] = value;
            }

            LastChanges.Remove(number);
            LastChanges.Insert(0, number);
            if (LastChanges.Count > 10)
            {
                LastChanges.RemoveAt(10);
            }
            return ParameterError.NoError;
        }

        /// <summary>
        /// Handles a key of the control panel and answers the LED and reference state.
        /// </summary>
        public KeyPressStatus Press(Keys keys)
        {
            LastKeys = keys;
            var handled = true;
            switch (keys)
            {
                case Keys.HandOnKeyboardBit:
                    Mode = ControlMode.Hand;
                    break;
                case Keys.OffKeyboardBit:
                    Mode = ControlMode.Off;
                    break;
                case Keys.AutoOnKeyboardBit:
                    Mode = ControlMode.Auto;
                    break;
                case Keys.ResetKeyboardBit:
                    // A reset clears trips; trip locks need a power cycle and warnings clear themselves.
                    Trips.Clear();
                    break;
                default:
                    handled = false;
                    break;
            }

            var status = handled ? KeyPressStatus.KeyPressHandled : KeyPressStatus.Rejected;
            switch (Mode)
            {
                case ControlMode.Hand:
                    return status | KeyPressStatus.HandLedOn | KeyPressStatus.LocalRefActive;
                case ControlMode.Auto:
                    return status | KeyPressStatus.AutoLedOn | KeyPressStatus.RemoteRefActive;
                default:
                    return status | KeyPressStatus.OffLedOn;
            }
        }
    }
}
