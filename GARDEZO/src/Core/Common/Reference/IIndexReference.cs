/*
 * Reference by a short index, with a slot byte and a system-index flag.
 */
namespace GARDEZO.Core.Common.Reference
{
  public interface IIndexReference
  {
    short Index { get; }
    byte Slot { get; }
    bool IsSystemIndex { get; }
  }
}
