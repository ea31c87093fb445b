/*
 * Drives a safety board through an ISafetyObject connection: it reads the board's state, info,
 * version, monitoring data and activity log, writes the log mask, changes user passwords, and
 * sends or fetches configuration containers. Most board operations first call OpenSafetyObject,
 * which opens the connection once and keeps its handle in _handle for all later calls. Password
 * change, parameterization and container transfers then call SetBoardToIdleAndGetState, which asks
 * for idle and polls until the board leaves the change-to-stop state, and they go on only if it
 * reports Stopped. Containers go out in 64-byte segments with a running byte counter, followed by
 * their CRC. They come back segment by segment until the board flags completion. Opening, closing
 * and the idle sequence all take _lock.
 */
using ITimer = GARDEZO.Core.Platform.Timers.ITimer;
using GARDEZO.Common.Utils;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Common.Return;
using GARDEZO.Core.Platform.Security.Cryptography;
using GARDEZO.Core.Platform.Timers;
using GARDEZO.Core.Safety;
using GARDEZO.Core.Safety.ActivityLog;
using GARDEZO.Core.Transport.HMI.Object;
using GARDEZO.Safety.ActivityLog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;

namespace GARDEZO.Safety
{
    public class SafetyService : ISafetyService, IDisposable
    {
        /// <summary>
        /// Largest payload of one container segment. A container is cut into full 64-byte blocks
        /// plus one shorter remainder, so a 150-byte container goes out as 64, 64 and 22 bytes.
        /// </summary>
        private const byte BlockSize = 64;

        /// <summary>
        /// Static, so it is built once when the type initializes. Elements 0, 3 and 2 of
        /// DefaultValues.VersionCodeDefault are used, in that order, as major, minor and build.
        /// </summary>
        public static readonly Version DefaultContainerVersion = new Version(
            Convert.ToInt32(DefaultValues.VersionCodeDefault[0]),
            Convert.ToInt32(DefaultValues.VersionCodeDefault[3]),
            Convert.ToInt32(DefaultValues.VersionCodeDefault[2]));

        private readonly ISafetyObject _safetyObject;

        private readonly ILogger _logger;

        /// <summary>
        /// Hashes every password before it is sent; the plain text itself never reaches the board.
        /// </summary>
        private readonly IMD5 _md5;
        /// <summary>
        /// Owned by this service: Dispose disposes it before closing the connection.
        /// </summary>
        private readonly ITimer _timer;

        /// <summary>
        /// Sleep between state reads while waiting for the board to stop. It is also the amount
        /// added to the waited time on each poll, so it sets how finely the timeout is checked.
        /// </summary>
        private readonly short _pollTimeMs;
        /// <summary>
        /// Compared against the sum of poll intervals, not a clock. With the defaults 2000 and
        /// 3000, the wait ends at the read that follows 4000 ms of summed sleeps.
        /// </summary>
        private readonly short _timeoutTimeMs;

        /// <summary>
        /// Last state that was read successfully; a failed read leaves it unchanged, so it can be
        /// stale after a failed GetBoadState.
        /// </summary>
        private BoadState _boardState;
        /// <summary>
        /// True while _handle refers to an open connection; only OpenSafetyObject sets it and only
        /// CloseSafetyObject clears it, both under _lock.
        /// </summary>
        private bool _isOpen;
        /// <summary>
        /// Connection handle filled by OpenConnection and passed to every ISafetyObject call.
        /// </summary>
        private byte _handle;

        /// <summary>
        /// Monitor locks are reentrant, which this code needs: SetBoardToIdleAndGetState holds the
        /// lock while GetBoardState calls OpenSafetyObject, which takes it again on the same
        /// thread.
        /// </summary>
        private readonly object _lock = new object();

        /// <summary>
        /// Poll and timeout times are in milliseconds and typed short, so neither can exceed 32767.
        /// </summary>
        public SafetyService(ISafetyObject safetyObject, ILogger logger, IMD5 md5, ITimer timer,
            short pollTimeMs = 2000, short timeoutTimeMs = 3000)
        {
            _safetyObject = safetyObject;

            _logger = logger;
            _md5 = md5;
            _timer = timer;

            _pollTimeMs = pollTimeMs;
            _timeoutTimeMs = timeoutTimeMs;
        }

