/*
 * Running time counter split into years, days, hours, minutes and seconds.
 */
namespace GARDEZO.Core.Common.Variable
{
  public interface ITimeCounterVariable
  {
    ushort Years { get; set; }
    ushort Days { get; set; }
    byte Hours { get; set; }
    byte Minutes { get; set; }
    byte Seconds { get; set; }
  }
}
