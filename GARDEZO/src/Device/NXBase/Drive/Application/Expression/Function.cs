/*
 * Binary long operations named by FunctionName; the comparisons also return a long, not a bool.
 */
namespace GARDEZO.Device.NXBase.Drive.Application.Expression
{
    public delegate long Function(long a, long b);

    public enum FunctionName
    {
        Equal,
        NotEqual,
        Less,
        LessEqual,
        Greater,
        GreaterEqual,
        Add,
        Sub,
        Multi
    }
}
