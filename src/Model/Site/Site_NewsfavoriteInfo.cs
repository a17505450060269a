namespace Ralvovo.Model.Site
{
    /// <summary>
    /// An article a member keeps as a favourite (table site_newsfavorite).
    /// </summary>
    public class Site_NewsfavoriteInfo
    {
        public long id { get; set; }
        public DateTime createTime { get; set; } = new DateTime(1970, 1, 1);
        public long new_id { get; set; }
        public long user_id { get; set; }
    }
}
