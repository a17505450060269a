using Ralvovo.Core;
using Ralvovo.Factory;
using Ralvovo.Model;

namespace Ralvovo.Services
{
    /// <summary>
    /// Positions (table sys_companyposition). A position belongs to no department, so the departmentid and fatherid
    /// filters the pages post select nothing here.
    /// </summary>
    public static class Sys_Companyposition
    {
        private const string Table = "sys_companyposition";

        public static Sys_CompanypositionInfo GetById(long id) => DbHelper.GetById<Sys_CompanypositionInfo>(Table, "id", id);

        /// <summary>
        /// The position as the info and edit pages show it (a position has nothing joined).
        /// </summary>
        public static Sys_CompanypositionInfo GetFullById(long id) => GetById(id);

        public static long Insert(Sys_CompanypositionInfo info) => DbHelper.Insert(Table, info, "id");

        public static bool InsertByList(List<Sys_CompanypositionInfo> list) => list.All(x => Insert(x) > 0);

        public static bool Update(Sys_CompanypositionInfo info) => DbHelper.Update(Table, info, "id");

        public static bool DelById(long id) => DbHelper.DelById(Table, "id", id);

        public static PageListInfo GetPageList(PageListInfo info)
        {
            return DbHelper.GetPageList(info, Table, "*", "(sn like @p0 or name like @p0 or subtitle like @p0)", "sort asc,id desc", "%" + info.Key("keyword") + "%");
        }
    }
}
