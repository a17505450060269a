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

        /// <summary>
        /// The non-system rank with the lowest credits: the rank of a new member.
        /// </summary>
        public static Sys_UserranksInfo GetLowestUserRank() => DbHelper.Get<Sys_UserranksInfo>("sys_userranks", "system=0 order by creditslower");
    }
}
