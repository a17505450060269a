using Ralvovo.Core;
using Ralvovo.Factory;
using Ralvovo.Model.Cms;

namespace Ralvovo.Services.Cms
{
    /// <summary>
    /// Custom fields of the CMS columns (table cms_field).
    /// </summary>
    public static class Cms_Field
    {
        /// <summary>
        /// The fields of a column; of one group when groupid is 1 or more, of all groups otherwise.
        /// </summary>
        public static List<Cms_FieldInfo> GetByContentidAndGroupid(long contentid, long groupid = 0) => groupid > 0
            ? DbHelper.GetList<Cms_FieldInfo>("cms_field", "contentid=@p0 and fieldgroupid=@p1", "sort asc,id asc", contentid, groupid)
            : DbHelper.GetList<Cms_FieldInfo>("cms_field", "contentid=@p0", "sort asc,id asc", contentid);

        public static Cms_FieldInfo GetById(long id) => DbHelper.GetById<Cms_FieldInfo>("cms_field", "id", id);

        public static int Insert(Cms_FieldInfo info) => DbHelper.Insert("cms_field", info, "id") > 0 ? 1 : 0;

        public static bool Update(Cms_FieldInfo info) => DbHelper.Update("cms_field", info, "id");

        public static bool DelById(long id) => DbHelper.DelById("cms_field", "id", id);

        /// <summary>
        /// One page of fields filtered by name on "keyword" and, when above 0, by the column in "contentid".
        /// </summary>
        public static PageListInfo GetPageList(PageListInfo info)
        {
            long contentid = TypeHelper.StringToLong(info.Key("contentid"));
            return DbHelper.GetPageList(info, "cms_field", "*", "name like @p0" + (contentid > 0 ? " and contentid=@p1" : ""), "sort asc,id asc", "%" + info.Key("keyword") + "%", contentid);
        }
    }
}
