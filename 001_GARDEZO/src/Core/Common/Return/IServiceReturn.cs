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
}
