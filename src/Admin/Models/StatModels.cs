using System.Data;
using Ralvovo.Core;

namespace Ralvovo.Web.Admin.Models
{
    /// <summary>
    /// One page of online users of a region.
    /// </summary>
    public class OnlineUserListModel
    {
        public PageModel PageModel { get; set; }
        public DataTable OnlineUserList { get; set; }
        public int ProvinceId { get; set; }
        public int CityId { get; set; }
        public int RegionId { get; set; }
    }

    /// <summary>
    /// Today's page views by hour.
    /// </summary>
    public class OnlineUserTrendModel
    {
        public DataTable PVStatList { get; set; }
    }

    /// <summary>
    /// Page views by browser and by OS.
    /// </summary>
    public class ClientStatModel
    {
        public DataTable BrowserStat { get; set; }
        public DataTable OSStat { get; set; }
    }

    /// <summary>
    /// Page views by province.
    /// </summary>
    public class RegionStatModel
    {
        public DataTable RegionStat { get; set; }
    }
}
