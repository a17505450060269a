/*
 * Keeps app release rows: single reads, inserts, deletes and a list paged by descending id.
 */
using Ralvovo.Core;
using Ralvovo.Factory;
using Ralvovo.Model;

namespace Ralvovo.Services
{
    /// <summary>
    /// App releases (table sys_appversion).
    /// </summary>
    public static class Sys_Appversion
    {
        public static Sys_AppversionInfo GetById(int id) => DbHelper.GetById<Sys_AppversionInfo>("sys_appversion", "id", id);

        public static long Insert(Sys_AppversionInfo info) => DbHelper.Insert("sys_appversion", info, "id");

        /// <summary>
        /// Updates what the edit form holds; createtime stays as it was.
        /// </summary>
        public static bool Update(Sys_AppversionInfo info)
        {
            // The columns are named one by one, so a field added to the entity is not saved until
            // it is added here. The result is true only when a row with info.id changed.
            return DbHelper.Execute("update sys_appversion set appType=@p0,versionCode=@p1,isMustUp=@p2,path=@p3,title=@p4,updateLog=@p5,releasetime=@p6 where id=@p7",
                info.appType, info.versionCode, info.isMustUp, info.path, info.title, info.updateLog, info.releasetime, info.id) > 0;
        }

        public static bool DelById(int id) => DbHelper.DelById("sys_appversion", "id", id);

        public static PageListInfo GetPageList(PageListInfo info) => DbHelper.GetPageList(info, "sys_appversion", "", "id desc");
    }
}
