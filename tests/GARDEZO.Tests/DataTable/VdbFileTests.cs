/*
 * Reads VDB text with VdbFile and writes tables back through AsBinary. Checks table names,
 * attributes, rows, lookup of a row by a cell value, and the backslash escapes in cells.
 */
using System.IO;
using System.Text;
using GARDEZO.Core.Platform.Data.Collection;
using GARDEZO.DataTable.Vdb;
using Xunit;

namespace GARDEZO.Tests.DataTable
{
    /// <summary>
    /// The VDB table reader: tab-separated tables behind "\$TABLE" title rows.
    /// </summary>
    public class VdbFileTests
    {
        [Fact]
        public void TablesAreReadByNameWithTheirRowsAndEscapedCells()
        {
            // Each title row gives a table name and an attribute number, and the next row gives
            // the column names. In a cell, backslash-n and backslash-t stand for newline and tab.
            // The last row has no line ending.
            var text = "\\$TABLE\tLang\t3\n" +
                       "Id\tName\tNote\n" +
                       "1\tEnglish\tfirst\\nline\n" +
                       "2\tSuomi\ta\\tb\n" +
                       "\\$TABLE\tOption\t0\n" +
                       "Code\tText\n" +
                       "G61\tBoard";
            var file = new VdbFile(new MemoryStream(Encoding.UTF8.GetBytes(text)));

            var lang = (VdbTable)file["Lang"];
            Assert.Equal(3, lang.Attribute);
            Assert.Equal(2, lang.Rows.Count);
            var suomi = (ICollection<object>)lang.Rows.Select("Id", "2")[0];
            Assert.Equal("Suomi", suomi["Name"]);
            Assert.Equal("a\tb", suomi["Note"]);
            Assert.Equal("first\nline", ((ICollection<object>)lang.Rows[0])["Note"]);

            var option = file["Option"];
            Assert.Equal("Board", ((ICollection<object>)option.Rows[0])["Text"]);
        }

        [Fact]
        public void ACellWithBackslashesIsReadBackAsItWasWritten()
        {
            var table = new VdbTable(new[] { "Folder" }, "Paths");
            table.AddNewRowWithCells(new[] { @"C:\new\tables\files" });

            // The path holds backslash-n and backslash-t pairs, which the reader turns into
            // newline and tab unless writing escapes the backslashes themselves. Reading AsBinary
            // back must give the text unchanged.
            var file = new VdbFile(new MemoryStream(new VdbFile(new[] { table }).AsBinary));

            Assert.Equal(@"C:\new\tables\files", ((ICollection<object>)file["Paths"].Rows[0])["Folder"]);
        }
    }
}
