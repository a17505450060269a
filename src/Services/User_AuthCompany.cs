using Ralvovo.Core;
using Ralvovo.Factory;
using Ralvovo.Model;

namespace Ralvovo.Services
{
    /// <summary>
    /// Members' company verification records (table user_authcompany), keyed by the id of their request (authen_id).
    /// </summary>
    public static class User_AuthCompany
    {
        public static User_AuthCompanyInfo GetById(decimal id) => DbHelper.GetById<User_AuthCompanyInfo>("user_authcompany", "authen_id", id);

        public static User_AuthCompanyInfo GetByUid(long uid) => DbHelper.Get<User_AuthCompanyInfo>("user_authcompany", "user_id=@p0", uid);

        /// <summary>
        /// The record follows the review of its request.
        /// </summary>
        public static bool UpdateState(long authenId, long uid, int state) =>
            DbHelper.Execute("update user_authcompany set ischeck=@p0 where authen_id=@p1 and user_id=@p2", state, authenId, uid) > 0;

        /// <summary>
        /// An administrator adds a record for a member: its company verification request is made with it.
        /// </summary>
        public static bool InsertByAdmin(User_AuthCompanyInfo info)
        {
            var authen = new User_AuthenInfo { id = RandomHelper.GetId(), user_id = info.user_id, authentype = (int)User_AuthenInfo.AuthenTypeMenu.CompanyAuthen, requesttime = DateTime.Now, state = info.ischeck, audittime = new DateTime(1970, 1, 1) };
            DbHelper.Insert("user_authen", authen, "id");
            info.authen_id = authen.id;
            return DbHelper.Insert("user_authcompany", info) > 0;
        }

        /// <summary>
        /// Saves the record of info.authen_id; a regtime not given keeps the stored one.
        /// </summary>
        public static bool Update(User_AuthCompanyInfo info)
        {
            if (info.regtime == default) info.regtime = GetById(info.authen_id)?.regtime ?? info.regtime;
            return DbHelper.Update("user_authcompany", info, "authen_id");
        }

        public static bool DelById(long id) => DbHelper.DelById("user_authcompany", "authen_id", id);

        /// <summary>
        /// One page of records with the member's account name.
        /// </summary>
        public static PageListInfo GetPageList(PageListInfo info) =>
            DbHelper.GetPageList(info, "user_authcompany c left join sys_users u on u.uid=c.user_id", "c.*,ifnull(u.username,'') accountname", "", "c.regtime desc");

        public static bool InsertByUser(User_AuthCompanyInfo info) => DbHelper.Insert("user_authcompany", info) > 0;
    }
}
