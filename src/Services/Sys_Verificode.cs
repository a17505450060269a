using Newtonsoft.Json.Linq;
using Ralvovo.Core;
using Ralvovo.Factory;
using Ralvovo.Model;

namespace Ralvovo.Services
{
    /// <summary>
    /// SMS verification codes (table sys_verificode): sent through the SMS gateway of the SMS config, then checked.
    /// </summary>
    public static class Sys_Verificode
    {
        private const int EffectiveMinutes = 10;

        /// <summary>
        /// Makes a 6-digit code, puts it in the text (at "{code}", or after it; the SMS config's SCVerifyBody when the
        /// caller gave no text), posts username, password, mobile and content to the gateway at the SMS config's Url and
        /// records the message with the gateway's answer. True when the gateway answered {"code":0,…}.
        /// </summary>
        public static bool SendSms(Sys_VerificodeInfo info)
        {
            var config = ConfigHelper.XmlConfigGet<SmsConfigInfo>(ConfigHelper.sms);
            info.numbercode = Randoms.CreateRandomValue(6, true);
            string text = string.IsNullOrEmpty(info.sendtxt) ? config.SCVerifyBody : info.sendtxt;
            info.sendtxt = text.Contains("{code}") ? text.Replace("{code}", info.numbercode) : text + info.numbercode;
            info.interfacereturn = NetHelper.HttpPost(config.Url, new Dictionary<string, string>
            {
                ["username"] = config.UserName, ["password"] = config.Password, ["mobile"] = info.sendadress, ["content"] = info.sendtxt
            });
            info.issend = GatewayCode(info.interfacereturn) == 0 ? 1 : 0;
            info.sendtime = DateTime.Now;
            DbHelper.Insert("sys_verificode", info);
            return info.issend == 1;
        }

        private static int GatewayCode(string answer)
        {
            try { return (int?)JObject.Parse(answer)["code"] ?? -1; }
            catch (Exception) { return -1; }
        }

        /// <summary>
        /// True when this code was sent to this mobile for this purpose in the last 10 minutes and not used yet.
        /// </summary>
        public static bool IsVerificodeEffective(string mobile, string code, int verifitype)
        {
            return DbHelper.Count("sys_verificode", "sendadress=@p0 and numbercode=@p1 and verifitype=@p2 and issend=1 and isuse=0 and createtime>=@p3",
                mobile, code, verifitype, DateTime.Now.AddMinutes(-EffectiveMinutes)) > 0;
        }
    }
}
