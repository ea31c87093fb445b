// Stand-in for the files a V100 drive's datalogger writes (a device we lack): settings, data, metadata.
using System.Collections.Generic;
using System.Linq;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Datalogger;
using GARDEZO.Core.Platform.Data.DataTable;
using GARDEZO.DataTable.Vbn;
using GARDEZO.DataTable.Vdb;

namespace Drive.Stub.Hmi.V100
{
    /// <summary>
    /// Builds the datalogger's files with the library's own VDB and VBN writers: settingsN.vdb
    /// (tables DL_SIGNALS, DL_TRIGGERS, DL_CONFIG), dataN.vbn (a time column, the trigger signal
    /// as "trg_" + name, then each signal) and metadataN.vdb (DL_METADATA, Name/Value).
    /// </summary>
    public static class V100DataloggerFiles
    {
        private static readonly string[] SignalColumns = { "Signal", "Category", "SignalType", "Comment" };

        /// <summary>
        /// Settings logging one MTR signal ("module:table:row") that also triggers when it rises
        /// above the level.
        /// </summary>
        public static byte[] Settings(string signal, ushort type, int level, ushort sampleRate)
        {
            var category = ((int)SignalCategoryType.MTR).ToString();
            var signals = Table("DL_SIGNALS", SignalColumns, new[] { signal, category, type.ToString(), string.Empty });
            var triggers = Table("DL_TRIGGERS", SignalColumns, new[] { signal, category, type.ToString(), string.Empty },
                new[] { level.ToString(), ((int)SignalCategoryType.Constant).ToString(), string.Empty, "Constant" });
            var config = Table("DL_CONFIG", new[] { "Define", "Value" }, new[] { "SampleRate", sampleRate.ToString() },
                new[] { "Operator", ">" }, new[] { "TriggerPosition", "50" }, new[] { "Mode", "Single" },
                new[] { "OverWrite", "Yes" }, new[] { "Disk", "Flash" });
            return new VdbFile(new IDataTable[] { signals, triggers, config }).AsBinary;
        }

        /// <summary>
        /// Logged samples of the signal, which is also the trigger signal, one per sample time (ms).
        /// </summary>
        public static byte[] Data(string signal, ushort type, IList<uint> times, IList<int> samples)
        {
            var columns = new List<VbnTableColumn>
            {
                new VbnTableColumn { Name = "Time", IecType = (ushort)GARDEZO.Core.Variable.IecDataType.UDInt32, Size = 4 },
                new VbnTableColumn { Name = "trg_" + signal, IecType = type, Size = IecTypeConverter.GetIecSize(type) },
                new VbnTableColumn { Name = signal, IecType = type, Size = IecTypeConverter.GetIecSize(type) }
            };
            var rowSize = columns.Sum(column => column.Size);
            var data = new byte[rowSize * samples.Count];
            for (var i = 0; i < samples.Count; i++)
            {
                var offset = i * rowSize;
                IecTypeConverter.SetValue(data, offset, columns[0].IecType, true, times[i]);
                IecTypeConverter.SetValue(data, offset + columns[0].Size, type, true, samples[i]);
                IecTypeConverter.SetValue(data, offset + columns[0].Size + columns[1].Size, type, true, samples[i]);
            }
            var header = new VbnTableHeader(1, (ushort)rowSize, columns, (byte)columns.Count, (ushort)samples.Count);
            return new VbnTable(header, data).GetAsBinary();
        }

        public static byte[] Metadata(IDictionary<string, string> nodes)
        {
            var rows = nodes.Select(node => new[] { node.Key, node.Value }).ToArray();
            return new VdbFile(new IDataTable[] { Table("DL_METADATA", new[] { "Name", "Value" }, rows) }).AsBinary;
        }

        private static IDataTable Table(string name, string[] columns, params string[][] rows)
        {
            var table = new VdbTable(columns, name);
            foreach (var row in rows)
            {
                table.AddNewRowWithCells(row);
            }
            return table;
        }
    }
}
