/*
 * Shaped like the other School_* services, with the batch insert and paging in SchoolTables.
 */
using Ralvovo.Core;
using Ralvovo.Factory;
using Ralvovo.Model;

namespace Ralvovo.Services
{
    /// <summary>
    /// 学习路线 (table school_studyline).
    /// </summary>
    public static class School_Studyline
    {
        public static School_StudylineInfo GetById(long id) => DbHelper.GetById<School_StudylineInfo>("school_studyline", "id", id);

        public static long Insert(School_StudylineInfo model) => DbHelper.Insert("school_studyline", model, "id");

        /// <summary>
        /// Returns true only when every row was written. One refused row undoes the rows already
        /// written.
        /// </summary>
        public static bool InsertByList(List<School_StudylineInfo> list) => SchoolTables.InsertList("school_studyline", list);

        public static bool Update(School_StudylineInfo model) => DbHelper.Update("school_studyline", model, "id");

        public static bool DelById(long id) => DbHelper.DelById("school_studyline", "id", id);

        /// <summary>
        /// Searched by name only, newest id first.
        /// </summary>
        public static PageListInfo GetPageList(PageListInfo info) => SchoolTables.GetPageList(info, "school_studyline", "name");
    }
}
