/*
 * Reads and writes admin roles and joins each to its group's title for the list and detail pages.
 * DelById clears a role's action and user links before the role row, and first drops the admin
 * menu scripts.
 */
using Ralvovo.Core;
using Ralvovo.Factory;
using Ralvovo.Model;

namespace Ralvovo.Services
{
    /// <summary>
    /// Admin roles (table sys_adminrole).
    /// </summary>
    public static class Sys_Adminrole
    {
        private const string Table = "sys_adminrole";

        public static PageListInfo GetPageList(PageListInfo info)
        {
            // The left join keeps roles whose group row is missing, and ifnull gives them an empty
            // title instead of null.
            return DbHelper.GetPageList(info, "sys_adminrole r left join sys_admingroups g on g.admingid=r.groupid", "r.*,ifnull(g.title,'') as grouptitle",
                "r.name like @p0", "r.sort,r.id desc", "%" + info.Key("keyword") + "%");
        }

        /// <summary>
        /// The role with its group's title and the ids of its actions.
        /// </summary>
        public static Sys_AdminroleFullInfo GetFullById(long id)
        {
            // group_concat gathers the action ids into one comma string, e.g. 3,7,12, and a role
            // with no actions gets an empty string.
            var dt = DbHelper.Query("select r.*,ifnull(g.title,'') as grouptitle,ifnull((select group_concat(actionid) from sys_adminroleaction where roleid=r.id),'') as rolevalues"
                + " from sys_adminrole r left join sys_admingroups g on g.admingid=r.groupid where r.id=@p0", id);
            // When no role has this id, null is returned rather than an empty entity.
            return dt.Rows.Count == 0 ? null : DbHelper.ToEntity<Sys_AdminroleFullInfo>(dt.Rows[0]);
        }

        public static Sys_AdminroleInfo GetById(long id) => DbHelper.GetById<Sys_AdminroleInfo>(Table, "id", id);

        public static long Insert(Sys_AdminroleInfo info) => DbHelper.Insert(Table, info, "id");

        public static bool Update(Sys_AdminroleInfo info) => DbHelper.Update(Table, info, "id");

        /// <summary>
        /// Deletes the role with its actions and its users' links to it.
        /// </summary>
        public static bool DelById(long id)
        {
            Sys_Menu.DelAdminMenuJsFile();
            // The link rows go before the role row, so no action or user stays tied to a role id
            // that no longer exists.
            DbHelper.Execute("delete from sys_adminroleaction where roleid=@p0", id);
            DbHelper.Execute("delete from sys_adminroleuser where roleid=@p0", id);
            return DbHelper.DelById(Table, "id", id);
        }
    }
}
