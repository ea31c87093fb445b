namespace WLCP.Core.Device
{
    /// <summary>
    /// Kind of value a parameter holds; decides how it is shown and edited.
    /// </summary>
    public enum ParameterType
    {
        None,
        String,
        Text,
        LongtTxt,
        CharString,
        ByteString,
        Boolean,
        Integer,
        Decimal,
        Numeric,
        Enumeration,
        Selector,
        List,
        Listing,
        Options,
        LocalValue,
        IpAddress,
        EthernetAddress,
        Date,
        Time,
        TimeDate,
        TimeOfDay,
        Discrete,
        Continuous,
        Id,
        VirtualIO,
        AnalogIO,
        DigitalIO,
        DriveIO,
        EnumType,
        FloatType
    }
}
