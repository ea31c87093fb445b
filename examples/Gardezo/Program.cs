using System;
using GARDEZO.API;
using GARDEZO.Core.Drive.Data;
using GARDEZO.Core.Drive.Fault;

namespace Gardezo.Example
{
    /// <summary>
    /// Connects to a VLT drive by layer and address, reads and writes a parameter, lists the active
    /// faults and the main menu. Arguments: [layer (DdcpOverTcp or FcOverTcp)] [address] [port] [parameter].
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            var layer = args.Length > 0 ? Enum.Parse<TransportLayer>(args[0]) : TransportLayer.DdcpOverTcp;
            var address = args.Length > 1 ? args[1] : "127.0.0.1";
            var port = args.Length > 2 ? int.Parse(args[2]) : 0;
            var number = args.Length > 3 ? ushort.Parse(args[3]) : (ushort)122;

            var drive = API1.DeviceConnector.ConnectToDevice(address, layer, port, ping: false);
            try
            {
                Console.WriteLine($"Connected to {drive.Connection.DeviceType} at {drive.Connection.Identifier}");

                var reference = layer == TransportLayer.FcOverTcp
                    ? drive.ReferenceFactory.CreateFcReference(number)
                    : drive.ReferenceFactory.CreateDdcpReference(number);
                var value = drive.VariableService.GetVariableValue(reference).Value;
                Console.WriteLine($"Parameter {number} = {value.ValueAsDouble}");
                value.ValueAsDouble += 1;
                var written = drive.VariableService.SetVariableValue(reference, value);
                Console.WriteLine($"Write {value.ValueAsDouble}: {(written.Ok ? "ok" : "error " + written.ErrorCode)}");

                foreach (var fault in drive.FaultDiagnostics.GetFaults(Faults.Active).Value)
                {
                    Console.WriteLine($"Fault {fault["Number"].Value} {fault.Name} ({fault["Type"].Value})");
                }

                foreach (var element in drive.DataModel.GetRootMenu(MenuType.Main))
                {
                    Console.WriteLine($"Menu {element.MenuIndex} {element.Text}");
                }
            }
            finally
            {
                API1.DeviceConnector.DisposeDevice(drive);
                API1.DeviceConnector.Dispose();
            }
        }
    }
}
