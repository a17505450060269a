/*
 * Serves every service from one SQLite database. Init must run first to set the connection string,
 * and each later call opens its own connection, runs its command and disposes the connection.
 * Values are bound as @p0, @p1, … in argument order, while table, column, where and order texts
 * are joined into the SQL exactly as given. Query builds DataTables typed from the reported column
 * types, ToEntity copies cells onto properties of the same name, and the insert, update and paging
 * helpers build their SQL from an entity's simple properties or from the caller's fragments.
 */
using System.Data;
using System.Globalization;
using System.Reflection;
using Microsoft.Data.Sqlite;
using Ralvovo.Core;

namespace Ralvovo.Factory
{
    /// <summary>
    /// The common data work of every service: connections, parameterized SQL (values go in as @p0, @p1, …),
    /// rows mapped to entities by property name, and the paging that list pages use.
    /// </summary>
    public static class DbHelper
    {
        /// <summary>
        /// Set by Init and read by Open, so Init must have run before any query.
        /// </summary>
        private static string _connectionString;

        /// <summary>
        /// Points the helper at the SQLite file and, when the file does not exist, creates it from App_Data/schema.sql.
        /// </summary>
        public static void Init(string connectionString, string contentRoot)
        {
            var csb = new SqliteConnectionStringBuilder(connectionString);
            // A relative data source is resolved against the content root, not the working
            // directory.
            if (!Path.IsPathRooted(csb.DataSource))
                csb.DataSource = Path.Combine(contentRoot, csb.DataSource);
            _connectionString = csb.ToString();
            // An existing file is used as it is, and the schema script runs only when the file is
            // first created.
            if (File.Exists(csb.DataSource))
                return;
            // The folder must exist before SQLite can create the file when the connection opens.
            Directory.CreateDirectory(Path.GetDirectoryName(csb.DataSource));
            using var conn = Open();
            using var cmd = conn.CreateCommand();
            // The whole schema script is one command text, and its statements run in turn.
            cmd.CommandText = File.ReadAllText(Path.Combine(contentRoot, "App_Data", "schema.sql"));
            cmd.ExecuteNonQuery();
        }

        public static SqliteConnection Open()
        {
            var conn = new SqliteConnection(_connectionString);
            conn.Open();
            return conn;
        }

        private static SqliteCommand Command(SqliteConnection conn, string sql, object[] args)
        {
            var cmd = conn.CreateCommand();
            cmd.CommandText = sql;
            // Parameter names follow argument positions, so the SQL must name the i-th argument
            // @p{i}.
            for (int i = 0; i < args.Length; i++)
                cmd.Parameters.AddWithValue("@p" + i, ToDbValue(args[i]));
            return cmd;
        }

        private static object ToDbValue(object value)
        {
            if (value == null) return ""; // every column is "not null"; form binding leaves empty texts null
            // Dates are stored as text to the second, which ChangeType parses back when reading.
            // Enums are stored as their int value.
            if (value is DateTime d) return d.ToString("yyyy-MM-dd HH:mm:ss");
            if (value is Enum) return Convert.ToInt32(value);
            return value;
        }

        public static int Execute(string sql, params object[] args)
        {
            using var conn = Open();
            using var cmd = Command(conn, sql, args);
            return cmd.ExecuteNonQuery();
        }

        public static object Scalar(string sql, params object[] args)
        {
            using var conn = Open();
            using var cmd = Command(conn, sql, args);
            var value = cmd.ExecuteScalar();
            // SQL NULL is returned as null rather than DBNull, so callers can test the result with
            // ??.
            return value == DBNull.Value ? null : value;
        }

        /// <summary>
        /// Runs a query into a DataTable whose columns take the CLR type of their declared SQL type.
        /// </summary>
        public static DataTable Query(string sql, params object[] args)
        {
            using var conn = Open();
            using var cmd = Command(conn, sql, args);
            using var reader = cmd.ExecuteReader();
            var table = new DataTable();
            for (int i = 0; i < reader.FieldCount; i++)
            {
                // Repeated column names, as from joins, get the column index appended: two "Id"
                // columns at positions 0 and 3 become "Id" and "Id_3".
                string name = reader.GetName(i);
                while (table.Columns.Contains(name)) name += "_" + i;
                // ClrType picks each column's CLR type from the type name the reader reports for
                // it.
                table.Columns.Add(name, ClrType(reader.GetDataTypeName(i)));
            }
            while (reader.Read())
            {
                var row = table.NewRow();
                // Each non-null cell is converted to its column's type, so a DATETIME text becomes
                // a DateTime and a value in an INT column becomes an int.
                for (int i = 0; i < reader.FieldCount; i++)
                    row[i] = reader.IsDBNull(i) ? DBNull.Value : ChangeType(reader.GetValue(i), table.Columns[i].DataType);
                table.Rows.Add(row);
            }
            return table;
        }