        /// <summary>
        /// Calls Dispose when the object is collected. Dispose does not suppress finalization, so
        /// this can follow an explicit Dispose; the _isOpen check in CloseSafetyObject then turns
        /// the second close into a no-op.
        /// </summary>
        ~SafetyService()
        {
            Dispose();
        }

        public void Dispose()
        {
            // The timer is disposed first. An exception from closing the connection is caught and
            // logged rather than passed on.
            if (_timer != null) _timer.Dispose();

            try
            {
                CloseSafetyObject();
            }
            catch (Exception e)
            {
                _logger.Error("Failed to close safety object, when destructing.", e);
            }
        }

        /// <summary>
        /// Steps in order: open, bring the board to Stopped, StartPasswordChange, verify the
        /// current password, ChangePassword for the given user level, and EndPasswordChange. Any
        /// failing step returns at once with its status, so EndPasswordChange runs only after
        /// ChangePassword has succeeded.
        /// </summary>
        public IServiceReturn ChangeUserPassword(string password, UserLevel user, string newPassword)
        {
            short status;

            if (!OpenSafetyObject(out status))
            {
                return new ServiceReturn<ISafetyInfo>()
                {
                    Ok = false,
                    Error = ServiceError.Safety_FailedToOpenSafetyObject,
                    ErrorCode = status
                };
            }

            // Fails with Safety_BoardNotInIdleState unless the board ends up Stopped; that result
            // object is passed straight back to the caller.
            var serviceResult = SetBoardToIdleAndGetState();

            if (!serviceResult.Ok)
            {
                return serviceResult;
            }

            if (!_safetyObject.StartPasswordChange(_handle, out status))
            {
                return new ServiceReturn<IConfigurationDataContainer>()
                {
                    Ok = false,
                    Error = status.ConvertToServiceError(),
                    ErrorCode = status
                };
            }

            // Only the MD5 of the UTF-8 bytes is sent. A null password makes GetBytes throw, and
            // by then StartPasswordChange has already been sent.
            var passwordBytes = Encoding.UTF8.GetBytes(password);

            var passwordMd5 = _md5.ComputeHash(passwordBytes, 0, passwordBytes.Length);
            byte verificationResult;

            if (!_safetyObject.PasswordVerification(_handle, passwordMd5, out verificationResult, out status))
            {
                return new ServiceReturn<IConfigurationDataContainer>()
                {
                    Ok = false,
                    Error = status.ConvertToServiceError(),
                    ErrorCode = status
                };
            }

            // Only verification result 2 is accepted here. Any other value fails with
            // Safety_InvalidPassword and carries the raw result in ErrorCode.
            if (verificationResult != 2)
            {

                return new ServiceReturn<IConfigurationDataContainer>()
                {
                    Ok = false,
                    Error = ServiceError.Safety_InvalidPassword,
                    ErrorCode = verificationResult
                };
            }

            var newPasswordBytes = Encoding.UTF8.GetBytes(newPassword);

            var newPasswordMd5 = _md5.ComputeHash(newPasswordBytes, 0, newPasswordBytes.Length);

            // The UserLevel value is narrowed to a byte in an unchecked context, so only its low 8
            // bits reach the board.
            if (!_safetyObject.ChangePassword(_handle, (byte)user, newPasswordMd5, out status))
            {
                return new ServiceReturn<IConfigurationDataContainer>()
                {
                    Ok = false,
                    Error = status.ConvertToServiceError(),
                    ErrorCode = status
                };
            }

            if (!_safetyObject.EndPasswordChange(_handle, out status))
            {
                return new ServiceReturn<IConfigurationDataContainer>()
                {
                    Ok = false,
                    Error = status.ConvertToServiceError(),
                    ErrorCode = status
                };
            }

            return new ServiceReturn
            {
                Ok = true
            };
        }

