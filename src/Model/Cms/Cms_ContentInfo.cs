namespace Ralvovo.Model.Cms
{
    /// <summary>
    /// A node of the CMS tree: a column (type 1) or a content item (type 0) under its fatherid; issystem 1 marks a
    /// system column that the Api may add content under.
    /// </summary>
    public class Cms_ContentInfo
    {
        public long id { get; set; }
        public int type { get; set; }
        public long fatherid { get; set; }
        public int language { get; set; }
        public long chid { get; set; }
        public string name { get; set; } = "";
        public string listimg { get; set; } = "";
        public string introduce { get; set; } = "";
        public int sort { get; set; }
        public int islock { get; set; }
        public int isdel { get; set; }
        public DateTime createtime { get; set; } = new DateTime(1970, 1, 1);
        public DateTime refreshtime { get; set; } = new DateTime(1970, 1, 1);
        public int viewcount { get; set; }
        public int likecount { get; set; }
        public int badcommentcount { get; set; }
        public int commentcount { get; set; }
        public int collectioncount { get; set; }
        public string seotitle { get; set; } = "";
        public string seokeyword { get; set; } = "";
        public string seodes { get; set; } = "";
        public int issystem { get; set; }
    }
}
