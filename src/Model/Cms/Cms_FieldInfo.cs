namespace Ralvovo.Model.Cms
{
    /// <summary>
    /// A custom field of a column (contentid = the column's id); name is the form key of its value.
    /// </summary>
    public class Cms_FieldInfo
    {
        public long id { get; set; }
        public long contentid { get; set; }
        public long fieldgroupid { get; set; }
        public string name { get; set; } = "";
        public string notes { get; set; } = "";
        public int fieldtype { get; set; }
        public int labtype { get; set; }
        public int fieldmaxlength { get; set; }
        public string defaultfieldvalue { get; set; } = "";
        public string tips { get; set; } = "";
        public int isdisplay { get; set; }
        public int sort { get; set; }
    }
}
