/*
 * Module-table reference that adds a short row.
 */
namespace GARDEZO.Core.Common.Reference
{
    public interface IMtrReference : IMtReference
    {
        short Row { get; }
    }
}
