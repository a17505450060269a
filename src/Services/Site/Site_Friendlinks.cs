/*
 * Manages friend links. The list pages them by display order with an optional name keyword and
 * adds each link's type name from site_linktype, and the rest are single DbHelper calls keyed by
 * id.
 */
using Ralvovo.Core;
using Ralvovo.Factory;
using Ralvovo.Model;
using Ralvovo.Model.Site;

namespace Ralvovo.Services.Site
{
    /// <summary>
    /// Friend links (table site_friendlinks).
    /// </summary>
    public static class Site_Friendlinks
    {
        private const string T = "site_friendlinks";

        public static PageListInfo GetPageList(PageListInfo info)
        {
            var args = new List<object>();
            return SiteDb.Page(info, T + " f", "f.*,(select name from site_linktype t where t.id=f.type_id) as typename", SiteDb.Like(info.Key("keyword"), "f.name", args), "f.displayorder,f.id", args);
        }

        public static long Insert(Site_FriendlinksInfo info) => DbHelper.Insert(T, info, "id");

        public static Site_FriendlinksInfo GetById(long id) => DbHelper.GetById<Site_FriendlinksInfo>(T, "id", id);

        /// <summary>
        /// Unlike the type tables' updates, this passes no column list to DbHelper.Update.
        /// </summary>
        public static bool Update(Site_FriendlinksInfo info) => DbHelper.Update(T, info, "id");

        public static bool DelById(long id) => DbHelper.DelById(T, "id", id);
    }
}
