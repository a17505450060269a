using Ralvovo.Core;
using Ralvovo.Factory;
using Ralvovo.Model;
using Ralvovo.Model.Site;

namespace Ralvovo.Services.Site
{
    /// <summary>
    /// Files attached to news articles (table site_newsfile).
    /// </summary>
    public static class Site_Newsfile
    {
        private const string T = "site_newsfile";

        /// <summary>
        /// One page of files by sort; whereKey newsid (0 all), keyword (name or title), fileType (-1 all).
        /// </summary>
        public static PageListInfo GetPageList(PageListInfo info)
        {
            var args = new List<object>();
            string where = SiteDb.Like(info.Key("keyword"), "name||' '||title", args);
            long newsid = TypeHelper.StringToLong(info.Key("newsid"), 0);
            if (newsid > 0) where += SiteDb.Eq("article_id", newsid, args);
            int fileType = TypeHelper.StringToInt(info.Key("fileType"), -1);
            if (fileType > -1) where += SiteDb.Eq("type", fileType, args);
            return SiteDb.Page(info, T, "*", where, "sort,id", args);
        }

        public static long Insert(Site_NewsfileInfo info) => DbHelper.Insert(T, info, "id");

        public static Site_NewsfileInfo GetById(long id) => DbHelper.GetById<Site_NewsfileInfo>(T, "id", id);

        /// <summary>
        /// The file id of article newsId.
        /// </summary>
        public static Site_NewsfileInfo GetById(long newsId, long id) => DbHelper.Get<Site_NewsfileInfo>(T, "article_id=@p0 and id=@p1", newsId, id);

        public static bool Update(Site_NewsfileInfo info) => DbHelper.Update(T, info, "id");

        public static bool DelById(long id) => DbHelper.DelById(T, "id", id);
    }
}
