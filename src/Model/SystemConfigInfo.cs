namespace Ralvovo.Model
{
    /// <summary>
    /// The system settings (App_Data/config/system.config).
    /// </summary>
    public class SystemConfigInfo
    {
        public string PCTheme { get; set; } = "default";
        public string MobileTheme { get; set; } = "mobile";
        public string CookieDomain { get; set; } = "";
        public string SecretKey { get; set; } = "";
        public string VerifyPages { get; set; } = "";
        public string AllowEmailProvider { get; set; } = "";
        public string BanEmailProvider { get; set; } = "";
        public string RegType { get; set; } = "1";
        public string ReservedName { get; set; } = "";
        public int RegTimeSpan { get; set; }
        public string LoginType { get; set; } = "1";
        public string ShadowName { get; set; } = "accountName";
        public int IsRemember { get; set; } = 1;
        public int LoginFailTimes { get; set; } = 5;
        public int OnlineUserExpire { get; set; } = 20;
        public string RandomLibrary { get; set; } = "0123456789abcdefghijkmnpqrstuvwxyz";
    }
}
