namespace Ralvovo.Model
{
    /// <summary>
    /// A member's shipping address (table user_shipaddresses); isdefault 1 marks the default one.
    /// </summary>
    public class User_ShipaddressesInfo
    {
        public long id { get; set; }
        public long uid { get; set; }
        public int regionid { get; set; }
        public int isdefault { get; set; }
        public string alias { get; set; } = "";
        public string consignee { get; set; } = "";
        public string mobile { get; set; } = "";
        public string phone { get; set; } = "";
        public string email { get; set; } = "";
        public string zipcode { get; set; } = "";
        public string address { get; set; } = "";
    }
}
