/*
 * Holds one advert row inside the position given by adposid. starttime and endtime have no
 * initialiser, so they default to DateTime.MinValue, and this class does not compare them with the
 * current time or with state.
 */
namespace Ralvovo.Model.Site
{
    /// <summary>
    /// An advert in a position (table site_adverts); state 0 = shown.
    /// </summary>
    public class Site_AdvertsInfo
    {
        public long adid { get; set; }
        public int clickcount { get; set; }
        public long adposid { get; set; }
        public int state { get; set; }
        public DateTime starttime { get; set; }
        public DateTime endtime { get; set; }
        public int displayorder { get; set; }
        public string title { get; set; } = "";
        public string image { get; set; } = "";
        public string url { get; set; } = "";
        public string extfield1 { get; set; } = "";
        public string extfield2 { get; set; } = "";
        public string extfield3 { get; set; } = "";
        public string extfield4 { get; set; } = "";
        public string extfield5 { get; set; } = "";
    }
}
