using Ralvovo.Core;
using Ralvovo.Factory;
using Ralvovo.Model;

namespace Ralvovo.Services
{
    /// <summary>
    /// The actions each role holds (table sys_adminroleaction).
    /// </summary>
    public static class Sys_Adminroleaction
    {
        private const string Table = "sys_adminroleaction";

        /// <summary>
        /// Adds the rows; the administrators' menu scripts are written again when next needed.
        /// </summary>
        public static bool InsertByList(List<Sys_AdminroleactionInfo> list)
        {
            Sys_Menu.DelAdminMenuJsFile();
            return list.All(x => DbHelper.Insert(Table, x, "id") > 0);
        }

        public static List<Sys_AdminroleactionInfo> GetByRoleid(long roleid) => DbHelper.GetList<Sys_AdminroleactionInfo>(Table, "roleid=@p0", "sort", roleid);

        /// <summary>
        /// Deletes the role's rows whose action id is not in the comma list ("" deletes them all).
        /// </summary>
        public static bool DelByNoActionidsAndRoleid(long roleid, string actionIds)
        {
            Sys_Menu.DelAdminMenuJsFile();
            var ids = StringHelper.SplitString(actionIds).Select(x => TypeHelper.StringToLong(x)).ToList();
            return DbHelper.Execute("delete from " + Table + " where roleid=@p0" + (ids.Count == 0 ? "" : " and actionid not in(" + string.Join(",", ids) + ")"), roleid) > 0;
        }
    }
}
