/*
 * Manages download entries. The list pages them with each row's type name looked up from
 * site_downtype, and the other methods are single DbHelper calls keyed by id.
 */
using Ralvovo.Core;
using Ralvovo.Factory;
using Ralvovo.Model;
using Ralvovo.Model.Site;

namespace Ralvovo.Services.Site
{
    /// <summary>
    /// Downloads (table site_download), each of a download type (type_id).
    /// </summary>
    public static class Site_Download
    {
        private const string T = "site_download";

        public static PageListInfo GetPageList(PageListInfo info)
        {
            var args = new List<object>();
            // typename comes from a scalar subquery, so a row whose type_id matches no type still
            // appears, with a null typename.
            return SiteDb.Page(info, T + " d", "d.*,(select name from site_downtype t where t.id=d.type_id) as typename", SiteDb.Like(info.Key("keyword"), "d.name", args), "d.sort,d.id", args);
        }

        public static int Insert(Site_DownloadInfo info) => (int)DbHelper.Insert(T, info, "id");

        public static Site_DownloadInfo GetById(int id) => DbHelper.GetById<Site_DownloadInfo>(T, "id", id);

        public static bool Update(Site_DownloadInfo info) => DbHelper.Update(T, info, "id");

        public static bool DelById(int id) => DbHelper.DelById(T, "id", id);
    }
}
