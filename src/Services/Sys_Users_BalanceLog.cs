using Ralvovo.Factory;

namespace Ralvovo.Services
{
    /// <summary>
    /// The log of members' balance changes (table sys_users_balancelog), written by Sys_Users.BalanceChange.
    /// </summary>
    public static class Sys_Users_BalanceLog
    {
        public enum BalanceChangeTypeMenu
        {
            Recharge = 0,
            Withdraw = 1
        }

        public enum BalanceLogMenuMenu
        {
            Income = 0,
            Expenses = 1
        }

        /// <summary>
        /// One change: the amount (negative for money going out) and the balance after it.
        /// </summary>
        public static void Add(long uid, decimal money, decimal balance, int changeType, int logType, string remark, string ip, int moduleCode, int platformCode)
        {
            DbHelper.Execute("insert into sys_users_balancelog(uid,money,balance,changetype,logtype,remark,ip,modulecode,platformcode,addtime) values(@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9)",
                uid, money, balance, changeType, logType, remark ?? "", ip ?? "", moduleCode, platformCode, DateTime.Now);
        }
    }
}
