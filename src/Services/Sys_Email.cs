using Ralvovo.Core;
using Ralvovo.Model;

namespace Ralvovo.Services
{
    /// <summary>
    /// The SMTP settings file.
    /// </summary>
    public static class Sys_Email
    {
        public static void ConfigSave(EmailConfigInfo info) => ConfigHelper.XmlConfigSave(info, ConfigHelper.email);

        /// <summary>
        /// Sends a mail through the SMTP settings; false when the server could not be reached or refused it.
        /// </summary>
        public static bool SendEmail(string to, string subject, string body)
        {
            var config = ConfigHelper.GetEmailConfigInfo();
            try
            {
                using var client = new System.Net.Mail.SmtpClient(config.Host, config.Port);
                if (config.UserName != "") client.Credentials = new System.Net.NetworkCredential(config.UserName, config.Password);
                using var mail = new System.Net.Mail.MailMessage(new System.Net.Mail.MailAddress(config.From, config.FromName), new System.Net.Mail.MailAddress(to)) { Subject = subject, Body = body };
                client.Send(mail);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
