/*
 * Provides SQLite query helpers that share one connection. A table is described by a read-only
 * list of strings: element 0 is the table name and the later elements are column names. The query
 * methods splice these names into the SQL text. Each query runs lazily when enumeration starts,
 * and every row is exposed through the same reader.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SQLite;


namespace Raldelio
{
    public class MyDataBase
    {
        protected SQLiteConnection conn;
        protected string db_path = "raldelio.sqlite3";
        public MyDataBase()
        {
            setTables();
        }

        public void Close()
        {
            conn.Close();
        }

        public void setTables() { }

        /// <summary>
        /// For example, ("T", "a", "b") gives index 0 = table T, 1 = column a and 2 = column b,
        /// which is the layout the query helpers expect.
        /// </summary>
        public static ReadOnlyCollection<string> setTableElement(params string[] elements) 
        {
            List<string> list = new List<string>();
            foreach (string element in elements) { list.Add(element); }
            return new ReadOnlyCollection<string>(list);
        }

        /// <summary>
        /// Runs the SQL text and yields the same reader object once per row. Callers must read each
        /// row before asking for the next one. The command and the reader are disposed once the
        /// enumeration finishes or is abandoned.
        /// </summary>
        public IEnumerable<SQLiteDataReader> SQL(string sql)
        {
            using var command = conn.CreateCommand();
            command.CommandText = sql;
            using var reader = command.ExecuteReader();
            while (reader.Read())
            {
                yield return reader;
            }
        }

        //セレクトのまとめ

        //テーブル全てのデータを返す
        public IEnumerable<SQLiteDataReader> GetAllData(ReadOnlyCollection<string> table)
        {
            // Same as SQL, with the statement built from table[0].
            string sql = "SELECT * FROM " + table[0];
            using var command = conn.CreateCommand();
            command.CommandText = sql;
            using var reader = command.ExecuteReader();
            while (reader.Read())
            {
                yield return reader;
            }
        }

        //一致条件一つ、そのデータを返す
        public IEnumerable<SQLiteDataReader> SimpleGetData(ReadOnlyCollection<string> table, int column_num, string data)
        {
            // The table and column names are concatenated into the text, and only the compared
            // value is a parameter. For example, table ("T", "a", "b") with column_num 2 gives
            // "SELECT * FROM T WHERE b = @data".
            string sql = "SELECT * FROM " + table[0] + " WHERE " + table[column_num] + " = @data";
            using var command = conn.CreateCommand();
            command.CommandText = sql;
            // A null value is sent as an empty string, so it matches empty strings rather than
            // NULL.
            command.Parameters.AddWithValue("@data", data ?? string.Empty);
            using var reader = command.ExecuteReader();
            while (reader.Read())
            {
                yield return reader;
            }
        }

        public string JoinColumn(ReadOnlyCollection<string> table, int num)
        {
            // For example, ("T", "a", "b") with num 2 gives "T.b".
            return table[0] + "." + table[num];
        }
        public string JoinId(ReadOnlyCollection<string> table1, ReadOnlyCollection<string> table2)
        {
            // Compares element 1 of each table, so the join key must sit at index 1 in both lists.
            return JoinColumn(table1, 1) + " = " + JoinColumn(table2, 1);
        }
    }
}
