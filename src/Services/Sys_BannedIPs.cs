using System.Data;
using Ralvovo.Core;
using Ralvovo.Factory;
using Ralvovo.Model;

namespace Ralvovo.Services
{
    /// <summary>
    /// Banned IPs (table sys_bannedips): the admin list, and the check that refuses them on every request.
    /// </summary>
    public static class Sys_BannedIPs
    {
        private static string Filter(string ip) => string.IsNullOrWhiteSpace(ip) ? "" : "IP like @p0";

        public static int AdminGetBannedIPCount(string ip) => DbHelper.Count("sys_bannedips", Filter(ip), "%" + ip + "%");

        public static DataTable AdminGetBannedIPList(int pageSize, int pageNumber, string ip) =>
            DbHelper.GetPageList(new PageListInfo { pageSize = pageSize, pageIndex = pageNumber }, "sys_bannedips", "*", Filter(ip), "id desc", "%" + ip + "%").ret_Table;

        public static int GetBannedIPIdByIP(string ip) => ObjectHelper.ObjectToInt(DbHelper.Scalar("select id from sys_bannedips where IP=@p0", ip));

        public static long AddBannedIP(BannedIPInfo info) => DbHelper.Insert("sys_bannedips", info, "id");

        public static BannedIPInfo GetBannedIPById(int id) => DbHelper.GetById<BannedIPInfo>("sys_bannedips", "id", id);

        public static bool UpdateBannedIP(BannedIPInfo info) => DbHelper.Update("sys_bannedips", info, "id");

        public static bool DeleteBannedIPById(int[] idList) => DbHelper.DelByIds("sys_bannedips", "id", CommonHelper.IntArrayToString(idList));

        /// <summary>
        /// Whether the IP, or the block of its first three parts, is banned now.
        /// </summary>
        public static bool CheckIP(string ip) => DbHelper.Count("sys_bannedips", "LiftBanTime>@p1 and (IP=@p0 or @p0 like IP || '.%')", ip, DateTime.Now) > 0;
    }
}
