namespace GARDEZO.Core.Common.Return
{
    /// <summary>
    /// Ok reports success; Error and ErrorCode describe the failure. ErrorData is settable so extra
    /// failure bytes can be attached.
    /// </summary>
    public interface IServiceReturn
    {
        ServiceError Error { get; }

        short ErrorCode { get; }

        /// <summary>
        /// Check Ok before reading Value on the generic form, since Value throws on failure.
        /// </summary>
        bool Ok { get; }

        byte[] ErrorData { get; set; }
    }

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
