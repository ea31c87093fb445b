/*
 * Wraps a tool interface object so callers never manage its handle themselves. Each operation
 * opens the interface on first use, keeps the handle, and calls RestartTimer. When the timer fires
 * while the interface is open, it closes the interface, and the next operation then reopens it.
 * Opening and closing run under one lock; the timer callback and the finalizer both go through
 * CloseToolInterface.
 */
#region Using Directives

using System;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Platform.Timers;
using GARDEZO.Core.Transport.HMI.Object;

#endregion

namespace GARDEZO.Device.V100.Transport
{
    public class V100HandledToolInterface : IHandledToolInterface
    {
        private readonly IToolInterfaceObject _toolInterfaceObject;

        private readonly ILogger _logger;

        /// <summary>
        /// Serializes OpenToolInterface and CloseToolInterface so that the open flag and the handle
        /// change together.
        /// </summary>
        private readonly object _lock = new object();

        private bool _isOpen;
        /// <summary>
        /// Set while the timer callback is closing the interface, so a second tick arriving during
        /// that close returns at once.
        /// </summary>
        private bool _isClosing;
        /// <summary>
        /// Handle from the last successful open; it is meaningful only while _isOpen is true.
        /// </summary>
        private byte _handle;

        private readonly ITimer _timeoutTimer;
        private short _timeoutMs;

        public V100HandledToolInterface(IToolInterfaceObject toolInterfaceObject, ILogger logger, ITimer timer,
            short timeoutMs = 3000)
        {
            _toolInterfaceObject = toolInterfaceObject;
            _logger = logger;
            _timeoutTimer = timer;
            // The callback is attached before TimeoutMs is set, because the setter starts the
            // timer. The timer therefore runs from construction, and ticks that arrive while the
            // interface is closed simply return.
            _timeoutTimer.Callback = TimerEvent;
            TimeoutMs = timeoutMs;
        }

        /// <summary>
        /// The timer is disposed first so it cannot fire during the final close. Close errors are
        /// logged rather than thrown out of the finalizer.
        /// </summary>
        ~V100HandledToolInterface()
        {
            _timeoutTimer?.Dispose();
            try
            {
                byte status;
                CloseToolInterface(out status);
            }
            catch (Exception e)
            {
                _logger.Error("Failed to close Handled Tool Interface at destructor.", e);
            }
        }

        private void TimerEvent(object obj)
        {
            if (!_isOpen || _isClosing)
            {
                // if it isn't open, don't need to take further action
                // if it is already closing, don't need to take further action
                return;
            }
            try
            {
                // let the timer know that the interface is closing
                _isClosing = true;
                // close the interface
                byte status;
                CloseToolInterface(out status);
            }
            catch (Exception e)
            {
                // even if the interface can't be closed, set is open to false
                _isOpen = false;
                _logger.Error("Failed to close Handled Tool Interface at timer.", e);
            }
            finally
            {
                _isClosing = false;
            }
        }

        public short TimeoutMs
        {
            get { return _timeoutMs; }
            // Changing the timeout restarts the timer with the new value.
            set
            {
                _timeoutMs = value;
                RestartTimer();
            }
        }

        private void RestartTimer()
        {
            // timer should start again after the set time of no calls to the driver
            _timeoutTimer.Start(_timeoutMs, _timeoutMs);
        }

        #region Implementation of IHandledToolInterface

        public bool WriteProcessData(byte index, byte[] data, out byte status)
        {
            // The && short-circuits: if opening fails, the operation is not sent and status holds
            // the open call's status.
            return OpenToolInterface(out status) &&
                   _toolInterfaceObject.WriteProcessData(_handle, index, data, out status);
        }

        public bool ReadProcessData(byte index, byte count, out byte[] data, out byte status)
        {
            data = null;
            return OpenToolInterface(out status) &&
                   _toolInterfaceObject.ReadProcessData(_handle, index, count, out data, out status);
        }

        public bool ClearFaultHistory(out byte status)
        {
            return OpenToolInterface(out status) && _toolInterfaceObject.ClearFaultHistory(_handle, out status);
        }

        public bool UpdateFaultMenu(FaultState stateMask, FaultType typeMask, out IMtReference index, out byte status)
        {
            index = null;
            return OpenToolInterface(out status) &&
                   _toolInterfaceObject.UpdateFaultMenu(_handle, stateMask, typeMask, out index, out status);
        }

        #endregion

        /// <summary>
        /// Opens the interface only when it is not already open, storing the handle in _handle.
        /// Every successful call runs RestartTimer, including calls made while the interface is
        /// already open.
        /// </summary>
        private bool OpenToolInterface(out byte status)
        {
            lock (_lock)
            {
                status = 0;
                if (!_isOpen)
                {
                    if (!_toolInterfaceObject.OpenToolInterface(out _handle, out status))
                    {
                        _logger.Debug("Failed to open Handled Tool Interface.");
                        return false;
                    }
                    _logger.Debug("Handled Tool Interface opened.");

                    _isOpen = true;
                }

                RestartTimer();
                return true;
            }
        }

        /// <summary>
        /// Returns true without sending anything when nothing is open. A failed device close still
        /// clears _isOpen, so the next operation opens a fresh handle.
        /// </summary>
        public bool CloseToolInterface(out byte status)
        {
            lock (_lock)
            {
                status = 0;
                if (!_isOpen)
                {
                    return true;
                }
                if (!_toolInterfaceObject.CloseToolInterface(_handle, out status))
                {
                    _logger.Debug("Failed to close Handled Tool Interface.");
                    _isOpen = false;
                    return false;
                }
                _isOpen = false;
                _logger.Debug("Handled Tool Interface closed.");
                return true;
            }
        }
    }
}
