/*
 * Result carrier for service calls: an Ok flag plus the error kind, code and raw data, with a
 * generic subclass that adds a returned value.
 */
using GARDEZO.Core.Common.Return;

namespace GARDEZO.Common.Utils
{
    public class ServiceReturn : IServiceReturn
    {
        public bool Ok { get; set; }

        public ServiceError Error { get; set; }

        public short ErrorCode { get; set; }

        public byte[] ErrorData { get; set; }
    }

    public class ServiceReturn<T> : ServiceReturn, IServiceReturn<T>
    {
        public T Value { get; set; }
    }
}
