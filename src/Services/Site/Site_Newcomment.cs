using Ralvovo.Core;
using Ralvovo.Factory;
using Ralvovo.Model;
using Ralvovo.Model.Site;

namespace Ralvovo.Services.Site
{
    /// <summary>
    /// Comments on news articles (table site_newcomment); verifycode is the review state.
    /// </summary>
    public static class Site_Newcomment
    {
        private const string T = "site_newcomment";

        /// <summary>
        /// One page of comments, newest first; whereKey keyword (nickname or message), verifycode (-1 all).
        /// </summary>
        public static PageListInfo AdminGetPageList(PageListInfo info)
        {
            var args = new List<object>();
            string where = SiteDb.Like(info.Key("keyword"), "nickname||' '||message", args);
            int verifycode = TypeHelper.StringToInt(info.Key("verifycode"), -1);
            if (verifycode > -1) where += SiteDb.Eq("verifycode", verifycode, args);
            return SiteDb.Page(info, T, "*", where, "id desc", args);
        }

        public static long Insert(Site_NewcommentInfo info) => DbHelper.Insert(T, info, "id");

        public static Site_NewcommentInfo GetById(int id) => DbHelper.GetById<Site_NewcommentInfo>(T, "id", id);

        /// <summary>
        /// Writes the edited fields; the review state stays.
        /// </summary>
        public static bool Update(Site_NewcommentInfo info) => DbHelper.Update(T, info, "id", "nid,uid,nickname,parentid,message,reviewtime,zancount,capingcount,ip");

        public static bool DelById(long id) => DbHelper.DelById(T, "id", id);

        public static bool UpdateVerifycode(long id, int verifycode) => DbHelper.Execute("update site_newcomment set verifycode=@p0 where id=@p1", verifycode, id) > 0;
    }
}
