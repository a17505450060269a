namespace Ralvovo.Model
{
    /// <summary>
    /// The SMS gateway settings (App_Data/config/sms.config): the address messages are posted to, its account, and the message texts.
    /// </summary>
    public class SmsConfigInfo
    {
        public string Url { get; set; } = "http://127.0.0.1:5100/sms";
        public string UserName { get; set; } = "";
        public string Password { get; set; } = "";
        public string FindPwdBody { get; set; } = "";
        public string SCVerifyBody { get; set; } = "";
        public string SCUpdateBody { get; set; } = "";
        public string WebcomeBody { get; set; } = "";
    }
}
