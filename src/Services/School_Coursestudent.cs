/*
 * The public catalogue in School_Course tests this table to tell whether a uid studies a course.
 */
using Ralvovo.Core;
using Ralvovo.Factory;
using Ralvovo.Model;

namespace Ralvovo.Services
{
    /// <summary>
    /// 课程学员 (table school_coursestudent).
    /// </summary>
    public static class School_Coursestudent
    {
        public static School_CoursestudentInfo GetById(long id) => DbHelper.GetById<School_CoursestudentInfo>("school_coursestudent", "id", id);

        public static long Insert(School_CoursestudentInfo model) => DbHelper.Insert("school_coursestudent", model, "id");

        public static bool InsertByList(List<School_CoursestudentInfo> list) => SchoolTables.InsertList("school_coursestudent", list);

        public static bool Update(School_CoursestudentInfo model) => DbHelper.Update("school_coursestudent", model, "id");

        public static bool DelById(long id) => DbHelper.DelById("school_coursestudent", "id", id);

        /// <summary>
        /// Enrolments are searched by the name of their course, not by any column of their own, and
        /// rows come newest id first.
        /// </summary>
        public static PageListInfo GetPageList(PageListInfo info) => SchoolTables.GetPageListByCourseName(info, "school_coursestudent");
    }
}
