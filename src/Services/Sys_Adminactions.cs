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

        /// <summary>
        /// All admin actions (what the super administrator holds).
        /// </summary>
        public static List<Sys_AdminactionsInfo> GetListAction() => GetAdminActionList();

        public static List<Sys_AdminactionsInfo> GetAdminActionList() => DbHelper.GetList<Sys_AdminactionsInfo>("sys_adminactions", "", "displayorder,adminaid");

        /// <summary>
        /// The nodes that may have children (every type but 2, a plain action), in tree order: each node followed by its children.
        /// </summary>
        public static List<Sys_AdminactionsInfo> GetTreeNotAction()
        {
            var all = GetAdminActionList().Where(a => a.type != 2).ToList();
            var tree = new List<Sys_AdminactionsInfo>();
            void Add(long parentid)
            {
                foreach (var node in all.Where(a => a.parentid == parentid && !tree.Contains(a)).ToList())
                {
                    tree.Add(node);
                    Add(node.adminaid);
                }
            }
            Add(0);
            return tree;
        }

        public static Sys_AdminactionsInfo GetByAdminaid(long adminaid) => DbHelper.GetById<Sys_AdminactionsInfo>("sys_adminactions", "adminaid", adminaid);

        public static int GetCountByAreaControllerAction(string area, string controller, string action) => GetCountByAreaControllerActionNotid(area, controller, action, 0);

        /// <summary>
        /// How many other actions (adminaid not the one given) have that area, controller and action, in any case.
        /// </summary>
        public static int GetCountByAreaControllerActionNotid(string area, string controller, string action, long adminaid)
        {
            return DbHelper.Count("sys_adminactions", "lower(area)=lower(@p0) and lower(controller)=lower(@p1) and lower(action)=lower(@p2) and adminaid<>@p3", area, controller, action, adminaid);
        }

        /// <summary>
        /// Inserts the action; an adminaid of 0 is left to the database.
        /// </summary>
        public static bool Insert(Sys_AdminactionsInfo info)
        {
            Sys_Menu.DelAdminMenuJsFile();
            return DbHelper.Insert("sys_adminactions", info, "adminaid") > 0;
        }

        public static bool Update(Sys_AdminactionsInfo info)
        {
            Sys_Menu.DelAdminMenuJsFile();
            return DbHelper.Update("sys_adminactions", info, "adminaid");
        }

        /// <summary>
        /// Deletes the actions (comma list of ids) and takes them from the roles that held them.
        /// </summary>
        public static bool DelByIds(string adminaids)
        {
            Sys_Menu.DelAdminMenuJsFile();
            foreach (var id in Ralvovo.Core.StringHelper.SplitString(adminaids))
                DbHelper.Execute("delete from sys_adminroleaction where actionid=@p0", Ralvovo.Core.TypeHelper.StringToLong(id));
            return DbHelper.DelByIds("sys_adminactions", "adminaid", adminaids);
        }

        public static bool AdminActionDelByAdminAid(int adminaid) => DelByIds(adminaid.ToString());
    }
}
