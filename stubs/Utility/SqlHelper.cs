// Stand-in for the maker's utility library (NORVAVAN.Utility): SQL queries on SQLite.
using System;
using System.Data;

namespace NORVAVAN.Utility
{
    public class SqlHelper
    {
        public string ConnectionString { get; set; }
        public DataTable QueryDataTable(string commandText) => throw new NotImplementedException();
    }
}
