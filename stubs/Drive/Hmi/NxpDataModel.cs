// Stand-in for the application database inside an NXP drive (a device we lack): menu, definitions, texts.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Transport.HMI.Object;
using GARDEZO.Device.Base.Identification;
using Drive.Stub.Hmi.Nx;

namespace Drive.Stub.Hmi
{
    /// <summary>
    /// What the NX data model reads from the drive: the application menu (M1 monitor values, P2
    /// parameters, the expander boards with option board A in slot 1, the system menu), the
    /// definition objects behind it, and in the VFS of the active application its variable vectors,
    /// one language (English) and the unit texts. The menu's parameter limits bound the writes.
    /// </summary>
    public class NxpDataModel
    {
        public const byte HzText = 1;
        public const byte AmpereText = 2;
        public const ushort OptionBoardType = 1;

        private static readonly string[] ApplicationTexts = { "Hz", "A" };

        public NxpDataModel(NxpProfile profile)
        {
            Menu = new NxMenu();
            Menu.AddGroup(Position(1), 'M', "Monitor");
            Menu.AddValue(Position(1, 1), NxpProfile.OutputFrequencyIndex, "Output frequency", 12, HzText);
            Menu.AddValue(Position(1, 2), NxpProfile.MotorCurrentIndex, "Motor current", 0, AmpereText);
            Menu.AddGroup(Position(2), 'P', "Parameters");
            Menu.AddParameter(Position(2, 1), NxpProfile.MaxFrequencyIndex, "Max frequency", 12, HzText, 0, 32000);
            Menu.AddGroup(Position(3), 'E', "Expander boards", 0x8000 | 488);
            Menu.AddGroup(Position(3, 1), 'E', "Slot A", 0, 1);
            Menu.AddGroup(Position(4), 'S', "System menu", 0x8000 | 491);

            foreach (var parameter in Menu.Entries.Where(entry => entry.Kind == NxMenu.ParameterKind))
            {
                var variable = profile.Variables.ByIndex(parameter.VariableIndex);
                variable.Min = parameter.Min;
                variable.Max = parameter.Max;
            }

            new IdentificationStructure(profile.Init.Devices[(ushort)TypeOfDevice.OptionCardSlotA]) { CC_id = OptionBoardType };

            Vfs = new NxVfsObject();
            var application = profile.Init.ActiveApplication;
            Vfs.Records[NxVfsObject.Address(1, 1, application, 3, 1, 19, 1)] = Vectors(profile.Variables);
            Vfs.Records[NxVfsObject.Address(1, 1, application, 4, 1, 10, 1)] = Encoding.UTF8.GetBytes("English\0");
            Vfs.Records[NxVfsObject.Address(1, 1, application, 4, 1, 11, 1)] = Texts(1, ApplicationTexts);

            profile.Model.Add(Vfs);
            profile.Model.Add(new NxMenuIndexObject(Menu));
            profile.Model.Add(new NxParameterSetObject(Menu));
            profile.Model.Add(new NxParameterDefinitionObject(Menu, profile.Variables));
            profile.Model.Add(new NxVariableDefinitionObject(Menu, profile.Variables));
            profile.Model.Add(new NxNavigationDefinitionObject(Menu));
        }

        public NxMenu Menu { get; }

        public NxVfsObject Vfs { get; }

        private static byte[] Position(params byte[] levels)
        {
            var position = new byte[5];
            levels.CopyTo(position, 0);
            return position;
        }

        /// <summary>
        /// Vector definition record: count, then 24 bytes per vector (id, type, item length, max
        /// count, count, first index ...), one vector per application variable in the menu.
        /// </summary>
        private byte[] Vectors(NxVariables variables)
        {
            var indexes = Menu.Entries.Where(entry => entry.VariableIndex > 0).Select(entry => entry.VariableIndex).Distinct().ToList();
            var record = new byte[2 + 24 * indexes.Count];
            CustomBitConverter.SetBytes(record, 0, (ushort)indexes.Count, false);
            for (var i = 0; i < indexes.Count; i++)
            {
                var variable = variables.ByIndex(indexes[i]);
                var at = 2 + 24 * i;
                record[at] = (byte)i;
                record[at + 1] = (byte)variable.DataType;
                record[at + 2] = (byte)variable.Size;
                CustomBitConverter.SetBytes(record, at + 3, (ushort)1, false);
                CustomBitConverter.SetBytes(record, at + 5, (ushort)1, false);
                CustomBitConverter.SetBytes(record, at + 7, indexes[i], false);
                CustomBitConverter.SetBytes(record, at + 11, indexes[i], false);
            }
            return record;
        }

        /// <summary>
        /// Text record: count, first text index, offsets, then the zero-terminated texts.
        /// </summary>
        private static byte[] Texts(ushort firstIndex, IList<string> texts)
        {
            var head = new byte[4 + 2 * texts.Count];
            CustomBitConverter.SetBytes(head, 0, (ushort)texts.Count, false);
            CustomBitConverter.SetBytes(head, 2, firstIndex, false);
            var body = new List<byte>();
            for (var i = 0; i < texts.Count; i++)
            {
                CustomBitConverter.SetBytes(head, 4 + 2 * i, (ushort)body.Count, false);
                body.AddRange(Encoding.UTF8.GetBytes(texts[i] + "\0"));
            }
            return CustomBitConverter.Combine(head, body.ToArray());
        }
    }
}
