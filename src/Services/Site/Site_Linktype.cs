/*
 * Manages friend-link types through single DbHelper calls keyed by id, listing them by sort then
 * id with no keyword filter.
 */
using Ralvovo.Core;
using Ralvovo.Factory;
using Ralvovo.Model;
using Ralvovo.Model.Site;

namespace Ralvovo.Services.Site
{
    /// <summary>
    /// Friend-link types (table site_linktype).
    /// </summary>
    public static class Site_Linktype
    {
        private const string T = "site_linktype";

        /// <summary>
        /// Only the page's own where fragment filters this list, since no keyword is read from the
        /// page.
        /// </summary>
        public static PageListInfo GetPageList(PageListInfo info) => SiteDb.Page(info, T, "*", "", "sort,id", new List<object>());

        /// <summary>
        /// The id that DbHelper.Insert returns is narrowed to int.
        /// </summary>
        public static int Insert(Site_LinktypeInfo info) => (int)DbHelper.Insert(T, info, "id");

        public static Site_LinktypeInfo GetById(int id) => DbHelper.GetById<Site_LinktypeInfo>(T, "id", id);

        /// <summary>
        /// Writes the edited fields; the creation time stays.
        /// </summary>
        public static bool Update(Site_LinktypeInfo info) => DbHelper.Update(T, info, "id", "name,listimg,introduce,father_id,sort,islock,iscandel");

        public static bool DelById(int id) => DbHelper.DelById(T, "id", id);
    }
}
