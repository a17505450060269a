namespace Ralvovo.Model
{
    /// <summary>
    /// A site navigation entry (table site_navs), a tree by Pid (0 = top).
    /// </summary>
    public class NavInfo
    {
        public long Id { get; set; }
        public long Pid { get; set; }
        public string Name { get; set; } = "";
        public string Title { get; set; } = "";
        public string Url { get; set; } = "";
        public int Target { get; set; }
        public int DisplayOrder { get; set; }
    }
}
