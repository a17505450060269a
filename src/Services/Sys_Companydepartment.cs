using Ralvovo.Core;
using Ralvovo.Factory;
using Ralvovo.Model;

namespace Ralvovo.Services
{
    /// <summary>
    /// Departments of the companies (table sys_companydepartment).
    /// </summary>
    public static class Sys_Companydepartment
    {
        private const string Table = "sys_companydepartment";
        private const string Joined = "sys_companydepartment d left join sys_company c on c.id=d.companyid";

        public static Sys_CompanydepartmentInfo GetById(long id) => DbHelper.GetById<Sys_CompanydepartmentInfo>(Table, "id", id);

        public static Sys_CompanydepartmentFullInfo GetFullById(long id)
        {
            var dt = DbHelper.Query("select d.*,ifnull(c.name,'') as companyname from " + Joined + " where d.id=@p0", id);
            return dt.Rows.Count == 0 ? null : DbHelper.ToEntity<Sys_CompanydepartmentFullInfo>(dt.Rows[0]);
        }

        /// <summary>
        /// A new department number: "BM" and the time to the millisecond with two random digits.
        /// </summary>
        public static string GenerateNo() => "BM" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + RandomHelper.GetRndNumString(2);

        /// <summary>
        /// Whether another department (not the one with id exceptId) has this number.
        /// </summary>
        public static bool IsHaveSn(string sn, long exceptId = 0) => DbHelper.Count(Table, "sn=@p0 and id<>@p1", sn, exceptId) > 0;

        public static long Insert(Sys_CompanydepartmentInfo info) => DbHelper.Insert(Table, info, "id");

        public static bool InsertByList(List<Sys_CompanydepartmentInfo> list) => list.All(x => Insert(x) > 0);

        public static bool Update(Sys_CompanydepartmentInfo info) => DbHelper.Update(Table, info, "id");

        public static bool DelById(long id) => DbHelper.DelById(Table, "id", id);

        /// <summary>
        /// Departments with their company's name (companyname); keyword in the number or name, companyid when above 0.
        /// </summary>
        public static PageListInfo GetPageList(PageListInfo info)
        {
            long companyid = TypeHelper.StringToLong(info.Key("companyid"));
            return DbHelper.GetPageList(info, Joined, "d.*,ifnull(c.name,'') as companyname", "(d.sn like @p0 or d.name like @p0) and (@p1=0 or d.companyid=@p1)", "d.sort asc,d.id desc",
                "%" + info.Key("keyword") + "%", companyid);
        }
    }
}
