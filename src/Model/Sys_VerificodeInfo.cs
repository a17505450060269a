namespace Ralvovo.Model
{
    /// <summary>
    /// A verification code sent by SMS (table sys_verificode): to whom (sendadress), the code (numbercode), the text
    /// sent, whether the gateway took it (issend 1) and what it answered (interfacereturn).
    /// </summary>
    public class Sys_VerificodeInfo
    {
        public long number { get; set; }
        public DateTime createtime { get; set; } = DateTime.Now;
        public string sendadress { get; set; } = "";
        public string numbercode { get; set; } = "";
        public string sendtxt { get; set; } = "";
        public int issend { get; set; }
        public DateTime sendtime { get; set; }
        public long createuid { get; set; }
        public string shadowname { get; set; } = "";
        public int fromtype { get; set; }
        public int sending { get; set; }
        public int isuse { get; set; }
        public int interfacecode { get; set; }
        public string interfacereturn { get; set; } = "";
        public int verifitype { get; set; }
        public string ip { get; set; } = "";
        public string osname { get; set; } = "";
    }
}
