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

        public static int Insert(User_WithdrawInfo info) => DbHelper.Insert("user_withdraw", info, "id") > 0 ? 1 : 0;

        /// <summary>
        /// The administrator's edit: every field but the member and the void flag. Returns the rows changed.
        /// </summary>
        public static int UpdateByAd(User_WithdrawInfo info)
        {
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

        /// <summary>
        /// The member's change of their own request while it still waits for review (state Applied); rows changed.
        /// </summary>
        public static int UpdateByUser(User_WithdrawInfo info)
        {
            return DbHelper.Execute("update user_withdraw set type=@p0,companyname=@p1,outletsname=@p2,username=@p3,mobile=@p4,cardnumber=@p5,applytime=@p6,money=@p7,userbankid=@p8 where id=@p9 and uid=@p10 and state=@p11",
                info.type, info.companyname, info.outletsname, info.username, info.mobile, info.cardnumber, info.applytime, info.money, info.userbankid, info.id, info.uid, (int)User_WithdrawInfo.WithdrawStateMenu.Applied);
        }

        /// <summary>
        /// The member withdraws their own request while it still waits for review.
        /// </summary>
        public static bool DelByUser(long id, long uid) => DbHelper.Execute("delete from user_withdraw where id=@p0 and uid=@p1 and state=@p2", id, uid, (int)User_WithdrawInfo.WithdrawStateMenu.Applied) > 0;
    }
}
