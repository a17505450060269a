using Ralvovo.Core;
using Ralvovo.Factory;
using Ralvovo.Model;

namespace Ralvovo.Services
{
    /// <summary>
    /// 课程 (table school_course).
    /// </summary>
    public static class School_Course
    {
        public static School_CourseInfo GetById(long id) => DbHelper.GetById<School_CourseInfo>("school_course", "id", id);

        public static long Insert(School_CourseInfo model) => DbHelper.Insert("school_course", model, "id");

        public static bool InsertByList(List<School_CourseInfo> list) => SchoolTables.InsertList("school_course", list);

        public static bool Update(School_CourseInfo model) => DbHelper.Update("school_course", model, "id");

        public static bool DelById(long id) => DbHelper.DelById("school_course", "id", id);

        public static PageListInfo GetPageList(PageListInfo info) => SchoolTables.GetPageList(info, "school_course", "name", "sn");

        /// <summary>
        /// The course with its school's name, or null.
        /// </summary>
        public static School_CourseFullInfo GetFullById(long id)
        {
            var dt = DbHelper.Query("select c.*,ifnull(s.name,'') as schoolname from school_course c left join school s on s.id=c.schoolid where c.id=@p0", id);
            return dt.Rows.Count == 0 ? null : DbHelper.ToEntity<School_CourseFullInfo>(dt.Rows[0]);
        }
    }
}
