/*
 * Writes one row for each administrator operation and serves the admin list of those rows, paged
 * and filtered, with deletion by id. Add stamps each row with the server's local time, and
 * GetPageList reads its filters from the PageListInfo it fills.
 */
using Ralvovo.Factory;

namespace Ralvovo.Services
{
    /// <summary>
    /// What administrators did (table sys_adminoperatelogs).
    /// </summary>
    public static class Sys_Adminoperatelogs
    {
        public static void Add(long uid, string nickname, int admingid, string ip, string operation, string description)
        {
            // The values follow the column list, not the method's parameter order, so ip goes
            // sixth to match the ip column.
            DbHelper.Execute("insert into sys_adminoperatelogs(uid,nickname,admingid,operation,description,ip,operatetime) values(@p0,@p1,@p2,@p3,@p4,@p5,@p6)",
                uid, nickname, admingid, operation, description, ip, DateTime.Now);
        }

        /// <summary>
        /// A null array becomes an empty id list.
        /// </summary>
        public static void DeleteAdminOperateLogById(int[] ids) => DbHelper.DelByIds("sys_adminoperatelogs", "id", string.Join(",", ids ?? new int[0]));

        /// <summary>
        /// The logs, newest first: keyword in the operation, description or nickname; startTime and endTime when after
        /// 1970-01-01; uid when above 0.
        /// </summary>
        public static Ralvovo.Core.PageListInfo GetPageList(Ralvovo.Core.PageListInfo info)
        {
            var none = new DateTime(1970, 1, 2);
            // A value that is not a DateTime, or is before 1970-01-02, leaves that bound open:
            // start falls to DateTime.MinValue and end to DateTime.MaxValue.
            var start = info.whereKey["startTime"] is DateTime s && s >= none ? s : DateTime.MinValue;
            var end = info.whereKey["endTime"] is DateTime e && e >= none ? e : DateTime.MaxValue;
            long uid = Ralvovo.Core.TypeHelper.StringToLong(info.Key("uid"));
            // With uid 0 the @p3=0 test is true, so every user's rows pass.
            return DbHelper.GetPageList(info, "sys_adminoperatelogs", "*", "(operation like @p0 or description like @p0 or nickname like @p0) and operatetime>=@p1 and operatetime<=@p2 and (@p3=0 or uid=@p3)",
                "id desc", "%" + info.Key("keyword") + "%", start, end, uid);
        }
    }
}
