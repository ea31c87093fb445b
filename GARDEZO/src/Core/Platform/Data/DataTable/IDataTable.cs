using GARDEZO.Core.Platform.Data.Collection;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace GARDEZO.Core.Platform.Data.DataTable
{
  /// <!-- ver2.0 api -->
  [ComVisible(true)]
  public interface IDataTableColumn
  {
    /// <summary>
    /// DataType is the column's .NET type for the values in its cells.
    /// </summary>
    string Name { get; }
    Type DataType { get; }
  }

  // ReSharper disable once InconsistentNaming
  /// <!-- ver2.0 api -->
  [ComVisible(true)]
  public interface IDataTableColumnCollection : IEnumerable<IDataTableColumn>
  {
    /// <summary>
    /// Checks for a column by name.
    /// </summary>
    bool Contains(string columnName);
  }

  /// <!-- ver2.0 api -->
  [ComVisible(true)]
  public interface IDataTAbleCell
  {
    object Value { get; }
  }

  // ReSharper disable once InconsistentNaming
  /// <!-- ver2.0 api -->
  [ComVisible(true)]
  public interface IDataTableRow : Collection.ICollection<object>
  {
    /// <summary>
    /// Rows can also be indexed by position or by name through the collection; this indexer takes a
    /// column.
    /// </summary>
    object this[IDataTableColumn column] { get; }
  }

  /// <!-- ver2.0 api -->
  [ComVisible(true)]
  public enum SelectQuery
  {
    /// <summary>
    /// StartsWith matches a prefix of the column value; Equals matches the whole value.
    /// </summary>
    StartsWith,
    Equals
  }

  // ReSharper disable once InconsistentNaming
  /// <!-- ver2.0 api -->
  [ComVisible(true)]
  public interface IDataTableRowCollection : IEnumerable<IDataTableRow>
  {
    int Count { get; }
    IDataTableRow this[int row] { get; }

    /// <summary>
    /// Filters rows on the named column's value. The operator defaults to Equals.
    /// </summary>
    IDataTableRowCollection Select(string column, string comparison, SelectQuery queryOperator = SelectQuery.Equals);
  }

  // ReSharper disable once InconsistentNaming
  /// <!-- ver2.0 api -->
  [ComVisible(true)]
  public interface IDataTable
  {
    /// <summary>
    /// A named table of typed columns and rows.
    /// </summary>
    IDataTableColumnCollection Columns { get; }
    IDataTableRowCollection Rows { get; }
    string TableName { get; }
  }

}
