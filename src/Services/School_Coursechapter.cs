/*
 * Follows the same shape as the other School_* services: DbHelper for single rows, SchoolTables
 * for the batch insert and for paging.
 */
using Ralvovo.Core;
using Ralvovo.Factory;
using Ralvovo.Model;

namespace Ralvovo.Services
{
    /// <summary>
    /// 章节 (table school_coursechapter).
    /// </summary>
    public static class School_Coursechapter
    {
        public static School_CoursechapterInfo GetById(long id) => DbHelper.GetById<School_CoursechapterInfo>("school_coursechapter", "id", id);

        public static long Insert(School_CoursechapterInfo model) => DbHelper.Insert("school_coursechapter", model, "id");

        public static bool InsertByList(List<School_CoursechapterInfo> list) => SchoolTables.InsertList("school_coursechapter", list);

        public static bool Update(School_CoursechapterInfo model) => DbHelper.Update("school_coursechapter", model, "id");

        public static bool DelById(long id) => DbHelper.DelById("school_coursechapter", "id", id);

        /// <summary>
        /// The keyword is matched only against name, unlike the services that also search sn, and
        /// rows come newest id first.
        /// </summary>
        public static PageListInfo GetPageList(PageListInfo info) => SchoolTables.GetPageList(info, "school_coursechapter", "name");
    }
}
