namespace WLCP.Core.Device
{
    /// <summary>
    /// One sampled value of a parameter.
    /// </summary>
    public interface ITimeValuePair
    {
        string Value { get; }

        long TimeOffset { get; }

        string Identifier { get; }
    }
}
