/*
 * Loads the native monbus library matching the process bitness, resolves its exports by name into
 * delegates, and forwards each Mon* method to one of them. The library handle and every delegate
 * are static, so all instances share one loaded copy. Initialize on any instance loads it once,
 * and Dispose on any instance frees it and nulls the delegates for all of them. Mon* methods other
 * than the close and shutdown calls invoke their delegate directly, so they throw
 * NullReferenceException before Initialize succeeds or after a Dispose.
 */
using GARDEZO.Communication.MonitorBus.Interfaces;
using GARDEZO.Core.Common.Logger;

using System;
using System.Runtime.InteropServices;
using System.IO;



namespace GARDEZO.Communication.MonitorBus
{
    internal class MonitorBus : IMonitorBus, IDisposable
    {
        #region Constants

        /// <summary>
        /// Relative to the application base directory. LoadMonbusDll picks one of the two by
        /// IntPtr.Size, because a process can only load a native library of its own bitness.
        /// </summary>
        private const string x86MonBusDllPath = @"x86\monbus.dll";
        private const string x64MonBusDllPath = @"x64\monbus.dll";

        #endregion

        #region Native function delegates

        /// <summary>
        /// Shared by the read and write-with-response exports, which have identical signatures.
        /// Byte arrays are passed as pointers, and pinMessageSize is by ref so the native side can
        /// write a value back.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int MONSendMessage(int driveNumber, byte objectType, byte[] outMessage,
                     uint outMessageSize, byte[] inMessage, uint inMessageSize,
                     ref uint pinMessageSize, uint milliseconds);

