using Ralvovo.Core;
using Ralvovo.Factory;
using Ralvovo.Model.Site;

namespace Ralvovo.Services.Site
{
    /// <summary>
    /// Members' reading history (table site_newsbrowse).
    /// </summary>
    public static class Site_Newsbrowse
    {
        private const string T = "site_newsbrowse";

        /// <summary>
        /// A cursor page (on the article id) of whereKey "uid"'s history with the titles; "keyword" filters the title.
        /// </summary>
        public static PageListInfo ApiGetMySlidePage(PageListInfo info)
        {
            const string title = "(select Title from site_news n where n.NewsId=b.newsid)";
            string keyword = info.Key("keyword");
            return SolidPage.Get(info, T + " b", "b.*," + title + " as Title", "b.newsid", "b.uid=@p0" + (keyword == "" ? "" : " and " + title + " like @p1"), TypeHelper.StringToLong(info.Key("uid")), "%" + keyword + "%");
        }

        public static bool IsBrowse(long newsid, long uid) => DbHelper.Count(T, "newsid=@p0 and uid=@p1", newsid, uid) > 0;

        /// <summary>
        /// Counts one more reading and moves its time to now.
        /// </summary>
        public static bool UpdateCount(long newsid, long uid) => DbHelper.Execute("update site_newsbrowse set count=count+1,addtime=@p2 where newsid=@p0 and uid=@p1", newsid, uid, DateTime.Now) > 0;

        public static int Insert(Site_NewsbrowseInfo info) => DbHelper.Insert(T, info, "id") > 0 ? 1 : 0;
    }
}
