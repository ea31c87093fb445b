/*
 * Distinguishes firmware, application and IVariable kinds of variable.
 */
namespace GARDEZO.API.V0
{
    public enum VariableType
    {
        Firmware,
        Application,
        IVariable
    }
}
