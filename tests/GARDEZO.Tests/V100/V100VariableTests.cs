/*
 * Reads and writes V100 variables through VariableService: by module/table/row reference, by name
 * lookup, as a string, and from a power unit with a given type. It also checks the refusals the
 * drive reports as ServiceError codes. Tests that write restore the profile's stored value in
 * finally, because all tests of the class share the fixture's drive and expect the original 5000
 * and drive name.
 */
using Drive.Stub.Hmi.V100;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Common.Return;
using GARDEZO.Core.Drive;
using GARDEZO.Core.Variable;
using GARDEZO.Tests.Hmi;
using Xunit;

namespace GARDEZO.Tests.V100
{
    /// <summary>
    /// Variables on the V100 drive: memory variables by module/table/row and by name, a string
    /// written and read back, power unit variables, and the drive's refusals.
    /// </summary>
    [Collection(HmiCollection.Name)]
    public class V100VariableTests : IClassFixture<V100DriveFixture>
    {
        private readonly V100DriveFixture _drive;

        public V100VariableTests(V100DriveFixture drive)
        {
            _drive = drive;
        }

        /// <summary>
        /// Builds the reference to a row of the application module's variable table; only the row
        /// differs between calls.
        /// </summary>
        private static IReference Application(IDrive drive, short row)
        {
            return drive.ReferenceFactory.CreateHmiMtrReference(V100Profile.ApplicationModule, V100Profile.VariableTable, row);
        }

        [Fact]
        public void ReadsWritesAndFindsVariables()
        {
            var drive = _drive.Connect();
            try
            {
                Assert.Equal(GARDEZO.Core.Common.Identification.DeviceType.V100, drive.Connection.DeviceType);
                var maxFrequency = Application(drive, V100Profile.MaxFrequencyRow);
                var read = drive.VariableService.GetVariableValue(maxFrequency);
                Assert.True(read.Ok);
                // DataType comes back as an IEC type code, so it is compared with
                // IecDataType.UInt16 cast to ushort.
                Assert.Equal((ushort)IecDataType.UInt16, read.Value.DataType);
                Assert.Equal(5000, read.Value.ValueAsDouble);

                // The written value is created with the variable's own type; the refusal test
                // shows that a UDInt32 value on this UInt16 variable gives SizeMismatch.
                var value = drive.VariableService.CreateVariableValue((ushort)IecDataType.UInt16);
                value.ValueAsDouble = 4500;
                Assert.True(drive.VariableService.SetVariableValue(maxFrequency, value).Ok);
                // Checks the store behind the drive rather than reading back through the API, so a
                // cached value cannot hide a failed write.
                Assert.Equal((ushort)4500, _drive.Profile.Variables.Find(V100Profile.ApplicationModule, V100Profile.VariableTable,
                    V100Profile.MaxFrequencyRow).Value);

                var found = drive.VariableService.FindVariableReference(new GARDEZO.Common.Utils.DeviceReferenceWithName("FreqOut", 0, 0));
                Assert.True(found.Ok);
                Assert.Equal(V100Profile.OutputFrequencyRow, found.Value.Row);
                Assert.Equal(2500, drive.VariableService.GetVariableValue(found.Value).Value.ValueAsDouble);
            }
            finally
            {
                _drive.Profile.Variables.Find(V100Profile.ApplicationModule, V100Profile.VariableTable, V100Profile.MaxFrequencyRow).Value = 5000;
                Connect.Dispose(drive);
            }
        }

        [Fact]
        public void WritesAStringAndReadsItBack()
        {
            var drive = _drive.Connect();
            try
            {
                // The test treats this module/table/row as the drive name, which finally resets to
                // V100Profile.DriveName.
                var driveName = drive.ReferenceFactory.CreateHmiMtrReference(301, 80, 7);
                var value = drive.VariableService.CreateVariableValue((ushort)IecDataType.String251);
                value.ValueAsString = "Pump 2";
                Assert.True(drive.VariableService.SetVariableValue(driveName, value).Ok);

                // The cached entry is dropped between write and read, so the read-back does not
                // rest on the value the service held from the write.
                drive.VariableService.RemoveVariableValueFromCache(driveName);
                Assert.Equal("Pump 2", drive.VariableService.GetVariableValue(driveName).Value.ValueAsString);
            }
            finally
            {
                _drive.Profile.Variables.Find(301, 80, 7).Value = V100Profile.DriveName;
                Connect.Dispose(drive);
            }
        }

        [Fact]
        public void ReadsPowerUnitVariableWithGivenType()
        {
            var drive = _drive.Connect();
            try
            {
                var dcVoltage = drive.ReferenceFactory.CreateHmiPowerUnitReference(V100Profile.PowerUnit, V100Profile.PowerModule,
                    V100Profile.DcVoltageVariable);
                // References and types go in parallel arrays, one type per reference at the same
                // index; the single result reads 540.
                var read = drive.VariableService.GetVariableValues(new[] { dcVoltage }, new[] { (ushort)IecDataType.UInt16 });

                Assert.True(read.Ok);
                Assert.Equal(540, read.Value[0].ValueAsDouble);
            }
            finally
            {
                Connect.Dispose(drive);
            }
        }

        [Fact]
        public void UnknownReadOnlyWrongSizeAndOutOfLimitsAreRefused()
        {
            var drive = _drive.Connect();
            try
            {
                // Row 99 is not in the table, so the read fails with NotFound instead of throwing.
                var unknown = Application(drive, 99);
                var read = drive.VariableService.GetVariableValue(unknown);
                Assert.False(read.Ok);
                Assert.Equal(ServiceError.NotFound, read.Error);

                var outputFrequency = Application(drive, V100Profile.OutputFrequencyRow);
                var value = drive.VariableService.CreateVariableValue((ushort)IecDataType.UInt16);
                Assert.Equal(ServiceError.Readonly, drive.VariableService.SetVariableValue(outputFrequency, value).Error);

                var wide = drive.VariableService.CreateVariableValue((ushort)IecDataType.UDInt32);
                var written = drive.VariableService.SetVariableValue(Application(drive, V100Profile.MaxFrequencyRow), wide);
                Assert.False(written.Ok);
                Assert.Equal(ServiceError.SizeMismatch, written.Error);

                // The UInt16 value from the read-only check is reused. 40000 is refused as out of
                // limits and the stored 5000 stays unchanged, so nothing needs restoring here.
                value.ValueAsDouble = 40000;
                var outOfLimits = drive.VariableService.SetVariableValue(Application(drive, V100Profile.MaxFrequencyRow), value);
                Assert.Equal(ServiceError.ParameterOutOfLimits, outOfLimits.Error);
                Assert.Equal((ushort)5000, _drive.Profile.Variables.Find(V100Profile.ApplicationModule, V100Profile.VariableTable,
                    V100Profile.MaxFrequencyRow).Value);

                // An unknown name gives a failed result, not a reference.
                Assert.False(drive.VariableService.FindVariableReference(new GARDEZO.Common.Utils.DeviceReferenceWithName("NoSuch", 0, 0)).Ok);
            }
            finally
            {
                Connect.Dispose(drive);
            }
        }
    }
}
