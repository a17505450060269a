/*
 * Data access for positions through DbHelper, keyed on the id column: fetch, insert, update,
 * delete and a keyword page list.
 */
using Ralvovo.Core;
using Ralvovo.Factory;
using Ralvovo.Model.Basic;

namespace Ralvovo.Services.Basic
{
    /// <summary>
    /// Positions (table basic_position).
    /// </summary>
    public static class Basic_Position
    {
        public static Basic_PositionInfo GetById(long id) => DbHelper.GetById<Basic_PositionInfo>("basic_position", "id", id);

        /// <summary>
        /// Any positive number from DbHelper.Insert becomes 1 and anything else 0, so callers get a
        /// flag, not a count or a new id.
        /// </summary>
        public static int Insert(Basic_PositionInfo info) => DbHelper.Insert("basic_position", info, "id") > 0 ? 1 : 0;

        /// <summary>
        /// Update and DelById return DbHelper's bool as it is, keyed on the id column.
        /// </summary>
        public static bool Update(Basic_PositionInfo info) => DbHelper.Update("basic_position", info, "id");

        public static bool DelById(long id) => DbHelper.DelById("basic_position", "id", id);

        /// <summary>
        /// One page of positions whose title or code holds whereKey "keyword".
        /// </summary>
        public static PageListInfo GetPageList(PageListInfo info) =>
            DbHelper.GetPageList(info, "basic_position", "*", info.Key("keyword") == "" ? "" : "(title like @p0 or sn like @p0)", "sort asc,id desc", "%" + info.Key("keyword") + "%");
    }
}
