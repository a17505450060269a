namespace Ralvovo.Model
{
    /// <summary>
    /// A member's withdrawal (table user_withdraw); isinvalid 1 marks it void.
    /// </summary>
    public class User_WithdrawInfo
    {
        public long id { get; set; }
        public long uid { get; set; }
        public int type { get; set; }
        public string companyname { get; set; } = "";
        public string outletsname { get; set; } = "";
        public string username { get; set; } = "";
        public string mobile { get; set; } = "";
        public string cardnumber { get; set; } = "";
        public DateTime applytime { get; set; }
        public int state { get; set; }
        public int transfertype { get; set; }
        public string transfercode { get; set; } = "";
        public DateTime transfertime { get; set; }
        public string transferimg { get; set; } = "";
        public string remark { get; set; } = "";
        public int sort { get; set; }
        public decimal money { get; set; }
        public int isinvalid { get; set; }

        /// <summary>
        /// 0 applied, 1 in progress, 2 done and failed, 3 done and transferred.
        /// </summary>
        public enum WithdrawStateMenu
        {
            Applied = 0,
            Processing = 1,
            Failed = 2,
            Transfered = 3
        }

        /// <summary>
        /// The member's bank account (user_bank.id) the money goes to, for requests made through the Api.
        /// </summary>
        public long userbankid { get; set; }
    }
}
