/*
 * Form models for the admin settings pages, one class per settings group, each holding the fields
 * of the config its summary names. All are plain get/set properties with no initializers or
 * validation attributes, so a field missing from a post keeps null for strings and arrays and 0
 * for numbers.
 */
namespace Ralvovo.Web.Admin.Models
{
    /// <summary>
    /// Shop settings (system config).
    /// </summary>
    public class ShopModel
    {
        /// <summary>
        /// Switches such as this one, IsClosed, IsRemember and the IsStat fields are ints, not
        /// bools, so the posted value must be a number for binding to succeed; a value like "on"
        /// leaves 0 and adds a model error.
        /// </summary>
        public int IsGuestSC { get; set; }
        public int SCSubmitType { get; set; }
        public int GuestSCCount { get; set; }
        public int MemberSCCount { get; set; }
        public int SCExpire { get; set; }
        public string OSNFormat { get; set; }
        public int OnlinePayExpire { get; set; }
        public int OfflinePayExpire { get; set; }
        public int BroHisCount { get; set; }
        public int MaxShipAddress { get; set; }
        public int FavoriteCount { get; set; }
    }

    /// <summary>
    /// SMS gateway settings (sms config).
    /// </summary>
    public class SMSModel
    {
        public string Url { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// The four message bodies match EmailModel's by name, so the SMS and email pages carry the
        /// same set of messages.
        /// </summary>
        public string FindPwdBody { get; set; }
        public string SCVerifyBody { get; set; }
        public string SCUpdateBody { get; set; }
        public string WebcomeBody { get; set; }
    }

    /// <summary>
    /// SMTP settings (email config).
    /// </summary>
    public class EmailModel
    {
        public string Host { get; set; }
        /// <summary>
        /// Port is an int, so an empty or non-numeric entry binds as 0 with a model error rather
        /// than as text the controller could check.
        /// </summary>
        public int Port { get; set; }
        public string From { get; set; }
        public string FromName { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string FindPwdBody { get; set; }
        public string SCVerifyBody { get; set; }
        public string SCUpdateBody { get; set; }
        public string WebcomeBody { get; set; }
    }

    /// <summary>
    /// Access control (system config); VerifyPages are the page keys that ask for a captcha.
    /// </summary>
    public class AccessModel
    {
        public int IsClosed { get; set; }
        public string CloseReason { get; set; }
        public string BanAccessTime { get; set; }
        public string BanAccessIP { get; set; }
        public string AllowAccessIP { get; set; }
        public string AdminAllowAccessIP { get; set; }
        public string SecretKey { get; set; }
        public string CookieDomain { get; set; }
        public string RandomLibrary { get; set; }
        /// <summary>
        /// VerifyPages collects every posted value under the same field name, such as several
        /// checked boxes; with none checked it stays null, not an empty array.
        /// </summary>
        public string[] VerifyPages { get; set; }
        public string IgnoreWords { get; set; }
        public string AllowEmailProvider { get; set; }
        public string BanEmailProvider { get; set; }
    }

    /// <summary>
    /// Account settings (system config); RegType and LoginType hold 1 user name, 2 email, 3 mobile.
    /// </summary>
    public class AccountModel
    {
        /// <summary>
        /// RegType and LoginType likewise take several posted values and stay null when none is
        /// sent, so code reading them must allow for null.
        /// </summary>
        public int[] RegType { get; set; }
        public string ReservedName { get; set; }
        public int RegTimeSpan { get; set; }
        public int IsWebcomeMsg { get; set; }
        public string WebcomeMsg { get; set; }
        public int[] LoginType { get; set; }
        public string ShadowName { get; set; }
        public int IsRemember { get; set; }
        public int LoginFailTimes { get; set; }
    }

    /// <summary>
    /// Performance, CDN and statistics settings (system config).
    /// </summary>
    public class PerformanceModel
    {
        public string ImageCDN { get; set; }
        public string CSSCDN { get; set; }
        public string ScriptCDN { get; set; }
        public int OnlineUserExpire { get; set; }
        public int UpdateOnlineTimeSpan { get; set; }
        public int MaxOnlineCount { get; set; }
        public int OnlineCountExpire { get; set; }
        public int UpdatePVStatTimespan { get; set; }
        public int IsStatBrowser { get; set; }
        public int IsStatOS { get; set; }
        public int IsStatRegion { get; set; }
    }

    /// <summary>
    /// Upload and watermark settings (system config); UploadImgSize is in KB here.
    /// </summary>
    public class UploadModel
    {
        public string UploadImgType { get; set; }
        /// <summary>
        /// UploadImgSize is a whole number of KB; because it is an int, a fractional entry such as
        /// 1.5 fails binding.
        /// </summary>
        public int UploadImgSize { get; set; }
        public int WatermarkType { get; set; }
        public int WatermarkQuality { get; set; }
        public int WatermarkPosition { get; set; }
        public string WatermarkImg { get; set; }
        public int WatermarkImgOpacity { get; set; }
        public string WatermarkText { get; set; }
        public string WatermarkTextFont { get; set; }
        public int WatermarkTextSize { get; set; }
        /// <summary>
        /// The thumb sizes are kept as text, so their format is whatever the config holds; nothing
        /// here splits or checks them.
        /// </summary>
        public string BrandThumbSize { get; set; }
        public string ProductShowThumbSize { get; set; }
        public string UserAvatarThumbSize { get; set; }
        public string UserRankAvatarThumbSize { get; set; }
    }
}
