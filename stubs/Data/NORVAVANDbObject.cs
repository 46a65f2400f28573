// Stand-in for the maker's data library (NORVAVAN.Data): the base of the database objects (one table row each, column names = property names).
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace NORVAVAN.Data
{
    public abstract class NORVAVANDbObject
    {
        private IDbConnection _Connection;

        protected NORVAVANDbObject(IDbConnection connection)
        {
            _Connection = connection;
        }

        /// <summary>
        /// 数据库连接 The open connection the object reads and writes.
        /// </summary>
        protected IDbConnection Connection { get { return _Connection; } }

        public abstract bool GetObjectByKey();
        public abstract bool UpdateObject();

        /// <summary>
        /// A command whose values are the parameters @p0, @p1, ...; enums go as numbers.
        /// </summary>
        protected static IDbCommand CreateCommand(IDbConnection connection, string commandText, params object[] values)
        {
            IDbCommand command = connection.CreateCommand();
            command.CommandText = commandText;
            for (int i = 0; i < values.Length; i++)
            {
                IDbDataParameter parameter = command.CreateParameter();
                parameter.ParameterName = "@p" + i;
                parameter.Value = values[i] == null ? DBNull.Value : values[i] is Enum ? Convert.ToInt64(values[i]) : values[i];
                command.Parameters.Add(parameter);
            }
            return command;
        }

        /// <summary>
        /// Copies the columns of a record into the properties of the same name.
        /// </summary>
        protected void Fill(IDataRecord record)
        {
            for (int i = 0; i < record.FieldCount; i++)
            {
                PropertyInfo p = GetType().GetProperty(record.GetName(i));
                if (p == null || !p.CanWrite || record.IsDBNull(i)) continue;
                object value = record.GetValue(i);
                p.SetValue(this, p.PropertyType.IsEnum ? Enum.ToObject(p.PropertyType, value) : Convert.ChangeType(value, p.PropertyType, CultureInfo.InvariantCulture), null);
            }
        }

        /// <summary>
        /// Reads the row of table whose key column equals the key property; false when there is none.
        /// </summary>
        protected bool Load(string table, string key)
        {
            lock (_Connection)
            {
                using (IDbCommand command = CreateCommand(_Connection, "select * from " + table + " where " + key + " = @p0", GetType().GetProperty(key).GetValue(this, null)))
                using (IDataReader reader = command.ExecuteReader())
                {
                    if (!reader.Read()) return false;
                    Fill(reader);
                    return true;
                }
            }
        }

        /// <summary>
        /// Writes the public properties into the row of table with this key, inserting the row when missing.
        /// An integer key of 0 or less inserts a new row and takes its rowid.
        /// </summary>
        protected bool Save(string table, string key)
        {
            PropertyInfo keyProperty = GetType().GetProperty(key);
            object keyValue = keyProperty.GetValue(this, null);
            bool newRow = keyValue is int && (int)keyValue <= 0;
            PropertyInfo[] columns = GetType().GetProperties().Where(p => p.CanWrite && !(newRow && p == keyProperty)).ToArray();
            object[] values = columns.Select(p => p.GetValue(this, null)).ToArray();
            lock (_Connection)
            {
                if (!newRow)
                {
                    string set = string.Join(", ", columns.Select((p, i) => p.Name + " = @p" + i));
                    using (IDbCommand command = CreateCommand(_Connection, "update " + table + " set " + set + " where " + key + " = @p" + Array.IndexOf(columns, keyProperty), values))
                    {
                        if (command.ExecuteNonQuery() > 0) return true;
                    }
                }
                string insert = "insert into " + table + " (" + string.Join(", ", columns.Select(p => p.Name)) + ") values (" + string.Join(", ", columns.Select((p, i) => "@p" + i)) + ")";
                using (IDbCommand command = CreateCommand(_Connection, insert, values))
                {
                    command.ExecuteNonQuery();
                }
                if (newRow)
                {
                    using (IDbCommand command = CreateCommand(_Connection, "select last_insert_rowid()"))
                    {
                        keyProperty.SetValue(this, Convert.ToInt32(command.ExecuteScalar()), null);
                    }
                }
                return true;
            }
        }
    }
}
