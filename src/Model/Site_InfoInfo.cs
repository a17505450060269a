namespace Ralvovo.Model
{
    /// <summary>
    /// A site column (table site_info), a tree by father_id: levelcode is the depth (0 = root), levecount the depth
    /// its tree may reach; isdel marks a soft delete.
    /// </summary>
    public class Site_InfoInfo
    {
        public int id { get; set; }
        public string number { get; set; } = "";
        public string code { get; set; } = "";
        public string title { get; set; } = "";
        public string subtitle { get; set; } = "";
        public string abstracts { get; set; } = "";
        public string tags { get; set; } = "";
        public DateTime createtime { get; set; }
        public string videopath { get; set; } = "";
        public string audiopath { get; set; } = "";
        public string bannerimg { get; set; } = "";
        public string listimg { get; set; } = "";
        public int levelcode { get; set; }
        public int father_id { get; set; }
        public string introduction { get; set; } = "";
        public string description { get; set; } = "";
        public int sort { get; set; }
        public int islock { get; set; }
        public int isdel { get; set; }
        public DateTime deltime { get; set; }
        public long del_uid { get; set; }
        public int language { get; set; }
        public int canDel { get; set; }
        public int canAddChild { get; set; }
        public string linkurl { get; set; } = "";
        public int isCanEdit { get; set; }
        public int levecount { get; set; }
    }
}
