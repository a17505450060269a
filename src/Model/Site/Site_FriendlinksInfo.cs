namespace Ralvovo.Model.Site
{
    /// <summary>
    /// A friend link (table site_friendlinks) of a link type.
    /// </summary>
    public class Site_FriendlinksInfo
    {
        public long id { get; set; }
        public string name { get; set; } = "";
        public string title { get; set; } = "";
        public string logo { get; set; } = "";
        public string url { get; set; } = "";
        public int target { get; set; }
        public int displayorder { get; set; }
        public long type_id { get; set; }
    }
}
