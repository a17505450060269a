/*
 * A company verification record as a property bag; its ischeck value is set to follow the state of
 * the matching User_AuthenInfo request.
 */
namespace Ralvovo.Model
{
    /// <summary>
    /// A member's company verification record (table user_authcompany), keyed by its request's id authen_id;
    /// ischeck follows the request's state.
    /// </summary>
    public class User_AuthCompanyInfo
    {
        /// <summary>
        /// authen_id is decimal while the request's id is a long, so a long id fits here without
        /// loss but has to be cast back when compared.
        /// </summary>
        public decimal authen_id { get; set; }
        public string name { get; set; } = "";
        public long user_id { get; set; }
        public DateTime regtime { get; set; }
        public int ischeck { get; set; }
        public string logo { get; set; } = "";
        public string enterprisename { get; set; } = "";
        public string tell { get; set; } = "";
        public string adress { get; set; } = "";
        public string licensenumber { get; set; } = "";
        public string licensephoto { get; set; } = "";
        public string fax { get; set; } = "";
        public string legalperson { get; set; } = "";
        public string legalpersonphone { get; set; } = "";
        public string introduce { get; set; } = "";
        /// <summary>
        /// pointx and pointy are decimals, unlike the string coordinates of Sys_VillageInfo.
        /// </summary>
        public decimal pointx { get; set; }
        public decimal pointy { get; set; }
        public int sort { get; set; }
        public int county_id { get; set; }
        public string mail { get; set; } = "";
        public string service { get; set; } = "";
        public string contacttxt { get; set; } = "";
    }
}
