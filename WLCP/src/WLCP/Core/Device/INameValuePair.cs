namespace WLCP.Core.Device
{
    /// <summary>
    /// One option of a value list.
    /// </summary>
    public interface INameValuePair
    {
        string Name { get; }

        int Value { get; }
    }
}
