namespace GARDEZO.Core.Common.Return
{
    /// <summary>
    /// T is covariant, so an IServiceReturn of a derived type can be used where the base type is
    /// expected.
    /// </summary>
    public interface IServiceReturn<out T> : IServiceReturn
    {
      /// <summary>
      /// Returns a value if the service call was successful. Otherwise, an exception is thrown.
      /// </summary>
      /// <exception cref="ServiceReturnException">Thrown if service call was unsuccessful.</exception>
      T Value { get; }
    }
}
