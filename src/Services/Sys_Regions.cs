/*
 * Reads the region table by layer. Layer 1 rows are provinces. Cities (layer 2) and counties
 * (layer 3) are found through their parentid. Every list is ordered by regionid.
 */
using Ralvovo.Factory;
using Ralvovo.Model;

namespace Ralvovo.Services
{
    /// <summary>
    /// Provinces, cities and counties (table sys_regions).
    /// </summary>
    public static class Sys_Regions
    {
        public static Sys_RegionsInfo GetRegionById(int regionId) => DbHelper.GetById<Sys_RegionsInfo>("sys_regions", "regionid", regionId);

        public static List<Sys_RegionsInfo> GetProvinceList() => DbHelper.GetList<Sys_RegionsInfo>("sys_regions", "layer=1", "regionid");

        public static List<Sys_RegionsInfo> GetCityList(int provinceId) => DbHelper.GetList<Sys_RegionsInfo>("sys_regions", "layer=2 and parentid=@p0", "regionid", provinceId);

        public static List<Sys_RegionsInfo> GetCountyList(int cityId) => DbHelper.GetList<Sys_RegionsInfo>("sys_regions", "layer=3 and parentid=@p0", "regionid", cityId);
    }
}
