using Ralvovo.Core;
using Ralvovo.Factory;
using Ralvovo.Model;

namespace Ralvovo.Services
{
    /// <summary>
    /// API log records (table sys_apilog).
    /// </summary>
    public static class Sys_Apilog
    {
        public static Sys_ApilogInfo GetById(int id) => DbHelper.GetById<Sys_ApilogInfo>("sys_apilog", "id", id);

        public static long Insert(string ip, string remark) => DbHelper.Insert("sys_apilog", new Sys_ApilogInfo { ip = ip, remark = remark, createtime = DateTime.Now }, "id");

        public static bool Update(Sys_ApilogInfo info) => DbHelper.Update("sys_apilog", info, "id");

        public static bool DelByIds(string idList) => DbHelper.DelByIds("sys_apilog", "id", idList);

        /// <summary>
        /// Newest first; the keyword filters the remark and the IP.
        /// </summary>
        public static PageListInfo GetPageList(PageListInfo info) =>
            DbHelper.GetPageList(info, "sys_apilog", "*", "(remark like @p0 or ip like @p0)", "id desc", "%" + info.Key("keyword") + "%");
    }
}
