namespace Ralvovo.Model.Cms
{
    /// <summary>
    /// The value a content item holds for one custom field.
    /// </summary>
    public class Cms_FieldvalueInfo
    {
        public long id { get; set; }
        public long columnid { get; set; }
        public long fieldgroupid { get; set; }
        public long contentid { get; set; }
        public long fieldid { get; set; }
        public string fieldvalue { get; set; } = "";
    }
}
