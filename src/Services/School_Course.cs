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

        /// <summary>
        /// The courses whose sections were viewed most, at most n.
        /// </summary>
        public static List<School_CourseInfo> GetHotCourses(int n) => DbHelper.Query("select c.* from school_course c order by (select ifnull(sum(s.viewtimes),0) from school_coursesection s where s.courseid=c.id) desc, c.sort, c.id desc limit @p0", n)
            .Rows.Cast<System.Data.DataRow>().Select(DbHelper.ToEntity<School_CourseInfo>).ToList();

        /// <summary>
        /// One page of the public catalogue: keyword in the name, the industry title in industrys, the professional title in
        /// functions, difficulty when above 0; buystate 2 only the courses the uid studies (school_coursestudent), 1 the others.
        /// Each row carries isbuy (1 when the uid studies it).
        /// </summary>
        public static PageListInfo GetPage(PageListInfo info)
        {
            int buystate = TypeHelper.StringToInt(info.Key("buystate"));
            string bought = "exists(select 1 from school_coursestudent t where t.courseid=c.id and t.uid=@p4)";
            return DbHelper.GetPageList(info, "school_course c", "c.*," + bought + " as isbuy",
                "c.name like @p0 and c.industrys like @p1 and c.functions like @p2 and (@p3=0 or c.difficulty=@p3)" + (buystate == 2 ? " and " + bought : buystate == 1 ? " and not " + bought : ""),
                "c.sort, c.id desc", "%" + info.Key("keyword") + "%", "%" + info.Key("industry") + "%", "%" + info.Key("professional") + "%",
                TypeHelper.StringToInt(info.Key("difficulty")), TypeHelper.StringToLong(info.Key("uid")));
        }
    }
}
