using System.Data;
using Ralvovo.Factory;
using Ralvovo.Model.Cms;

namespace Ralvovo.Services.Cms
{
    /// <summary>
    /// The custom field values of content items (table cms_fieldvalue).
    /// </summary>
    public static class Cms_Fieldvalue
    {
        /// <summary>
        /// The values of one content item with their field names: columns "name" and "fieldvalue", one row per name.
        /// </summary>
        public static DataTable GetTableByColumnidAndContentid(long contentid) => DbHelper.Query("select f.name as name, max(v.fieldvalue) as fieldvalue from cms_fieldvalue v join cms_field f on f.id=v.fieldid where v.contentid=@p0 group by f.name", contentid);

        public static List<Cms_FieldvalueInfo> GetByContentid(long contentid) => DbHelper.GetList<Cms_FieldvalueInfo>("cms_fieldvalue", "contentid=@p0", "id asc", contentid);

        public static void InsertByList(List<Cms_FieldvalueInfo> list) => list.ForEach(x => DbHelper.Insert("cms_fieldvalue", x, "id"));

        public static void UpdateByList(List<Cms_FieldvalueInfo> list) => list.ForEach(x => DbHelper.Update("cms_fieldvalue", x, "id"));

        public static bool DelByContentid(long contentid) => DbHelper.Execute("delete from cms_fieldvalue where contentid=@p0", contentid) > 0;
    }
}
