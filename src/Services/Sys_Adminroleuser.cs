using Ralvovo.Core;
using Ralvovo.Factory;
using Ralvovo.Model;

namespace Ralvovo.Services
{
    /// <summary>
    /// The roles given to users (table sys_adminroleuser); the admin gate reads them.
    /// </summary>
    public static class Sys_Adminroleuser
    {
        private const string Table = "sys_adminroleuser";
        private const string Joined = "sys_adminroleuser x left join sys_users u on u.uid=x.uid left join sys_adminrole r on r.id=x.roleid";
        private const string Fields = "x.*,ifnull(u.nickname,'') as nickname,ifnull(r.name,'') as rolename";

        /// <summary>
        /// Makes the user's roles the ones in the comma list: drops the others, adds the missing ones.
        /// </summary>
        public static void InsertByUidAndRoleids(long uid, string roleIds, long adduid)
        {
            var ids = StringHelper.SplitString(roleIds).Select(x => TypeHelper.StringToLong(x)).Where(x => x > 0).Distinct().ToList();
            Sys_Menu.DelAdminMenuJsFile();
            DbHelper.Execute("delete from " + Table + " where uid=@p0" + (ids.Count == 0 ? "" : " and roleid not in(" + string.Join(",", ids) + ")"), uid);
            foreach (long roleid in ids.Where(x => GetCountByUidAndRoleid(uid, x) == 0))
                Insert(new Sys_AdminroleuserInfo { id = RandomHelper.GetId(), uid = uid, roleid = roleid, adduid = adduid, addtime = DateTime.Now });
        }

        public static Sys_AdminroleuserInfo GetById(long id) => DbHelper.GetById<Sys_AdminroleuserInfo>(Table, "id", id);

        public static Sys_AdminroleuserFullInfo GetFullById(long id)
        {
            var dt = DbHelper.Query("select " + Fields + " from " + Joined + " where x.id=@p0", id);
            return dt.Rows.Count == 0 ? null : DbHelper.ToEntity<Sys_AdminroleuserFullInfo>(dt.Rows[0]);
        }

        public static int GetCountByUidAndRoleid(long uid, long roleid) => DbHelper.Count(Table, "uid=@p0 and roleid=@p1", uid, roleid);

        /// <summary>
        /// The same count, leaving out row id (the row being edited).
        /// </summary>
        public static int GetCountByUidAndRoleid(long id, long uid, long roleid) => DbHelper.Count(Table, "uid=@p0 and roleid=@p1 and id<>@p2", uid, roleid, id);

        /// <summary>
        /// Insert, Update and DelById change rights: the administrators' menu scripts are written again when next needed.
        /// </summary>
        public static long Insert(Sys_AdminroleuserInfo info)
        {
            Sys_Menu.DelAdminMenuJsFile();
            return DbHelper.Insert(Table, info, "id");
        }

        public static bool Update(Sys_AdminroleuserInfo info)
        {
            Sys_Menu.DelAdminMenuJsFile();
            return DbHelper.Update(Table, info, "id");
        }

        public static bool DelById(long id)
        {
            Sys_Menu.DelAdminMenuJsFile();
            return DbHelper.DelById(Table, "id", id);
        }

        /// <summary>
        /// The links with the user's nickname and the role's name; keyword in either.
        /// </summary>
        public static PageListInfo GetPageList(PageListInfo info)
        {
            return DbHelper.GetPageList(info, Joined, Fields, "(u.nickname like @p0 or r.name like @p0)", "x.sort,x.id desc", "%" + info.Key("keyword") + "%");
        }

        /// <summary>
        /// The ids of the roles the user holds.
        /// </summary>
        public static List<long> GetRoleidsByUid(long uid) => DbHelper.GetList<Sys_AdminroleuserInfo>(Table, "uid=@p0", "sort", uid).Select(x => x.roleid).ToList();
    }
}
