/*
 * Column of a VDB table that carries only its constructor name and always reports string as its
 * data type.
 */
using System;

using GARDEZO.Core.Platform.Data.DataTable;

namespace GARDEZO.DataTable.Vdb
{
    public class VdbTableColumn : IDataTableColumn
    {
        public VdbTableColumn(string name)
        {
            Name = name;
        }

        public Type DataType
        {
            get { return typeof(string); }
        }

        public string Name { get; private set; }
    }
}
