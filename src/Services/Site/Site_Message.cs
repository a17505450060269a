using Ralvovo.Core;
using Ralvovo.Factory;
using Ralvovo.Model;
using Ralvovo.Model.Site;

namespace Ralvovo.Services.Site
{
    /// <summary>
    /// Guestbook messages (table site_message).
    /// </summary>
    public static class Site_Message
    {
        private const string T = "site_message";

        public static PageListInfo GetPageList(PageListInfo info)
        {
            var args = new List<object>();
            return SiteDb.Page(info, T, "id,title,userName,email,phone,islook,source,createtime", SiteDb.Like(info.Key("keyword"), "title", args), "createtime desc,id desc", args);
        }

        public static long Insert(Site_MessageInfo info) => DbHelper.Insert(T, info, "id");

        public static Site_MessageInfo GetById(long id) => DbHelper.GetById<Site_MessageInfo>(T, "id", id);

        /// <summary>
        /// Writes the fields of the admin form; the time, the sender's account and module stay.
        /// </summary>
        public static bool Update(Site_MessageInfo info) => DbHelper.Update(T, info, "id", "title,contents,userName,email,phone,islook,source");

        public static bool DelById(long id) => DbHelper.DelById(T, "id", id);
    }
}
