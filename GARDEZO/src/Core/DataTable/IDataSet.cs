/*
 * Set of data tables, enumerable or looked up by name string.
 */
using System.Collections.Generic;
using GARDEZO.Core.Platform.Data.DataTable;

namespace GARDEZO.Core.DataTable
{
  public interface IDataSet
  {
    #region PROPERTIES

    IEnumerable<IDataTable> Tables { get; }
    IDataTable this[string name] { get; }

    #endregion
  }
}
