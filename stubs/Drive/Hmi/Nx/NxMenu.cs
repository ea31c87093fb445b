// Stand-in for the menu of an NX drive's application (a device we lack): groups, parameters, values.
using System.Collections.Generic;
using System.Linq;

namespace Drive.Stub.Hmi.Nx
{
    /// <summary>
    /// The application's menu in walk order. Each entry names its definition as the menu index object
    /// does: a kind (3072 value, 4096 parameter, 7168 menu) plus a 1-based definition index, and sits at
    /// a 5-byte panel position such as {2, 1, 0, 0, 0} for P2.1.
    /// </summary>
    public class NxMenu
    {
        public const ushort ValueKind = 3072;
        public const ushort ParameterKind = 4096;
        public const ushort MenuKind = 7168;

        public List<NxMenuEntry> Entries { get; } = new List<NxMenuEntry>();

        /// <summary>
        /// A group; a text index above 32767 names a firmware text (e.g. 0x8000 | 491, the system menu).
        /// </summary>
        public NxMenuEntry AddGroup(byte[] position, char letter, string name, ushort textIndex = 0, byte slot = 0)
        {
            return Add(new NxMenuEntry { Kind = MenuKind, Position = position, Letter = letter, Name = name, TextIndex = textIndex, Slot = slot });
        }

        public NxMenuEntry AddParameter(byte[] position, short variableIndex, string name, ushort format, byte unitText, int min, int max)
        {
            return Add(new NxMenuEntry
            {
                Kind = ParameterKind, Position = position, VariableIndex = variableIndex, Name = name,
                Format = format, UnitText = unitText, Min = min, Max = max
            });
        }

        public NxMenuEntry AddValue(byte[] position, short variableIndex, string name, ushort format, byte unitText)
        {
            return Add(new NxMenuEntry { Kind = ValueKind, Position = position, VariableIndex = variableIndex, Name = name, Format = format, UnitText = unitText });
        }

        /// <summary>
        /// The entry of a kind with the given definition index, or null.
        /// </summary>
        public NxMenuEntry Find(ushort kind, int definitionIndex)
        {
            return Entries.FirstOrDefault(entry => entry.Kind == kind && entry.DefinitionIndex == definitionIndex);
        }

        private NxMenuEntry Add(NxMenuEntry entry)
        {
            entry.DefinitionIndex = Entries.Count(other => other.Kind == entry.Kind) + 1;
            Entries.Add(entry);
            return entry;
        }
    }

    /// <summary>
    /// One menu entry and what its definition tells.
    /// </summary>
    public class NxMenuEntry
    {
        public ushort Kind { get; set; }

        public int DefinitionIndex { get; set; }

        public byte[] Position { get; set; }

        public byte Slot { get; set; }

        public char Letter { get; set; }

        public string Name { get; set; }

        public ushort TextIndex { get; set; }

        public short VariableIndex { get; set; }

        /// <summary>
        /// Display format: the last digit is the number of decimals.
        /// </summary>
        public ushort Format { get; set; }

        /// <summary>
        /// Application text index of the unit.
        /// </summary>
        public byte UnitText { get; set; }

        public int Min { get; set; }

        public int Max { get; set; }
    }
}
