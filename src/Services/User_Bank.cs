using Ralvovo.Factory;
using Ralvovo.Model;

namespace Ralvovo.Services
{
    /// <summary>
    /// Members' bank accounts (table user_bank); every change names the owner's uid.
    /// </summary>
    public static class User_Bank
    {
        private const string T = "user_bank";

        public static void UpdateAllDefault(long uid, int value) => DbHelper.Execute("update user_bank set isdefault=@p1 where uid=@p0", uid, value);

        public static int Insert(User_BankInfo info) => DbHelper.Insert(T, info, "id") > 0 ? 1 : 0;

        /// <summary>
        /// Writes the form's fields into the owner's account (id and uid of the info).
        /// </summary>
        public static bool Update(User_BankInfo info) => DbHelper.Execute("update user_bank set bankid=@p2,username=@p3,bankname=@p4,bankdotname=@p5,bankcode=@p6,countyid=@p7,isdefault=@p8,description=@p9,sort=@p10,mobile=@p11 where id=@p0 and uid=@p1",
            info.id, info.uid, info.bankid, info.username ?? "", info.bankname ?? "", info.bankdotname ?? "", info.bankcode ?? "", info.countyid, info.isdefault, info.description ?? "", info.sort, info.mobile ?? "") > 0;

        public static bool DelByUidAndId(long uid, long id) => DbHelper.Execute("delete from user_bank where uid=@p0 and id=@p1", uid, id) > 0;

        public static User_BankInfo GetById(long id, long uid) => DbHelper.Get<User_BankInfo>(T, "id=@p0 and uid=@p1", id, uid);
    }
}
