using Ralvovo.Core;
using Ralvovo.Factory;
using Ralvovo.Model;

namespace Ralvovo.Services
{
    /// <summary>
    /// Members' verification requests (table user_authen) and their review.
    /// </summary>
    public static class User_Authen
    {
        public static User_AuthenInfo GetById(long id) => DbHelper.GetById<User_AuthenInfo>("user_authen", "id", id);

        /// <summary>
        /// Records the review: the new state, the note, the reviewer and the time.
        /// </summary>
        public static bool UpStateById(long id, string auditexplan, long auditUid, int state) =>
            DbHelper.Execute("update user_authen set state=@p0,auditexplan=@p1,audituid=@p2,audittime=@p3 where id=@p4", state, auditexplan, auditUid, DateTime.Now, id) > 0;

        /// <summary>
        /// One page of requests with the member's name and mobile: whereKey "state" (-1 = any) and "keyword"
        /// (in the member's name, mobile or email).
        /// </summary>
        public static PageListInfo GetPageList(PageListInfo info)
        {
            int state = TypeHelper.StringToInt(info.Key("state"), -1);
            string where = (state < 0 ? "1=1" : "a.state=@p1") + (info.Key("keyword") == "" ? "" : " and (u.username like @p0 or u.mobile like @p0 or u.email like @p0)");
            return DbHelper.GetPageList(info, "user_authen a left join sys_users u on u.uid=a.user_id", "a.*,ifnull(u.username,'') username,ifnull(u.mobile,'') mobile",
                where, "a.requesttime desc,a.id desc", "%" + info.Key("keyword") + "%", state);
        }

        public static User_AuthenInfo GetByUidAndAuthentype(long uid, int authentype) => DbHelper.Get<User_AuthenInfo>("user_authen", "user_id=@p0 and authentype=@p1", uid, authentype);

        public static bool Insert(User_AuthenInfo info) => DbHelper.Insert("user_authen", info, "id") > 0;

        public static bool Update(User_AuthenInfo info) => DbHelper.Update("user_authen", info, "id");
    }
}
