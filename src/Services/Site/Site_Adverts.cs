using Ralvovo.Core;
using Ralvovo.Factory;
using Ralvovo.Model;
using Ralvovo.Model.Site;

namespace Ralvovo.Services.Site
{
    /// <summary>
    /// Adverts (table site_adverts) in advert positions.
    /// </summary>
    public static class Site_Adverts
    {
        private const string T = "site_adverts";

        /// <summary>
        /// One page of adverts; whereKey keyword (title), state (-1 all), adposid (0 all).
        /// </summary>
        public static PageListInfo GetPageList(PageListInfo info)
        {
            var args = new List<object>();
            string where = SiteDb.Like(info.Key("keyword"), "a.title", args);
            int state = TypeHelper.StringToInt(info.Key("state"), -1);
            if (state > -1) where += SiteDb.Eq("a.state", state, args);
            long adposid = TypeHelper.StringToLong(info.Key("adposid"), 0);
            if (adposid > 0) where += SiteDb.Eq("a.adposid", adposid, args);
            return SiteDb.Page(info, T + " a", "a.*,(select title from site_advertpositions p where p.adposid=a.adposid) as postitle", where, "a.displayorder,a.adid", args);
        }

        public static Site_AdvertsInfo GetById(long adid) => DbHelper.GetById<Site_AdvertsInfo>(T, "adid", adid);

        /// <summary>
        /// True when an advert other than adid has this title.
        /// </summary>
        public static bool GetByName(string title, long adid) => DbHelper.Count(T, "title=@p0 and adid<>@p1", title ?? "", adid) > 0;

        public static long Insert(Site_AdvertsInfo info) => DbHelper.Insert(T, info, "adid");

        public static bool Update(Site_AdvertsInfo info) => DbHelper.Update(T, info, "adid");

        public static bool DelById(long adid) => DbHelper.DelById(T, "adid", adid);

        /// <summary>
        /// The adverts shown now (state 0, inside their time) in a position, in display order.
        /// </summary>
        public static List<Site_AdvertsInfo> GetAdvertList(long adposid) => DbHelper.GetList<Site_AdvertsInfo>(T, "adposid=@p0 and state=0 and starttime<=@p1 and endtime>=@p1", "displayorder,adid", adposid, DateTime.Now);
    }
}
