/*
 * Connects first, then does all drive work inside try, so the finally block releases both the
 * drive and the connector if a later step throws.
 */
using System;
using GARDEZO.API;
using GARDEZO.Core.Drive.Data;
using GARDEZO.Core.Drive.Fault;

namespace Gardezo.Example
{
    /// <summary>
    /// Connects to a VLT drive over DDCP by address, reads and writes a parameter, lists the active
    /// faults and the main menu. Arguments: [address] [port] [parameter].
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            var address = args.Length > 0 ? args[0] : "127.0.0.1";
            // int.Parse throws on text that is not a number.
            var port = args.Length > 1 ? int.Parse(args[1]) : 0;
            // ushort.Parse throws above 65535, the largest ushort.
            var number = args.Length > 2 ? ushort.Parse(args[2]) : (ushort)122;

            var drive = API1.DeviceConnector.ConnectToDevice(address, TransportLayer.DdcpOverTcp, port, ping: false);
            try
            {
                Console.WriteLine($"Connected to {drive.Connection.DeviceType} at {drive.Connection.Identifier}");

                var reference = drive.ReferenceFactory.CreateDdcpReference(number);
                var value = drive.VariableService.GetVariableValue(reference).Value;
                Console.WriteLine($"Parameter {number} = {value.ValueAsDouble}");
                // The value read is raised by one before writing. If parameter 122 reads 50, then
                // 51 is written and printed.
                value.ValueAsDouble += 1;
                var written = drive.VariableService.SetVariableValue(reference, value);
                // Ok tells whether the write succeeded; otherwise ErrorCode is printed.
                Console.WriteLine($"Write {value.ValueAsDouble}: {(written.Ok ? "ok" : "error " + written.ErrorCode)}");

                foreach (var fault in drive.FaultDiagnostics.GetFaults(Faults.Active).Value)
                {
                    // A fault's number and type are read by name through its indexer.
                    Console.WriteLine($"Fault {fault["Number"].Value} {fault.Name} ({fault["Type"].Value})");
                }

                foreach (var element in drive.DataModel.GetRootMenu(MenuType.Main))
                {
                    Console.WriteLine($"Menu {element.MenuIndex} {element.Text}");
                }
            }
            finally
            {
                // The drive is released through the connector before the connector itself is
                // disposed.
                API1.DeviceConnector.DisposeDevice(drive);
                API1.DeviceConnector.Dispose();
            }
        }
    }
}
