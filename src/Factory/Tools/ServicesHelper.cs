/*
 * Runs single-table reads and updates through DbHelper, putting the table, field and where texts
 * straight into the SQL with no bound values. Unlike DbHelper's helpers, each where fragment here
 * must carry its own leading "and", such as "and Id=5", or be empty.
 */
using System.Data;

namespace Ralvovo.Factory.Tools
{
    /// <summary>
    /// Small table helpers; each where fragment is appended after "where 1=1".
    /// </summary>
    public static class ServicesHelper
    {
        public static object SelectObjFild(string table, string field, string where)
        {
            var dt = DbHelper.Query("select " + field + " from " + table + " where 1=1 " + where + " limit 1");
            // No row, or NULL in the first column, gives null.
            return dt.Rows.Count == 0 || dt.Rows[0][0] == DBNull.Value ? null : dt.Rows[0][0];
        }

        public static int SelectRowCount(string table, string where)
        {
            return Convert.ToInt32(DbHelper.Scalar("select count(*) from " + table + " where 1=1 " + where));
        }

        public static DataTable SelectToTable(string table, string fields, string where)
        {
            return DbHelper.Query("select " + fields + " from " + table + " where 1=1 " + where);
        }

        public static bool UpdateStrIntFild(string table, string field, string expr, string where)
        {
            // expr is put in as SQL, so it can be a literal or an expression such as "Hits+1". The
            // result tells whether any row changed.
            return DbHelper.Execute("update " + table + " set " + field + "=" + expr + " where 1=1 " + where) > 0;
        }

        /// <summary>
        /// Runs the SQL text; returns the error text, or "" when it ran.
        /// </summary>
        public static string RunSql(string sql)
        {
            try
            {
                DbHelper.Execute(sql);
                return "";
            }
            catch (Exception ex)
            {
                // An error from opening the database or from running the text is caught and
                // returned as its message.
                return ex.Message;
            }
        }
    }
}
