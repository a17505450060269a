using Ralvovo.Core;
using Ralvovo.Factory;
using Ralvovo.Model.Basic;

namespace Ralvovo.Services.Basic
{
    /// <summary>
    /// Dictionary entries (table basic_dictionary); an entry with belongid 0 is a type that others belong to.
    /// </summary>
    public static class Basic_Dictionary
    {
        public static Basic_DictionaryInfo GetById(long id) => DbHelper.GetById<Basic_DictionaryInfo>("basic_dictionary", "id", id);

        public static int Insert(Basic_DictionaryInfo info) => DbHelper.Insert("basic_dictionary", info, "id") > 0 ? 1 : 0;

        /// <summary>
        /// Inserts every entry; true when all of them were written.
        /// </summary>
        public static bool InsertByList(List<Basic_DictionaryInfo> list) => list.Count(x => Insert(x) > 0) == list.Count;

        public static bool Update(Basic_DictionaryInfo info) => DbHelper.Update("basic_dictionary", info, "id");

        public static bool DelById(long id) => DbHelper.DelById("basic_dictionary", "id", id);

        /// <summary>
        /// One page of entries, with the name of the type they belong to, whose name or label holds whereKey "keyword".
        /// </summary>
        public static PageListInfo GetPageList(PageListInfo info) =>
            DbHelper.GetPageList(info, "basic_dictionary d left join basic_dictionary b on b.id=d.belongid", "d.*,ifnull(b.name,'') belongname",
                info.Key("keyword") == "" ? "" : "(d.name like @p0 or d.labelname like @p0)", "d.sort asc,d.id desc", "%" + info.Key("keyword") + "%");

        /// <summary>
        /// The parent picker: one page of types (belongid 0) whose name holds whereKey "keyword".
        /// </summary>
        public static PageListInfo GetDictionaryPageList(PageListInfo info) =>
            DbHelper.GetPageList(info, "basic_dictionary", "*", "belongid=0" + (info.Key("keyword") == "" ? "" : " and name like @p0"), "sort asc,id desc", "%" + info.Key("keyword") + "%");
    }
}