        /// <summary>
        /// Once the connection is open, Ok mirrors ReadSafetyState. Value is built either way, so
        /// callers must check Ok before trusting Value.State.
        /// </summary>
        public IServiceReturn <IBoardState> GetBoardState()
        {
            short status;

            if (!OpenSafetyObject(out status))
            {
                return new ServiceReturn<IBoardState>()
                {
                    Ok = false,
                    Error = ServiceError.Safety_FailedToOpenSafetyObject,
                    ErrorCode = status
                };
            }

            byte result;

            var returnValue = new ServiceReturn<IBoardState>();

            returnValue.Ok = _safetyObject.ReadSafetyState(_handle, out result, out status);
            // The single state byte is wrapped in an array so that BoardState can parse it at
            // offset 0.
            returnValue.Value = new BoardState(new byte[]{result}, 0, false);
            returnValue.Error = status.ConvertToServiceError();
            returnValue.ErrorCode = status;

            return returnValue;
        }

        /// <summary>
        /// Ok comes from the read. Value is null only when no data came back, and Error and
        /// ErrorCode are filled from the status even on success.
        /// </summary>
        public IServiceReturn<ISafetyInfo> GetSafetyInfo()
        {
            short status;

            if (!OpenSafetyObject(out status))
            {
                return new ServiceReturn<ISafetyInfo>()
                {
                    Ok = false,
                    Error = ServiceError.Safety_FailedToOpenSafetyObject,
                    ErrorCode = status
                };
            }

            byte[] data;

            return new ServiceReturn<ISafetyInfo>()
            {
                Ok = _safetyObject.ReadSafetyInfo(_handle, out data, out status),
                Value = data == null ? null : new SafetyInfo(data, 0, false),
                Error = status.ConvertToServiceError(),
                ErrorCode = status
            };
        }

        /// <summary>
        /// Same pattern as GetSafetyInfo: one read, with a null Value when the board returned no
        /// data.
        /// </summary>
        public IServiceReturn<IVersionInfo> GetVersionInfo()
        {
            short status;

            if (!OpenSafetyObject(out status))
            {
                return new ServiceReturn<IVersionInfo>()
                {
                    Ok = false,
                    Error = ServiceError.Safety_FailedToOpenSafetyObject,
                    ErrorCode = status
                };
            }

            byte[] data;

            return new ServiceReturn<IVersionInfo>()
            {
                Ok = _safetyObject.ReadVersionInfo(_handle, out data, out status),
                Value = data == null ? null : new VersionInfo(data, 0, false),
                Error = status.ConvertToServiceError(),
                ErrorCode = status
            };
        }

        /// <summary>
        /// Same pattern again; the monitoring payload is parsed from offset 0 when present.
        /// </summary>
        public IServiceReturn<IMonitoringData> GetRunTimeMonitoringData()
        {
            short status;

            if (!OpenSafetyObject(out status))
            {
                return new ServiceReturn<IMonitoringData>()
                {
                    Ok = false,
                    Error = ServiceError.Safety_FailedToOpenSafetyObject,
                    ErrorCode = status
                };
            }

            byte[] data;

            return new ServiceReturn<IMonitoringData>()
            {
                Ok = _safetyObject.ReadRuntimeMonitoringData(_handle, out data, out status),
                Value = data == null ? null : new MonitoringData(data, 0, false),
                Error = status.ConvertToServiceError(),
                ErrorCode = status
            };
        }

