/*
 * Module and table reference; Module is settable and Table is read-only.
 */
namespace GARDEZO.Core.Common.Reference
{
    public interface IMtReference
    {
        short Module { get; set; }

        short Table { get; }
    }
}
