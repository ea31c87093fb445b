/*
 * Reset outcomes numbered 1 to 3; an unset Reset is 0, which matches no member.
 */
namespace GARDEZO.Core.Transport.SLoad
{
    public enum Reset
    {
        Ok = 1,
        TargetInRunState,
        Fail
    }
}