        /// <summary>
        /// Both strings are marshalled as null-terminated ANSI strings.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int MONSetHardwareSetupFile([MarshalAs(UnmanagedType.LPStr)] string fileName,
                         [MarshalAs(UnmanagedType.LPStr)] string module,
                         int monbusHndl);

        /// <summary>
        /// Unlike MONSendMessage it has no input buffer, size reference or timeout.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int MONPostMessage(int driveNumber, UInt32 messageType, byte objectType, byte[] message, uint messageSize);

        /// <summary>
        /// Also used for MONSetCrossRefSetupFile, which has the same two-string signature.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int MONSetRouterSetupFile([MarshalAs(UnmanagedType.LPStr)] string fileName,
         [MarshalAs(UnmanagedType.LPStr)] string fieldId);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int MONLoadDriverLib(int CANdriverId);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int MONChangeBaudrate(int monBusHandle, UInt32 baudRate);

        /// <summary>
        /// SizeParamIndex = 1 names size, the second argument, as the element count of info;
        /// entries is by ref so the native side can write to it.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int MONGetCanBoardInfo([MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] ref boardInfo_struct[] info, int size, ref int entries);

        /// <summary>
        /// One delegate type for the five parameterless exports that return an int.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int MonVoidParameters();

        /// <summary>
        /// [In, Out] makes the marshaller copy native results back into the caller's array, whose
        /// length is taken from size, the second argument.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int MONGetAllActiveNodesStatus([In, Out, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] DriveStatusMsgType[] status, int size, ref int entries);

        #endregion

        #region Global handle and delegate variables
        private readonly ILogger _logger;

        /// <summary>
        /// Plain kernel32 imports, so loading works only on Windows; the library is loaded by full
        /// path rather than through the DLL search order.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern IntPtr LoadLibrary(string dllToLoad);

        [DllImport("kernel32.dll")]
        private static extern IntPtr GetProcAddress(IntPtr hModule, string procedureName);

        [DllImport("kernel32.dll")]
        private static extern bool FreeLibrary(IntPtr hModule);

        /// <summary>
        /// Zero means not loaded. LoadMonbusDll tests it so the library loads once per process, and
        /// Dispose resets it so a later load can happen.
        /// </summary>
        private static IntPtr _monBus;   // DLL pointer

        /// <summary>
        /// Assigned only in MapFunctions and cleared only in Dispose; being static, they serve
        /// every instance while _monBus is loaded.
        /// </summary>
        private static MONSendMessage _sendReadMessage;
        private static MONSendMessage _sendWriteWithResponse;
        private static MONPostMessage _postMessage;
        private static MONLoadDriverLib _loadCanDriveLib;
        private static MONGetCanBoardInfo _getCanBoardInfo;
        private static MONChangeBaudrate _changeBaudrate;
        private static MONSetHardwareSetupFile _setConfigFile;
        private static MONGetAllActiveNodesStatus _getAllActiveNodesStatus;
        private static MONSetRouterSetupFile _setRouterSetup;
        private static MONSetRouterSetupFile _setCrossRefSetupFile;
        private static MonVoidParameters _scanCanHardware;
        private static MonVoidParameters _openConnection;
        private static MonVoidParameters _closeConnection;
        private static MonVoidParameters _closeMeasure;
        private static MonVoidParameters _shutDown;



        #endregion

        /// <summary>
        /// Does no native work; nothing is loaded until Initialize.
        /// </summary>
        public MonitorBus(ILogger logger)
        {
            _logger = logger;
        }

        #region MonitorBus DLL interface mapping

        /// <summary>
        /// True when the library was already loaded or all exports were resolved; a missing file
        /// throws FileNotFoundException rather than returning false.
        /// </summary>
        public bool Initialize()
        {
            return LoadMonbusDll();
        }

        /// <summary>
        /// The native int result code is handed back to the caller as-is.
        /// </summary>
        public int MonSendRead(int driveNumber, byte objectType,
            byte[] outMessage, uint outMessageSize,
            byte[] inMessage, uint inMessageSize,
            ref uint pinMessageSize, uint milliseconds)
        {
            return _sendReadMessage(driveNumber, objectType, outMessage, outMessageSize, inMessage, inMessageSize,
                                    ref pinMessageSize, milliseconds);
        }

        public int MonWriteWithResponse(int driveNumber, byte objectType,
            byte[] outMessage, uint outMessageSize,
            byte[] inMessage, uint inMessageSize,
            ref uint pinMessageSize, uint milliseconds)
        {
            return _sendWriteWithResponse(driveNumber, objectType, outMessage, outMessageSize, inMessage, inMessageSize,
                                    ref pinMessageSize, milliseconds);
        }

        public int MonPostMessage(int driveNumber, uint messageType, byte objectType, byte[] message, uint messageSize)
        {
            return _postMessage(driveNumber, messageType, objectType, message, messageSize);
        }

        public int MonSetHardwareSetupFile(string fileName, string module, int monbusHndl)
        {
            return _setConfigFile(fileName, module, monbusHndl);
        }

        public int MonSetRouterSetupFile(string fileName, string fieldId)
        {
            return _setRouterSetup(fileName, fieldId);
        }

        public int MonSetCrossRefSetupFile(string fileName, string fieldId)
        {
            return _setCrossRefSetupFile(fileName, fieldId);
        }

        public int MonLoadDriverLib(int caNdriverId)
        {
            return _loadCanDriveLib(caNdriverId);
        }

        public int MonChangeBaudrate(int monBusHandle, uint baudRate)
        {
            return _changeBaudrate(monBusHandle, baudRate);
        }

        /// <summary>
        /// info is by ref, so after the call the caller's variable may refer to an array produced
        /// by the marshaller.
        /// </summary>
        public int MonGetCanBoardInfo(ref boardInfo_struct[] info, int size, ref int entries)
        {
            return _getCanBoardInfo(ref info, size, ref entries);
        }

        public int MonScanCanHardware()
        {
            return _scanCanHardware();
        }

        /// <summary>
        /// Allocates a fresh array of size elements that the native call fills in place, so status
        /// always has length size, however many entries are reported.
        /// </summary>
        public int MonGetAllActiveNodesStatus(out DriveStatusMsgType[] status, int size, ref int entries)
        {
            status = new DriveStatusMsgType[size];
            return _getAllActiveNodesStatus(status, size, ref entries);
        }

        public int MonOpenConnection()
        {
            return _openConnection();
        }
        /// <summary>
        /// Null-checked, unlike the other forwarders, so close and shutdown after Dispose return 0
        /// instead of throwing.
        /// </summary>
        public int MonCloseConnection()
        {
            return _closeConnection != null ? _closeConnection() : 0;
        }

        public int MonCloseMeasure()
        {
            return _closeMeasure != null ? _closeMeasure() : 0;
        }

        public int MonShutDown()
        {
            return _shutDown != null ? _shutDown() : 0;
        }
        #endregion

        /// <summary>
        /// Frees the process-wide library and clears the delegates until LoadMonbusDll runs again.
        /// </summary>
        public void Dispose()
        {
            // Only the first Dispose after a load does anything. The delegates are nulled before
            // FreeLibrary, so none of them can reach code in the unloaded module.
            if (_monBus != IntPtr.Zero)
            {
                _sendReadMessage = _sendWriteWithResponse = null;
                _postMessage = null;
                _loadCanDriveLib = null;
                _getCanBoardInfo = null;
                _changeBaudrate = null;
                _setConfigFile = null;
                _getAllActiveNodesStatus = null;
                _setRouterSetup = _setCrossRefSetupFile = null;
                _scanCanHardware = _openConnection = _closeConnection = _closeMeasure = _shutDown = null;
                FreeLibrary(_monBus);
                // Resetting the handle lets a later Initialize load the library again and map
                // every export anew.
                _monBus = IntPtr.Zero;
            }
        }

        #region Private methods

        private bool LoadMonbusDll()
        {
            // A library loaded by any instance is enough, and the export mapping is not repeated.
            if (_monBus != IntPtr.Zero)
            {
                return true; // already loaded
            }
            // Example: in a 64-bit process IntPtr.Size is 8, so the path is the base directory
            // plus x64\monbus.dll; otherwise x86 is used.
            string dllpath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, IntPtr.Size == 8 ? x64MonBusDllPath : x86MonBusDllPath);

            _logger.DebugWithFormat("Loading monbus.dll from path {0}", dllpath);
            if (!File.Exists(dllpath))
            {
                throw new FileNotFoundException(string.Format("Could not find required dll from {0}", dllpath));
            }
            // load dll
            _monBus = LoadLibrary(dllpath);
            _logger.DebugWithFormat("Native monbus.dll loaded from {0}", dllpath);
            // map needed functions
            if (MapFunctions(_monBus))
            {
                _logger.DebugWithFormat("Needed functions mapped successfully.");
            }
            else
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Resolves all 15 exports in a fixed order and returns false at the first one missing,
        /// leaving delegates resolved before that point assigned. Each name string must match the
        /// native symbol exactly.
        /// </summary>
        private bool MapFunctions(IntPtr pDll)
        {
            // get IntPtr for the function in DLL and map it to internal function delegate
            var ptrSRMess = GetProcAddress(pDll, "MONSendReadMessage");
            if (ptrSRMess != IntPtr.Zero)
            {
                // GetDelegateForFunctionPointer wraps the raw address in a callable delegate,
                // using the delegate type's StdCall convention and parameter marshalling.
                _sendReadMessage =
                    (MONSendMessage)
                    Marshal.GetDelegateForFunctionPointer(ptrSRMess, typeof(MONSendMessage));
            }
            else
            {
                return false;
            }

            // get IntPtr for the function in DLL and map it to internal function delegate
            var ptrSWRMess = GetProcAddress(pDll, "MONSendWriteWithResponseMessage");
            if (ptrSWRMess != IntPtr.Zero)
            {
                // Reuses MONSendMessage because this export has the same signature as the read
                // export.
                _sendWriteWithResponse =
                    (MONSendMessage)
                    Marshal.GetDelegateForFunctionPointer(ptrSWRMess, typeof(MONSendMessage));
            }
            else
            {
                return false;
            }

            // get IntPtr for the function in DLL and map it to internal function delegate
            var ptrSRetMess = GetProcAddress(pDll, "MONPostMessage");
            if (ptrSRetMess != IntPtr.Zero)
            {
                _postMessage =
                    (MONPostMessage)
                    Marshal.GetDelegateForFunctionPointer(ptrSRetMess, typeof(MONPostMessage));
            }
            else
            {
                return false;
            }

            // get IntPtr for the function in DLL and map it to internal function delegate
            var ptrSOpenConn = GetProcAddress(pDll, "MONOpenConnection");
            if (ptrSOpenConn != IntPtr.Zero)
            {
                // Open, close-measure, close-connection and shutdown all take no arguments and
                // share MonVoidParameters.
                _openConnection =
                    (MonVoidParameters)
                    Marshal.GetDelegateForFunctionPointer(ptrSOpenConn, typeof(MonVoidParameters));
            }
            else
            {
                return false;
            }

            //mapping function for function CloseMeasure 
            // get IntPtr for the function in DLL and map it to internal function delegate
            var ptrSCloseMeasure = GetProcAddress(pDll, "MONCloseMeasure");
            if (ptrSCloseMeasure != IntPtr.Zero)
            {
                _closeMeasure =
                    (MonVoidParameters)
                    Marshal.GetDelegateForFunctionPointer(ptrSCloseMeasure, typeof(MonVoidParameters));
            }
            else
            {
                return false;
            }

            // get IntPtr for the function in DLL and map it to internal function delegate
            var ptrMONCloseConnection = GetProcAddress(pDll, "MONCloseConnection");
            if (ptrMONCloseConnection != IntPtr.Zero)
            {
                _closeConnection =
                    (MonVoidParameters)
                    Marshal.GetDelegateForFunctionPointer(ptrMONCloseConnection, typeof(MonVoidParameters));
            }
            else
            {
                return false;
            }

            // get IntPtr for the function in DLL and map it to internal function delegate
            var ptrMONShutdown = GetProcAddress(pDll, "MONShutdown");
            if (ptrMONShutdown != IntPtr.Zero)
            {
                _shutDown =
                    (MonVoidParameters)
                    Marshal.GetDelegateForFunctionPointer(ptrMONShutdown, typeof(MonVoidParameters));
            }
            else
            {
                return false;
            }

            // get IntPtr for the function in DLL and map it to internal function delegate
            var ptrSLoadDriverlib = GetProcAddress(pDll, "MONLoadDriverLib");
            // Resolved like the rest; a missing symbol here fails the whole mapping even though
            // earlier exports succeeded.
            if (ptrSLoadDriverlib != IntPtr.Zero)
            {
                _loadCanDriveLib =
                    (MONLoadDriverLib)
                    Marshal.GetDelegateForFunctionPointer(ptrSLoadDriverlib, typeof(MONLoadDriverLib));
            }
            else
            {
                return false;
            }

            // get IntPtr for the function in DLL and map it to internal function delegate
            var ptrSScanCanHardware = GetProcAddress(pDll, "MONScanHardware");
            // The native symbol is MONScanHardware; it backs MonScanCanHardware.
            if (ptrSScanCanHardware != IntPtr.Zero)
            {
                _scanCanHardware =
                    (MonVoidParameters)
                    Marshal.GetDelegateForFunctionPointer(ptrSScanCanHardware, typeof(MonVoidParameters));
            }
            else
            {
                return false;
            }

            // get IntPtr for the function in DLL and map it to internal function delegate
            var ptrSGetAllActiveNodesStatus = GetProcAddress(pDll, "MONGetAllActiveNodesStatus");
            if (ptrSGetAllActiveNodesStatus != IntPtr.Zero)
            {
                _getAllActiveNodesStatus =
                    (MONGetAllActiveNodesStatus)
                    Marshal.GetDelegateForFunctionPointer(ptrSGetAllActiveNodesStatus, typeof(MONGetAllActiveNodesStatus));
            }
            else
            {
                return false;
            }

            // get IntPtr for the function in DLL and map it to internal function delegate
            var ptrSChangeBaudRate = GetProcAddress(pDll, "MONChangeBaudrate");
            if (ptrSChangeBaudRate != IntPtr.Zero)
            {
                // MonChangeBaudrate passes the handle and rate straight through, with no unit
                // conversion here.
                _changeBaudrate =
                    (MONChangeBaudrate)
                    Marshal.GetDelegateForFunctionPointer(ptrSChangeBaudRate, typeof(MONChangeBaudrate));
            }
            else
            {
                return false;
            }

            // get IntPtr for the function in DLL and map it to internal function delegate
            var ptrSSetHardwareSetupFile = GetProcAddress(pDll, "MONSetHardwareSetupFile");
            if (ptrSSetHardwareSetupFile != IntPtr.Zero)
            {
                _setConfigFile =
                    (MONSetHardwareSetupFile)
                    Marshal.GetDelegateForFunctionPointer(ptrSSetHardwareSetupFile, typeof(MONSetHardwareSetupFile));
            }
            else
            {
                return false;
            }

            var ptrSSetRouterSetupFile = GetProcAddress(pDll, "MONSetRouterSetupFile");
            if (ptrSSetRouterSetupFile != IntPtr.Zero)
            {
                _setRouterSetup =
                    (MONSetRouterSetupFile)
                    Marshal.GetDelegateForFunctionPointer(ptrSSetRouterSetupFile, typeof(MONSetRouterSetupFile));
            }
            else
            {
                return false;
            }

            var ptrSSetCrossRefSetupFile = GetProcAddress(pDll, "MONSetCrossRefSetupFile");
            if (ptrSSetCrossRefSetupFile != IntPtr.Zero)
            {
                // Typed as MONSetRouterSetupFile since the two exports share a signature; only the
                // symbol name tells them apart.
                _setCrossRefSetupFile =
                    (MONSetRouterSetupFile)
                    Marshal.GetDelegateForFunctionPointer(ptrSSetCrossRefSetupFile, typeof(MONSetRouterSetupFile));
            }
            else
            {
                return false;
            }

            // get IntPtr for the function in DLL and map it to internal function delegate
            var ptrSGetCanBoardInfo = GetProcAddress(pDll, "MONGetCanBoardInfo");
            if (ptrSGetCanBoardInfo != IntPtr.Zero)
            {
                // Last export; reaching the return below means every delegate field has been set.
                _getCanBoardInfo =
                    (MONGetCanBoardInfo)
                    Marshal.GetDelegateForFunctionPointer(ptrSGetCanBoardInfo, typeof(MONGetCanBoardInfo));
            }
            else
            {
                return false;
            }

            return true;
        }

        #endregion
    }
}
