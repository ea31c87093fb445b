/*
 * Two login modes, UserName 0 and Password 1; an unset field holds UserName.
 */
namespace GARDEZO.Core.Transport.HMI.Object
{
    public enum LoginMode
    {
        UserName = 0,
        Password = 1
    }
}
