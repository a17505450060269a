/*
 * Single student rows go through DbHelper; import batches and keyword pages go through
 * SchoolTables.
 */
using Ralvovo.Core;
using Ralvovo.Factory;
using Ralvovo.Model;

namespace Ralvovo.Services
{
    /// <summary>
    /// 学员 (table school_student).
    /// </summary>
    public static class School_Student
    {
        public static School_StudentInfo GetById(long id) => DbHelper.GetById<School_StudentInfo>("school_student", "id", id);

        public static long Insert(School_StudentInfo model) => DbHelper.Insert("school_student", model, "id");

        public static bool InsertByList(List<School_StudentInfo> list) => SchoolTables.InsertList("school_student", list);

        public static bool Update(School_StudentInfo model) => DbHelper.Update("school_student", model, "id");

        public static bool DelById(long id) => DbHelper.DelById("school_student", "id", id);

        /// <summary>
        /// The keyword is matched against name, sn or mobile, and any one match is enough. For
        /// example, "138" finds a student whose mobile contains it even when the name does not.
        /// </summary>
        public static PageListInfo GetPageList(PageListInfo info) => SchoolTables.GetPageList(info, "school_student", "name", "sn", "mobile");
    }
}
