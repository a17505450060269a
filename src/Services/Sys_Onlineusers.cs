using Ralvovo.Core;
using Ralvovo.Factory;

namespace Ralvovo.Services
{
    /// <summary>
    /// Who is on the site now (table sys_onlineusers): one row a session, refreshed on every request.
    /// </summary>
    public static class Sys_Onlineusers
    {
        private static DateTime Since => DateTime.Now.AddMinutes(-Math.Max(1, ConfigHelper.GetSystemConfigInfo().OnlineUserExpire));

        public static void Update(string sid, long uid, string nickname, string ip, int regionId)
        {
            if (DbHelper.Execute("update sys_onlineusers set uid=@p0,nickname=@p1,ip=@p2,regionid=@p3,updatetime=@p4 where sid=@p5", uid, nickname, ip, regionId, DateTime.Now, sid) == 0)
                DbHelper.Execute("insert into sys_onlineusers(uid,sid,nickname,ip,regionid,updatetime) values(@p0,@p1,@p2,@p3,@p4,@p5)", uid, sid, nickname, ip, regionId, DateTime.Now);
        }

        public static void DeleteBySid(string sid) => DbHelper.Execute("delete from sys_onlineusers where sid=@p0", sid);

        public static int GetOnlineUserCount() => DbHelper.Count("sys_onlineusers", "updatetime>@p0", Since);

        public static int GetOnlineGuestCount() => DbHelper.Count("sys_onlineusers", "uid=0 and updatetime>@p0", Since);

        /// <summary>
        /// Where the online users of a region are (column names prefixed with t): regionType 0 province, 1 city, 2 county; regionId 0 means everywhere.
        /// </summary>
        private static string RegionWhere(string t, int regionType, int regionId) => t + "updatetime>@p0" + (regionId < 1 ? ""
            : " and (" + t + "regionid=@p1 or " + t + "regionid in (select regionid from sys_regions where " + (regionType == 0 ? "provinceid" : regionType == 1 ? "cityid" : "regionid") + "=@p1))");

        public static int GetOnlineUserCount(int regionType, int regionId) => DbHelper.Count("sys_onlineusers", RegionWhere("", regionType, regionId), Since, regionId);

        /// <summary>
        /// One page of the online users of a region (as GetOnlineUserCount), latest first, with the region name.
        /// </summary>
        public static System.Data.DataTable GetOnlineUserList(int pageSize, int pageNumber, int regionType, int regionId) =>
            DbHelper.GetPageList(new PageListInfo { pageSize = pageSize, pageIndex = pageNumber }, "sys_onlineusers o left join sys_regions r on r.regionid=o.regionid",
                "o.olid,o.uid,o.nickname,o.ip,o.regionid,r.name as regionname,o.updatetime", RegionWhere("o.", regionType, regionId), "o.updatetime desc", Since, regionId).ret_Table;

        /// <summary>
        /// Whether the member uid is signed in on the session sid (its online row carries the uid).
        /// </summary>
        public static bool IsSignedIn(string sid, long uid) => uid > 0 && DbHelper.Count("sys_onlineusers", "sid=@p0 and uid=@p1", sid ?? "", uid) > 0;
    }
}
