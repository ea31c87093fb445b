// Stands in for Org.Apache.Http.Protocol of Mono.Android: imported by the app, nothing in it is used.
namespace Org.Apache.Http.Protocol
{
    /// <summary>HTTP execution context (org.apache.http.protocol.HttpContext).</summary>
    public interface IHttpContext
    {
    }
}
