// Stands in for Java.Lang.IllegalStateException of Mono.Android (thrown by the stand-in where Android throws it).
namespace Java.Lang
{
    /// <summary>A call made at a time the object does not allow.</summary>
    public class IllegalStateException : System.InvalidOperationException
    {
        public IllegalStateException(string message) : base(message)
        {
        }
    }
}
