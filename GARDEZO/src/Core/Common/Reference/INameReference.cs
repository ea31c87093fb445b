/*
 * Reference that names a value by a string.
 */
namespace GARDEZO.Core.Common.Reference
{
  public interface INameReference
  {
    string Name { get; }
  }
}
