using Ralvovo.Core;
using Ralvovo.Factory;
using Ralvovo.Model;

namespace Ralvovo.Services
{
    /// <summary>
    /// Members' personal verification records (table user_authself).
    /// </summary>
    public static class User_Authself
    {
        public static User_AuthselfInfo GetByAuthidAndUid(long authenId, long uid) => DbHelper.Get<User_AuthselfInfo>("user_authself", "authen_id=@p0 and user_id=@p1", authenId, uid);

        public static User_AuthselfInfo GetByUid(long uid) => DbHelper.Get<User_AuthselfInfo>("user_authself", "user_id=@p0", uid);

        /// <summary>
        /// The record follows the review of its request.
        /// </summary>
        public static bool UpdateState(long authenId, long uid, int state) =>
            DbHelper.Execute("update user_authself set ischeck=@p0 where authen_id=@p1 and user_id=@p2", state, authenId, uid) > 0;

        public static bool DelById(int id) => DbHelper.DelById("user_authself", "id", id);

        /// <summary>
        /// One page of records with the member's account name.
        /// </summary>
        public static PageListInfo GetPageList(PageListInfo info) =>
            DbHelper.GetPageList(info, "user_authself s left join sys_users u on u.uid=s.user_id", "s.*,ifnull(u.username,'') accountname", "", "s.id desc");

        public static bool UserInsert(User_AuthselfInfo info) => DbHelper.Insert("user_authself", info, "id") > 0;

        /// <summary>
        /// The member's new details over their record of this request (authen_id and user_id); the row id stays.
        /// </summary>
        public static bool UserUpdate(User_AuthselfInfo info)
        {
            var old = GetByAuthidAndUid(info.authen_id, info.user_id);
            if (old == null) return UserInsert(info);
            info.id = old.id;
            return DbHelper.Update("user_authself", info, "id");
        }
    }
}
