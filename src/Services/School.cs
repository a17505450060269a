/*
 * Single-row school calls go straight to DbHelper, while the batch insert and the keyword page go
 * through SchoolTables.
 */
using Ralvovo.Core;
using Ralvovo.Factory;
using Ralvovo.Model;

namespace Ralvovo.Services
{
    /// <summary>
    /// 学校 (table school).
    /// </summary>
    public static class School
    {
        public static SchoolInfo GetById(long id) => DbHelper.GetById<SchoolInfo>("school", "id", id);

        public static long Insert(SchoolInfo model) => DbHelper.Insert("school", model, "id");

        public static bool InsertByList(List<SchoolInfo> list) => SchoolTables.InsertList("school", list);

        public static bool Update(SchoolInfo model) => DbHelper.Update("school", model, "id");

        public static bool DelById(long id) => DbHelper.DelById("school", "id", id);

        /// <summary>
        /// An empty keyword lists every row, newest id first; otherwise only rows whose name or sn
        /// is like %keyword% are kept.
        /// </summary>
        public static PageListInfo GetPageList(PageListInfo info) => SchoolTables.GetPageList(info, "school", "name", "sn");
    }
}
