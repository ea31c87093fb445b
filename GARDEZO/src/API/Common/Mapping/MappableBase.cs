/*
 * Keeps the object given at construction, visible only within this assembly.
 */
namespace GARDEZO.API.Common.Mapping
{
    public abstract class MappableBase<T>
    {
        internal MappableBase(T original)
        {
            OriginalObject = original;
        }

        internal T OriginalObject { get; private set; }
    }
}
