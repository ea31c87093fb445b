/*
 * Tests HMI variable access on the NXP drive, mostly over CAN adapters built on the shared
 * fixture's profile, plus one check of VariableValue formatting with no drive at all. Results come
 * back as Ok, Value and Error wrappers, and multi-reads return one slot per reference in request
 * order. Writes to MaxFrequencyIndex are undone in finally by setting the profile's value back to
 * 5000, which the refusal test expects to find unchanged.
 */
using System.Collections.Generic;
using Drive.Stub.Hmi;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Common.Return;
using GARDEZO.Core.Variable;
using GARDEZO.Device.Base.Variable;
using Xunit;

namespace GARDEZO.Tests.Hmi
{
    /// <summary>
    /// Variables on the NXP drive: read one, read several in one request, write, and the drive's refusals.
    /// </summary>
    [Collection(HmiCollection.Name)]
    public class HmiVariableTests
    {
        private readonly NxpDriveFixture _drive;

        public HmiVariableTests(NxpDriveFixture drive)
        {
            _drive = drive;
        }

        [Fact]
        public void ReadsAndWritesVariablesOverCan()
        {
            var drive = Connect.OverCan(_drive.Profile);
            try
            {
                var maxFrequency = drive.ReferenceFactory.CreateHmiIndexReference(NxpProfile.MaxFrequencyIndex);
                var read = drive.VariableService.GetVariableValue(maxFrequency);
                Assert.True(read.Ok);
                Assert.Equal(5000, read.Value.ValueAsDouble);

                var value = drive.VariableService.CreateVariableValue((ushort)IecDataType.UInt16);
                value.ValueAsDouble = 4500;
                Assert.True(drive.VariableService.SetVariableValue(maxFrequency, value).Ok);

                // The cached entry is dropped so the following read is answered by the drive, not
                // by the cache.
                drive.VariableService.RemoveVariableValueFromCache(maxFrequency);
                Assert.Equal(4500, drive.VariableService.GetVariableValue(maxFrequency).Value.ValueAsDouble);
                // The profile itself is checked too, so the write is seen on the drive side.
                Assert.Equal(4500, _drive.Profile.Variables.ByIndex(NxpProfile.MaxFrequencyIndex).Value);
            }
            finally
            {
                _drive.Profile.Variables.ByIndex(NxpProfile.MaxFrequencyIndex).Value = 5000;
                Connect.Dispose(drive);
            }
        }

        [Fact]
        public void AFormatterOf10OrBelowShowsTheValueItHolds()
        {
            // Formatter "5" is 10 or below, so GetFormattedValue gives the same text as
            // ValueAsString, here "1234".
            var value = new VariableValue((ushort)IecDataType.UInt16, false, defaultFormatter: "5");
            value.ValueAsString = "1234";

            Assert.Equal(value.ValueAsString, value.GetFormattedValue());
        }

        [Fact]
        public void ReadsSeveralVariablesInOneRequestWithTheirTypes()
        {
            var drive = Connect.OverCan(_drive.Profile);
            try
            {
                var references = new List<IReference>
                {
                    drive.ReferenceFactory.CreateHmiIndexReference(NxpProfile.OutputFrequencyIndex),
                    drive.ReferenceFactory.CreateHmiIndexReference(NxpProfile.MotorCurrentIndex)
                };
                // Data types are given per reference, in the same order: Int16 for output
                // frequency, Real4 for motor current.
                var read = drive.VariableService.GetVariableValues(references,
                    new List<ushort> { (ushort)IecDataType.Int16, (ushort)IecDataType.Real4 });

                Assert.True(read.Ok);
                Assert.Equal(5000, read.Value[0].ValueAsDouble);
                // The Real4 value is compared to three decimal places.
                Assert.Equal(12.5, read.Value[1].ValueAsDouble, 3);
            }
            finally
            {
                Connect.Dispose(drive);
            }
        }

        [Fact]
        public void AnUnknownVariableAmongSeveralLeavesTheOthersInTheirPlaces()
        {
            var drive = Connect.OverCan(_drive.Profile);
            try
            {
                var references = new List<IReference>
                {
                    drive.ReferenceFactory.CreateHmiIndexReference(NxpProfile.OutputFrequencyIndex),
                    drive.ReferenceFactory.CreateHmiIndexReference(999),
                    drive.ReferenceFactory.CreateHmiIndexReference(NxpProfile.MotorCurrentIndex)
                };
                // No data types are given here; index 999 is unknown to the drive.
                var read = drive.VariableService.GetVariableValues(references);

                // Unlike the FC multi-read, the overall result stays Ok when one index is unknown;
                // that slot is null and the later values keep their positions.
                Assert.True(read.Ok);
                Assert.Equal(3, read.Value.Count);
                Assert.Null(read.Value[1]);
                Assert.Equal(12.5, read.Value[2].ValueAsDouble, 3);
            }
            finally
            {
                Connect.Dispose(drive);
            }
        }

        [Fact]
        public void UnknownVariableAndValueOutOfRangeAreRefusedByTheDrive()
        {
            var drive = Connect.OverCan(_drive.Profile);
            try
            {
                var unknown = drive.ReferenceFactory.CreateHmiIndexReference(999);
                Assert.False(drive.VariableService.GetVariableValue(unknown).Ok);

                var value = drive.VariableService.CreateVariableValue((ushort)IecDataType.UInt16);
                // A default value is written to the unknown index, and the drive answers
                // IdNotFound.
                var written = drive.VariableService.SetVariableValue(unknown, value);
                Assert.False(written.Ok);
                Assert.Equal(ServiceError.IdNotFound, written.Error);

                // 40000 is refused as ValueIsOutOfRange, and the stored 5000 stays as it was.
                value.ValueAsDouble = 40000;
                var maxFrequency = drive.ReferenceFactory.CreateHmiIndexReference(NxpProfile.MaxFrequencyIndex);
                Assert.Equal(ServiceError.ValueIsOutOfRange, drive.VariableService.SetVariableValue(maxFrequency, value).Error);
                Assert.Equal(5000, _drive.Profile.Variables.ByIndex(NxpProfile.MaxFrequencyIndex).Value);
            }
            finally
            {
                Connect.Dispose(drive);
            }
        }
    }
}
