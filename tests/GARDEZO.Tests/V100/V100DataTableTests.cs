/*
 * Reads whole data tables from the V100 through DataTables.GetTable with module/table references.
 * Rows are indexed by column name and hold typed values, such as ushort and uint cells in the
 * variable table. A long log has to come back complete across more than one reply, and an unknown
 * table returns null.
 */
using System.Linq;
using Drive.Stub.Hmi.V100;
using GARDEZO.Tests.Hmi;
using Xunit;

namespace GARDEZO.Tests.V100
{
    /// <summary>
    /// Data tables read from the V100 drive with ReadColumn: binary and text tables, a table larger
    /// than one reply, and a table the drive does not have.
    /// </summary>
    [Collection(HmiCollection.Name)]
    public class V100DataTableTests : IClassFixture<V100DriveFixture>
    {
        private readonly V100DriveFixture _drive;

        public V100DataTableTests(V100DriveFixture drive)
        {
            _drive = drive;
        }

        [Fact]
        public void ReadsBinaryAndTextTables()
        {
            var drive = _drive.Connect();
            try
            {
                var variables = drive.DataTables.GetTable(drive.ReferenceFactory.CreateHmiMtrReference(V100Profile.ApplicationModule, V100Profile.VariableTable));
                Assert.Equal(new[] { "VarName", "Type", "Address" }, variables.Columns.Select(column => column.Name));
                Assert.Equal(2, variables.Rows.Count);
                Assert.Equal("FreqOut", variables.Rows[1]["VarName"]);
                // Cells keep the column's binary type, so the expected values are given as a
                // ushort for Type and a uint for Address.
                Assert.Equal((ushort)7, variables.Rows[1]["Type"]);
                Assert.Equal(0x1002u, variables.Rows[1]["Address"]);

                var texts = drive.DataTables.GetTable(drive.ReferenceFactory.CreateHmiMtrReference(V100Profile.ApplicationModule, V100Profile.TextTable));
                Assert.Equal(new[] { "Max frequency", "Output frequency", "Monitor", "Hz" }, texts.Rows.Select(row => row["Text"]));
            }
            finally
            {
                Connect.Dispose(drive);
            }
        }

        [Fact]
        public void ReadsTableLargerThanOneReply()
        {
            var drive = _drive.Connect();
            try
            {
                var log = drive.DataTables.GetTable(drive.ReferenceFactory.CreateHmiMtrReference(V100Profile.LogModule, V100Profile.LogTable));

                Assert.Equal(V100Profile.LogRows, log.Rows.Count);
                // The Index column runs from 1 to LogRows in order, so no row of any reply is
                // dropped, repeated or reordered when the replies are joined.
                Assert.Equal(Enumerable.Range(1, V100Profile.LogRows).Select(i => (uint)i), log.Rows.Select(row => (uint)row["Index"]));
                // Every log row also carries level 1, so the columns stay aligned across reply
                // boundaries.
                Assert.All(log.Rows, row => Assert.Equal((byte)1, row["Level"]));
            }
            finally
            {
                Connect.Dispose(drive);
            }
        }

        [Fact]
        public void TableTheDriveDoesNotHaveIsNull()
        {
            var drive = _drive.Connect();
            try
            {
                // Module and table 77 are not on the drive; GetTable returns null for them instead
                // of throwing or giving an empty table.
                Assert.Null(drive.DataTables.GetTable(drive.ReferenceFactory.CreateHmiMtrReference(77, 77)));
            }
            finally
            {
                Connect.Dispose(drive);
            }
        }
    }
}
