/*
 * Module-table reference that also carries a short language value.
 */
namespace GARDEZO.Core.Common.Reference
{
    public interface IMtlReference : IMtReference
    {
        short Language { get; }
    }
}
