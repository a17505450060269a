using Ralvovo.Core;
using Ralvovo.Factory;
using Ralvovo.Model;

namespace Ralvovo.Services
{
    /// <summary>
    /// Private messages between members (table user_msg).
    /// </summary>
    public static class User_Msg
    {
        private const string T = "user_msg";
        private const string Fields = "id,title,contents,senduid,(select nickname from sys_users u where u.uid=m.senduid) as sendnickname,createtime,receiveisread,receivereadtime";

        public static int Insert(User_MsgInfo info) => DbHelper.Insert(T, info, "id") > 0 ? 1 : 0;

        /// <summary>
        /// Deletes a message from the receiver's box (marks it deleted for the receiver uid only).
        /// </summary>
        public static bool DelById(long id, long uid) => DbHelper.Execute("update user_msg set receiveisdel=1 where id=@p0 and receiveuid=@p1", id, uid) > 0;

        public static bool UpdateReadByReceive(long id, long uid) => DbHelper.Execute("update user_msg set receiveisread=@p2,receivereadtime=@p3 where id=@p0 and receiveuid=@p1 and receiveisdel=0", id, uid, (int)MsgReceiveisread.已读, DateTime.Now) > 0;

        public static User_MsgInfo GetByIdAndReceiveuid(long id, long uid) => DbHelper.Get<User_MsgInfo>(T, "id=@p0 and receiveuid=@p1 and receiveisdel=0", id, uid);

        /// <summary>
        /// One page of the messages to whereKey "uid", newest first; "receiveisread" and "receiveisdel" filter when 0 or more.
        /// </summary>
        public static PageListInfo ApiGetMyNumberPage(PageListInfo info)
        {
            var args = new List<object> { TypeHelper.StringToLong(info.Key("uid")) };
            string where = "receiveuid=@p0";
            foreach (var flag in new[] { "receiveisread", "receiveisdel" })
            {
                int value = TypeHelper.StringToInt(info.Key(flag), -1);
                if (value < 0) continue;
                where += " and " + flag + "=@p" + args.Count;
                args.Add(value);
            }
            return DbHelper.GetPageList(info, T + " m", Fields, where, "id desc", args.ToArray());
        }

        /// <summary>
        /// A cursor page (on the id) of the undeleted messages to whereKey "uid"; "type" (receive type) filters when 0 or more.
        /// </summary>
        public static PageListInfo ApiGetMySolidPage(PageListInfo info)
        {
            int type = TypeHelper.StringToInt(info.Key("type"), -1);
            return SolidPage.Get(info, T + " m", Fields, "id", "receiveuid=@p0 and receiveisdel=0" + (type >= 0 ? " and receivetype=@p1" : ""), TypeHelper.StringToLong(info.Key("uid")), type);
        }
    }
}
