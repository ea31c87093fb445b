/*
 * Declares a named, COM-visible collection with get-only members, indexed by position or by name
 * and covariant in T.
 */
using System.Runtime.InteropServices;

namespace GARDEZO.Core.Platform.Data.Collection
{
  /// <!-- ver2.0 api -->
  [ComVisible(true)]
  public interface ICollection<out T>
  {
    string Name { get; }
    T this[int index] { get; }
    T this[string name] { get; }
    int Count { get; }
    bool Contains(string name);
  }
}
