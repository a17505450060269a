/*
 * Holds one news article row. Unlike the school models, most column names are Pascal case and the
 * ids are ints. AddTime has no initialiser, so a new instance holds DateTime.MinValue until it is
 * set.
 */
namespace Ralvovo.Model.Site
{
    /// <summary>
    /// A news article (table site_news) of a news type.
    /// </summary>
    public class NewsInfo
    {
        public int NewsId { get; set; }
        public int NewsTypeId { get; set; }
        /// <summary>
        /// IsShow, IsTop and IsHome are plain ints rather than bools, so any value the table holds
        /// passes through unchecked.
        /// </summary>
        public int IsShow { get; set; }
        public int IsTop { get; set; }
        public int IsHome { get; set; }
        public int DisplayOrder { get; set; }
        public DateTime AddTime { get; set; }
        public string Title { get; set; } = "";
        public string Url { get; set; } = "";
        public string Body { get; set; } = "";
        public int language { get; set; }
        public int base_id { get; set; }
        public string listImg { get; set; } = "";
        public int comment { get; set; }
        public int reviews { get; set; }
        public int reviewbad { get; set; }
        public string Subtitle { get; set; } = "";
        public string Remark { get; set; } = "";
        public string seotitle { get; set; } = "";
        public string seokeyword { get; set; } = "";
        public string seodes { get; set; } = "";
    }
}
