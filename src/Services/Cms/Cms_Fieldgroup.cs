/*
 * Reads, writes and lists the field groups of CMS columns, each call one DbHelper statement
 * against cms_fieldgroup.
 */
using Ralvovo.Core;
using Ralvovo.Factory;
using Ralvovo.Model.Cms;

namespace Ralvovo.Services.Cms
{
    /// <summary>
    /// Groups of custom fields (table cms_fieldgroup).
    /// </summary>
    public static class Cms_Fieldgroup
    {
        public static Cms_FieldgroupInfo GetById(long id) => DbHelper.GetById<Cms_FieldgroupInfo>("cms_fieldgroup", "id", id);

        /// <summary>
        /// Folds DbHelper.Insert's result into 1 when it is above 0 and into 0 otherwise.
        /// </summary>
        public static int Insert(Cms_FieldgroupInfo info) => DbHelper.Insert("cms_fieldgroup", info, "id") > 0 ? 1 : 0;

        public static bool Update(Cms_FieldgroupInfo info) => DbHelper.Update("cms_fieldgroup", info, "id");

        public static bool DelById(long id) => DbHelper.DelById("cms_fieldgroup", "id", id);

        /// <summary>
        /// The groups of a column (the field forms' group picker).
        /// </summary>
        public static List<Cms_FieldgroupInfo> GetByContentid(long contentid) => DbHelper.GetList<Cms_FieldgroupInfo>("cms_fieldgroup", "contentid=@p0", "sort asc,id asc", contentid);

        /// <summary>
        /// The keyword filter is always applied. With an empty keyword the pattern is "%%", which
        /// matches every non-null name. Rows come ordered by sort, then by id ascending.
        /// </summary>
        public static PageListInfo GetPageList(PageListInfo info) => DbHelper.GetPageList(info, "cms_fieldgroup", "*", "name like @p0", "sort asc,id asc", "%" + info.Key("keyword") + "%");
    }
}