        /// <summary>
        /// Runs open, the Stopped check, StartParameterization, the password check, the container
        /// segments, the CRC and the CRC check, then reads the container back from the board. The
        /// returned container is the one read back, not the one passed in. The parameterization is
        /// left open, because EndParameterization is a separate call.
        /// </summary>
        public IServiceReturn<IConfigurationDataContainer> StartParameterization(string password, IConfigurationDataContainer container)
        {
            short status;

            if (!OpenSafetyObject(out status))
            {
                return new ServiceReturn<IConfigurationDataContainer>()
                {
                    Ok = false,
                    Error = ServiceError.Safety_FailedToOpenSafetyObject,
                    ErrorCode = status
                };
            }

            var serviceResult = SetBoardToIdleAndGetState();

            if (!serviceResult.Ok)
            {
                return serviceResult;
            }

            // This must come before the password check; on failure nothing has been transferred
            // yet.
            if (!_safetyObject.StartParameterization(_handle, out status))
            {
                return new ServiceReturn<IConfigurationDataContainer>()
                {
                    Ok = false,
                    Error = status.ConvertToServiceError(),
                    ErrorCode= status
                };
            }

            var passwordBytes = Encoding.UTF8.GetBytes(password);

            var passwordMd5 = _md5.ComputeHash(passwordBytes, 0, passwordBytes.Length);

            if (!_safetyObject.PasswordVerification(_handle, passwordMd5, out var verificationResult, out status))
            {
                return new ServiceReturn<IConfigurationDataContainer>()
                {
                    Ok = false,
                    Error = status.ConvertToServiceError(),
                    ErrorCode = status
                };
            }

            // As in ChangeUserPassword, only verification result 2 lets the transfer start.
            if (verificationResult != 2)
            {
                return new ServiceReturn<IConfigurationDataContainer>()
                {
                    Ok = false,
                    Error = ServiceError.Safety_InvalidPassword,
                    ErrorCode = verificationResult
                };
            }

            // Despite its name, this is the count of bytes already sent, and so the offset of the
            // next segment.
            var dataLeft = 0;
            // Starts at 1 and rises by one per segment. As a byte it wraps to 0 after 255
            // segments, which is 16320 bytes at 64 per segment.
            byte transferCounter = 1;

            var containerBytes = container.ContainerAsBinary;

            // Example for 150 bytes: dataLeft goes 0, 64, 128, 150 while the counters go 1, 2, 3.
            // An empty container sends no segments and goes straight to the CRC.
            while (containerBytes.Length > dataLeft)
            {
                int dataToSend = BlockSize;

                if (containerBytes.Length - dataLeft < dataToSend)
                {
                    dataToSend = containerBytes.Length - dataLeft;
                }

                var forSending = new byte[dataToSend];
                Buffer.BlockCopy(containerBytes, dataLeft, forSending, 0, dataToSend);
                dataLeft += dataToSend;

                if (!_safetyObject.TransferContainerSegment(_handle, transferCounter++, forSending, out status))
                {
                    return new ServiceReturn<IConfigurationDataContainer>()
                    {
                        Ok = false,
                        Error = status.ConvertToServiceError(),
                        ErrorCode = status
                    };
                }
            }

            // The CRC bytes come from the container itself and are sent in one separate call after
            // the last segment.
            var crc = container.Crc32AsBinary;

            if (!_safetyObject.TransferCrcSegment(_handle, crc, out status))
            {
                return new ServiceReturn<IConfigurationDataContainer>()
                {
                    Ok = false,
                    Error = status.ConvertToServiceError(),
                    ErrorCode = status
                };
            }

            // When the CRC check fails, the board's errorData is passed back in ErrorData.
            if (!_safetyObject.RequestCrcCheckResult(_handle, out var errorData, out status))
            {
                return new ServiceReturn<IConfigurationDataContainer>()
                {
                    Ok = false,
                    Error = status.ConvertToServiceError(),
                    ErrorCode = status,
                    ErrorData = errorData
                };
            }

            // The readback uses a new counter that restarts at 1. Each call acknowledges the
            // previous segment and asks for the next one.
            transferCounter = 1;
            var containerData = new List<byte[]>();
            bool ackComplete;

            do
            {
                // crc is reused here to hold each received segment.
                if (!_safetyObject.RequestVerificationContainerAndAckPrevious(_handle, transferCounter++,
                    out crc, out ackComplete, out status))
                {
                    return new ServiceReturn<IConfigurationDataContainer>()
                    {
                        Ok = false,
                        Error = status.ConvertToServiceError(),
                        ErrorCode = status
                    };
                }

                // The reply that flags completion is not added; only the segments received before
                // it are joined.
                if (!ackComplete)
                {
                    containerData.Add(crc);
                }
            } while (!ackComplete);

            // The segments are joined in arrival order and parsed from offset 0 without default
            // initialization.
            return new ServiceReturn<IConfigurationDataContainer>()
            {
                Ok = true,
                Value = CreateContainer(CustomBitConverter.Combine(containerData.ToArray()), false, 0)
            };
        }

