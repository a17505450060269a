using Ralvovo.Core;
using Ralvovo.Factory;
using Ralvovo.Model;

namespace Ralvovo.Services
{
    /// <summary>
    /// The failed logins for the admin: the rows the login writes through User_Loginfaillogs (table user_loginfaillogs).
    /// </summary>
    public static class Sys_Loginfail
    {
        public static Sys_LoginfailInfo GetById(long id) => DbHelper.GetById<Sys_LoginfailInfo>("user_loginfaillogs", "id", id);

        public static bool DelById(long id) => DbHelper.DelById("user_loginfaillogs", "id", id);

        /// <summary>
        /// Newest first; the keyword filters the IP.
        /// </summary>
        public static PageListInfo GetPageList(PageListInfo info) =>
            DbHelper.GetPageList(info, "user_loginfaillogs", "*", "loginip like @p0", "lastlogintime desc", "%" + info.Key("keyword") + "%");
    }
}
