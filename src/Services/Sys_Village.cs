using Ralvovo.Core;
using Ralvovo.Factory;
using Ralvovo.Model;

namespace Ralvovo.Services
{
    /// <summary>
    /// Residential communities (小区, table sys_village).
    /// </summary>
    public static class Sys_Village
    {
        public static Sys_VillageInfo GetById(long id) => DbHelper.GetById<Sys_VillageInfo>("sys_village", "id", id);

        public static long Insert(Sys_VillageInfo info) => DbHelper.Insert("sys_village", info, "id");

        public static bool Update(Sys_VillageInfo info) => DbHelper.Update("sys_village", info, "id");

        public static bool DelById(long id) => DbHelper.DelById("sys_village", "id", id);

        /// <summary>
        /// The admin list ("adminPage"): each community with the name of its county.
        /// </summary>
        public static PageListInfo GetPageList(PageListInfo info) =>
            DbHelper.GetPageList(info, "sys_village v left join sys_regions r on r.regionid=v.countyid", "v.id,v.name,v.countyid,r.name as countyname,v.adress,v.houseprice,v.sort,v.createtime", "", "v.sort,v.id desc");
    }
}