        /// <summary>
        /// Uses the current _handle without calling OpenSafetyObject, so a connection must already
        /// be open, for example from StartParameterization.
        /// </summary>
        public IServiceReturn RequestSealedingOfContainer()
        {
            short status;

            bool ok = _safetyObject.RequestSealingOfContainer(_handle, out status);

            return new ServiceReturn() {Ok = ok, Error = status.ConvertToServiceError(), ErrorCode = status};
        }

        /// <summary>
        /// This is an explicit interface implementation, so it is reachable only through an
        /// ISafetyService reference. When fromControl is true, the Stopped check is skipped and the
        /// flag is passed on to every board request.
        /// </summary>
        IServiceReturn<IConfigurationDataContainer> ISafetyService.RequestSealedContainer(bool fromControl)
        {
            short status;

            if (!OpenSafetyObject(out status))
            {
                return new ServiceReturn<IConfigurationDataContainer>()
                {
                    Ok = false,
                    Error = ServiceError.Safety_FailedToOpenSafetyObject,
                    ErrorCode = status
                };
            }

            if (!fromControl)
            {
                var serviceResult = SetBoardToIdleAndGetState();
                if (!serviceResult.Ok)
                {
                    return serviceResult;
                }
            }

            // Rises by one per request and, as a byte, wraps to 0 after 255.
            byte ackToggleCounter = 1;

            var containerData = new List<byte[]>();

            byte[] forPackage;
            bool ackComplete;

            do
            {
                if (!_safetyObject.RequestSealedContainerAndAckPrevious(_handle, ackToggleCounter++, fromControl,
                    out forPackage, out ackComplete, out status))
                {
                    return new ServiceReturn<IConfigurationDataContainer>()
                    {
                        Ok = false,
                        Error = status.ConvertToServiceError(),
                        ErrorCode = status
                    };
                }

                // As in the parameterization readback, the reply that flags completion is not
                // kept.
                if (!ackComplete)
                {
                    containerData.Add(forPackage);
                }
            } while (!ackComplete);

            return new ServiceReturn<IConfigurationDataContainer>()
            {
                Ok = true,
                Value = CreateContainer(CustomBitConverter.Combine(containerData.ToArray()), false, 0)
            };
        }

        /// <summary>
        /// Like RequestSealedingOfContainer, this does not open the connection and relies on the
        /// current _handle.
        /// </summary>
        public IServiceReturn EndParameterization()
        {
            short status;

            var result = _safetyObject.EndParameterization(_handle, out status);
            return new ServiceReturn()
            {
                Ok = result,
                Error = status.ConvertToServiceError(),
                ErrorCode = status
            };
        }

