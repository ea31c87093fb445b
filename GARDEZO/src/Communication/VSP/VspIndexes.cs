namespace GARDEZO.Communication.VSP
{
    /// <summary>
    /// Byte positions in the header of a plain frame.
    /// </summary>
    public enum VspIndexes
    {
        Start1Index = 0,
        Start2Index = 1,
        ProtocolTypeIndex = 2,
        NumberOfBytesIndex = 3
    }
}
