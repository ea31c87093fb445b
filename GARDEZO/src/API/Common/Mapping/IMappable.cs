namespace GARDEZO.API.Common.Mapping
{
    /// <summary>
    /// All API objects have their corresponding implementations.
    /// An implementation is an object that backs an API object and can be converted
    /// to and from it. IMappable objects are objects that provide their originating
    /// API object.
    /// </summary>
    /// <typeparam name="T">Originating object type</typeparam>
    internal interface IMappable<out T>
    {
        /// <summary>
        /// The API object this implementation backs.
        /// </summary>
        T OriginalObject { get; }
    }
}
