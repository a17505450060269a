using Ralvovo.Core;
using Ralvovo.Factory;
using Ralvovo.Model;

namespace Ralvovo.Services
{
    /// <summary>
    /// The details of the users (table sys_userdetails), one row a uid.
    /// </summary>
    public static class Sys_Userdetails
    {
        private const string Table = "sys_userdetails";

        public static long Insert(Sys_UserdetailsInfo info) => DbHelper.Insert(Table, info, "uid");

        public static Sys_UserdetailsInfo GetById(long uid) => DbHelper.GetById<Sys_UserdetailsInfo>(Table, "uid", uid);

        /// <summary>
        /// Saves the details; a user that has no details row yet gets one.
        /// </summary>
        public static bool Update(Sys_UserdetailsInfo info) => DbHelper.Update(Table, info, "uid") || Insert(info) > 0;

        /// <summary>
        /// The administrators with their real names, for the user pickers; keyword in the names, mobile or email.
        /// </summary>
        public static PageListInfo GetAdminPageList(PageListInfo info)
        {
            return DbHelper.GetPageList(info, "sys_users u left join sys_userdetails d on d.uid=u.uid", "u.uid,u.username,u.nickname,ifnull(d.realname,'') as realname,u.mobile,u.email",
                "u.admingid>0 and (u.username like @p0 or u.nickname like @p0 or d.realname like @p0 or u.mobile like @p0 or u.email like @p0)", "u.uid", "%" + info.Key("keyword") + "%");
        }
    }
}
