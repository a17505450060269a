/*
 * Plain property bags for accounts, member ranks, admin actions, menus and the login form, with no
 * behaviour of their own. Every string starts empty rather than null, so a freshly made object can
 * be read or written out without null checks. Nothing here enforces the admingid or userrid values
 * the summary lists; they are only stored.
 */
namespace Ralvovo.Model
{
    /// <summary>
    /// A member or administrator (admingid 0 member, 1 administrator, 2 super administrator; userrid 1 is the banned rank).
    /// </summary>
    public class Sys_UsersInfo
    {
        public long uid { get; set; }
        public string username { get; set; } = "";
        public string email { get; set; } = "";
        public string mobile { get; set; } = "";
        public string password { get; set; } = "";
        public int userrid { get; set; }
        public int admingid { get; set; }
        public string nickname { get; set; } = "";
        public string avatar { get; set; } = "";
        public int paycredits { get; set; }
        public int rankcredits { get; set; }
        public int verifyemail { get; set; }
        public int verifymobile { get; set; }
        /// <summary>
        /// Starts at 1 January 1970 rather than DateTime's zero value, so an account never given a
        /// ban end still carries that date.
        /// </summary>
        public DateTime liftbantime { get; set; } = new DateTime(1970, 1, 1);
        public string salt { get; set; } = "";
        public string actions { get; set; } = "";
        /// <summary>
        /// Both balances are decimal, so sums of money keep exact cents instead of picking up
        /// binary rounding.
        /// </summary>
        public decimal money { get; set; }
        public decimal virtualmoney { get; set; }
        public int role { get; set; }
        public int islogin { get; set; }
        public string identitys { get; set; } = "";
        public long companyid { get; set; }
        public long departmentid { get; set; }
        public long positionid { get; set; }
    }

    /// <summary>
    /// A member rank: credit and money ranges as lower and upper bounds, a day limit and buy
    /// prices; nothing in the class checks that lower stays below upper.
    /// </summary>
    public class Sys_UserranksInfo
    {
        public int id { get; set; }
        public int system { get; set; }
        public string title { get; set; } = "";
        public string subtitle { get; set; } = "";
        public string avatar { get; set; } = "";
        public int creditslower { get; set; }
        public int creditsupper { get; set; }
        public int limitdays { get; set; }
        public decimal moneylower { get; set; }
        public decimal moneysupper { get; set; }
        public decimal moneybuy { get; set; }
        public decimal creditsbuy { get; set; }
    }

    /// <summary>
    /// An admin action named by area, controller and action, placed in a tree through parentid and
    /// ordered by displayorder.
    /// </summary>
    public class Sys_AdminactionsInfo
    {
        public long adminaid { get; set; }
        public long parentid { get; set; }
        public string title { get; set; } = "";
        public string area { get; set; } = "";
        public string controller { get; set; } = "";
        public string action { get; set; } = "";
        public int displayorder { get; set; }
        public int grade { get; set; }
        public int type { get; set; }
    }

    /// <summary>
    /// One menu entry under fatherid; the field name adress is spelled as it stands and must match
    /// wherever it is bound.
    /// </summary>
    public class Sys_MenuInfo
    {
        public long id { get; set; }
        public long fatherid { get; set; }
        public string name { get; set; } = "";
        public string adress { get; set; } = "";
        public string stylevalue { get; set; } = "";
        public string actionvalue { get; set; } = "";
        public int levelcount { get; set; }
        public int sort { get; set; }
        public int type { get; set; }
        public int islock { get; set; }
        public int iscurrency { get; set; }
        public int isshow { get; set; }
    }

    /// <summary>
    /// Carries the same four fields as AccountLoginModel, without its OAuth plugin list.
    /// </summary>
    public class LoginModel
    {
        public string ReturnUrl { get; set; } = "";
        public string ShadowName { get; set; } = "";
        public bool IsRemember { get; set; }
        public bool IsVerifyCode { get; set; }
    }
}
