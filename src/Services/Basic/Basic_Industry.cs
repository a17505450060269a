using System.Data;
using Ralvovo.Core;
using Ralvovo.Factory;
using Ralvovo.Model.Basic;

namespace Ralvovo.Services.Basic
{
    /// <summary>
    /// Industries (table basic_industry), a tree under fatherid.
    /// </summary>
    public static class Basic_Industry
    {
        private const string WithFather = "basic_industry i left join basic_industry f on f.id=i.fatherid";

        public static Basic_IndustryInfo GetById(long id) => DbHelper.GetById<Basic_IndustryInfo>("basic_industry", "id", id);

        public static Basic_IndustryFullInfo GetFullById(long id) =>
            DbHelper.Query("select i.*,ifnull(f.title,'') fathertitle from " + WithFather + " where i.id=@p0", id).Rows.Cast<DataRow>().Select(DbHelper.ToEntity<Basic_IndustryFullInfo>).FirstOrDefault();

        public static int Insert(Basic_IndustryInfo info) => DbHelper.Insert("basic_industry", info, "id") > 0 ? 1 : 0;

        public static bool Update(Basic_IndustryInfo info) => DbHelper.Update("basic_industry", info, "id");

        public static bool DelById(long id) => DbHelper.DelById("basic_industry", "id", id);

        /// <summary>
        /// A new industry code: "HY", the time to the millisecond and two random digits (21 characters).
        /// </summary>
        public static string GenerateNo() => "HY" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + RandomHelper.GetRndNumString(2);

        /// <summary>
        /// One page of industries, with their parent's title, whose title holds whereKey "keyword";
        /// whereKey "fatherid", when given, keeps only the children of that parent (0 = the top level).
        /// </summary>
        public static PageListInfo GetPageList(PageListInfo info)
        {
            string where = info.Key("keyword") == "" ? "1=1" : "i.title like @p0";
            if (info.whereKey.ContainsKey("fatherid")) where += " and i.fatherid=@p1";
            return DbHelper.GetPageList(info, WithFather, "i.*,ifnull(f.title,'') fathertitle", where, "i.sort asc,i.id desc", "%" + info.Key("keyword") + "%", TypeHelper.StringToLong(info.Key("fatherid")));
        }
    }
}
