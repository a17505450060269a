/*
 * Manages download types. The list pages them by sort then id with an optional name keyword, and
 * the rest are single DbHelper calls keyed by id.
 */
using Ralvovo.Core;
using Ralvovo.Factory;
using Ralvovo.Model;
using Ralvovo.Model.Site;

namespace Ralvovo.Services.Site
{
    /// <summary>
    /// Download types (table site_downtype).
    /// </summary>
    public static class Site_Downtype
    {
        private const string T = "site_downtype";

        public static PageListInfo GetPageList(PageListInfo info)
        {
            var args = new List<object>();
            // Rows with equal sort fall back to id, so their order is fixed from one page to the
            // next.
            return SiteDb.Page(info, T, "*", SiteDb.Like(info.Key("keyword"), "name", args), "sort,id", args);
        }

        /// <summary>
        /// The id that DbHelper.Insert returns is narrowed to int for callers.
        /// </summary>
        public static int Insert(Site_DowntypeInfo info) => (int)DbHelper.Insert(T, info, "id");

        public static Site_DowntypeInfo GetById(int id) => DbHelper.GetById<Site_DowntypeInfo>(T, "id", id);

        /// <summary>
        /// Writes the edited fields; the creation time stays.
        /// </summary>
        public static bool Update(Site_DowntypeInfo info) => DbHelper.Update(T, info, "id", "name,listimg,introduce,fatherid,sort,language,islock");

        public static bool DelById(int id) => DbHelper.DelById(T, "id", id);
    }
}
