/*
 * Data access for professional fields through DbHelper, with the same id-keyed shape as
 * Basic_Position: fetch, insert, update, delete and a keyword page list.
 */
using Ralvovo.Core;
using Ralvovo.Factory;
using Ralvovo.Model.Basic;

namespace Ralvovo.Services.Basic
{
    /// <summary>
    /// Professional fields (table basic_professional).
    /// </summary>
    public static class Basic_Professional
    {
        public static Basic_ProfessionalInfo GetById(long id) => DbHelper.GetById<Basic_ProfessionalInfo>("basic_professional", "id", id);

        /// <summary>
        /// DbHelper.Insert's result is turned into a flag: 1 when positive and 0 otherwise,
        /// whatever the number itself was.
        /// </summary>
        public static int Insert(Basic_ProfessionalInfo info) => DbHelper.Insert("basic_professional", info, "id") > 0 ? 1 : 0;

        public static bool Update(Basic_ProfessionalInfo info) => DbHelper.Update("basic_professional", info, "id");

        /// <summary>
        /// Deletes by the id column; the bool comes straight from DbHelper.DelById.
        /// </summary>
        public static bool DelById(long id) => DbHelper.DelById("basic_professional", "id", id);

        /// <summary>
        /// One page of professional fields whose title or code holds whereKey "keyword".
        /// </summary>
        public static PageListInfo GetPageList(PageListInfo info) =>
            DbHelper.GetPageList(info, "basic_professional", "*", info.Key("keyword") == "" ? "" : "(title like @p0 or sn like @p0)", "sort asc,id desc", "%" + info.Key("keyword") + "%");
    }
}
