using Ralvovo.Core;
using Ralvovo.Factory;

namespace Ralvovo.Services
{
    /// <summary>
    /// A member's money log: the balance changes in sys_users_balancelog.
    /// </summary>
    public static class User_Moneylog
    {
        private const string Fields = "id,money,balance,changetype,logtype,remark,addtime";

        /// <summary>
        /// The where of whereKey "uid", "type" (change type) and "action" (0 income, 1 expense); the last two filter when 0 or more.
        /// </summary>
        private static (string where, object[] args) Where(PageListInfo info)
        {
            int type = TypeHelper.StringToInt(info.Key("type"), -1), action = TypeHelper.StringToInt(info.Key("action"), -1);
            return ("uid=@p0" + (type >= 0 ? " and changetype=@p1" : "") + (action >= 0 ? " and logtype=@p2" : ""), new object[] { TypeHelper.StringToLong(info.Key("uid")), type, action });
        }

        public static PageListInfo ApiGetMyNumberPage(PageListInfo info)
        {
            var (where, args) = Where(info);
            return DbHelper.GetPageList(info, "sys_users_balancelog", Fields, where, "id desc", args);
        }

        public static PageListInfo ApiGetMySolidPage(PageListInfo info)
        {
            var (where, args) = Where(info);
            return SolidPage.Get(info, "sys_users_balancelog", Fields, "id", where, args);
        }
    }
}
