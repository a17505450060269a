namespace Ralvovo.Model.Cms
{
    /// <summary>
    /// A group of custom fields of a column.
    /// </summary>
    public class Cms_FieldgroupInfo
    {
        public long id { get; set; }
        public string name { get; set; } = "";
        public long contentid { get; set; }
        public int sort { get; set; }
    }
}
