/*
 * Single-row work goes through DbHelper and batch and keyword pages through SchoolTables, plus the
 * list of materials attached to one section.
 */
using Ralvovo.Core;
using Ralvovo.Factory;
using Ralvovo.Model;

namespace Ralvovo.Services
{
    /// <summary>
    /// 课件 (table school_coursematerial).
    /// </summary>
    public static class School_Coursematerial
    {
        public static School_CoursematerialInfo GetById(long id) => DbHelper.GetById<School_CoursematerialInfo>("school_coursematerial", "id", id);

        public static long Insert(School_CoursematerialInfo model) => DbHelper.Insert("school_coursematerial", model, "id");

        public static bool InsertByList(List<School_CoursematerialInfo> list) => SchoolTables.InsertList("school_coursematerial", list);

        public static bool Update(School_CoursematerialInfo model) => DbHelper.Update("school_coursematerial", model, "id");

        public static bool DelById(long id) => DbHelper.DelById("school_coursematerial", "id", id);

        /// <summary>
        /// The keyword is matched against name or sn, and rows come newest id first.
        /// </summary>
        public static PageListInfo GetPageList(PageListInfo info) => SchoolTables.GetPageList(info, "school_coursematerial", "name", "sn");

        /// <summary>
        /// Lists one section's materials in display order: sort ascending, with id breaking ties.
        /// </summary>
        public static List<School_CoursematerialInfo> GetBySectionid(long sectionid) => DbHelper.GetList<School_CoursematerialInfo>("school_coursematerial", "sectionid=@p0", "sort,id", sectionid);
    }
}
