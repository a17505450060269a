namespace Ralvovo.Web.Admin.Models
{
    /// <summary>
    /// The admin group form: its title and the admin action ids it may hand out.
    /// </summary>
    public class AdminGroupModel
    {
        public string AdminGroupTitle { get; set; } = "";
        public string[] ActionList { get; set; } = new string[0];
    }
}
