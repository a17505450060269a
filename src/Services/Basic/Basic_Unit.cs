using Ralvovo.Core;
using Ralvovo.Factory;
using Ralvovo.Model.Basic;

namespace Ralvovo.Services.Basic
{
    /// <summary>
    /// Units of measure (table basic_unit).
    /// </summary>
    public static class Basic_Unit
    {
        public static Basic_UnitInfo GetById(long id) => DbHelper.GetById<Basic_UnitInfo>("basic_unit", "id", id);

        public static int Insert(Basic_UnitInfo info) => DbHelper.Insert("basic_unit", info, "id") > 0 ? 1 : 0;

        /// <summary>
        /// Inserts every unit; true when all of them were written.
        /// </summary>
        public static bool InsertByList(List<Basic_UnitInfo> list) => list.Count(x => Insert(x) > 0) == list.Count;

        public static bool Update(Basic_UnitInfo info) => DbHelper.Update("basic_unit", info, "id");

        public static bool DelById(long id) => DbHelper.DelById("basic_unit", "id", id);

        /// <summary>
        /// One page of units whose name holds whereKey "keyword" (the list page and the unit pickers).
        /// </summary>
        public static PageListInfo GetPageList(PageListInfo info) =>
            DbHelper.GetPageList(info, "basic_unit", "*", info.Key("keyword") == "" ? "" : "name like @p0", "sort asc,id desc", "%" + info.Key("keyword") + "%");
    }
}