        /// <summary>
        /// After the optional clearing, runs open, the Stopped check, StartSendingSealedContainer,
        /// the password check, the segments, the CRC, the CRC check, and EndSendingSealedContainer.
        /// </summary>
        public IServiceReturn TransferSealedContainer(string password, IConfigurationDataContainer container, bool clearValidationInfo = false)
        {
            // The clearing happens before any board call, so the caller's container is changed
            // even if a later step fails.
            if (clearValidationInfo)
            {
                container.ValInfo.Clear();
            }

            short status;

            if (!OpenSafetyObject(out status))
            {
                return new ServiceReturn<IConfigurationDataContainer>()
                {
                    Ok = false,
                    Error = ServiceError.Safety_FailedToOpenSafetyObject,
                    ErrorCode = status
                };
            }

            var serviceResult = SetBoardToIdleAndGetState();

            if (!serviceResult.Ok)
            {
                return serviceResult;
            }

            if (!_safetyObject.StartSendingSealedContainer(_handle, out status))
            {
                return new ServiceReturn<IConfigurationDataContainer>()
                {
                    Ok = false,
                    Error = status.ConvertToServiceError(),
                    ErrorCode = status
                };
            }

            var passwordBytes = Encoding.UTF8.GetBytes(password);

            // The password is hashed the same way as in the other paths: MD5 of its UTF-8 bytes.
            var passwordMd5 = _md5.ComputeHash(passwordBytes, 0, passwordBytes.Length);

            if (!_safetyObject.PasswordVerification(_handle, passwordMd5,
                out var verificationResult, out status))
            {
                return new ServiceReturn<IConfigurationDataContainer>()
                {
                    Ok = false,
                    Error = status.ConvertToServiceError(),
                    ErrorCode = status
                };
            }

            // Here both 1 and 2 pass the password check, whereas parameterization and password
            // change accept only 2.
            if (verificationResult != 2 && verificationResult != 1)
            {
                return new ServiceReturn<IConfigurationDataContainer>()
                {
                    Ok = false,
                    Error = ServiceError.Safety_InvalidPassword,
                    ErrorCode = verificationResult
                };
            }

            // Same segmenting as StartParameterization: 64-byte blocks, numbered from 1.
            var dataLeft = 0;
            byte transferCounter = 1;

            var containerBytes = container.ContainerAsBinary;

            while (containerBytes.Length > dataLeft)
            {
                int dataToSend = BlockSize;

                if (containerBytes.Length - dataLeft < dataToSend)
                {
                    dataToSend = containerBytes.Length - dataLeft;
                }

                var forSending = new byte[dataToSend];
                Buffer.BlockCopy(containerBytes, dataLeft, forSending, 0, dataToSend);
                dataLeft += dataToSend;

                if (!_safetyObject.TransferContainerSegment(_handle, transferCounter++, forSending, out status))
                {
                    return new ServiceReturn<IConfigurationDataContainer>()
                    {
                        Ok = false,
                        Error = status.ConvertToServiceError(),
                        ErrorCode = status
                    };
                }
            }

            var crc = container.Crc32AsBinary;

            if (!_safetyObject.TransferCrcSegment(_handle, crc, out status))
            {
                return new ServiceReturn<IConfigurationDataContainer>()
                {
                    Ok = false,
                    Error = status.ConvertToServiceError(),
                    ErrorCode = status
                };
            }

            if (!_safetyObject.RequestCrcCheckResult(_handle, out var errorData, out status))
            {
                return new ServiceReturn<IConfigurationDataContainer>()
                {
                    Ok = false,
                    Error = status.ConvertToServiceError(),
                    ErrorCode = status,
                    ErrorData = errorData
                };
            }

            // Sending is ended only after the CRC check has succeeded; earlier failures return
            // without this call.
            if (!_safetyObject.EndSendingSealedContainer(_handle, out status))
            {
                return new ServiceReturn<IConfigurationDataContainer>()
                {
                    Ok = false,
                    Error = status.ConvertToServiceError(),
                    ErrorCode = status
                };
            }

            return new ServiceReturn()
            {
                Ok = true
            };
        }

        /// <summary>
        /// Instance wrapper so that callers holding the service can build containers; it passes the
        /// same arguments to the static factory.
        /// </summary>
        public IConfigurationDataContainer CreateContainer(byte[] data = null, bool initDefaults = false, int offset = 0)
        {
            return CreateConfigurationContainer(data, initDefaults, offset);
        }

        /// <summary>
        /// The fourth ConfigurationDataContainer argument is always true here.
        /// </summary>
        public static IConfigurationDataContainer CreateConfigurationContainer(byte[] data = null, bool initDefaults = false, int offset = 0)
        {
            return new ConfigurationDataContainer(data, initDefaults, offset, true);
        }

