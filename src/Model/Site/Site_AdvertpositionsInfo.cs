namespace Ralvovo.Model.Site
{
    /// <summary>
    /// An advert position (table site_advertpositions).
    /// </summary>
    public class Site_AdvertpositionsInfo
    {
        public long adposid { get; set; }
        public int displayorder { get; set; }
        public string title { get; set; } = "";
        public string description { get; set; } = "";
    }
}
