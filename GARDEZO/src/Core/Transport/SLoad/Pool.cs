/*
 * Numbers the pools 1 to 5; every value fits ErasePool's byte argument.
 */
namespace GARDEZO.Core.Transport.SLoad
{
    public enum Pool
    {
        Code        = 1,
        Application = 2,
        IasApplication = 3,
        System      = 4,
        Option      = 5
    }
}
