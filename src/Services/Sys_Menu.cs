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
    }
}
