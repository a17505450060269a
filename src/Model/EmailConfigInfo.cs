/*
 * A plain settings record for sending mail: the SMTP host, port and credentials, plus the body
 * texts of several mails.
 */
namespace Ralvovo.Model
{
    /// <summary>
    /// The SMTP settings (App_Data/config/email.config) and the mail texts.
    /// </summary>
    public class EmailConfigInfo
    {
        /// <summary>
        /// Left unset, these defaults point at a local SMTP server on port 2525.
        /// </summary>
        public string Host { get; set; } = "127.0.0.1";
        public int Port { get; set; } = 2525;
        public string From { get; set; } = "";
        public string FromName { get; set; } = "";
        public string UserName { get; set; } = "";
        public string Password { get; set; } = "";
        public string FindPwdBody { get; set; } = "";
        public string SCVerifyBody { get; set; } = "";
        public string SCUpdateBody { get; set; } = "";
        public string WebcomeBody { get; set; } = "";
    }
}
