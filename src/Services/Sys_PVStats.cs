using System.Data;
using Ralvovo.Core;
using Ralvovo.Factory;

namespace Ralvovo.Services
{
    /// <summary>
    /// Page views (table sys_pvstats): one row a request, with the browser, OS and region when the performance settings ask for them.
    /// </summary>
    public static class Sys_PVStats
    {
        /// <summary>
        /// Records the current request.
        /// </summary>
        public static void Add(int regionId)
        {
            var config = ConfigHelper.GetSystemConfigInfo();
            DbHelper.Execute("insert into sys_pvstats(time,browser,os,regionid) values(@p0,@p1,@p2,@p3)", DateTime.Now,
                config.IsStatBrowser == 1 ? WebHelper.GetBrowserName() : "", config.IsStatOS == 1 ? WebHelper.GetOSName() : "", config.IsStatRegion == 1 ? regionId : -1);
        }

        /// <summary>
        /// Today's page views by hour ("00"…"23").
        /// </summary>
        public static DataTable GetTodayHourPVStatList() =>
            DbHelper.Query("select substr(time,12,2) as hour,count(*) as count from sys_pvstats where time>=@p0 group by hour order by hour", DateTime.Today);

        public static DataTable GetBrowserStat() => DbHelper.Query("select browser,count(*) as count from sys_pvstats where browser<>'' group by browser order by count desc");

        public static DataTable GetOSStat() => DbHelper.Query("select os,count(*) as count from sys_pvstats where os<>'' group by os order by count desc");

        /// <summary>
        /// Page views by province; a region the site could not tell counts as 未知.
        /// </summary>
        public static DataTable GetProvinceRegionStat() =>
            DbHelper.Query("select coalesce(p.name,'未知') as region,count(*) as count from sys_pvstats s left join sys_regions r on r.regionid=s.regionid"
                + " left join sys_regions p on p.regionid=(case when r.layer=1 then r.regionid else r.provinceid end) where s.regionid>=0 group by region order by count desc");
    }
}