        /// <summary>
        /// Reads entries at offsets 0 to 254 until an invalid entry appears or entryCount valid
        /// entries are collected. A read the board refuses fails the call.
        /// </summary>
        public IServiceReturn<IList<IActivityLogItem>> ReadActivityLog(short entryCount)
        {
            var recordNumbers = new List<uint>();
            var entries = new List<IActivityLogItem>();

            short status;

            if (!OpenSafetyObject(out status))
            {
                return new ServiceReturn<IList<IActivityLogItem>>()
                {
                    Ok = false,
                    Error = ServiceError.Safety_FailedToOpenSafetyObject,
                    ErrorCode = status
                };
            }

            // A byte offset; the loop condition stops the reads before it reaches 255.
            byte recordOffset = 0;
            byte[] data;
            ActivityLogItem logItem;

            // The do-while always reads offset 0, even when entryCount is 0 or negative, and the
            // count is checked only after the add. So a valid first entry is still returned alone.
            // With entryCount 3 and valid entries at offsets 0 to 5, the call returns offsets 0, 1
            // and 2.
            do
            {
                if (!_safetyObject.ReadActivityLogEntry(_handle, recordOffset, out data, out status))
                {
                    return new ServiceReturn<IList<IActivityLogItem>>()
                    {
                        Ok = false,
                        Error = status.ConvertToServiceError(),
                        ErrorCode = status
                    };
                }

                // Each record is parsed from offset 0 of the data read for it.
                logItem = new ActivityLogItem(data, 0, false);

                // An invalid entry is not added, and the while condition also stops the loop on
                // it.
                if (logItem.IsValid() && !recordNumbers.Contains(logItem.RecordNumber))
                {
                    entries.Add(logItem);
                }

                recordOffset++;
            } while (recordOffset < byte.MaxValue && logItem.IsValid() && entries.Count < entryCount);

            // Ok is true whichever condition stopped the loop, so getting fewer than entryCount
            // entries is not an error.
            return new ServiceReturn<IList<IActivityLogItem>>
            {
                Ok = true,
                Value = entries
            };
        }

        public IServiceReturn <IActivityLogMask> ReadActivityLogMask()
        {
            short status;

            if (!OpenSafetyObject(out status))
            {
                return new ServiceReturn<IActivityLogMask>
                {
                    Ok = false,
                    Error = ServiceError.Safety_FailedToOpenSafetyObject,
                    ErrorCode=status
                };
            }

            byte[] data;

            // On success, the mask is parsed from offset 0 and Error and ErrorCode keep their
            // defaults.
            if (!_safetyObject.ReadActivityLogMask(_handle, out data, out status))
            {
                return new ServiceReturn<IActivityLogMask>
                {
                    Ok = false,
                    Error = status.ConvertToServiceError(),
                    ErrorCode = status
                };
            }

            return new ServiceReturn<IActivityLogMask>()
            {
                Ok = true,
                Value = new ActivityLogMask(data, 0, false)
            };
        }

        /// <summary>
        /// Writes the mask without the Stopped check that the container and password paths use.
        /// </summary>
        public IServiceReturn<IActivityLogMask> WriteActivityLogMask(IActivityLogMask newMask)
        {
            short status;

            if (!OpenSafetyObject(out status))
            {
                return new ServiceReturn<IActivityLogMask>
                {
                    Ok = false,
                    Error = ServiceError.Safety_FailedToOpenSafetyObject,
                    ErrorCode = status
                };
            }

            byte[] data;

            // The mask sent back by the board becomes the result.
            if (!_safetyObject.WriteActivityLogMask(_handle, newMask.Values, out data, out status))
            {
                return new ServiceReturn<IActivityLogMask>
                {
                    Ok = false,
                    Error = status.ConvertToServiceError(),
                    ErrorCode = status
                };
            }

            return new ServiceReturn<IActivityLogMask>()
            {
                Ok = true,
                Value = new ActivityLogMask(data, 0, false)
            };
        }

