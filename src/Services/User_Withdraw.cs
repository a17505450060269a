using Ralvovo.Core;
using Ralvovo.Factory;
using Ralvovo.Model;

namespace Ralvovo.Services
{
    /// <summary>
    /// Members' withdrawals (table user_withdraw).
    /// </summary>
    public static class User_Withdraw
    {
        public static User_WithdrawInfo GetById(long id) => DbHelper.GetById<User_WithdrawInfo>("user_withdraw", "id", id);

        public static int Insert(User_WithdrawInfo info) => DbHelper.Insert("user_withdraw", NullText.Fill(info), "id") > 0 ? 1 : 0;

        /// <summary>
        /// The administrator's edit: every field but the member and the void flag. Returns the rows changed.
        /// </summary>
        public static int UpdateByAd(User_WithdrawInfo info)
        {
            NullText.Fill(info);
            return DbHelper.Execute("update user_withdraw set type=@p0,companyname=@p1,outletsname=@p2,username=@p3,mobile=@p4,cardnumber=@p5,applytime=@p6,state=@p7,transfertype=@p8,"
                + "transfercode=@p9,transfertime=@p10,transferimg=@p11,remark=@p12,sort=@p13,money=@p14 where id=@p15",
                info.type, info.companyname, info.outletsname, info.username, info.mobile, info.cardnumber, info.applytime, info.state, info.transfertype,
                info.transfercode, info.transfertime, info.transferimg, info.remark, info.sort, info.money, info.id);
        }

        public static bool DelById(long id) => DbHelper.DelById("user_withdraw", "id", id);

        public static bool SetInvalid(long id, int isinvalid) => DbHelper.Execute("update user_withdraw set isinvalid=@p0 where id=@p1", isinvalid, id) > 0;

        /// <summary>
        /// One page of withdrawals, newest first, with the member's account name.
        /// </summary>
        public static PageListInfo GetPageList(PageListInfo info) =>
            DbHelper.GetPageList(info, "user_withdraw w left join sys_users u on u.uid=w.uid", "w.*,ifnull(u.username,'') accountname", "", "w.applytime desc,w.id desc");
    }
}
