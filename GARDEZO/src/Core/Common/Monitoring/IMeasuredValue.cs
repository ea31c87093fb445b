/*
 * A measured reading: the reference it belongs to, a double value and a long timestamp.
 */
#region USING DIRECTIVES

using GARDEZO.Core.Common.Reference;

#endregion

namespace GARDEZO.Core.Common.Monitoring
{
  public interface IMeasuredValue
  {
    #region PROPERTIES

    #region PUBLIC PROPERTIES

    IReference Id { get; }
    double Value { get; }
    long TimeStamp { get; }

    #endregion

    #endregion
  }
}
