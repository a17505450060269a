using System.Collections.Generic;
using Ralvovo.Model;

namespace Ralvovo.Web.Models
{
    /// <summary>
    /// The public login page.
    /// </summary>
    public class AccountLoginModel
    {
        public string ReturnUrl { get; set; } = "";
        public string ShadowName { get; set; } = "";
        public bool IsRemember { get; set; }
        public bool IsVerifyCode { get; set; }
        public List<string> OAuthPluginList { get; set; } = new List<string>();
    }

    /// <summary>
    /// The public registration page.
    /// </summary>
    public class AccountRegisterModel
    {
        public string ReturnUrl { get; set; } = "";
        public string ShadowName { get; set; } = "";
        public bool IsVerifyCode { get; set; }
    }

    /// <summary>
    /// The course study page: the course, its sections, the section shown and its materials.
    /// </summary>
    public class CourseInfoModel
    {
        public School_CourseInfo CourseInfo { get; set; }
        public List<School_CoursesectionInfo> Coursesections { get; set; } = new List<School_CoursesectionInfo>();
        public School_CoursesectionInfo CoursesectionInfo { get; set; }
        public List<School_CoursematerialInfo> Coursematerials { get; set; } = new List<School_CoursematerialInfo>();
    }
}
