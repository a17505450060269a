/*
 * Holds what one request knows, filled in by the base controllers before the action runs; when no
 * user is signed in, Uid stays 0 and the user strings stay empty.
 */
using Ralvovo.Model;

namespace Ralvovo.Web.Framework
{
    /// <summary>
    /// What one request knows about its visitor and the site, built by the base controllers.
    /// </summary>
    public class WorkContext
    {
        /// <summary>
        /// The admin base treats any Uid below 1 as not signed in and redirects to the login page.
        /// </summary>
        public long Uid { get; set; }
        public Sys_UsersInfo Sys_UsersInfo { get; set; }
        public string UserName { get; set; } = "";
        public string NickName { get; set; } = "";
        public string UserEmail { get; set; } = "";
        public string UserMobile { get; set; } = "";
        public int AdminGid { get; set; }
        public string IP { get; set; } = "";
        public string Sid { get; set; } = "";
        public int RegionId { get; set; }
        public string PageKey { get; set; } = "";
        public int PlatformCode { get; set; }
        public string RequestParameters { get; set; } = "";
        public string ResponseJsonStr { get; set; } = "";
        public SystemConfigInfo ShopConfig { get; set; }
    }
}