        private static Type ClrType(string declared)
        {
            declared = (declared ?? "").ToUpperInvariant();
            // Exactly INT, TINYINT and SMALLINT map to int, and any other name containing INT,
            // such as INTEGER or BIGINT, maps to long. An INTEGER key therefore reads as long.
            if (declared == "INT" || declared == "TINYINT" || declared == "SMALLINT") return typeof(int);
            if (declared.Contains("INT")) return typeof(long);
            if (declared.StartsWith("DECIMAL") || declared.StartsWith("NUMERIC") || declared == "MONEY") return typeof(decimal);
            // Any name starting with DATE, such as DATETIME, maps to DateTime.
            if (declared.StartsWith("DATE")) return typeof(DateTime);
            if (declared == "REAL" || declared == "FLOAT" || declared == "DOUBLE") return typeof(double);
            if (declared == "") return typeof(object);
            // Every other named type, such as TEXT or VARCHAR(50), reads as string.
            return typeof(string);
        }

        public static object ChangeType(object value, Type type)
        {
            if (value == null || value == DBNull.Value) return null;
            type = Nullable.GetUnderlyingType(type) ?? type;
            // Values already of the target type, and any target of type object, are returned
            // unchanged.
            if (type == typeof(object) || type.IsInstanceOfType(value)) return value;
            if (type.IsEnum) return Enum.ToObject(type, Convert.ToInt32(value));
            // Dates that do not parse become DateTime.MinValue instead of throwing.
            if (type == typeof(DateTime)) return DateTime.TryParse(value.ToString(), CultureInfo.InvariantCulture, DateTimeStyles.None, out var d) ? d : DateTime.MinValue;
            // Only "1" or "true" in any case give true, so 0 and "yes" give false.
            if (type == typeof(bool)) return value.ToString() == "1" || value.ToString().ToLower() == "true";
            // A blank string bound for a non-string type gives that type's default, so "" for an
            // int property becomes 0.
            if (type != typeof(string) && value is string s && s.Trim() == "") return Activator.CreateInstance(type);
            // Everything else goes through Convert with the invariant culture, so a long 5 becomes
            // int 5 and "3.5" becomes decimal 3.5.
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        public static T ToEntity<T>(DataRow row) where T : new()
        {
            var entity = new T();
            foreach (var p in typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                // Read-only properties, properties without a matching column, and NULL cells are
                // skipped, so those properties keep the value the constructor gave them.
                if (!p.CanWrite || !row.Table.Columns.Contains(p.Name) || row[p.Name] == DBNull.Value) continue;
                p.SetValue(entity, ChangeType(row[p.Name], p.PropertyType));
            }
            return entity;
        }

        public static List<T> GetList<T>(string table, string where, string order, params object[] args) where T : new()
        {
            // The where fragment follows "where 1=1 and", so it is written without a leading
            // "and". Its @p placeholders bind to args in order.
            string sql = "select * from " + table + " where 1=1" + (string.IsNullOrEmpty(where) ? "" : " and " + where) + (string.IsNullOrEmpty(order) ? "" : " order by " + order);
            return Query(sql, args).Rows.Cast<DataRow>().Select(ToEntity<T>).ToList();
        }

        public static T Get<T>(string table, string where, params object[] args) where T : new()
        {
            // Unlike GetList, here the where text is required and stands alone after "where". When
            // no row matches, the result is default(T), which is null for classes.
            var dt = Query("select * from " + table + " where " + where + " limit 1", args);
            return dt.Rows.Count == 0 ? default : ToEntity<T>(dt.Rows[0]);
        }

        public static T GetById<T>(string table, string key, object id) where T : new()
        {
            // The id binds as @p0, and key is put into the SQL as the column name.
            return Get<T>(table, key + "=@p0", id);
        }

        private static IEnumerable<PropertyInfo> Columns(Type type)
        {
            // Only readable, writable, non-indexed properties of simple types count as columns.
            // Nullable and class-typed properties are left out, and bool counts because it is
            // primitive.
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0
                && (p.PropertyType.IsPrimitive || p.PropertyType.IsEnum || p.PropertyType == typeof(string) || p.PropertyType == typeof(decimal) || p.PropertyType == typeof(DateTime)));
        }

