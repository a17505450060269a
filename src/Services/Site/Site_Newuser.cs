using Ralvovo.Core;
using Ralvovo.Factory;
using Ralvovo.Model;
using Ralvovo.Model.Site;

namespace Ralvovo.Services.Site
{
    /// <summary>
    /// Records waiting for an administrator's review (table site_newuser).
    /// </summary>
    public static class Site_Newuser
    {
        private const string T = "site_newuser";

        public static PageListInfo GetPageList(PageListInfo info) => SiteDb.Page(info, T + " n", "n.*,(select username from sys_users u where u.uid=n.uid) as username", "", "ischeck,id desc", new List<object>());

        public static Site_NewuserInfo GetById(int id) => DbHelper.GetById<Site_NewuserInfo>(T, "id", id);

        /// <summary>
        /// Writes the review of record info.id: ischeck, checktime, explanation, adminid, modulecode.
        /// </summary>
        public static bool Update(Site_NewuserInfo info) => DbHelper.Update(T, info, "id", "ischeck,checktime,explanation,adminid,modulecode");

        public static bool DelById(int id) => DbHelper.DelById(T, "id", id);
    }
}
