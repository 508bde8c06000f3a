/*
 * Checks two data-layer pieces: a connection string parser that reads, changes and removes
 * key=value pairs, and a script list that reads named SQL scripts from a common file and a
 * per-platform file sharing one path prefix.
 */
using System;
using System.IO;
using Xunit;
using Zendavio.Common.Data;

namespace CallaVia.Tests
{
    public class FoundationTests
    {
        [Fact]
        public void ConnectionStringParserReadsChangesAndQuotes()
        {
            // The quoted value keeps its semicolon, and lookup by key ignores case, so "database"
            // finds Database.
            var parser = new DBConnectionStringParser("ServerType=1;Database=\"/tmp/a;b.fdb\";User=SYSDBA");
            Assert.Equal("/tmp/a;b.fdb", parser["database"]);
            Assert.Equal("1", parser["ServerType"]);

            string changed = DBConnectionStringParser.ChangeParameterValue("ServerType=1;Database=x", "Database", "/data/y.fdb");
            Assert.Equal("/data/y.fdb", new DBConnectionStringParser(changed)["Database"]);
            // Once the key is removed, the indexer returns null for it rather than throwing.
            Assert.Null(new DBConnectionStringParser(DBConnectionStringParser.RemoveParameter(changed, "Database"))["Database"]);
            // A quote that never closes is rejected as the string is parsed.
            Assert.Throws<ArgumentException>(() => new DBConnectionStringParser("Database=\"open"));
        }

        [Fact]
        public void ScriptListReadsNamedScriptsAndFormatsParameters()
        {
            // A random GUID prefix keeps these files apart from other runs in the shared temp
            // folder.
            string prefix = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            // Text before the first '#' name line is skipped, and blank lines next to a body are
            // dropped along with a trailing // comment and the space before it.
            File.WriteAllText(prefix + "Common.sql", "ignored\r\n#Select One\r\n\r\nSELECT %0:s FROM T // comment\r\nWHERE a = '%%x'\r\n\r\n#Both\r\nCOMMON\r\n");
            File.WriteAllText(prefix + "FB.sql", "#Both\r\nFB\r\n#OnlyFB\r\nSELECT 1 FROM RDB$DATABASE\r\n");
            try
            {
                var list = new DBScriptList(new DBScriptListFileData(prefix)) { Platform = DBPlatform.FB };
                Assert.Equal("SELECT %0:s FROM T\r\nWHERE a = '%%x'\r\n", list.GetScript("Select One"));
                // GetFormatted puts its first argument in place of %0:s but leaves %% as two
                // characters.
                Assert.Equal("SELECT col FROM T\r\nWHERE a = '%%x'\r\n", list.GetFormatted("Select One", "col"));
                // Both files define Both, and on FB the Common body is the one returned.
                Assert.Equal("COMMON\r\n", list.GetScript("Both"));
                Assert.Equal("SELECT 1 FROM RDB$DATABASE\r\n", list.GetScript("OnlyFB"));
                list.Platform = DBPlatform.MSSQL;
                // A script held only by the FB file is unknown once Platform is MSSQL.
                Assert.Throws<ArgumentException>(() => list.GetScript("OnlyFB"));

                File.WriteAllText(prefix + "FB.sql", "#Twice\r\nA\r\n#Twice\r\nB\r\n");
                // The constructor reads the files, so a name given twice in one of them makes it
                // throw.
                Assert.Throws<ArgumentException>(() => new DBScriptListFileData(prefix));
            }
            finally
            {
                File.Delete(prefix + "Common.sql");
                File.Delete(prefix + "FB.sql");
            }
        }
    }
}
