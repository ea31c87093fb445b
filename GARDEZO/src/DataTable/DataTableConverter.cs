/*
 * Converts tables between byte arrays and IDataTable in the Vdb and Vbn formats. Reading Vdb bytes
 * returns only the file's first table. Writing Vbn requires a VbnTable, and any other table makes
 * the cast throw InvalidCastException.
 */
using System.Collections.Generic;
using System.IO;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Platform.Data.DataTable;
using GARDEZO.DataTable.Vbn;
using GARDEZO.DataTable.Vdb;

namespace GARDEZO.DataTable
{
    public static class DataTableConverter
    {
        public static IDataTable BinaryToVdbTable(byte[] table)
        {
            var file = new VdbFile(new MemoryStream(table));
            return file.DataSetTables[0];
        }

        public static IDataTable BinaryToVbnTable(byte[] table)
        {
            return new VbnTable(table);
        }

        public static byte[] VdbTableToBinary(IDataTable table)
        {
            // The single table is wrapped in a one-table file before serializing.
            var file = new VdbFile(new List<IDataTable> { table });
            return file.AsBinary;
        }

        public static byte[] VbnTableToBinary(IDataTable table)
        {
            return ((VbnTable)table).GetAsBinary();
        }
    }
}
