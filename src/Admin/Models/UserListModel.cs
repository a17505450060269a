/*
 * Holds user-list filters by name, email, mobile, user rank and admin group, with SelectListItem
 * lists that supply the two dropdowns.
 */
using System.Collections.Generic;
using Microsoft.AspNetCore.Mvc.Rendering;

namespace Ralvovo.Web.Admin.Models
{
    public class UserListModel
    {
        public string UserName { get; set; }

        public string Email { get; set; }

        public string Mobile { get; set; }

        public int UserRid { get; set; }

        public List<SelectListItem> UserRankList { get; set; }

        public int AdminGid { get; set; }

        public List<SelectListItem> AdminGroupList { get; set; }
    }
}
