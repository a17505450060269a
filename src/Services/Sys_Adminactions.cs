using Ralvovo.Factory;
using Ralvovo.Model;

namespace Ralvovo.Services
{
    /// <summary>
    /// The admin actions (area/controller/action rows of table sys_adminactions).
    /// </summary>
    public static class Sys_Adminactions
    {
        /// <summary>
        /// The actions granted to a user through its roles.
        /// </summary>
        public static List<Sys_AdminactionsInfo> GetListByUid(long uid)
        {
            return DbHelper.GetList<Sys_AdminactionsInfo>("sys_adminactions", "adminaid in(select ra.actionid from sys_adminroleaction ra join sys_adminroleuser ru on ru.roleid=ra.roleid where ru.uid=@p0)", "displayorder", uid);
        }
    }
}
