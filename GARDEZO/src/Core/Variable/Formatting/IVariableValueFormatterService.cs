/*
 * Maps a reference to its formatter string.
 */
using GARDEZO.Core.Common.Reference;

namespace GARDEZO.Core.Variable.Formatting
{
    public interface IVariableValueFormatterService
    {
        string GetFormatter(IReference reference);
    }
}
