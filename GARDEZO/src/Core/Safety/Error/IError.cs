/*
 * Error record with info and number bytes, source, class and controller enums, and a
 * ClassAndController byte.
 */
namespace GARDEZO.Core.Safety.Error {
    public interface IError {
        byte ErrorInfo { get; }
        byte ErrorNumber { get; }
        ErrorSource Source { get; }
        ErrorClass Class { get; }
        byte ClassAndController { get; }
        SourceController Controller { get; }
    }
}
