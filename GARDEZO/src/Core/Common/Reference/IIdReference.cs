/*
 * Reference that names a value by a short id.
 */
namespace GARDEZO.Core.Common.Reference
{
  public interface IIdReference
  {
    short Id { get; }
  }
}
