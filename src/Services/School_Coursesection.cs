/*
 * Provides CRUD, keyword paging and per-course section lists. Ordering by sort then id fixes the
 * sequence that GetAllByCourseid and GetIndexByCourseId both follow.
 */
using Ralvovo.Core;
using Ralvovo.Factory;
using Ralvovo.Model;

namespace Ralvovo.Services
{
    /// <summary>
    /// 小节 (table school_coursesection).
    /// </summary>
    public static class School_Coursesection
    {
        public static School_CoursesectionInfo GetById(long id) => DbHelper.GetById<School_CoursesectionInfo>("school_coursesection", "id", id);

        public static long Insert(School_CoursesectionInfo model) => DbHelper.Insert("school_coursesection", model, "id");

        public static bool InsertByList(List<School_CoursesectionInfo> list) => SchoolTables.InsertList("school_coursesection", list);

        public static bool Update(School_CoursesectionInfo model) => DbHelper.Update("school_coursesection", model, "id");

        public static bool DelById(long id) => DbHelper.DelById("school_coursesection", "id", id);

        /// <summary>
        /// The keyword is matched against name only, across all courses, newest id first.
        /// </summary>
        public static PageListInfo GetPageList(PageListInfo info) => SchoolTables.GetPageList(info, "school_coursesection", "name");

        /// <summary>
        /// Lists one course's sections in study order: sort ascending, with id breaking ties. The
        /// course's entry section is the first row of this same order.
        /// </summary>
        public static List<School_CoursesectionInfo> GetAllByCourseid(long courseid) => DbHelper.GetList<School_CoursesectionInfo>("school_coursesection", "courseid=@p0", "sort,id", courseid);

        /// <summary>
        /// The course's first section (by sort), or null.
        /// </summary>
        public static School_CoursesectionInfo GetIndexByCourseId(long courseid) => DbHelper.Get<School_CoursesectionInfo>("school_coursesection", "courseid=@p0 order by sort,id", courseid);
    }
}
