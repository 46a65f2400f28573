// Stand-in for the maker's utility library (NORVAVAN.Utility): SQL queries on SQLite (Mono.Data.Sqlite).
using System.Data;
using Mono.Data.Sqlite;

namespace NORVAVAN.Utility
{
    public class SqlHelper
    {
        public string ConnectionString { get; set; }

        /// <summary>
        /// Runs a query on a connection of its own (opened and closed here) and returns its rows.
        /// </summary>
        public DataTable QueryDataTable(string commandText)
        {
            DataTable table = new DataTable();
            using (SqliteConnection connection = new SqliteConnection(ConnectionString))
            using (SqliteDataAdapter adapter = new SqliteDataAdapter(commandText, connection))
            {
                adapter.Fill(table);
            }
            return table;
        }
    }
}
