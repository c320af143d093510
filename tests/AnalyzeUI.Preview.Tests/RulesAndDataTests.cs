/*
 * Checks three pieces without any UI. The rule table maps a file to the type of its preview model.
 * The tree node of the debug file tree decides whether a folder can be expanded. The SQLite reader
 * lists tables and columns and returns rows with their stored values.
 */
using System.IO;
using AnalyzeUI.Common.Models;
using AnalyzeUI.FileTypeChecker;
using AnalyzeUI.Preview.Binder;
using AnalyzeUI.Preview.Helpers;
using AnalyzeUI.Preview.Previews;
using AnalyzeUI.Preview.Views;
using Microsoft.Data.Sqlite;
using Xunit;

namespace AnalyzeUI.Preview.Tests
{
    public class RulesAndDataTests
    {
        [Fact]
        public void RulesPickThePreviewByExtensionAndCategory()
        {
            // With category Unknown the extension decides. A.PNG shows the match ignores case, and
            // flac shows audio goes to the video model too. voice.xyz shows a known category wins
            // when the extension is not recognised. An unknown extension and a name with none both
            // fall back to the plain file preview.
            var cases = new (string File, FileCategory Category, System.Type Model)[]
            {
                ("a.cs", FileCategory.Unknown, typeof(PreviewCode_Model)),
                ("a.jpg", FileCategory.Unknown, typeof(PreviewImage_Model)),
                ("a.mp4", FileCategory.Unknown, typeof(PreviewVideo_Model)),
                ("a.flac", FileCategory.Unknown, typeof(PreviewVideo_Model)),
                ("a.htm", FileCategory.Unknown, typeof(PreviewHtml_Model)),
                ("a.eml", FileCategory.Unknown, typeof(PreviewEmail_Model)),
                ("a.sqlite3", FileCategory.Unknown, typeof(PreviewSQLite_Model)),
                ("a.docx", FileCategory.Unknown, typeof(PreviewOffice_Model)),
                ("a.7z", FileCategory.Unknown, typeof(PreviewArchive_Model)),
                ("A.PNG", FileCategory.Unknown, typeof(PreviewImage_Model)),
                ("voice.xyz", FileCategory.Audio, typeof(PreviewVideo_Model)),
                ("a.xyz", FileCategory.Unknown, typeof(PreviewFile_Model)),
                ("noextension", FileCategory.Unknown, typeof(PreviewFile_Model)),
            };

            foreach (var (file, category, model) in cases)
                Assert.Equal(model, _Rules.Match(new PreviewData(Path.GetTempPath(), Path.Combine(Path.GetTempPath(), file), category)));
        }

        [Fact]
        public void FolderHoldingOnlyFilesCanBeExpanded()
        {
            string folder = Directory.CreateTempSubdirectory().FullName;
            string empty = Directory.CreateDirectory(Path.Combine(folder, "empty")).FullName;
            string files = Directory.CreateDirectory(Path.Combine(folder, "files")).FullName;
            File.WriteAllText(Path.Combine(files, "a.txt"), "a");

            // An empty folder has no child nodes.
            Assert.Empty(new DebugTreeView_Model.FileNode(empty, true).Items);
            // A folder holding only a file gets one placeholder child named "-", which is what
            // lets the tree offer it as expandable.
            Assert.Equal("-", Assert.Single(new DebugTreeView_Model.FileNode(files, true).Items).NodeName);
            // The same path logic given a file (second argument false) yields no children.
            Assert.Empty(new DebugTreeView_Model.FileNode(Path.Combine(files, "a.txt"), false).Items);
        }

        [Fact]
        public void SqLiteDataReadsTablesColumnsAndRows()
        {
            string path = Path.Combine(Directory.CreateTempSubdirectory().FullName, "data.db");
            // Pooling=False makes disposing the connection release the file, so SqLiteData below
            // opens a database that is not held by a pooled connection.
            using (var connection = new SqliteConnection($"Data Source={path};Pooling=False"))
            {
                connection.Open();
                using var command = connection.CreateCommand();
                command.CommandText =
                    "CREATE TABLE people (id INTEGER, name TEXT, age INTEGER);" +
                    "INSERT INTO people VALUES (1, '张三', 30), (2, 'Bob', NULL);" +
                    "CREATE TABLE \"order items\" (item TEXT);";
                command.ExecuteNonQuery();
            }

            using var data = new SqLiteData(path);

            // The names come back sorted, not in creation order, since order items was created
            // after people.
            Assert.Equal(new[] { "order items", "people" }, data.TableNames);
            // Columns keep their declared order.
            Assert.Equal(new[] { "id", "name", "age" }, data.GetColumns("people"));
            Assert.Equal(new[] { "item" }, data.GetColumns("order items"));
            var rows = data.GetList("people");
            Assert.Equal(2, rows.Count);
            Assert.Equal("张三", rows[0]["name"]);
            // INTEGER values come back as long, so 30L is needed; int 30 would not be equal.
            Assert.Equal(30L, rows[0]["age"]);
            // A SQL NULL comes back as DBNull.Value, not as null.
            Assert.Equal(System.DBNull.Value, rows[1]["age"]);
            // A table with no rows gives an empty list rather than failing.
            Assert.Empty(data.GetList("order items"));
        }
    }
}
