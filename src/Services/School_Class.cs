/*
 * Single-row class calls go to DbHelper, and the batch import and filtered pages use the shared
 * SchoolTables helpers.
 */
using Ralvovo.Core;
using Ralvovo.Factory;
using Ralvovo.Model;

namespace Ralvovo.Services
{
    /// <summary>
    /// 班级 (table school_class).
    /// </summary>
    public static class School_Class
    {
        public static School_ClassInfo GetById(long id) => DbHelper.GetById<School_ClassInfo>("school_class", "id", id);

        public static long Insert(School_ClassInfo model) => DbHelper.Insert("school_class", model, "id");

        /// <summary>
        /// All rows go in one transaction. A SqliteException on any row rolls back the whole batch
        /// and returns false.
        /// </summary>
        public static bool InsertByList(List<School_ClassInfo> list) => SchoolTables.InsertList("school_class", list);

        public static bool Update(School_ClassInfo model) => DbHelper.Update("school_class", model, "id");

        public static bool DelById(long id) => DbHelper.DelById("school_class", "id", id);

        public static PageListInfo GetPageList(PageListInfo info) => SchoolTables.GetPageList(info, "school_class", "name", "sn");
    }
}
