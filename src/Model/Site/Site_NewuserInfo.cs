namespace Ralvovo.Model.Site
{
    /// <summary>
    /// A record waiting for an administrator's review (table site_newuser): ischeck, checktime, explanation, adminid.
    /// </summary>
    public class Site_NewuserInfo
    {
        public long id { get; set; }
        public long uid { get; set; }
        public DateTime createtime { get; set; }
        public int ischeck { get; set; }
        public DateTime checktime { get; set; }
        public string explanation { get; set; } = "";
        public long adminid { get; set; }
        public int modulecode { get; set; }
    }
}
