/*
 * A community record as a plain property bag: counts are ints, houseprice is a decimal, and the
 * map coordinates, images and address are kept as strings.
 */
namespace Ralvovo.Model
{
    /// <summary>
    /// One residential community (小区, table sys_village).
    /// </summary>
    public class Sys_VillageInfo
    {
        public long id { get; set; }
        public int countyid { get; set; }
        public int streetid { get; set; }
        public string name { get; set; } = "";
        /// <summary>
        /// The coordinates are strings, not numbers, so whoever reads them has to parse them, and
        /// an empty value means none was stored.
        /// </summary>
        public string coordinatex { get; set; } = "";
        public string coordinatey { get; set; } = "";
        public int familycount { get; set; }
        public int peoplecount { get; set; }
        public int housecount { get; set; }
        public int housesetcount { get; set; }
        public decimal houseprice { get; set; }
        public int carplacecount { get; set; }
        public int carcount { get; set; }
        public string introduce { get; set; } = "";
        public string supporting { get; set; } = "";
        public string imgs { get; set; } = "";
        public int propertycosts { get; set; }
        public int volumerate { get; set; }
        public int area { get; set; }
        public int greening { get; set; }
        /// <summary>
        /// checkintime and createtime have no default, so an unset value is DateTime's zero value,
        /// not 1970 as in other models.
        /// </summary>
        public DateTime checkintime { get; set; }
        public DateTime createtime { get; set; }
        public int goodreviewcount { get; set; }
        public int badreviewcount { get; set; }
        public int sort { get; set; }
        public string adress { get; set; } = "";
        public string iconpath { get; set; } = "";
    }
}
