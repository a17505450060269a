// TEMPORARY (public-site #12): a placeholder for a class that another group creates, only so that the public
// Account pages build before that group lands; deleted when Sys_Verificode (api-tool #14) is merged from main.
namespace Ralvovo.Services
{
    public static class Sys_Verificode
    {
        public static bool IsVerificodeEffective(string to, string code, int scene) => false;
    }
}
