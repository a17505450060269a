using Ralvovo.Core;

namespace Ralvovo.Factory
{
    /// <summary>
    /// Cursor pages for the Api ("solid" pages): the rows next to the cursor PageListInfo.pageObj on a key column.
    /// </summary>
    public static class SolidPage
    {
        /// <summary>
        /// Fills ret_AllCount (all rows of the where) and ret_Table: pageSize rows ordered on key (descending unless
        /// pageSortType is 1); when pageObj is 1 or more and pageType is 0 or 1, only the rows after (0) or before (1) it.
        /// </summary>
        public static PageListInfo Get(PageListInfo info, string table, string fields, string key, string where, params object[] args)
        {
            bool asc = info.pageSortType == 1;
            string w = string.IsNullOrEmpty(where) ? "1=1" : where;
            info.ret_AllCount = DbHelper.Count(table, w, args);
            var all = args.ToList();
            if (info.pageObj > 0 && (info.pageType == 0 || info.pageType == 1))
            {
                w += " and " + key + ((info.pageType == 0) != asc ? " < " : " > ") + "@p" + all.Count;
                all.Add(info.pageObj);
            }
            int size = info.pageSize < 1 ? 20 : info.pageSize;
            info.ret_Table = DbHelper.Query("select " + fields + " from " + table + " where " + w + " order by " + key + (asc ? " asc" : " desc") + " limit " + size, all.ToArray());
            return info;
        }
    }
}
