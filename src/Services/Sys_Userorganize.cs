/*
 * Stores the links between users and organisation nodes, and reads them back with the node's title
 * and the user's nickname. The single-row read and the paged list share Joined and Fields, so both
 * return the same columns.
 */
using Ralvovo.Core;
using Ralvovo.Factory;
using Ralvovo.Model;

namespace Ralvovo.Services
{
    /// <summary>
    /// Users placed on nodes of the organisation tree (table sys_userorganize).
    /// </summary>
    public static class Sys_Userorganize
    {
        private const string Table = "sys_userorganize";
        /// <summary>
        /// Left joins keep a link whose node or user row is missing. ifnull then turns its
        /// organizetitle and nickname into empty text.
        /// </summary>
        private const string Joined = "sys_userorganize x left join sys_companyorganize o on o.id=x.organizeid left join sys_users u on u.uid=x.uid";
        private const string Fields = "x.*,ifnull(o.title,'') as organizetitle,ifnull(u.nickname,'') as nickname";

        public static Sys_UserorganizeInfo GetById(long id) => DbHelper.GetById<Sys_UserorganizeInfo>(Table, "id", id);

        public static Sys_UserorganizeFullInfo GetFullById(long id)
        {
            var dt = DbHelper.Query("select " + Fields + " from " + Joined + " where x.id=@p0", id);
            // Returns null when no link has this id; otherwise maps the first row.
            return dt.Rows.Count == 0 ? null : DbHelper.ToEntity<Sys_UserorganizeFullInfo>(dt.Rows[0]);
        }

        public static long Insert(Sys_UserorganizeInfo info) => DbHelper.Insert(Table, info, "id");

        public static bool Update(Sys_UserorganizeInfo info) => DbHelper.Update(Table, info, "id");

        public static bool DelById(long id) => DbHelper.DelById(Table, "id", id);

        /// <summary>
        /// The links with the node title and the user's nickname; keyword in either.
        /// </summary>
        public static PageListInfo GetPageList(PageListInfo info)
        {
            // The keyword gets % on both sides for a contains match. Newest links come first.
            return DbHelper.GetPageList(info, Joined, Fields, "(o.title like @p0 or u.nickname like @p0)", "x.id desc", "%" + info.Key("keyword") + "%");
        }
    }
}
