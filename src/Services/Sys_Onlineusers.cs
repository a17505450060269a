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
    }
}
