using System.Collections;
using System.Data;

namespace Ralvovo.Core
{
    /// <summary>
    /// A list page request (index from 1, size, filters in whereKey, pageSource naming the list) and its result.
    /// </summary>
    public class PageListInfo
    {
        public int pageIndex { get; set; } = 1;

        public int pageSize { get; set; } = 20;

        public Hashtable whereKey { get; set; } = new Hashtable();

        public string pageSource { get; set; } = "";

        public int ret_AllCount { get; set; }

        public DataTable ret_Table { get; set; }

        /// <summary>
        /// The whereKey value as text, "" when absent.
        /// </summary>
        public string Key(string name) => whereKey[name]?.ToString() ?? "";

        /// <summary>
        /// A given SQL fragment starting with " and …", appended to the list's own filter (public site lists).
        /// </summary>
        public string where { get; set; } = "";

        /// <summary>
        /// A given order fragment ending with ", ", put before the list's own order key.
        /// </summary>
        public string sort { get; set; } = "";
        /// A cursor page (the Api's "solid" pages): -1 or a pageObj below 1 the first page, 0 the rows after the cursor
        /// pageObj in the list's order, 1 the rows before it.
        /// </summary>
        public int pageType { get; set; }

        public long pageObj { get; set; }

        /// <summary>
        /// 0 newest first, 1 oldest first.
        /// </summary>
        public int pageSortType { get; set; }
    }

    /// <summary>
    /// The pager of a list view.
    /// </summary>
    public class PageModel
    {
        public PageModel(int pageSize, int pageNumber, int totalCount)
        {
            PageSize = pageSize < 1 ? 15 : pageSize;
            TotalCount = totalCount < 0 ? 0 : totalCount;
            TotalPages = Math.Max(1, (TotalCount + PageSize - 1) / PageSize);
            PageNumber = pageNumber < 1 ? 1 : Math.Min(pageNumber, TotalPages);
        }

        public int PageSize { get; set; }

        public int PageNumber { get; set; }

        public int TotalCount { get; set; }

        public int TotalPages { get; set; }

        public int Page_version { get; set; }

        /// <summary>
        /// The list's address; the pager adds page=N to it.
        /// </summary>
        public string Page_url { get; set; } = "";
    }
}
