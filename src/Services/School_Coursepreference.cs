/*
 * Shaped like the other School_* services, with SchoolTables handling the batch import and paging.
 */
using Ralvovo.Core;
using Ralvovo.Factory;
using Ralvovo.Model;

namespace Ralvovo.Services
{
    /// <summary>
    /// 课程偏好 (table school_coursepreference).
    /// </summary>
    public static class School_Coursepreference
    {
        public static School_CoursepreferenceInfo GetById(long id) => DbHelper.GetById<School_CoursepreferenceInfo>("school_coursepreference", "id", id);

        public static long Insert(School_CoursepreferenceInfo model) => DbHelper.Insert("school_coursepreference", model, "id");

        /// <summary>
        /// Only public read-write properties of primitive, string, DateTime or decimal type become
        /// columns. DateTime values are written as "yyyy-MM-dd HH:mm:ss" text.
        /// </summary>
        public static bool InsertByList(List<School_CoursepreferenceInfo> list) => SchoolTables.InsertList("school_coursepreference", list);

        public static bool Update(School_CoursepreferenceInfo model) => DbHelper.Update("school_coursepreference", model, "id");

        public static bool DelById(long id) => DbHelper.DelById("school_coursepreference", "id", id);

        /// <summary>
        /// The keyword is matched only against simplename. With no keyword, every row is listed,
        /// highest id first.
        /// </summary>
        public static PageListInfo GetPageList(PageListInfo info) => SchoolTables.GetPageList(info, "school_coursepreference", "simplename");
    }
}
