using Ralvovo.Core;
using Ralvovo.Factory;
using Ralvovo.Model;
using Ralvovo.Model.Site;

namespace Ralvovo.Services.Site
{
    /// <summary>
    /// Site navigation (table site_navs), a tree by Pid.
    /// </summary>
    public static class Site_Navs
    {
        private const string T = "site_navs";

        /// <summary>
        /// One page of entries; whereKey attrgroupid (the parent, -1 all), keyword (name).
        /// </summary>
        public static PageListInfo GetPageList(PageListInfo info)
        {
            var args = new List<object>();
            string where = SiteDb.Like(info.Key("keyword"), "n.Name", args);
            long pid = TypeHelper.StringToLong(info.Key("attrgroupid"), -1);
            if (pid > -1) where += SiteDb.Eq("n.Pid", pid, args);
            return SiteDb.Page(info, T + " n", "n.*,(select Name from site_navs p where p.Id=n.Pid) as PName", where, "n.Pid,n.DisplayOrder,n.Id", args);
        }

        public static NavInfo GetNavById(long id) => DbHelper.GetById<NavInfo>(T, "Id", id);

        public static long CreateNav(NavInfo info) => DbHelper.Insert(T, info, "Id");

        /// <summary>
        /// The whole tree in order: each entry followed by its children.
        /// </summary>
        public static List<NavInfo> GetNavList() => SiteDb.TreeOrder(DbHelper.GetList<NavInfo>(T, "", "DisplayOrder,Id"), x => x.Id, x => x.Pid);

        /// <summary>
        /// Every entry under id, at any depth.
        /// </summary>
        public static List<NavInfo> GetSubNavList(long id) => DbHelper.GetList<NavInfo>(T, "Id in (with recursive sub(Id) as (select Id from site_navs where Pid=@p0 union select s.Id from site_navs s join sub on s.Pid=sub.Id) select Id from sub)", "DisplayOrder", id);

        /// <summary>
        /// Deletes the entry: 0 when it has children (nothing deleted), else 1.
        /// </summary>
        public static int DeleteNavById(long id)
        {
            if (DbHelper.Count(T, "Pid=@p0", id) > 0) return 0;
            DbHelper.DelById(T, "Id", id);
            return 1;
        }
    }
}
