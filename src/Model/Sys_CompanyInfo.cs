namespace Ralvovo.Model
{
    /// <summary>
    /// A company (table sys_company).
    /// </summary>
    public class Sys_CompanyInfo
    {
        public long id { get; set; }
        public string csn { get; set; } = "";
        public string name { get; set; } = "";
        public string shortname { get; set; } = "";
        public DateTime regtime { get; set; } = new DateTime(1970, 1, 1);
        public string logo { get; set; } = "";
        public string tell { get; set; } = "";
        public string fax { get; set; } = "";
        public string adress { get; set; } = "";
        public string legalperson { get; set; } = "";
        public string legalpersonphone { get; set; } = "";
        public string introduce { get; set; } = "";
        public string pointx { get; set; } = "";
        public string pointy { get; set; } = "";
        public int province_id { get; set; }
        public int county_id { get; set; }
        public string mail { get; set; } = "";
        public long uid { get; set; }
        public string licensecode { get; set; } = "";
        public string licenseimg { get; set; } = "";
        public string taxnumber { get; set; } = "";
        public int companynature { get; set; }
        public int peoplecount { get; set; }
        public int issystem { get; set; }
        public int sort { get; set; }
        public DateTime addtime { get; set; } = new DateTime(1970, 1, 1);
        public long adduid { get; set; }
    }

    /// <summary>
    /// A department of a company (table sys_companydepartment).
    /// </summary>
    public class Sys_CompanydepartmentInfo
    {
        public long id { get; set; }
        public long companyid { get; set; }
        public string sn { get; set; } = "";
        public string name { get; set; } = "";
        public string shortintroduce { get; set; } = "";
        public string introduces { get; set; } = "";
        public string listimg { get; set; } = "";
        public int sort { get; set; }
        public DateTime addtime { get; set; } = new DateTime(1970, 1, 1);
        public long adduid { get; set; }
    }

    /// <summary>
    /// A department with the name of its company.
    /// </summary>
    public class Sys_CompanydepartmentFullInfo : Sys_CompanydepartmentInfo
    {
        public string companyname { get; set; } = "";
    }

    /// <summary>
    /// A position (table sys_companyposition).
    /// </summary>
    public class Sys_CompanypositionInfo
    {
        public long id { get; set; }
        public string sn { get; set; } = "";
        public string name { get; set; } = "";
        public string subtitle { get; set; } = "";
        public int sort { get; set; }
        public DateTime addtime { get; set; } = new DateTime(1970, 1, 1);
        public long adduid { get; set; }
    }

    /// <summary>
    /// A node of the organisation tree (table sys_companyorganize): type 1 company, 2 department, 3 position, 4 person;
    /// organizationid is the id of that company, department, position or user.
    /// </summary>
    public class Sys_CompanyorganizeInfo
    {
        public long id { get; set; }
        public int type { get; set; }
        public long organizationid { get; set; }
        public long fatherid { get; set; }
        public long companyid { get; set; }
        public string title { get; set; } = "";
        public string cover { get; set; } = "";
        public string introduce { get; set; } = "";
        public int sort { get; set; }
        public DateTime addtime { get; set; } = new DateTime(1970, 1, 1);
        public long adduid { get; set; }
    }

    /// <summary>
    /// A tree node with the title of its father.
    /// </summary>
    public class Sys_CompanyorganizeFullInfo : Sys_CompanyorganizeInfo
    {
        public string fathertitle { get; set; } = "";
    }

    /// <summary>
    /// A user placed on a node of the organisation tree (table sys_userorganize).
    /// </summary>
    public class Sys_UserorganizeInfo
    {
        public long id { get; set; }
        public long organizeid { get; set; }
        public long uid { get; set; }
        public DateTime addtime { get; set; } = new DateTime(1970, 1, 1);
        public long adduid { get; set; }
    }

    public class Sys_UserorganizeFullInfo : Sys_UserorganizeInfo
    {
        public string organizetitle { get; set; } = "";
        public string nickname { get; set; } = "";
    }
}
