using Ralvovo.Core;
using Ralvovo.Factory;
using Ralvovo.Model;

namespace Ralvovo.Services
{
    /// <summary>
    /// Companies (table sys_company).
    /// </summary>
    public static class Sys_Company
    {
        private const string Table = "sys_company";

        public static Sys_CompanyInfo GetById(long id) => DbHelper.GetById<Sys_CompanyInfo>(Table, "id", id);

        public static long Insert(Sys_CompanyInfo info) => DbHelper.Insert(Table, info, "id");

        public static bool InsertByList(List<Sys_CompanyInfo> list) => list.All(x => Insert(x) > 0);

        public static bool Update(Sys_CompanyInfo info) => DbHelper.Update(Table, info, "id");

        public static bool DelById(long id) => DbHelper.DelById(Table, "id", id);

        /// <summary>
        /// The company list page: keyword in the number, name or short name.
        /// </summary>
        public static PageListInfo GetPageList(PageListInfo info)
        {
            return DbHelper.GetPageList(info, Table, "*", "(csn like @p0 or name like @p0 or shortname like @p0)", "sort asc,id desc", "%" + info.Key("keyword") + "%");
        }

        /// <summary>
        /// The company pickers: id, number and names only.
        /// </summary>
        public static PageListInfo GetSystemPageList(PageListInfo info)
        {
            return DbHelper.GetPageList(info, Table, "id,csn,name,shortname", "(csn like @p0 or name like @p0 or shortname like @p0)", "sort asc,id desc", "%" + info.Key("keyword") + "%");
        }
    }
}
