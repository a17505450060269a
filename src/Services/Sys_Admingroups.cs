using Ralvovo.Core;
using Ralvovo.Factory;
using Ralvovo.Model;

namespace Ralvovo.Services
{
    /// <summary>
    /// Admin groups (table sys_admingroups); 1 (administrator) and 2 (super administrator) are built in.
    /// </summary>
    public static class Sys_Admingroups
    {
        private const string Table = "sys_admingroups";

        public static Sys_AdmingroupsInfo GetAdminGroupById(int adminGid) => DbHelper.GetById<Sys_AdmingroupsInfo>(Table, "admingid", adminGid);

        /// <summary>
        /// The groups, keyword (when given) in the title.
        /// </summary>
        public static PageListInfo GetAdminGroupPage(PageListInfo info)
        {
            return DbHelper.GetPageList(info, Table, "*", "title like @p0", "admingid", "%" + info.Key("keyword") + "%");
        }

        /// <summary>
        /// The id of the group with that title, 0 when there is none.
        /// </summary>
        public static int GetAdminGroupIdByTitle(string title) => Convert.ToInt32(DbHelper.Scalar("select admingid from " + Table + " where title=@p0", title ?? "") ?? 0);

        public static void CreateAdminGroup(Sys_AdmingroupsInfo info) => DbHelper.Insert(Table, info, "admingid");

        public static void UpdateAdminGroup(Sys_AdmingroupsInfo info) => DbHelper.Update(Table, info, "admingid");

        /// <summary>
        /// Deletes the group: -2 for a built-in group (below 3), -1 while users are in it, else 1.
        /// </summary>
        public static int DeleteAdminGroupById(int adminGid)
        {
            if (adminGid < 3) return -2;
            if (DbHelper.Count("sys_users", "admingid=@p0", adminGid) > 0) return -1;
            DbHelper.DelById(Table, "admingid", adminGid);
            return 1;
        }
    }
}
