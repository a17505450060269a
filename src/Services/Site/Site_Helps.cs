using Ralvovo.Core;
using Ralvovo.Factory;
using Ralvovo.Model;
using Ralvovo.Model.Site;

namespace Ralvovo.Services.Site
{
    /// <summary>
    /// Helps (table site_helps); rows with pid 0 are the help categories.
    /// </summary>
    public static class Site_Helps
    {
        private const string T = "site_helps";

        /// <summary>
        /// One page of helps (not categories); whereKey pid (0 all categories), keyword (title).
        /// </summary>
        public static PageListInfo GetPageList(PageListInfo info)
        {
            var args = new List<object>();
            string where = SiteDb.Like(info.Key("keyword"), "h.title", args);
            long pid = TypeHelper.StringToLong(info.Key("pid"), 0);
            where += pid > 0 ? SiteDb.Eq("h.pid", pid, args) : " and h.pid>0";
            return SiteDb.Page(info, T + " h", "h.*,(select title from site_helps c where c.id=h.pid) as category", where, "h.pid,h.displayorder,h.id", args);
        }

        public static List<Site_HelpsInfo> GetAllByPid(int pid) => DbHelper.GetList<Site_HelpsInfo>(T, "pid=@p0", "displayorder,id", pid);

        public static int CreateHelp(Site_HelpsInfo info) => (int)DbHelper.Insert(T, info, "id");

        public static Site_HelpsInfo GetHelpById(int id) => DbHelper.GetById<Site_HelpsInfo>(T, "id", id);

        public static bool UpdateHelp(Site_HelpsInfo info) => DbHelper.Update(T, info, "id");

        public static bool DeleteHelpById(int id) => DbHelper.DelById(T, "id", id);

        public static bool UpdateHelpDisplayOrder(int id, int displayOrder) => DbHelper.Execute("update site_helps set displayorder=@p0 where id=@p1", displayOrder, id) > 0;

        /// <summary>
        /// The help article shown first: the first article (not a category) in display order, or null.
        /// </summary>
        public static Site_HelpsInfo GetHelpDefault() => DbHelper.Get<Site_HelpsInfo>(T, "pid>0 order by displayorder,id");
    }
}
