using Ralvovo.Core;
using Ralvovo.Factory;
using Ralvovo.Model;
using Ralvovo.Model.Site;

namespace Ralvovo.Services.Site
{
    /// <summary>
    /// The admin's writes to the site navigation (table site_navs).
    /// </summary>
    public static class Site_AdminNavs
    {
        /// <summary>
        /// Writes the entry, with its new parent when the parent changed from oldPid.
        /// </summary>
        public static bool UpdateNav(NavInfo info, int oldPid) => DbHelper.Update("site_navs", info, "Id");
    }
}
