// TEMPORARY (public-site #12): placeholders for classes that other groups create, only so that the public
// Account pages build before those groups land. Each is deleted when its real class is merged from main:
// Sys_UsersFullInfo (authority #4), Sys_Filterwords (system #10), Sys_Verificode (api-tool #14).
namespace Ralvovo.Model
{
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

namespace Ralvovo.Services
{
    public static class Sys_Filterwords
    {
        public static bool IsContainWords(string text) => false;
    }

    public static class Sys_Verificode
    {
        public static bool IsVerificodeEffective(string to, string code, int scene) => false;
    }
}
