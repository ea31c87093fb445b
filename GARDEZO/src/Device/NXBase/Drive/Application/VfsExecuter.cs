using System;
using System.IO;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Drive.Application;
using GARDEZO.Core.Transport.HMI.Object;

namespace GARDEZO.Device.NXBase.Drive.Application
{
    /// <summary>
    /// File loader. Reads the drive resources in from a file.
    /// </summary>
    public class VfsExecuter : IVfsExecuter
    {
        private readonly IVfsParser _parser;
        private readonly IVfsObject _vfsObject;
        private readonly IInitObject _initObject;
        private readonly ILogger _logger;
        private const ushort NumberOfPools = 5;

        /// <summary>
        /// NumberOfPools doubles as the "no pool open" marker: valid pool numbers are 0 to 4, so 5
        /// can never name a real pool.
        /// </summary>
        private ushort _currentPool = NumberOfPools;

        public VfsExecuter(IVfsParser parser, IVfsObject vfsObject, IInitObject initObject, ILogger logger)
        {
            _parser = parser;
            _vfsObject = vfsObject;
            _initObject = initObject;
            _logger = logger;
        }

        /// <summary>
        /// Executes the operations on the drive from file.
        /// </summary>
        /// <param name="fileProvider">file provider</param>
        /// <param name="stream">stream</param>
        public void Execute(IVfsFileProvider fileProvider, Stream stream)
        {
            var statements = _parser.Parse(fileProvider, stream);
            
            // Pool 1 is closed before any statement runs; a "closed" status from the device is
            // accepted, so this also works when nothing was open.
            ClosePool(1);

            foreach (var statement in statements)
            {
                // The parser returns null for unknown statement names; those are skipped here
                // rather than sent.
                if (statement == null)
                {
                    continue;
                }

                if (statement.StatementName.Equals("dir") || statement.StatementName.Equals("file") || 
                    statement.StatementName.Equals("pool") || statement.StatementName.Equals("record"))
                {
                    // Each write first makes sure its pool is open; the device is only ever asked
                    // to open one pool at a time.
                    WriteStatement(statement.Pool, statement.GetAsWriteStruct());    
                }
                else if (statement.StatementName.Equals("recorddata"))
                {
                    // A recorddata statement can expand to several records, each written with its
                    // own command.
                    var records = statement.GetRecordStructs();
                    foreach (var record in records)
                    {
                        WriteRecord(statement.Pool, record);
                    }
                }
                else if (statement.StatementName.Equals("poolerase"))
                {
                    _logger.DebugWithFormat("Erasing pool number {0}.", statement.Pool);
                    ushort status;
                    // The erase goes straight to the device and does not touch the tracked open
                    // pool.
                    if (!_vfsObject.SendCommand(VfsOperation.Erase, statement.Pool, out status))
                    {
                        throw new InvalidOperationException(string.Format("Failed to erase pool {0}!", statement.Pool));
                    }
                }
                else if (statement.StatementName.Equals("reset"))
                {
                    // The tracked pool is cleared before the reset, so the next write opens its
                    // pool again instead of assuming it is still open.
                    CloseCurrentPool();
                    _initObject.ResetDevice();
                }
            }
        }

        /// <summary>
        /// Writes the specified statement.
        /// </summary>
        /// <param name="pool">pool number</param>
        /// <param name="value">statement value</param>
        private void WriteStatement(ushort pool, IVfsWriteStruct value)
        {
            OpenPool(pool);

            _logger.DebugWithFormat("Writing statement {0}.", value.ToString());
            ushort status;
            if (!_vfsObject.SendWrite(value.Data, out status))
            {
                throw new InvalidOperationException(string.Format("Write statement failed with status {0}!", status));
            }
        }

        /// <summary>
        /// Writes the specified record.
        /// </summary>
        /// <param name="pool">pool number</param>
        /// <param name="value">statement value</param>
        private void WriteRecord(ushort pool, IVfsWriteRecord value)
        {
            OpenPool(pool);

            _logger.DebugWithFormat("Writing record {0}.", value.ToString());
            ushort status;
            if (!_vfsObject.SendWrite(value.Data, out status))
            {
                throw new InvalidOperationException(string.Format("Write record failed with status {0}!", status));
            }
        }

        /// <summary>
        /// Closes the specified pool.
        /// </summary>
        /// <param name="pool">pool number</param>
        private void ClosePool(ushort pool)
        {
            // Device status meaning the pool was already closed; a failed close with this status
            // is not treated as an error.
            const ushort staPpclosedOk = 9;

            _logger.DebugWithFormat("Closing pool number {0}.", pool);

            ushort status;
            if (!_vfsObject.SendCommand(VfsOperation.Close, pool, out status))
            {
                // only throw an exception, if pool was not already closed
                if (status != staPpclosedOk)
                {
                    throw new InvalidOperationException(string.Format("Failed to close pool {0}!", pool));
                }
            }
        }

        /// <summary>
        /// Closes the current opened pool.
        /// </summary>
        private void CloseCurrentPool()
        {
            var pool = _currentPool;

            // The marker is cleared before the close is sent, so even if the close throws, the
            // pool is no longer tracked as open.
            _currentPool = NumberOfPools;
            
            ClosePool(pool);
        }

        /// <summary>
        /// Opens the VFS pool.
        /// </summary>
        /// <param name="pool">pool ID</param>
        private void OpenPool(ushort pool)
        {
            // Pool numbers 5 and above are rejected before anything is sent, which also keeps the
            // marker value from being opened.
            if (pool >= NumberOfPools)
            {
                throw new InvalidOperationException(string.Format("Invalid pool number {0}.", pool));
            }

            if (_currentPool == pool)
            {
                return;
            }

            {
                // Another pool is already open, so it is closed before the requested one is
                // opened and the write that follows goes to the requested pool.
                if (_currentPool != NumberOfPools)
                {
                    _logger.DebugWithFormat("Pool {0} already open.", _currentPool);
                    CloseCurrentPool();
                }

                _logger.DebugWithFormat("Opening pool number {0}.", pool);

                // Device status meaning the pool was already open; a failed open with this status
                // still counts as success and the pool is tracked.
                const ushort staPpOpenOk = 10;

                ushort status;
                if (!_vfsObject.SendCommand(VfsOperation.Open, pool, out status))
                {
                    // only throw an exception, if pool was not already open
                    if (status != staPpOpenOk)
                    {
                        throw new InvalidOperationException(string.Format("Failed to open pool {0}!", pool));
                    }
                }

                // Set only after the open succeeds or reports "already open", so a failed open
                // leaves no pool tracked.
                _currentPool = pool;
            }
        }
    }
}
