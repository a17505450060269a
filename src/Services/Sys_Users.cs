using Microsoft.AspNetCore.Http;
using Ralvovo.Core;
using Ralvovo.Factory;
using Ralvovo.Model;

namespace Ralvovo.Services
{
    /// <summary>
    /// Members and administrators (table sys_users), their passwords and the login and sid cookies.
    /// </summary>
    public static class Sys_Users
    {
        public const long SuperAdminUid = 1;
        public const int SuperAdminGid = 2;
        private const string UidCookieName = "ralvovo_user";
        private const string SidCookieName = "ralvovo_sid";

        private static HttpContext Context => WebHelper.HttpContextAccessor.HttpContext;

        public static Sys_UsersInfo GetByUid(long uid) => DbHelper.GetById<Sys_UsersInfo>("sys_users", "uid", uid);

        public static Sys_UsersInfo GetByName(string username) => DbHelper.Get<Sys_UsersInfo>("sys_users", "username=@p0", username);

        public static Sys_UsersInfo GetByEmail(string email) => DbHelper.Get<Sys_UsersInfo>("sys_users", "email=@p0", email);

        public static Sys_UsersInfo GetByMobile(string mobile) => DbHelper.Get<Sys_UsersInfo>("sys_users", "mobile=@p0", mobile);

        public static string CreateUserPassword(string password, string salt) => SecureHelper.MD5(SecureHelper.MD5(password) + salt);

        public static bool UpdateUserRankByUid(long uid, int userrid) => DbHelper.Execute("update sys_users set userrid=@p0 where uid=@p1", userrid, uid) > 0;

        public static void UpdateUserLastVisit(long uid, DateTime time, string ip, int regionId)
        {
            DbHelper.Execute("update sys_userdetails set lastvisittime=@p0,lastvisitip=@p1,lastvisitrgid=@p2 where uid=@p3", time, ip, regionId, uid);
        }

        /// <summary>
        /// Writes the login cookie: the uid and password hash, encrypted with the secret key; days -1 keeps it for the browser session.
        /// </summary>
        public static void SetUserCookie(Sys_UsersInfo user, int days, string cookieDomain, string secretKey)
        {
            var options = new CookieOptions { HttpOnly = true, Path = "/" };
            if (days > 0) options.Expires = DateTimeOffset.Now.AddDays(days);
            if (!string.IsNullOrEmpty(cookieDomain)) options.Domain = cookieDomain;
            Context.Response.Cookies.Append(UidCookieName, SecureHelper.AESEncrypt(user.uid + "|" + user.password, secretKey), options);
        }

        /// <summary>
        /// The uid and password hash in the login cookie, (0, "") when there is none that decrypts.
        /// </summary>
        public static (long uid, string password) GetUserCookie()
        {
            string value = SecureHelper.AESDecrypt(Context.Request.Cookies[UidCookieName], ConfigHelper.GetSystemConfigInfo().SecretKey);
            var parts = value.Split('|');
            return parts.Length == 2 ? (TypeHelper.StringToLong(parts[0]), parts[1]) : (0, "");
        }

        public static long GetUidCookie() => GetUserCookie().uid;

        public static string GetSidCookie() => Context.Request.Cookies[SidCookieName] ?? "";

        public static void SetSidCookie(string sid) => Context.Response.Cookies.Append(SidCookieName, sid, new CookieOptions { HttpOnly = true, Path = "/" });

        /// <summary>
        /// Signs out: removes the login cookie, the session and the online row.
        /// </summary>
        public static void LoginOut(long uid, string sid)
        {
            Context.Response.Cookies.Delete(UidCookieName, new CookieOptions { Path = "/" });
            Sessions.Remove(sid);
            Sys_Onlineusers.DeleteBySid(sid);
        }

        public static bool UpdateUserPasswordByUid(long uid, string password) => DbHelper.Execute("update sys_users set password=@p0 where uid=@p1", password, uid) > 0;

        /// <summary>
        /// Closes a member's own account: the banned rank with no lift time, so it can no longer sign in.
        /// </summary>
        public static bool UpdateUnsubscribe(long uid) => DbHelper.Execute("update sys_users set userrid=1,liftbantime='9999-12-31 00:00:00' where uid=@p0", uid) > 0;

        /// <summary>
        /// Sets the member's mobile number, verified (it came with an SMS code).
        /// </summary>
        public static bool UpdateUserMobileByUid(long uid, string mobile) => DbHelper.Execute("update sys_users set mobile=@p0,verifymobile=1 where uid=@p1", mobile, uid) > 0;
        /// <summary>
        /// The uid of the account with this user name, email or mobile; 0 when there is none.
        /// </summary>
        public static long GetUidByAccountName(string accountName) =>
            Convert.ToInt64(DbHelper.Scalar("select uid from sys_users where username=@p0 or email=@p0 or mobile=@p0 order by uid limit 1", accountName ?? "") ?? 0L);

        /// <summary>
        /// Adds amount (negative to take money out) to the member's balance and logs the change with the balance given.
        /// </summary>
        public static bool BalanceChange(long uid, decimal amount, string ip, int changeType, int logType, decimal balance, string remark, int moduleCode, int platformCode)
        {
            if (DbHelper.Execute("update sys_users set money=money+@p0 where uid=@p1", amount, uid) < 1) return false;
            Sys_Users_BalanceLog.Add(uid, amount, balance, changeType, logType, remark, ip, moduleCode, platformCode);
            return true;
        }
    }
}
