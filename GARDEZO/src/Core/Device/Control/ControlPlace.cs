namespace GARDEZO.Core.Device.Control
{
    /// <summary>
    /// Values indicating Control Place.
    /// </summary>
    /// <verification>IEC61800: 4.7.10.1.7.1.104</verification>
    public enum ControlPlace : int
    {
        /// <summary>
        /// ControlPlace is not available.
        /// </summary>
        NotAvailable = 0,
        /// <summary>
        /// The device is controlled from PC software.
        /// </summary>
        Pc = 1,
        /// <summary>
        /// The device is controlled from Fieldbus.
        /// </summary>
        Fieldbus = 2,
        /// <summary>
        /// The device is controlled from control panel.
        /// </summary>
        Panel = 3,
        /// <summary>
        /// The device is controlled from I/O.
        /// </summary>
        Io = 4,
        /// <summary>
        /// The device is controlled from Local control place.
        /// </summary>
        Local = 5,
        /// <summary>
        /// The device is controlled from Remote control place.
        /// </summary>
        Remote = 6
    }
}
