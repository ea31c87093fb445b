/*
 * FC reference with an AllIndices flag that callers can set.
 */
namespace GARDEZO.Core.Common.Reference
{
    public interface IDdcpReference : IFcReference
    {
        bool AllIndices { get; set; }
    }
}
