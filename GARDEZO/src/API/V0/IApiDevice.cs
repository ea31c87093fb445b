namespace GARDEZO.API.V0
{
    /// <summary>
    ///     Marks the drive agnostic device of the API.
    /// </summary>
    public interface IApiDevice
    {
    }
}
