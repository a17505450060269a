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

        /// <summary>
        /// The user with its details (those are left at their defaults when the user has no details row).
        /// </summary>
        public static Sys_UsersFullInfo GetFullByUid(long uid)
        {
            var dt = DbHelper.Query("select d.*,u.* from sys_users u left join sys_userdetails d on d.uid=u.uid where u.uid=@p0", uid);
            return dt.Rows.Count == 0 ? null : DbHelper.ToEntity<Sys_UsersFullInfo>(dt.Rows[0]);
        }

        /// <summary>
        /// The user with its details, for the edit form.
        /// </summary>
        public static Sys_UsersFullInfo GetWithFullByUid(long uid) => GetFullByUid(uid);

        /// <summary>
        /// The administrators (admingid above 0) with their group's title; keyword (or searchKey) in the names, email or
        /// mobile, islogin when 0 or more.
        /// </summary>
        public static PageListInfo GetAdminPageList(PageListInfo info)
        {
            string keyword = info.whereKey.ContainsKey("searchKey") ? info.Key("searchKey") : info.Key("keyword");
            int islogin = info.whereKey.ContainsKey("islogin") ? TypeHelper.StringToInt(info.Key("islogin"), -1) : -1;
            return DbHelper.GetPageList(info, "sys_users u left join sys_admingroups g on g.admingid=u.admingid",
                "u.uid,u.username,u.nickname,u.email,u.mobile,u.admingid,ifnull(g.title,'') as grouptitle,u.islogin",
                "u.admingid>0 and (u.username like @p0 or u.nickname like @p0 or u.email like @p0 or u.mobile like @p0) and (@p1<0 or u.islogin=@p1)", "u.uid", "%" + keyword + "%", islogin);
        }

        /// <summary>
        /// All users with their rank's title; keyword in the names, email or mobile, userrid when above 0, islogin when 0 or more.
        /// </summary>
        public static PageListInfo GetUserPageList(PageListInfo info)
        {
            int userrid = TypeHelper.StringToInt(info.Key("userrid"));
            int islogin = info.whereKey.ContainsKey("islogin") ? TypeHelper.StringToInt(info.Key("islogin"), -1) : -1;
            return DbHelper.GetPageList(info, "sys_users u left join sys_userranks r on r.id=u.userrid",
                "u.uid,u.username,u.nickname,u.email,u.mobile,u.userrid,ifnull(r.title,'') as ranktitle,u.admingid,u.paycredits,u.money,u.islogin",
                "(u.username like @p0 or u.nickname like @p0 or u.email like @p0 or u.mobile like @p0) and (@p1=0 or u.userrid=@p1) and (@p2<0 or u.islogin=@p2)", "u.uid desc",
                "%" + info.Key("keyword") + "%", userrid, islogin);
        }

        public static bool InsertByList(List<Sys_UsersInfo> list) => list.All(x => Insert(x) > 0);

        /// <summary>
        /// Inserts the user (a uid of 0 is left to the database); returns the uid, 0 when the uid is taken.
        /// </summary>
        public static long Insert(Sys_UsersInfo info)
        {
            try { return DbHelper.Insert("sys_users", info, "uid"); }
            catch (Microsoft.Data.Sqlite.SqliteException) { return 0; }
        }

        public static bool Update(Sys_UsersInfo info) => DbHelper.Update("sys_users", info, "uid");

        /// <summary>
        /// Deletes the user with its details, roles and places in the organisation.
        /// </summary>
        public static bool DelByUid(long uid)
        {
            foreach (var table in new[] { "sys_userdetails", "sys_adminroleuser", "sys_userorganize" })
                DbHelper.Execute("delete from " + table + " where uid=@p0", uid);
            return DbHelper.DelById("sys_users", "uid", uid);
        }

        public static string GenerateUserSalt() => Guid.NewGuid().ToString("N").Substring(0, 6);

        public static bool IsExistUserName(string username) => GetUidByUserName(username) > 0;

        public static bool IsExistEmail(string email) => GetUidByEmail(email) > 0;

        public static bool IsExistMobile(string mobile) => GetUidByMobile(mobile) > 0;

        /// <summary>
        /// The uid of the user with that name, email or mobile; 0 when none has it, or when it is empty.
        /// </summary>
        public static long GetUidByUserName(string username) => GetUidBy("username", username);

        public static long GetUidByEmail(string email) => GetUidBy("email", email);

        public static long GetUidByMobile(string mobile) => GetUidBy("mobile", mobile);

        private static long GetUidBy(string column, string value) => string.IsNullOrEmpty(value) ? 0 : Convert.ToInt64(DbHelper.Scalar("select uid from sys_users where " + column + "=@p0", value) ?? 0L);

        /// <summary>
        /// The admin groups, title → admingid.
        /// </summary>
        public static System.Collections.Hashtable GetAdmingidHashtable()
        {
            var table = new System.Collections.Hashtable();
            foreach (var g in DbHelper.GetList<Sys_AdmingroupsInfo>("sys_admingroups", "", "admingid"))
                table[g.title] = g.admingid;
            return table;
        }

        /// <summary>
        /// Stores the comma list of the actions picked for the user.
        /// </summary>
        public static bool UserActionsCacheUpdateById(long uid, string actions) => DbHelper.Execute("update sys_users set actions=@p0 where uid=@p1", actions, uid) > 0;

        public static bool UpdateUserPasswordByUid(long uid, string password) => DbHelper.Execute("update sys_users set password=@p0 where uid=@p1", password, uid) > 0;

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

        /// <summary>
        /// Closes a member's own account: the banned rank with no lift time, so it can no longer sign in.
        /// </summary>
        public static bool UpdateUnsubscribe(long uid) => DbHelper.Execute("update sys_users set userrid=1,liftbantime='9999-12-31 00:00:00' where uid=@p0", uid) > 0;

        /// <summary>
        /// Sets the member's mobile number, verified (it came with an SMS code).
        /// </summary>
        public static bool UpdateUserMobileByUid(long uid, string mobile) => DbHelper.Execute("update sys_users set mobile=@p0,verifymobile=1 where uid=@p1", mobile, uid) > 0;

        /// <summary>
        /// Writes a member's own profile: nickname and avatar, and the details row (made when missing).
        /// </summary>
        public static bool UpdateFull(Sys_UsersFullInfo info)
        {
            DbHelper.Execute("insert or ignore into sys_userdetails(uid) values(@p0)", info.uid);
            DbHelper.Execute("update sys_userdetails set lastvisittime=@p1,lastvisitip=@p2,gender=@p3,realname=@p4,bday=@p5,idcard=@p6,regionid=@p7,address=@p8,bio=@p9 where uid=@p0",
                info.uid, info.lastvisittime, info.lastvisitip, info.gender, info.realname, info.bday, info.idcard, info.regionid, info.address, info.bio);
            return DbHelper.Execute("update sys_users set nickname=@p1,avatar=@p2 where uid=@p0", info.uid, info.nickname, info.avatar) > 0;
        }

        /// <summary>
        /// A token for an API client: the uid, the sid and the time of issue, encrypted with the system config's secret key.
        /// </summary>
        public static string CreateToken(long uid, string sid)
        {
            return SecureHelper.AESEncrypt(uid + "|" + sid + "|" + DateTime.Now.Ticks, ConfigHelper.GetSystemConfigInfo().SecretKey);
        }

        /// <summary>
        /// The time of the latest registration from the IP; 1970-01-01 when there is none.
        /// </summary>
        public static DateTime GetRegisterTimeByRegisterIP(string ip) => TypeHelper.StringToDateTime(DbHelper.Scalar("select max(registertime) from sys_userdetails where registerip=@p0", ip)?.ToString(), new DateTime(1970, 1, 1));

        /// <summary>
        /// Registers a member: its sys_users row and its sys_userdetails row.
        /// </summary>
        public static bool Insert(Sys_UsersFullInfo u)
        {
            int n = DbHelper.Execute("insert into sys_users(uid,username,email,mobile,password,userrid,admingid,nickname,avatar,paycredits,rankcredits,verifyemail,verifymobile,salt) values(@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12,@p13)",
                u.uid, u.username, u.email, u.mobile, u.password, u.userrid, u.admingid, u.nickname, u.avatar, u.paycredits, u.rankcredits, u.verifyemail, u.verifymobile, u.salt);
            return n > 0 && DbHelper.Execute("insert into sys_userdetails(uid,lastvisittime,lastvisitip,lastvisitrgid,registertime,registerip,registerrgid,gender,realname,bday,idcard,regionid,address,bio) values(@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12,@p13)",
                u.uid, u.lastvisittime, u.lastvisitip, u.lastvisitrgid, u.registertime, u.registerip, u.registerrgid, u.gender, u.realname, u.bday, u.idcard, u.regionid, u.address, u.bio) > 0;
        }
    }
}
