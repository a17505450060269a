using Ralvovo.Core;
using Ralvovo.Factory;
using Ralvovo.Model;

namespace Ralvovo.Services
{
    /// <summary>
    /// Groupings (分类组织, table sys_grouping).
    /// </summary>
    public static class Sys_Grouping
    {
        public static Sys_GroupingInfo GetById(int id) => DbHelper.GetById<Sys_GroupingInfo>("sys_grouping", "id", id);

        public static long Insert(Sys_GroupingInfo info) => DbHelper.Insert("sys_grouping", info, "id");

        /// <summary>
        /// Updates what the edit form holds; createtime stays as it was.
        /// </summary>
        public static bool Update(Sys_GroupingInfo info)
        {
            // The values go in placeholder order with the id last as @p10, so a column added here
            // needs its value at the same place. False when no row has the id.
            return DbHelper.Execute("update sys_grouping set name=@p0,subtitle=@p1,remark=@p2,listimg=@p3,fatherid=@p4,islock=@p5,sort=@p6,istop=@p7,isshow=@p8,ishot=@p9 where id=@p10",
                info.name, info.subtitle, info.remark, info.listimg, info.fatherid, info.islock, info.sort, info.istop, info.isshow, info.ishot, info.id) > 0;
        }

        public static bool DelById(int id) => DbHelper.DelById("sys_grouping", "id", id);

        /// <summary>
        /// Top items first, then by sort, and the newest id among equal sorts. There is no filter.
        /// </summary>
        public static PageListInfo GetPageList(PageListInfo info) => DbHelper.GetPageList(info, "sys_grouping", "", "istop desc,sort,id desc");
    }
}
