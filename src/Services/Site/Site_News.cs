using Ralvovo.Core;
using Ralvovo.Factory;
using Ralvovo.Model;
using Ralvovo.Model.Site;

namespace Ralvovo.Services.Site
{
    /// <summary>
    /// News articles (table site_news).
    /// </summary>
    public static class Site_News
    {
        private const string T = "site_news";

        /// <summary>
        /// One page of articles, newest first; whereKey keyword (title), isshow (0 all, 1 shown, 2 hidden), newstypeid (-1 all).
        /// </summary>
        public static PageListInfo GetPageList(PageListInfo info)
        {
            var args = new List<object>();
            string where = SiteDb.Like(info.Key("keyword"), "Title", args);
            int isshow = TypeHelper.StringToInt(info.Key("isshow"), 0);
            if (isshow > 0) where += SiteDb.Eq("IsShow", isshow == 1 ? 1 : 0, args);
            int newstypeid = TypeHelper.StringToInt(info.Key("newstypeid"), -1);
            if (newstypeid > 0) where += SiteDb.Eq("NewsTypeId", newstypeid, args);
            return SiteDb.Page(info, T + " n", "NewsId,NewsTypeId,(select Name from site_newstypes t where t.NewsTypeId=n.NewsTypeId) as TypeName,Title,IsShow,IsTop,IsHome,DisplayOrder,AddTime", where, "NewsId desc", args);
        }

        public static NewsInfo GetNewsById(long newsId) => DbHelper.GetById<NewsInfo>(T, "NewsId", newsId);

        /// <summary>
        /// The id of the article with this title, 0 when there is none.
        /// </summary>
        public static int AdminGetNewsIdByTitle(string title) => Convert.ToInt32(DbHelper.Scalar("select NewsId from site_news where Title=@p0 limit 1", title ?? "") ?? 0);

        public static int CreateNews(NewsInfo info) => (int)DbHelper.Insert(T, info, "NewsId");

        public static bool UpdateNews(NewsInfo info) => DbHelper.Update(T, info, "NewsId");

        public static bool DeleteNewsById(long newsId) => DbHelper.DelById(T, "NewsId", newsId);

        /// <summary>
        /// A cursor page of the shown articles on their time: pageObj and the rows' timekey are Unix seconds of AddTime;
        /// whereKey newstypeid filters when above 0.
        /// </summary>
        public static PageListInfo GetSolidPageByTime(PageListInfo info) => ApiSolidPage(info, "cast(strftime('%s',AddTime) as integer)");

        /// <summary>
        /// A cursor page of the shown articles on their id (pageObj = a NewsId); whereKey newstypeid filters when above 0.
        /// </summary>
        public static PageListInfo GetSolidPageById(PageListInfo info) => ApiSolidPage(info, "NewsId");

        private static PageListInfo ApiSolidPage(PageListInfo info, string key)
        {
            long newstypeid = TypeHelper.StringToLong(info.Key("newstypeid"), 0);
            return SolidPage.Get(info, T, "NewsId,NewsTypeId,Title,Subtitle,listImg,Url,IsTop,comment,reviews,AddTime,cast(strftime('%s',AddTime) as integer) as timekey",
                key, "IsShow=1" + (newstypeid > 0 ? " and NewsTypeId=@p0" : ""), newstypeid);
        }

        /// <summary>
        /// A member likes the article: its good-review count (reviews) goes up by one; false when there is no such article.
        /// </summary>
        public static bool SetLike(long newsid, long uid) => DbHelper.Execute("update site_news set reviews=reviews+1 where NewsId=@p0", newsid) > 0;
    }
}
