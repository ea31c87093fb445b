/*
 * Builds the two temporary INI files that the monitor bus library is pointed at. The route table
 * maps every node number to the adapter's handle. The board-info file holds the adapter's baud
 * rate, handle and device number in a section named after the adapter. Both files live in the temp
 * folder under a name prefixed with a caller-given id. Each builder returns the path for the
 * caller to pass to the library.
 */
using System;
using System.IO;
using GARDEZO.Core.Communication.Media;

namespace GARDEZO.Communication.MonitorBus.Configuration
{
    internal static class IniSetups
    {
        internal const uint DefaultCanNodesForHandleInRouteTable = 255;

        internal const string RouteTable = "RouteTable";
        private const string RouteSetupConfigFile = RouteTable + ".ini";
        private const string BoardInfoFile = @"CanBoardInfo.ini";
        private const string BaudRate = @"Baudrate";
        private const string Handle = @"Handle";
        private const string DeviceNr = @"DeviceNr";

        private static string GetPath(string uniqueId, string confiFileName)
        {
            var path = Path.Combine(Environment.GetEnvironmentVariable("temp"), uniqueId + "_" + confiFileName);
            if (File.Exists(path))
            {
                // WritePrivateProfileString only adds or updates keys, so the old file is deleted
                // to stop keys from an earlier run from surviving.
                File.Delete(path);
            }

            return path;
        }

        internal static string GetRouteSetupConfigFile(ICanAdapter canDevice, string uniqueId)
        {
            var routetable = new IniFile(GetPath(uniqueId, RouteSetupConfigFile));
            // The constant is an exclusive bound, so keys "0" through "254" are written, 255
            // entries in all. Each one names the same adapter handle, so every node in that range
            // routes to this single adapter.
            for (int i = 0; i < DefaultCanNodesForHandleInRouteTable; i++)
            {
                routetable.IniWriteValue(RouteTable, i.ToString(), canDevice.Handle.ToString());
            }
            return routetable.Path;
        }

        internal static string GetBoardInfoConfigFile(ICanAdapter canDevice, string uniqueId, uint baudRate)
        {
            var boardinfo = new IniFile(GetPath(uniqueId, BoardInfoFile));
            
            // The section is the adapter's Name, which is why callers pass that same name as the
            // region to MonSetHardwareSetupFile.
            boardinfo.IniWriteValue(canDevice.Name, BaudRate, baudRate.ToString());
            boardinfo.IniWriteValue(canDevice.Name, Handle, canDevice.Handle.ToString());
            boardinfo.IniWriteValue(canDevice.Name, DeviceNr, "0");
            return boardinfo.Path;
        }

    }
}
