/*
 * Links study routes to courses, and it is searched by its own name column rather than through
 * school_course.
 */
using Ralvovo.Core;
using Ralvovo.Factory;
using Ralvovo.Model;

namespace Ralvovo.Services
{
    /// <summary>
    /// 路线课程 (table school_studylinecourse).
    /// </summary>
    public static class School_Studylinecourse
    {
        public static School_StudylinecourseInfo GetById(long id) => DbHelper.GetById<School_StudylinecourseInfo>("school_studylinecourse", "id", id);

        public static long Insert(School_StudylinecourseInfo model) => DbHelper.Insert("school_studylinecourse", model, "id");

        public static bool InsertByList(List<School_StudylinecourseInfo> list) => SchoolTables.InsertList("school_studylinecourse", list);

        public static bool Update(School_StudylinecourseInfo model) => DbHelper.Update("school_studylinecourse", model, "id");

        public static bool DelById(long id) => DbHelper.DelById("school_studylinecourse", "id", id);

        /// <summary>
        /// Unlike the enrolment and learning-record lists, the keyword here is matched on this
        /// table's own name column, newest id first.
        /// </summary>
        public static PageListInfo GetPageList(PageListInfo info) => SchoolTables.GetPageList(info, "school_studylinecourse", "name");
    }
}
