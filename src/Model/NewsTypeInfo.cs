namespace Ralvovo.Model
{
    /// <summary>
    /// A news type (table site_newstypes), a tree by father_id; levelId is 1 for a root.
    /// </summary>
    public class NewsTypeInfo
    {
        public int NewsTypeId { get; set; }
        public string Name { get; set; } = "";
        public int DisplayOrder { get; set; }
        public int language { get; set; }
        public int base_id { get; set; }
        public string listImg { get; set; } = "";
        public string remark { get; set; } = "";
        public int isshow { get; set; }
        public int father_id { get; set; }
        public int levelId { get; set; }
    }
}
