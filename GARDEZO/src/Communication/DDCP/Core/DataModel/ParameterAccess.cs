/*
 * Parameter access codes: 0–3 for the At levels, and 4–5 for password-setting LCP restrictions.
 */
namespace GARDEZO.Communication.DDCP.Core.DataModel
{
    public enum ParameterAccess
    {
        AtNoAccess = 0x00,
        AtReadOnly = 0x01,
        AtReadwrite = 0x02,
        AtHidden = 0x03,

        PasswordSettingLcpReadOnly = 0x04,
        PasswordSettingLcpNoAccess = 0x05
    }
}
