using System.ComponentModel.DataAnnotations;
using Ralvovo.Core;

namespace Ralvovo.Web.Admin.Models
{
    /// <summary>
    /// The banned-IP form: the four parts of the address (the fourth empty bans the whole block) and when the ban ends.
    /// </summary>
    public class BannedIPModel
    {
        [Required(ErrorMessage = "IP不能为空")]
        [RegularExpression(@"^(25[0-5]|2[0-4]\d|1?\d?\d)$", ErrorMessage = "IP不正确")]
        public string IP1 { get; set; }

        [Required(ErrorMessage = "IP不能为空")]
        [RegularExpression(@"^(25[0-5]|2[0-4]\d|1?\d?\d)$", ErrorMessage = "IP不正确")]
        public string IP2 { get; set; }

        [Required(ErrorMessage = "IP不能为空")]
        [RegularExpression(@"^(25[0-5]|2[0-4]\d|1?\d?\d)$", ErrorMessage = "IP不正确")]
        public string IP3 { get; set; }

        [RegularExpression(@"^(25[0-5]|2[0-4]\d|1?\d?\d)$", ErrorMessage = "IP不正确")]
        public string IP4 { get; set; }

        public DateTime LiftBanTime { get; set; } = DateTime.Now.AddDays(30);
    }

    /// <summary>
    /// One page of banned IPs, filtered by IP.
    /// </summary>
    public class BannedIPListModel
    {
        public PageModel PageModel { get; set; }

        public System.Data.DataTable BannedIPList { get; set; }

        public string IP { get; set; }
    }
}
