/*
 * Variable definition for a navigation group, adding a letter, a text index, a visibility lock and
 * a password-protection value.
 */
using GARDEZO.Core.Common.Variable;

namespace GARDEZO.Core.Common.Parameter
{
    public interface INavigationGroupDefinition : IVariableDefinition
    {
        char Letter { get; }
        ushort TextIndex { get; }
        ushort VisibleLock { get; }
        ushort PasswordProtected { get; }
    }
}
