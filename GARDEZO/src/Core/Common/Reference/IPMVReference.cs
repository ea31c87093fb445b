/*
 * Reference by power unit number, module and variable, each a byte.
 */
namespace GARDEZO.Core.Common.Reference
{
  public interface IPMVReference
  {
    byte PowerUnitNumber { get; }
    byte PowerUnitModule { get; }
    byte PowerUnitVariable { get; }
  }
}
