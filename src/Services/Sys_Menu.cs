using Ralvovo.Factory;
using Ralvovo.Model;

namespace Ralvovo.Services
{
    /// <summary>
    /// The back-office side menu (table sys_menu).
    /// </summary>
    public static class Sys_Menu
    {
        public static List<Sys_MenuInfo> GetAll() => DbHelper.GetList<Sys_MenuInfo>("sys_menu", "", "sort asc,id asc");

        public static long Insert(Sys_MenuInfo info) => DbHelper.Insert("sys_menu", info, "id");

        public static bool Update(Sys_MenuInfo info) => DbHelper.Update("sys_menu", info, "id");

        public static Sys_MenuInfo GetById(long id) => DbHelper.GetById<Sys_MenuInfo>("sys_menu", "id", id);

        public static bool UpdateIsshow(long id, int isshow) => SetField(id, "isshow", isshow);

        public static bool UpdateIslock(long id, int islock) => SetField(id, "islock", islock);

        private static bool SetField(long id, string field, int value)
        {
            DelAdminMenuJsFile();
            return DbHelper.Execute("update sys_menu set " + field + "=@p0 where id=@p1", value, id) > 0;
        }

        public static bool DelByIds(string ids)
        {
            DelAdminMenuJsFile();
            return DbHelper.DelByIds("sys_menu", "id", ids);
        }

        public static bool DelById(long id) => DelByIds(id.ToString());

        /// <summary>
        /// The folder of the menu scripts, under the web root.
        /// </summary>
        private static string MenuJsFolder => Ralvovo.Core.FileHelper.GetMapPath("/js/admin");

        /// <summary>
        /// Writes js/admin/menu_{uid}.js: the side menu of that administrator, which the admin layout loads. A menu shows
        /// when its address is an admin action in the list (the super administrator gets every menu); a menu without an
        /// address shows when something under it does.
        /// </summary>
        public static void CreateAdminMenuJsFile(long uid, List<Sys_AdminactionsInfo> actions)
        {
            WriteMenuJs("menu_" + uid + ".js", uid == Sys_Users.SuperAdminUid ? null : actions);
        }

        /// <summary>
        /// Writes js/admin/menu_group_{adminGid}.js: the side menu of the actions in the group's list (comma list of admin
        /// action ids); group 2 (super administrators) with an empty list gets every menu.
        /// </summary>
        public static void CreateUserGroupMenuJsFile(int adminGid, string actionlist)
        {
            var ids = Ralvovo.Core.StringHelper.SplitString(actionlist).Select(x => Ralvovo.Core.TypeHelper.StringToLong(x)).ToList();
            var actions = adminGid == Sys_Users.SuperAdminGid && ids.Count == 0 ? null : Sys_Adminactions.GetAdminActionList().Where(a => ids.Contains(a.adminaid)).ToList();
            WriteMenuJs("menu_group_" + adminGid + ".js", actions);
        }

        /// <summary>
        /// Deletes the administrators' menu scripts (they are written again when next needed).
        /// </summary>
        public static void DelAdminMenuJsFile()
        {
            if (!Directory.Exists(MenuJsFolder)) return;
            foreach (var file in Directory.GetFiles(MenuJsFolder, "menu_*.js").Where(f => !Path.GetFileName(f).StartsWith("menu_group_")))
                File.Delete(file);
        }

        /// <summary>
        /// The address of the administrator's menu script, written first when it is missing.
        /// </summary>
        public static string GetAdminMenuJsFile(long uid)
        {
            string file = Path.Combine(MenuJsFolder, "menu_" + uid + ".js");
            if (!File.Exists(file))
                CreateAdminMenuJsFile(uid, uid == Sys_Users.SuperAdminUid ? Sys_Adminactions.GetListAction() : Sys_Adminactions.GetListByUid(uid));
            return "/js/admin/menu_" + uid + ".js?v=" + File.GetLastWriteTimeUtc(file).Ticks;
        }

        private static void WriteMenuJs(string fileName, List<Sys_AdminactionsInfo> actions)
        {
            var menus = GetAll().Where(m => m.isshow == 1 && m.islock == 0).ToList();
            var granted = actions?.Where(a => a.area.ToLower() == "admin").Select(a => "/admin/" + a.controller.ToLower() + "/" + a.action.ToLower()).ToHashSet();
            bool Shown(Sys_MenuInfo m) => m.adress == ""
                ? menus.Any(c => c.fatherid == m.id && Shown(c))
                : granted == null || granted.Contains(m.adress.Split('?')[0].TrimEnd('/').ToLower());
            var list = menus.Where(Shown).Select(m => new { m.id, m.fatherid, m.name, m.adress }).ToList();
            Directory.CreateDirectory(MenuJsFolder);
            File.WriteAllText(Path.Combine(MenuJsFolder, fileName),
                "// The side menu, written by Sys_Menu. It replaces the menu of the element it stands in.\n"
                + "(function () {\n    var menus = " + Newtonsoft.Json.JsonConvert.SerializeObject(list) + ";\n"
                + "    function esc(s) { var d = document.createElement('div'); d.textContent = s; return d.innerHTML; }\n"
                + "    function draw(fatherid) {\n"
                + "        var items = menus.filter(function (m) { return m.fatherid === fatherid; });\n"
                + "        return items.length ? '<ul>' + items.map(function (m) { return '<li>' + (m.adress ? '<a href=\"' + esc(m.adress) + '\">' + esc(m.name) + '</a>' : '<b>' + esc(m.name) + '</b>') + draw(m.id) + '</li>'; }).join('') + '</ul>' : '';\n"
                + "    }\n"
                + "    var side = document.currentScript.parentNode;\n"
                + "    side.innerHTML = draw(0);\n"
                + "})();\n");
        }
    }
}
