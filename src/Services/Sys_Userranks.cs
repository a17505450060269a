using Ralvovo.Factory;
using Ralvovo.Model;

namespace Ralvovo.Services
{
    public static class Sys_Userranks
    {
        /// <summary>
        /// The non-system rank whose credit range holds the credits.
        /// </summary>
        public static Sys_UserranksInfo GetUserRankByCredits(int credits)
        {
            return DbHelper.Get<Sys_UserranksInfo>("sys_userranks", "system=0 and creditslower<=@p0 and creditsupper>@p0 order by creditslower", credits)
                ?? DbHelper.Get<Sys_UserranksInfo>("sys_userranks", "system=0 order by creditslower desc");
        }

        public static Sys_UserranksInfo GetById(long id) => DbHelper.GetById<Sys_UserranksInfo>("sys_userranks", "id", id);

        /// <summary>
        /// Inserts the rank; an id of 0 is left to the database. Returns the id.
        /// </summary>
        public static long Insert(Sys_UserranksInfo info) => DbHelper.Insert("sys_userranks", info, "id");

        public static bool InsertByList(List<Sys_UserranksInfo> list) => list.All(x => Insert(x) > 0);

        public static bool Update(Sys_UserranksInfo info) => DbHelper.Update("sys_userranks", info, "id");

        public static bool DelById(long id) => DbHelper.DelById("sys_userranks", "id", id);

        public static Ralvovo.Core.PageListInfo GetPageList(Ralvovo.Core.PageListInfo info)
        {
            return DbHelper.GetPageList(info, "sys_userranks", "*", "(title like @p0 or subtitle like @p0)", "system desc,creditslower,id", "%" + info.Key("keyword") + "%");
        }

        /// <summary>
        /// The non-system rank with the lowest credits: the rank of a new member.
        /// </summary>
        public static Sys_UserranksInfo GetLowestUserRank() => DbHelper.Get<Sys_UserranksInfo>("sys_userranks", "system=0 order by creditslower");
    }
}
