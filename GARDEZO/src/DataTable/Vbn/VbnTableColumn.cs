/*
 * Describes one VBN column by its IEC type code, byte size and name; DataType maps the type code
 * to a .NET type through IecTypeConverter on each access.
 */
using System;

using GARDEZO.Core.Common.Variable;
using GARDEZO.Core.Platform.Data.DataTable;
using GARDEZO.Common.Utils.Conversion;

namespace GARDEZO.DataTable.Vbn
{
    public class VbnTableColumn : IDataTableColumn
    {
        public ushort IecType { get; set; }

        public int Size { get; set; }

        public string Name { get; set; }

        /// <summary>
        ///     The column's data type
        /// </summary>
        public Type DataType
        {
            get { return IecTypeConverter.ConvertIecToType(IecType); }
        }
    }
}