        /// <summary>
        /// Inserts every column of the entity; a key that is 0 is left to the database. Returns the new key, or 0 when nothing was inserted.
        /// </summary>
        public static long Insert<T>(string table, T entity, string key = null)
        {
            // The key is left out only when its value is 0, so SQLite assigns it; a non-zero key
            // is inserted as given. The key value must convert to a number.
            var props = Columns(typeof(T)).Where(p => !(p.Name == key && Convert.ToInt64(p.GetValue(entity)) == 0)).ToList();
            // The insert and the rowid select run in one command on one connection, so
            // last_insert_rowid belongs to this insert. Values bind as @p0… in property order.
            string sql = "insert into " + table + "(" + string.Join(",", props.Select(p => p.Name)) + ") values(" + string.Join(",", props.Select((p, i) => "@p" + i)) + ");select last_insert_rowid();";
            using var conn = Open();
            using var cmd = Command(conn, sql, props.Select(p => p.GetValue(entity)).ToArray());
            long rowid = Convert.ToInt64(cmd.ExecuteScalar());
            var keyProp = key == null ? null : typeof(T).GetProperty(key);
            if (keyProp == null) return rowid;
            long id = Convert.ToInt64(keyProp.GetValue(entity));
            // When the key was 0, the new rowid is written back to the entity in the key's own
            // type, so an int Id receives 42 from rowid 42.
            if (id == 0) { id = rowid; keyProp.SetValue(entity, Convert.ChangeType(id, keyProp.PropertyType)); }
            return id;
        }

        /// <summary>
        /// Updates every column of the entity in the row whose key column equals the entity's key.
        /// </summary>
        public static bool Update<T>(string table, T entity, string key)
        {
            var props = Columns(typeof(T)).Where(p => p.Name != key).ToList();
            // The key must name a property of T. Its value is bound after all the set values.
            var args = props.Select(p => p.GetValue(entity)).Append(typeof(T).GetProperty(key).GetValue(entity)).ToArray();
            // With three other columns this reads "set A=@p0,B=@p1,C=@p2 where Id=@p3".
            string sql = "update " + table + " set " + string.Join(",", props.Select((p, i) => p.Name + "=@p" + i)) + " where " + key + "=@p" + props.Count;
            return Execute(sql, args) > 0;
        }

        /// <summary>
        /// Updates only the named columns (comma list of property names) of the row whose key equals the entity's key.
        /// </summary>
        public static bool Update<T>(string table, T entity, string key, string columns)
        {
            // Names are used exactly as written, as both property and column names, so
            // "Title,Hits" matches but "Title, Hits" does not find the second property.
            var names = columns.Split(',');
            var args = names.Select(n => typeof(T).GetProperty(n).GetValue(entity)).Append(typeof(T).GetProperty(key).GetValue(entity)).ToArray();
            string sql = "update " + table + " set " + string.Join(",", names.Select((n, i) => n + "=@p" + i)) + " where " + key + "=@p" + names.Length;
            return Execute(sql, args) > 0;
        }

        public static bool DelById(string table, string key, object id)
        {
            return Execute("delete from " + table + " where " + key + "=@p0", id) > 0;
        }

        /// <summary>
        /// Deletes the rows whose key is in a comma list of numbers.
        /// </summary>
        public static bool DelByIds(string table, string key, string idList)
        {
            // Items that are not numbers become 0 and stay in the list, so "3,x,5" deletes keys 3,
            // 0 and 5.
            var ids = StringHelper.SplitString(idList, ",").Select(s => TypeHelper.StringToLong(s)).ToArray();
            // An empty list deletes nothing and returns false.
            if (ids.Length == 0) return false;
            return Execute("delete from " + table + " where " + key + " in(" + string.Join(",", ids.Select((x, i) => "@p" + i)) + ")", ids.Cast<object>().ToArray()) > 0;
        }

        public static int Count(string table, string where, params object[] args)
        {
            // Same where rule as GetList: the fragment has no leading "and", and args bind as
            // @p0….
            return Convert.ToInt32(Scalar("select count(*) from " + table + " where 1=1" + (string.IsNullOrEmpty(where) ? "" : " and " + where), args));
        }

        /// <summary>
        /// Fills ret_AllCount and one page of ret_Table (pageIndex from 1).
        /// </summary>
        public static PageListInfo GetPageList(PageListInfo info, string table, string where, string order, params object[] args)
        {
            return GetPageList(info, table, "*", where, order, args);
        }

        public static PageListInfo GetPageList(PageListInfo info, string table, string fields, string where, string order, params object[] args)
        {
            // The where fragment again has no leading "and", and the same args bind to both the
            // count and the page query.
            string w = " where 1=1" + (string.IsNullOrEmpty(where) ? "" : " and " + where);
            info.ret_AllCount = Convert.ToInt32(Scalar("select count(*) from " + table + w, args));
            // Sizes below 1 fall back to 20 and indexes below 1 to the first page, so page 3 of
            // size 20 reads limit 20 offset 40.
            int size = info.pageSize < 1 ? 20 : info.pageSize;
            int index = info.pageIndex < 1 ? 1 : info.pageIndex;
            // Without an order, the page rows come in whatever order SQLite returns them.
            info.ret_Table = Query("select " + fields + " from " + table + w + (string.IsNullOrEmpty(order) ? "" : " order by " + order) + " limit " + size + " offset " + (index - 1) * size, args);
            return info;
        }
    }
}
