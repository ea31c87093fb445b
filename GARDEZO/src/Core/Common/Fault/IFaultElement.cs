/*
 * Named, string-valued fault entry, typed as a collection of IFaultElement so entries can nest.
 */
using GARDEZO.Core.Platform.Data.Collection;

namespace GARDEZO.Core.Common.Fault
{
    public interface IFaultElement : ICollection<IFaultElement>
    {
        #region PROPERTIES
        string Name { get; }

        string Value { get; }
        #endregion
    }
}
