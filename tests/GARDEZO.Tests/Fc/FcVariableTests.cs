/*
 * Exercises the VariableService of a drive connected to the shared FcDriveFixture, mostly over TCP
 * and once over a serial link built on the same table. Each test opens its own connection through
 * Connect and releases it in finally, so a failed assertion still disposes the device. Tests that
 * write parameter 412 set its raw value back to 650 afterwards, because the table is shared across
 * the FC collection and the refusal test expects 650 as the unchanged value.
 */
using System;
using System.Collections.Generic;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Transport.FC.Protocol;
using GARDEZO.Core.Variable;
using Xunit;

namespace GARDEZO.Tests.Fc
{
    /// <summary>
    /// Variables on the VLT drive: read scaled by the conversion index, write, and the drive's refusals.
    /// </summary>
    [Collection(FcCollection.Name)]
    public class FcVariableTests
    {
        /// <summary>
        /// Injected by xUnit from the FC collection; its Table is the same object the TCP server
        /// answers from, so tests can inspect or reset raw values directly.
        /// </summary>
        private readonly FcDriveFixture _drive;

        public FcVariableTests(FcDriveFixture drive)
        {
            _drive = drive;
        }

        [Fact]
        public void ReadsAVariableScaledByItsConversionIndex()
        {
            var drive = Connect.OverTcp();
            try
            {
                // Maximum Reference: raw 1500000 with conversion index -3.
                var read = drive.VariableService.GetVariableValue(drive.ReferenceFactory.CreateFcReference(303), (ushort)FcDataType.Int32, "-3");
                Assert.True(read.Ok);
                Assert.Equal("1500", read.Value.ValueAsString);
            }
            finally
            {
                Connect.Dispose(drive);
            }
        }

        [Fact]
        public void ReadingSeveralVariablesFailsWhenOneOfThemFails()
        {
            var drive = Connect.OverTcp();
            try
            {
                // Parameter 9999 is not in the table, so the second read fails; the result keeps
                // one slot per reference, in request order.
                var read = drive.VariableService.GetVariableValues(new List<IReference>
                {
                    drive.ReferenceFactory.CreateFcReference(303), drive.ReferenceFactory.CreateFcReference(9999)
                }, new List<ushort> { (ushort)FcDataType.Int32, (ushort)FcDataType.Int32 }, new List<string> { "-3", "0" });

                // The whole call reports failure, yet the readable first value is still returned
                // and the failing slot is null rather than removed.
                Assert.False(read.Ok);
                Assert.Equal("1500", read.Value[0].ValueAsString);
                Assert.Null(read.Value[1]);
            }
            finally
            {
                Connect.Dispose(drive);
            }
        }

        [Fact]
        public void AnIpAddressReadsBackTheTextItWasGiven()
        {
            var drive = Connect.OverTcp();
            try
            {
                // A four-byte ByteString buffer; the text is set and read back locally only, and
                // no request goes to the drive.
                var value = drive.VariableService.CreateVariableValue((ushort)FcDataType.ByteString, new byte[4], 0, 4);
                value.ValueAsString = "192.168.0.17";

                Assert.Equal("192.168.0.17", value.ValueAsString);
            }
            finally
            {
                Connect.Dispose(drive);
            }
        }

        [Fact]
        public void ATimeOfDayValueReadsBackTheDateItWasGiven()
        {
            var drive = Connect.OverTcp();
            try
            {
                // Only the local round trip through ValueAsDateTime is checked; nothing is written
                // to the drive.
                var value = drive.VariableService.CreateVariableValue((ushort)FcDataType.Timeofday);
                value.ValueAsDateTime = new DateTime(2020, 5, 6, 10, 20, 30);

                Assert.Equal(new DateTime(2020, 5, 6, 10, 20, 30), value.ValueAsDateTime);
            }
            finally
            {
                Connect.Dispose(drive);
            }
        }

