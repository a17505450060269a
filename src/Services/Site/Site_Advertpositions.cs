/*
 * Stores and reads advert positions. The admin list pages them through SiteDb with an optional
 * title keyword, and every other method maps one DbHelper call onto the table, keyed by adposid.
 */
using Ralvovo.Core;
using Ralvovo.Factory;
using Ralvovo.Model;
using Ralvovo.Model.Site;

namespace Ralvovo.Services.Site
{
    /// <summary>
    /// Advert positions (table site_advertpositions).
    /// </summary>
    public static class Site_Advertpositions
    {
        private const string T = "site_advertpositions";

        public static PageListInfo GetPageList(PageListInfo info)
        {
            var args = new List<object>();
            // A keyword of "top" puts "%top%" into args and yields the filter "title like @p0"
            // once Page strips the leading " and ".
            return SiteDb.Page(info, T, "*", SiteDb.Like(info.Key("keyword"), "title", args), "displayorder,adposid", args);
        }

        public static List<Site_AdvertpositionsInfo> GetAllAdvertPosition() => DbHelper.GetList<Site_AdvertpositionsInfo>(T, "", "displayorder,adposid");

        public static Site_AdvertpositionsInfo GetById(long adposid) => DbHelper.GetById<Site_AdvertpositionsInfo>(T, "adposid", adposid);

        public static long Insert(Site_AdvertpositionsInfo info) => DbHelper.Insert(T, info, "adposid");

        public static bool Update(Site_AdvertpositionsInfo info) => DbHelper.Update(T, info, "adposid");

        public static bool DelById(long adposid) => DbHelper.DelById(T, "adposid", adposid);
    }
}
