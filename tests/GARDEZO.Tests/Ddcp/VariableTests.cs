/*
 * Reads and writes parameter values through VariableService of a DDCP-connected VltDrive. Writes
 * are checked against the drive's own Parameters table as well as by reading back. A reference
 * comes from ReferenceFactory.CreateDdcpReference by parameter number, and allIndices: true asks
 * for a whole array.
 */
using GARDEZO.Core.Transport.DDCP;
using Xunit;

namespace GARDEZO.Tests.Ddcp
{
    /// <summary>
    /// Reading and writing parameter values over DDCP.
    /// </summary>
    [Collection(DdcpStandIn.Collection)]
    public class VariableTests
    {
        [Fact]
        public void ReadWriteAndReadBackAParameter()
        {
            using var standIn = new DdcpStandIn();
            var reference = standIn.Device.ReferenceFactory.CreateDdcpReference(122);

            var value = standIn.Device.VariableService.GetVariableValue(reference).Value;
            Assert.Equal(400, value.ValueAsDouble);

            // The value object just read is changed and sent back, so the write carries the type
            // information that came with the read.
            value.ValueAsDouble = 230;
            Assert.True(standIn.Device.VariableService.SetVariableValue(reference, value).Ok);

            // The drive stores the written 230 as the first element of parameter 122's Values.
            Assert.Equal(230, standIn.Drive.Parameters[122].Values[0]);
            Assert.Equal(230, standIn.Device.VariableService.GetVariableValue(reference).Value.ValueAsDouble);
        }

        [Fact]
        public void ReadsArrayAndStringParameters()
        {
            using var standIn = new DdcpStandIn();
            var factory = standIn.Device.ReferenceFactory;

            // Both references go in one call; the results come back in request order.
            var values = standIn.Device.VariableService.GetVariableValues(new[]
            {
                factory.CreateDdcpReference(1530, allIndices: true),
                factory.CreateDdcpReference(1540)
            }).Value;

            // Parameter 1530 returns all 10 elements, the first two being 14 and 13, and 1540
            // reads as a string.
            Assert.Equal(10, values[0].Count);
            Assert.Equal(14, values[0][0].ValueAsDouble);
            Assert.Equal(13, values[0][1].ValueAsDouble);
            Assert.Equal("FC-302", values[1].ValueAsString);
        }

        [Fact]
        public void WriteOutsideTheLimitsIsRefused()
        {
            using var standIn = new DdcpStandIn();
            var reference = standIn.Device.ReferenceFactory.CreateDdcpReference(122);
            var value = standIn.Device.VariableService.GetVariableValue(reference).Value;

            // 5 lies outside the limits, so the result carries ParameterError.ExceedLimits as a
            // short and the drive keeps 400.
            value.ValueAsDouble = 5;
            var result = standIn.Device.VariableService.SetVariableValue(reference, value);

            Assert.False(result.Ok);
            Assert.Equal((short)ParameterError.ExceedLimits, result.ErrorCode);
            Assert.Equal(400, standIn.Drive.Parameters[122].Values[0]);
        }
    }
}
