using GARDEZO.Core.Common.Reference;

namespace GARDEZO.Core.Drive.Data
{
  /// <since>1.7.0.0</since>
  public interface IDataElement
  {
    /// <since>1.7.0.0</since>
    IReference Reference { get; }
  }
}
