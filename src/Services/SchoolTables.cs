using System.Reflection;
using Microsoft.Data.Sqlite;
using Ralvovo.Core;
using Ralvovo.Factory;

namespace Ralvovo.Services
{
    /// <summary>
    /// The work the School_* services share: the batch insert of an Excel import and the keyword-filtered pages.
    /// </summary>
    internal static class SchoolTables
    {
        /// <summary>
        /// Inserts every row in one transaction: all rows or none. False when the database refuses a row.
        /// </summary>
        public static bool InsertList<T>(string table, List<T> list)
        {
            var props = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.CanWrite && (p.PropertyType.IsPrimitive || p.PropertyType == typeof(string) || p.PropertyType == typeof(DateTime) || p.PropertyType == typeof(decimal))).ToList();
            string sql = "insert into " + table + "(" + string.Join(",", props.Select(p => p.Name)) + ") values(" + string.Join(",", props.Select((p, i) => "@p" + i)) + ")";
            using var conn = DbHelper.Open();
            using var tx = conn.BeginTransaction();
            try
            {
                foreach (var item in list)
                {
                    using var cmd = conn.CreateCommand();
                    cmd.Transaction = tx;
                    cmd.CommandText = sql;
                    for (int i = 0; i < props.Count; i++)
                    {
                        object value = props[i].GetValue(item);
                        cmd.Parameters.AddWithValue("@p" + i, value is DateTime d ? d.ToString("yyyy-MM-dd HH:mm:ss") : value ?? DBNull.Value);
                    }
                    cmd.ExecuteNonQuery();
                }
                tx.Commit();
                return true;
            }
            catch (SqliteException)
            {
                tx.Rollback();
                return false;
            }
        }

        /// <summary>
        /// One page of the table, newest first; whereKey "keyword" is matched (like) against the given columns.
        /// </summary>
        public static PageListInfo GetPageList(PageListInfo info, string table, params string[] columns)
        {
            string kw = info.Key("keyword");
            if (kw == "")
                return DbHelper.GetPageList(info, table, "*", "", "id desc");
            return DbHelper.GetPageList(info, table, "*", "(" + string.Join(" or ", columns.Select(c => c + " like @p0")) + ")", "id desc", "%" + kw + "%");
        }

        /// <summary>
        /// As GetPageList, for tables without a text column: the keyword is matched against the name of the row's course.
        /// </summary>
        public static PageListInfo GetPageListByCourseName(PageListInfo info, string table)
        {
            string kw = info.Key("keyword");
            if (kw == "")
                return DbHelper.GetPageList(info, table, "*", "", "id desc");
            return DbHelper.GetPageList(info, table, "*", "courseid in(select id from school_course where name like @p0)", "id desc", "%" + kw + "%");
        }
    }
}
