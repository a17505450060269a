/*
 * A learning record has no text column that is searched, so its page filters through the course it
 * points at.
 */
using Ralvovo.Core;
using Ralvovo.Factory;
using Ralvovo.Model;

namespace Ralvovo.Services
{
    /// <summary>
    /// 学习记录 (table school_courselearnrecord).
    /// </summary>
    public static class School_Courselearnrecord
    {
        public static School_CourselearnrecordInfo GetById(long id) => DbHelper.GetById<School_CourselearnrecordInfo>("school_courselearnrecord", "id", id);

        public static long Insert(School_CourselearnrecordInfo model) => DbHelper.Insert("school_courselearnrecord", model, "id");

        public static bool InsertByList(List<School_CourselearnrecordInfo> list) => SchoolTables.InsertList("school_courselearnrecord", list);

        public static bool Update(School_CourselearnrecordInfo model) => DbHelper.Update("school_courselearnrecord", model, "id");

        public static bool DelById(long id) => DbHelper.DelById("school_courselearnrecord", "id", id);

        /// <summary>
        /// A non-empty keyword keeps only rows whose courseid belongs to a school_course with a
        /// matching name. Records whose course row no longer exists drop out of the filtered list.
        /// </summary>
        public static PageListInfo GetPageList(PageListInfo info) => SchoolTables.GetPageListByCourseName(info, "school_courselearnrecord");
    }
}
