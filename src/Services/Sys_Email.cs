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
    }
}
