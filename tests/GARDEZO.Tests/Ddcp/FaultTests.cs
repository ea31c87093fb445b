/*
 * Reads the active alarms and the alarm log of a DDCP-connected VltDrive through
 * FaultDiagnostics.GetFaults, and clears active faults with ResetActiveFaults. Each fault is a
 * named entry whose properties are looked up by string key. A log entry's "Details" holds further
 * named entries with keys of their own.
 */
using System.Linq;
using GARDEZO.Core.Drive.Fault;
using Xunit;

namespace GARDEZO.Tests.Ddcp
{
    /// <summary>
    /// Active alarms and the alarm log of a VLT drive over DDCP.
    /// </summary>
    [Collection(DdcpStandIn.Collection)]
    public class FaultTests
    {
        [Fact]
        public void ActiveFaultsNameEachAlarmWithItsKind()
        {
            using var standIn = new DdcpStandIn();

            var faults = standIn.Device.FaultDiagnostics.GetFaults(Faults.Active).Value;

            Assert.Equal(new[] { "Over current", "Mains phase loss" }, faults.Select(f => f.Name));
            // Properties are fetched by key and hold text, so even the alarm number compares as
            // the string "13".
            Assert.Equal("Trip", faults[0]["Type"].Value);
            Assert.Equal("13", faults[0]["Number"].Value);
            Assert.Equal("The inverter peak current limit is exceeded", faults[0]["HelpText"].Value);
            Assert.Equal("Warning", faults[1]["Type"].Value);
        }

        [Fact]
        public void ResetClearsTripsButNotWarnings()
        {
            using var standIn = new DdcpStandIn();

            // Of the two active faults only the trip "Over current" is cleared; the warning stays.
            standIn.Device.DeviceControl.ResetActiveFaults();

            Assert.Equal("Mains phase loss", Assert.Single(standIn.Device.FaultDiagnostics.GetFaults(Faults.Active).Value).Name);
        }

        [Fact]
        public void AlarmLogListsLoggedAlarmsWithValueTimeAndSnapshots()
        {
            using var standIn = new DdcpStandIn();

            var log = standIn.Device.FaultDiagnostics.GetFaults(Faults.History).Value;

            Assert.Equal(new[] { "Earth fault", "Over current" }, log.Select(f => f.Name));
            Assert.Equal("12", log[0]["Value"].Value);
            // The log time comes as text with an "s" suffix.
            Assert.Equal("7200s", log[0]["Time"].Value);
            var details = log[0]["Details"];
            // The first log entry has five detail entries; details[1] is motor frequency in Hz
            // with 100 sample values, the first being "45".
            Assert.Equal(5, details.Count);
            Assert.Equal("Motor frequency", details[1].Name);
            Assert.Equal("Hz", details[1]["Unit"].Value);
            Assert.Equal(100, details[1]["Value"].Count);
            Assert.Equal("45", details[1]["Value"][0].Value);
        }
    }
}
