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
        /// DbHelper.GetPageList with a where built by Like/Eq (each starting with " and "), then the page's own given
        /// where and sort fragments (the public site's lists).
        /// </summary>
        public static Ralvovo.Core.PageListInfo Page(Ralvovo.Core.PageListInfo info, string table, string fields, string where, string order, List<object> args)
        {
            where += info.where;
            return DbHelper.GetPageList(info, table, fields, where.StartsWith(" and ") ? where.Substring(5) : where, info.sort + order, args.ToArray());
        }
    }
}
