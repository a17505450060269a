/*
 * Single teacher rows go through DbHelper; batch inserts and keyword pages go through
 * SchoolTables.
 */
using Ralvovo.Core;
using Ralvovo.Factory;
using Ralvovo.Model;

namespace Ralvovo.Services
{
    /// <summary>
    /// 讲师 (table school_teacher).
    /// </summary>
    public static class School_Teacher
    {
        public static School_TeacherInfo GetById(long id) => DbHelper.GetById<School_TeacherInfo>("school_teacher", "id", id);

        /// <summary>
        /// Returns DbHelper.Insert's long result unchanged, whereas the Cms services fold it into 1
        /// or 0.
        /// </summary>
        public static long Insert(School_TeacherInfo model) => DbHelper.Insert("school_teacher", model, "id");

        public static bool InsertByList(List<School_TeacherInfo> list) => SchoolTables.InsertList("school_teacher", list);

        public static bool Update(School_TeacherInfo model) => DbHelper.Update("school_teacher", model, "id");

        public static bool DelById(long id) => DbHelper.DelById("school_teacher", "id", id);

        /// <summary>
        /// The keyword is matched against name, sn or mobile. An empty keyword lists all teachers,
        /// highest id first.
        /// </summary>
        public static PageListInfo GetPageList(PageListInfo info) => SchoolTables.GetPageList(info, "school_teacher", "name", "sn", "mobile");
    }
}
