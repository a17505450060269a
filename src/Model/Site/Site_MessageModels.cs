using System.ComponentModel.DataAnnotations;

namespace Ralvovo.Model.Site
{
    /// <summary>
    /// The admin form of a guestbook message.
    /// </summary>
    public class Site_MessageAddModel
    {
        [Required(ErrorMessage = "标题不能为空")]
        [StringLength(100, ErrorMessage = "标题长度不能大于100")]
        public string Title { get; set; }
        [Required(ErrorMessage = "内容不能为空")]
        public string Contents { get; set; }
        public string Username { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public int Islook { get; set; }
        public int Source { get; set; }
    }

    /// <summary>
    /// The admin edit form of a guestbook message.
    /// </summary>
    public class Site_MessageEditModel : Site_MessageAddModel
    {
        public long Id { get; set; }
    }
}
