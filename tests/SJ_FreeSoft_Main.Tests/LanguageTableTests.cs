/*
 * Loads the UTF-16 file Language_app.xml from the source folder into a DataTable. It checks that
 * the column names equal Id followed by the DB_LANG_COL list, which is parsed out of the
 * MainWindow.xaml.cs source text. It then checks that each LANGUAGE_DATA id has exactly one row
 * with text in every language column.
 */
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using Xunit;

namespace SJ_FreeSoft_Main.Tests
{
    /// <summary>The language table every caption comes from, read the way MainWindow.Load_DataTable reads it.</summary>
    public class LanguageTableTests
    {
        [Fact]
        public void Every_Row_Of_Language_Data_Has_Text_In_Every_Column()
        {
            var dt = new DataTable();
            // The path climbs five folders up from the test output folder, so it depends on how
            // deep that folder sits below the repository.
            string src = Path.Combine(System.AppContext.BaseDirectory, "..", "..", "..", "..", "..", "src");
            // Encoding.Unicode reads the file as UTF-16 little-endian; the XmlReader settings
            // forbid DTDs and resolve no external entities.
            using (var read = new StreamReader(Path.Combine(src, "Language_app.xml"), Encoding.Unicode))
            using (var xml = XmlReader.Create(read, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                dt.ReadXml(xml);

            // Deploy_DataTable copies the columns by position into Id followed by DB_LANG_COL.
            string cols = Regex.Match(File.ReadAllText(Path.Combine(src, "MainWindow.xaml.cs")), @"DB_LANG_COL = new string\[\] \{(.*?)\};", RegexOptions.Singleline).Groups[1].Value;
            // The order matters as well as the names, since the columns are copied by position.
            Assert.Equal(new[] { "Id" }.Concat(Regex.Matches(cols, "\"(\\w+)\"").Select(m => m.Groups[1].Value)), dt.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            for (int i = 0; i < (int)LANGUAGE_DATA.TOTAL; i++)
            {
                DataRow[] row = dt.Select("Id='" + i + "'");
                Assert.Single(row);
                // Column 0 is Id, so the check starts at 1.
                for (int j = 1; j < dt.Columns.Count; j++) Assert.NotEqual("", row[0][j].ToString());
            }
            // This exact Japanese string fails to match if the file is decoded with the wrong
            // encoding.
            Assert.Equal("メモリーカード", dt.Select("Id='" + (int)LANGUAGE_DATA.MEMORY + "'")[0]["Japanese"]);
        }
    }
}
