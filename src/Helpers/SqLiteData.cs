/*
 * Opens a SQLite file read-only and reads its table names, its column names and whole tables into
 * memory for display. Every read goes through Query, which runs one SQL statement on the open
 * connection and maps each row with a callback. Table names are quoted before they go into SQL.
 * SqLiteColumn binds a grid column to one key of the row dictionaries that GetList produces.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Data;
using Microsoft.Data.Sqlite;

namespace AnalyzeUI.Preview.Helpers
{
    /// <summary>
    /// 只读打开的 SQLite 数据库
    /// </summary>
    public sealed class SqLiteData : IDisposable
    {
        private readonly SqliteConnection connection;

        public SqLiteData(string path)
        {
            this.connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path, Mode = SqliteOpenMode.ReadOnly }.ToString());
            this.connection.Open();
            // Table names are read once, sorted by name, when the object is built, so tables
            // created later are not listed.
            this.TableNames = Query("SELECT name FROM sqlite_master WHERE type = 'table' ORDER BY name", reader => reader.GetString(0));
        }

        public List<string> TableNames { get; }

        public List<string> GetColumns(string table)
            => Query($"PRAGMA table_info({Quote(table)})", reader => reader.GetString(1));

        public SqLiteList GetList(string table)
        {
            var list = new SqLiteList();
            // Loads every row at once, each keyed by column name; an empty table gives an empty
            // list.
            list.AddRange(Query($"SELECT * FROM {Quote(table)}", reader =>
            {
                var row = new Dictionary<string, object>();
                for (int i = 0; i < reader.FieldCount; i++)
                    row[reader.GetName(i)] = reader.GetValue(i);
                return row;
            }));
            return list;
        }

        public void Dispose() => this.connection.Dispose();

        /// <summary>
        /// Doubles any embedded quotes and wraps the name in quotes: my"tab becomes "my""tab".
        /// </summary>
        private static string Quote(string name) => "\"" + name.Replace("\"", "\"\"") + "\"";

        /// <summary>
        /// The command and reader are disposed when the method returns, after all rows are read.
        /// Query relies on the connection opened in the constructor.
        /// </summary>
        private List<T> Query<T>(string sql, Func<SqliteDataReader, T> read)
        {
            using var command = this.connection.CreateCommand();
            command.CommandText = sql;
            using var reader = command.ExecuteReader();
            var result = new List<T>();
            while (reader.Read())
                result.Add(read(reader));
            return result;
        }
    }

    /// <summary>
    /// 表的行，每行按列名取值
    /// </summary>
    public class SqLiteList : List<Dictionary<string, object>>
    {
    }

    public class SqLiteColumn : DataGridTextColumn
    {
        private string stringHeader;

        public string StringHeader
        {
            get => this.stringHeader;
            set
            {
                this.stringHeader = value;
                this.Header = value;
                // The indexer path makes each cell look up its row dictionary by this key: "Age"
                // gives the path "[Age]".
                this.Binding = new Binding($"[{value}]");
            }
        }
    }
}
