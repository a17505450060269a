using Ralvovo.Core;
using Ralvovo.Factory;
using Ralvovo.Model.Site;

namespace Ralvovo.Services.Site
{
    /// <summary>
    /// What members did with articles (table site_newsactivity).
    /// </summary>
    public static class Site_Newsactivity
    {
        /// <summary>
        /// Records the activity; false when the member already did this type with this article.
        /// </summary>
        public static bool Add(long uid, long newsid, int type, string ip)
        {
            if (DbHelper.Count("site_newsactivity", "uid=@p0 and newsid=@p1 and type=@p2", uid, newsid, type) > 0)
                return false;
            return DbHelper.Insert("site_newsactivity", new Site_NewsactivityInfo { id = RandomHelper.GetId(), uid = uid, newsid = newsid, type = type, ip = ip ?? "", createtime = DateTime.Now }, "id") > 0;
        }

        /// <summary>
        /// One page of the member's likes (the activities that Api/Site/NewActivityAdd records), newest first, with the article's title.
        /// </summary>
        public static PageListInfo GetPageList(PageListInfo info, long uid) => DbHelper.GetPageList(info, "site_newsactivity a", "a.*,(select Title from site_news n where n.NewsId=a.newsid) as Title", "a.uid=@p0", "a.createtime desc,a.id desc", uid);
    }
}
