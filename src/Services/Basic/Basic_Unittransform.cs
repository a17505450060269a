using System.Data;
using Ralvovo.Core;
using Ralvovo.Factory;
using Ralvovo.Model.Basic;

namespace Ralvovo.Services.Basic
{
    /// <summary>
    /// Unit conversions (table basic_unittransform).
    /// </summary>
    public static class Basic_Unittransform
    {
        private const string WithUnits = "basic_unittransform t left join basic_unit u on u.id=t.unitid left join basic_unit tu on tu.id=t.tounitid";
        private const string Fields = "t.*,ifnull(u.name,'') unitname,ifnull(tu.name,'') tounitname";

        public static Basic_UnittransformInfo GetById(long id) => DbHelper.GetById<Basic_UnittransformInfo>("basic_unittransform", "id", id);

        public static Basic_UnittransformFullInfo GetFullById(long id) =>
            DbHelper.Query("select " + Fields + " from " + WithUnits + " where t.id=@p0", id).Rows.Cast<DataRow>().Select(DbHelper.ToEntity<Basic_UnittransformFullInfo>).FirstOrDefault();

        public static int Insert(Basic_UnittransformInfo info) => DbHelper.Insert("basic_unittransform", info, "id") > 0 ? 1 : 0;

        /// <summary>
        /// Inserts every conversion; true when all of them were written.
        /// </summary>
        public static bool InsertByList(List<Basic_UnittransformInfo> list) => list.Count(x => Insert(x) > 0) == list.Count;

        public static bool Update(Basic_UnittransformInfo info) => DbHelper.Update("basic_unittransform", info, "id");

        public static bool DelById(long id) => DbHelper.DelById("basic_unittransform", "id", id);

        /// <summary>
        /// One page of conversions, with their unit names, where either unit's name holds whereKey "keyword".
        /// </summary>
        public static PageListInfo GetPageList(PageListInfo info) =>
            DbHelper.GetPageList(info, WithUnits, Fields, info.Key("keyword") == "" ? "" : "(u.name like @p0 or tu.name like @p0)", "t.sort asc,t.id desc", "%" + info.Key("keyword") + "%");
    }
}
