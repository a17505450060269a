// TEMPORARY: stand-ins for the classes the system helper (#10) creates; deleted when main has them.
namespace Ralvovo.Model
{
    public class SmsConfigInfo
    {
        public string Url { get; set; } = "";
        public string UserName { get; set; } = "";
        public string Password { get; set; } = "";
        public string SCVerifyBody { get; set; } = "";
    }
}

namespace Ralvovo.Services
{
    public static class Sys_Apilog
    {
        public static void Insert(string ip, string remark) { }
    }
}
