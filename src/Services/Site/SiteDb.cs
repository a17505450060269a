using System.Reflection;
using Ralvovo.Factory;

namespace Ralvovo.Services.Site
{
    /// <summary>
    /// What the Site services share on top of DbHelper: forms leave empty text as null, which the not-null columns refuse,
    /// and some edits write only the columns their form carries.
    /// </summary>
    internal static class SiteDb
    {
        public static T NoNull<T>(T entity)
        {
            foreach (var p in typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance))
                if (p.PropertyType == typeof(string) && p.CanWrite && p.GetValue(entity) == null)
                    p.SetValue(entity, "");
            return entity;
        }

        public static long Insert<T>(string table, T entity, string key) => DbHelper.Insert(table, NoNull(entity), key);

        public static bool Update<T>(string table, T entity, string key) => DbHelper.Update(table, NoNull(entity), key);

        /// <summary>
        /// Updates only the named columns (comma list of property names) of the row whose key equals the entity's key.
        /// </summary>
        public static bool Update<T>(string table, T entity, string key, string columns)
        {
            NoNull(entity);
            var names = columns.Split(',');
            var args = names.Select(n => typeof(T).GetProperty(n).GetValue(entity)).Append(typeof(T).GetProperty(key).GetValue(entity)).ToArray();
            string sql = "update " + table + " set " + string.Join(",", names.Select((n, i) => n + "=@p" + i)) + " where " + key + "=@p" + names.Length;
            return DbHelper.Execute(sql, args) > 0;
        }

        /// <summary>
        /// The rows of a tree in reading order: each row followed by its children (a row whose parent is missing counts as a root).
        /// </summary>
        public static List<T> TreeOrder<T>(List<T> all, Func<T, long> id, Func<T, long> parentId)
        {
            var ids = all.Select(id).ToHashSet();
            var list = new List<T>();
            void Add(T row) { list.Add(row); foreach (var child in all.Where(x => parentId(x) == id(row) && id(x) != id(row))) Add(child); }
            foreach (var root in all.Where(x => !ids.Contains(parentId(x)))) Add(root);
            return list;
        }

        /// <summary>
        /// A "like" filter on the keyword: the where fragment, and its value appended to args; "" when there is no keyword.
        /// </summary>
        public static string Like(string keyword, string column, List<object> args)
        {
            if (string.IsNullOrEmpty(keyword)) return "";
            args.Add("%" + keyword + "%");
            return " and " + column + " like @p" + (args.Count - 1);
        }

        /// <summary>
        /// An equality filter: the where fragment, and its value appended to args.
        /// </summary>
        public static string Eq(string column, object value, List<object> args)
        {
            args.Add(value);
            return " and " + column + "=@p" + (args.Count - 1);
        }

        /// <summary>
        /// DbHelper.GetPageList with a where built by Like/Eq (each starting with " and ").
        /// </summary>
        public static Ralvovo.Core.PageListInfo Page(Ralvovo.Core.PageListInfo info, string table, string fields, string where, string order, List<object> args)
        {
            return DbHelper.GetPageList(info, table, fields, where.StartsWith(" and ") ? where.Substring(5) : where, order, args.ToArray());
        }
    }
}