        /// <summary>
        /// Turns the bool helper into a service result. A failed board call keeps its status.
        /// Success counts only when the last state read is Stopped; any other state fails with
        /// Safety_BoardNotInIdleState and the state in ErrorCode, including ChangingFromRunToStop
        /// left over after a timeout.
        /// </summary>
        private ServiceReturn<IConfigurationDataContainer> SetBoardToIdleAndGetState()
        {
            short status;
            if (!SetBoardToIdleAndGetState(out status))
            {
                return new ServiceReturn<IConfigurationDataContainer>()
                {
                    Ok = false,
                    Error = status.ConvertToServiceError(),
                    ErrorCode = status
                };
            }

            //Board is allready in Stop state
            if (_boardState == BoadState.Stopped)
            {
                return new ServiceReturn<IConfigurationDataContainer>()
                {
                    Ok = true
                };
            }

            return new ServiceReturn<IConfigurationDataContainer>()
            {
                Ok = false,
                Error = ServiceError.Safety_BoardNotInIdleState,
                ErrorCode = (short)_boardState
            };
        }

        /// <summary>
        /// Asks for idle only when the board is neither Stopped nor changing to Stop, then reads
        /// the state again every _pollTimeMs while the board is changing to Stop, for up to
        /// _timeoutTimeMs. True means the calls worked, not that the board reached Stopped.
        /// </summary>
        private bool SetBoardToIdleAndGetState(out short status)
        {
            lock (_lock)
            {
                // First read; if it fails, its status is returned and _boardState stays as it was.
                if (!GetBoadState(out status))
                {
                    return false;
                }

                //If board is allready is in idle state
                if (_boardState == BoadState.Stopped) return true;

                //Set board to stop, unless it is already on its way there
                if (_boardState != BoadState.ChangingFromRunToStop && !_safetyObject.RequestVseToIdleState(_handle, out status))
                {
                    return false;
                }

                // waitedMs counts only summed sleeps. With a poll time of 2000 and a timeout of
                // 3000, reads happen at 0, 2000 and 4000, and the third read returns whatever the
                // state is. A poll time of zero never advances waitedMs, so the loop then ends
                // only when the state changes.
                for (var waitedMs = 0; ; waitedMs += _pollTimeMs)
                {
                    if (!GetBoadState(out status))
                    {
                        return false;
                    }

                    // Any state other than ChangingFromRunToStop ends the wait with true; the
                    // caller decides whether that state is Stopped.
                    if (_boardState != BoadState.ChangingFromRunToStop || waitedMs >= _timeoutTimeMs)
                    {
                        return true;
                    }

                    // The sleep happens while _lock is held, so other threads that open or close
                    // the connection wait through each poll.
                    Thread.Sleep(_pollTimeMs);
                }
            }
        }

        /// <summary>
        /// Goes through the public GetBoardState, so it also opens the connection when needed.
        /// _boardState is updated only when the read is Ok.
        /// </summary>
        private bool GetBoadState(out short status)
        {
            var result = GetBoardState();

            status = result.ErrorCode;

            if (result.Ok)
            {
                _boardState = result.Value.State;
            }

            return result.Ok;
        }

        /// <summary>
        /// Opens the connection on first use. Later calls return true with status 0 and do not
        /// check the connection again.
        /// </summary>
        private bool OpenSafetyObject( out short status)
        {
            lock (_lock)
            {
                status = 0;

                if (_isOpen)
                {
                    //If safety object is already opened, we let it be, no need to open it again
                    return true;
                }

                // OpenConnection writes _handle even when it fails. _isOpen stays false then, so
                // the next call tries again.
                if (!_safetyObject.OpenConnection(out status, out _handle))
                {
                    _logger.Debug("Failed to open Safety connection.");
                    return false;
                }

                _logger.Debug("Safety connection opened.");
                _isOpen = true;

                return true;
            }
        }

        private void CloseSafetyObject()
        {
            //If safety connection was not opened, then there is no need to close it explicitly
            //If it was opened in safety service, then it should be closed in safety service as well.
            lock (_lock)
            {
                if (!_isOpen) return;

                // _isOpen is cleared whether or not CloseConnection succeeds, so the next
                // operation opens a new connection instead of reusing this handle.
                if (!_safetyObject.CloseConnection(_handle, out var status))
                {
                    _logger.Debug("Failed to close Safety connection.");
                    _isOpen = false;

                    return;
                }

                _isOpen = false;

                _logger.Debug("Safety connection closed.");
            }
        }
    }
}
