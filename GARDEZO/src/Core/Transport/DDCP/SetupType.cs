/*
 * Setup types of a parameter; Multisetup is zero and is the default.
 */
namespace GARDEZO.Core.Transport.DDCP;

public enum SetupType
{
    Multisetup,
    Commonsetupfact,
    Commonsetup
}