        [Fact]
        public void WritesAVariableAndReadsItBack()
        {
            var drive = Connect.OverTcp();
            try
            {
                var highLimit = drive.ReferenceFactory.CreateFcReference(412);
                // Formatter "-1" scales by one decimal: text 80.5 becomes raw 805, which is what
                // the table is checked for below.
                var value = drive.VariableService.CreateVariableValue((ushort)FcDataType.UInt16, formatter: "-1");
                value.ValueAsString = "80.5";
                Assert.True(drive.VariableService.SetVariableValue(highLimit, value).Ok);

                Assert.Equal(805, _drive.Table.Find(412).Values[0]);
                Assert.Equal("80.5", drive.VariableService.GetVariableValue(highLimit, (ushort)FcDataType.UInt16, "-1").Value.ValueAsString);
            }
            finally
            {
                // Restores the raw value the refusal test relies on, whether or not the asserts
                // above passed.
                _drive.Table.Find(412).Values[0] = 650;
                Connect.Dispose(drive);
            }
        }

        [Fact]
        public void ReadsAndWritesOverASerialLink()
        {
            var drive = Connect.OverSerial(_drive.Table);
            try
            {
                // A six-byte text makes an 18-byte reply, longer than the standard telegram.
                var serialNumber = drive.VariableService.GetVariableValue(drive.ReferenceFactory.CreateFcReference(1551), (ushort)FcDataType.Text);
                Assert.True(serialNumber.Ok);
                Assert.Equal("123456", serialNumber.Value.ValueAsString);

                var value = drive.VariableService.CreateVariableValue((ushort)FcDataType.UInt16, formatter: "-1");
                // With formatter -1, "60" is sent as raw 600.
                value.ValueAsString = "60";
                Assert.True(drive.VariableService.SetVariableValue(drive.ReferenceFactory.CreateFcReference(412), value).Ok);
                Assert.Equal(600, _drive.Table.Find(412).Values[0]);
            }
            finally
            {
                _drive.Table.Find(412).Values[0] = 650;
                Connect.Dispose(drive);
            }
        }

        [Fact]
        public void TheDrivesRefusalComesBackAsTheErrorCode()
        {
            var drive = Connect.OverTcp();
            try
            {
                // No formatter here, so "5001" goes out unscaled and the drive answers
                // UpperOrLowerLimitExceeded; the stored 650 must stay as it was.
                var overLimit = drive.VariableService.CreateVariableValue((ushort)FcDataType.UInt16);
                overLimit.ValueAsString = "5001";
                var write = drive.VariableService.SetVariableValue(drive.ReferenceFactory.CreateFcReference(412), overLimit);
                Assert.False(write.Ok);
                Assert.Equal((byte)ErrorCode.UpperOrLowerLimitExceeded, write.ErrorCode);
                Assert.Equal(650, _drive.Table.Find(412).Values[0]);

                var speed = drive.VariableService.CreateVariableValue((ushort)FcDataType.Int32);
                speed.ValueAsString = "100";
                // A read-only parameter; only the returned error code is checked, not Ok.
                var readOnly = drive.VariableService.SetVariableValue(drive.ReferenceFactory.CreateFcReference(1617), speed);
                Assert.Equal((byte)ErrorCode.ParameterCannotBeChanged, readOnly.ErrorCode);

                // Subindex 10 of parameter 1530 is past the end of its array, which the drive
                // reports as SubindexCorrupted.
                var beyondArray = drive.VariableService.GetVariableValue(drive.ReferenceFactory.CreateFcReference(1530, 10), (ushort)FcDataType.UInt8);
                Assert.False(beyondArray.Ok);
                Assert.Equal((byte)ErrorCode.SubindexCorrupted, beyondArray.ErrorCode);

                // Parameter 999 is unknown; only the failure is checked, not its code.
                Assert.False(drive.VariableService.GetVariableValue(drive.ReferenceFactory.CreateFcReference(999), (ushort)FcDataType.UInt16).Ok);
            }
            finally
            {
                Connect.Dispose(drive);
            }
        }
    }
}
