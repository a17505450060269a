/*
 * Counts failed logins per IP, one row per IP: a failure within 15 minutes of the last counted one
 * adds to the row, and a later one starts the count again at 1.
 */
using Ralvovo.Factory;

namespace Ralvovo.Services
{
    /// <summary>
    /// Failed logins by IP (table user_loginfaillogs); a count older than 15 minutes no longer counts.
    /// </summary>
    public static class User_Loginfaillogs
    {
        public static int GetLoginFailTimesByIp(string ip)
        {
            var count = DbHelper.Scalar("select failtimes from user_loginfaillogs where loginip=@p0 and lastlogintime>@p1", ip, DateTime.Now.AddMinutes(-15));
            return count == null ? 0 : Convert.ToInt32(count);
        }

        public static void AddLoginFailTimes(string ip, DateTime time)
        {
            // Example: failures at 10:00 and 10:05 give 2; one at 10:25 finds no row newer than
            // 10:10, so the count restarts.
            if (GetLoginFailTimesByIp(ip) > 0)
                DbHelper.Execute("update user_loginfaillogs set failtimes=failtimes+1,lastlogintime=@p0 where loginip=@p1", time, ip);
            else
            {
                // Clears the stale row first, so the IP keeps a single row.
                DeleteLoginFailLogByIP(ip);
                DbHelper.Execute("insert into user_loginfaillogs(loginip,failtimes,lastlogintime) values(@p0,1,@p1)", ip, time);
            }
        }

        public static void DeleteLoginFailLogByIP(string ip) => DbHelper.Execute("delete from user_loginfaillogs where loginip=@p0", ip);
    }
}
