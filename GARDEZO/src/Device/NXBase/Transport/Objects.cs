namespace GARDEZO.Device.NXBase.Transport
{
    using Core.Transport.HMI.Object;

    /// <summary>
    /// HMI object numbers the NX transport objects address, as bytes for DeviceProtocolMessage. Each
    /// value is the TransportObject entry of the object that serves it.
    /// </summary>
    public static class Objects
    {
        /// <summary>
        /// Serial channel object: takes firmware write commands such as the baud rate.
        /// </summary>
        public const byte FWWrite = (byte)TransportObject.NX_SERIAL_CHANNEL_OBJECT;

        /// <summary>
        /// Measure object: defines and clears measurement sets.
        /// </summary>
        public const byte Measurement = (byte)TransportObject.NX_MEASURE_OBJECT;

        /// <summary>
        /// Measured values object: pushes the measured values asynchronously.
        /// </summary>
        public const byte MeasurementAsyncSlot = (byte)TransportObject.NX_MEASURED_VALUES_OBJECT;

        /// <summary>
        /// Parameter set transfer object.
        /// </summary>
        public const byte ParameterSetSelector = (byte)TransportObject.NX_PARAMETER_SET_TRANSFER_OBJECT;

        /// <summary>
        /// Parameter definition object.
        /// </summary>
        public const byte ParameterDefinition = (byte)TransportObject.NX_PARAMETER_DEFINITION_OBJECT;

        /// <summary>
        /// Variable definition object.
        /// </summary>
        public const byte VariableDefinition = (byte)TransportObject.NX_VARIABLE_DEFINITION_OBJECT;

        /// <summary>
        /// Reference definition object.
        /// </summary>
        public const byte ReferenceDefinition = (byte)TransportObject.NX_REFERENCE_DEFINITION_OBJECT;

        /// <summary>
        /// Navigation definition object.
        /// </summary>
        public const byte NavigationDef = (byte)TransportObject.NX_NAVIGATION_DEFINITION_OBJECT;

        /// <summary>
        /// Version object: NXMeasureObject reads the measure object's version here (00 01 03, the
        /// ReadObjectVersion request of VersionObject) to learn whether timestamps are supported.
        /// </summary>
        public const byte Parameter = (byte)TransportObject.NX_VERSION_OBJECT;

        /// <summary>
        /// Control place object: takes the firmware calls (run, stop, speed reference ...).
        /// </summary>
        public const byte FWCall = (byte)TransportObject.NX_SC_CONTROL_PLACE_OBJECT;

        /// <summary>
        /// System parameter object.
        /// </summary>
        public const byte SystemParameter = (byte)TransportObject.NX_SYSTEM_PARAMETER_OBJECT;

        /// <summary>
        /// System variable object.
        /// </summary>
        public const byte SystemVariable = (byte)TransportObject.NX_SYSTEM_VARIABLE_OBJECT;
    }
}
