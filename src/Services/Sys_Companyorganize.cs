using Ralvovo.Core;
using Ralvovo.Factory;
using Ralvovo.Model;

namespace Ralvovo.Services
{
    /// <summary>
    /// The organisation tree (table sys_companyorganize): a company on top, departments, positions and people below.
    /// </summary>
    public static class Sys_Companyorganize
    {
        private const string Table = "sys_companyorganize";
        private const string Joined = "sys_companyorganize o left join sys_companyorganize f on f.id=o.fatherid";

        public static Sys_CompanyorganizeInfo GetById(long id) => DbHelper.GetById<Sys_CompanyorganizeInfo>(Table, "id", id);

        public static Sys_CompanyorganizeFullInfo GetFullById(long id)
        {
            var dt = DbHelper.Query("select o.*,ifnull(f.title,'') as fathertitle from " + Joined + " where o.id=@p0", id);
            return dt.Rows.Count == 0 ? null : DbHelper.ToEntity<Sys_CompanyorganizeFullInfo>(dt.Rows[0]);
        }

        /// <summary>
        /// Nodes with their father's title; keyword in the title, type when given.
        /// </summary>
        public static PageListInfo GetPageList(PageListInfo info)
        {
            int type = TypeHelper.StringToInt(info.Key("type"));
            return DbHelper.GetPageList(info, Joined, "o.*,ifnull(f.title,'') as fathertitle", "o.title like @p0 and (@p1=0 or o.type=@p1)", "o.companyid,o.fatherid,o.sort,o.id",
                "%" + info.Key("keyword") + "%", type);
        }

        /// <summary>
        /// How many top nodes (fatherid 0) the company has when fatherid is 0: a company heads one tree only.
        /// Nodes under a father are not limited, so the count is 0 for them.
        /// </summary>
        public static int GetCountByCompanyidAndFatherid(long fatherid, long companyid)
        {
            return DbHelper.Count(Table, "fatherid=0 and @p0=0 and companyid=@p1", fatherid, companyid);
        }

        /// <summary>
        /// The titles from the top of the tree down to the node, joined with "/" ("" for 0).
        /// </summary>
        public static string GetAllFatherNamesById(long fatherid)
        {
            var names = new List<string>();
            for (var node = GetById(fatherid); node != null && names.Count < 50; node = node.fatherid > 0 ? GetById(node.fatherid) : null)
                names.Insert(0, node.title);
            return string.Join("/", names);
        }

        public static long Insert(Sys_CompanyorganizeInfo info) => DbHelper.Insert(Table, info, "id");

        public static bool Update(Sys_CompanyorganizeInfo info) => DbHelper.Update(Table, info, "id");

        public static bool DelById(long id) => DbHelper.DelById(Table, "id", id);
    }
}
