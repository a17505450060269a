namespace Ralvovo.Model.Site
{
    /// <summary>
    /// A column edit template (table site_infoedite): which fields a column's edit form shows (1 = shown).
    /// </summary>
    public class Site_InfoediteInfo
    {
        public int id { get; set; }
        public string number { get; set; } = "";
        public string name { get; set; } = "";
        public int isshowabstract { get; set; }
        public int isshowtags { get; set; }
        public int isshowvideo { get; set; }
        public int isshowaudio { get; set; }
        public int isshowbannerimg { get; set; }
        public int isshowlistimg { get; set; }
        public int isshowlevelcode { get; set; }
        public int isshowdescription { get; set; }
        public int isshowlanguage { get; set; }
    }
}
