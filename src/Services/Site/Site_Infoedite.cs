/*
 * Manages column edit templates through single DbHelper calls keyed by id; the list adds no filter
 * of its own.
 */
using Ralvovo.Core;
using Ralvovo.Factory;
using Ralvovo.Model;
using Ralvovo.Model.Site;

namespace Ralvovo.Services.Site
{
    /// <summary>
    /// Column edit templates (table site_infoedite).
    /// </summary>
    public static class Site_Infoedite
    {
        private const string T = "site_infoedite";

        /// <summary>
        /// With an empty where, Page passes just the page's own where fragment, its leading " and "
        /// stripped, and sorts by the page's sort then id.
        /// </summary>
        public static PageListInfo GetPageList(PageListInfo info) => SiteDb.Page(info, T, "*", "", "id", new List<object>());

        public static int Insert(Site_InfoediteInfo info) => (int)DbHelper.Insert(T, info, "id");

        public static Site_InfoediteInfo GetById(int id) => DbHelper.GetById<Site_InfoediteInfo>(T, "id", id);

        public static bool Update(Site_InfoediteInfo info) => DbHelper.Update(T, info, "id");

        public static bool DelById(int id) => DbHelper.DelById(T, "id", id);
    }
}
