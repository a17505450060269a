using Ralvovo.Core;
using Ralvovo.Factory;
using Ralvovo.Model;

namespace Ralvovo.Services
{
    /// <summary>
    /// 课堂讨论 (table school_coursecomment).
    /// </summary>
    public static class School_Coursecomment
    {
        public static School_CoursecommentInfo GetById(long id) => DbHelper.GetById<School_CoursecommentInfo>("school_coursecomment", "id", id);

        public static long Insert(School_CoursecommentInfo model) => DbHelper.Insert("school_coursecomment", model, "id");

        public static bool InsertByList(List<School_CoursecommentInfo> list) => SchoolTables.InsertList("school_coursecomment", list);

        public static bool Update(School_CoursecommentInfo model) => DbHelper.Update("school_coursecomment", model, "id");

        public static bool DelById(long id) => DbHelper.DelById("school_coursecomment", "id", id);

        public static PageListInfo GetPageList(PageListInfo info) => SchoolTables.GetPageListByCourseName(info, "school_coursecomment");
    }
}
