namespace Ralvovo.Model
{
    /// <summary>
    /// An admin role (table sys_adminrole); its actions are in sys_adminroleaction, its users in sys_adminroleuser.
    /// </summary>
    public class Sys_AdminroleInfo
    {
        public long id { get; set; }
        public long groupid { get; set; }
        public string name { get; set; } = "";
        public int sort { get; set; }
        public DateTime addtime { get; set; } = new DateTime(1970, 1, 1);
        public long adduid { get; set; }
    }

    /// <summary>
    /// A role with its group's title and the comma list of the admin action ids it holds.
    /// </summary>
    public class Sys_AdminroleFullInfo : Sys_AdminroleInfo
    {
        public string grouptitle { get; set; } = "";
        public string rolevalues { get; set; } = "";
    }

    /// <summary>
    /// An action held by a role; actionvalue is area@controller@action.
    /// </summary>
    public class Sys_AdminroleactionInfo
    {
        public long id { get; set; }
        public long roleid { get; set; }
        public long actionid { get; set; }
        public string actionvalue { get; set; } = "";
        public int sort { get; set; }
        public long adduid { get; set; }
        public DateTime addtime { get; set; } = new DateTime(1970, 1, 1);
    }

    /// <summary>
    /// A user given a role.
    /// </summary>
    public class Sys_AdminroleuserInfo
    {
        public long id { get; set; }
        public long uid { get; set; }
        public long roleid { get; set; }
        public int sort { get; set; }
        public long adduid { get; set; }
        public DateTime addtime { get; set; } = new DateTime(1970, 1, 1);
    }

    public class Sys_AdminroleuserFullInfo : Sys_AdminroleuserInfo
    {
        public string nickname { get; set; } = "";
        public string rolename { get; set; } = "";
    }

    /// <summary>
    /// An admin group (table sys_admingroups): actionlist is a comma list of admin action ids. Groups 1 and 2 are built in.
    /// </summary>
    public class Sys_AdmingroupsInfo
    {
        public int admingid { get; set; }
        public string title { get; set; } = "";
        public string actionlist { get; set; } = "";
    }

    /// <summary>
    /// The details of a user (table sys_userdetails), keyed by uid.
    /// </summary>
    public class Sys_UserdetailsInfo
    {
        public long uid { get; set; }
        public DateTime lastvisittime { get; set; } = new DateTime(1970, 1, 1);
        public string lastvisitip { get; set; } = "";
        public int lastvisitrgid { get; set; }
        public DateTime registertime { get; set; } = new DateTime(1970, 1, 1);
        public string registerip { get; set; } = "";
        public int registerrgid { get; set; }
        public int gender { get; set; }
        public string realname { get; set; } = "";
        public DateTime bday { get; set; } = new DateTime(1970, 1, 1);
        public string idcard { get; set; } = "";
        public int regionid { get; set; }
        public string address { get; set; } = "";
        public string bio { get; set; } = "";
    }

    /// <summary>
    /// A user with its details.
    /// </summary>
    public class Sys_UsersFullInfo : Sys_UsersInfo
    {
        public DateTime lastvisittime { get; set; } = new DateTime(1970, 1, 1);
        public string lastvisitip { get; set; } = "";
        public int lastvisitrgid { get; set; }
        public DateTime registertime { get; set; } = new DateTime(1970, 1, 1);
        public string registerip { get; set; } = "";
        public int registerrgid { get; set; }
        public int gender { get; set; }
        public string realname { get; set; } = "";
        public DateTime bday { get; set; } = new DateTime(1970, 1, 1);
        public string idcard { get; set; } = "";
        public int regionid { get; set; }
        public string address { get; set; } = "";
        public string bio { get; set; } = "";
    }
}
