/*
 * Keeps members' favourite articles as rows pairing user_id with new_id. IsFavorite and DelById
 * look a pair up directly, Insert adds a row without checking for an existing pair, and both lists
 * read one member's rows newest first.
 */
using Ralvovo.Core;
using Ralvovo.Factory;
using Ralvovo.Model.Site;

namespace Ralvovo.Services.Site
{
    /// <summary>
    /// Members' favourite articles (table site_newsfavorite).
    /// </summary>
    public static class Site_Newsfavorite
    {
        private const string T = "site_newsfavorite";

        /// <summary>
        /// One page of the member's favourites, newest first, with the article's title.
        /// </summary>
        public static PageListInfo GetPageList(PageListInfo info, long uid) => DbHelper.GetPageList(info, T + " f", "f.*,(select Title from site_news n where n.NewsId=f.new_id) as Title", "f.user_id=@p0", "f.createTime desc,f.id desc", uid);

        public static List<Site_NewsfavoriteInfo> GetList(long uid) => DbHelper.GetList<Site_NewsfavoriteInfo>(T, "user_id=@p0", "createTime desc,id desc", uid);

        public static bool IsFavorite(long newsid, long uid) => DbHelper.Count(T, "new_id=@p0 and user_id=@p1", newsid, uid) > 0;

        /// <summary>
        /// Returns 1 when DbHelper.Insert gives a key above 0, else 0.
        /// </summary>
        public static int Insert(Site_NewsfavoriteInfo info) => DbHelper.Insert(T, info, "id") > 0 ? 1 : 0;

        /// <summary>
        /// Removes by article and member, not by row id, and returns true when at least one row
        /// went.
        /// </summary>
        public static bool DelById(long newsid, long uid) => DbHelper.Execute("delete from site_newsfavorite where new_id=@p0 and user_id=@p1", newsid, uid) > 0;
    }
}
