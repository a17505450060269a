/*
 * Holds the PC and mobile theme lists as DataTables, each with a string for its default theme.
 */
using Ralvovo.Core;

namespace Ralvovo.Web.Admin.Models
{
    public class ThemeModel
    {
        public System.Data.DataTable PCThemeList { get; set; }

        public string DefaultPCTheme { get; set; }

        public System.Data.DataTable MobileThemeList { get; set; }

        public string DefaultMobileTheme { get; set; }
    }
}
