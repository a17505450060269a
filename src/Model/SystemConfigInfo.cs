/*
 * Holds every system setting in one object. Each string starts with a default or empty text, and a
 * few ints start at nonzero defaults, so an object made without reading the config file still has
 * themes, login rules and a code alphabet. All other ints start at 0.
 */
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
        /// <summary>
        /// RegType and LoginType are strings whose default is "1", not ints, so comparisons against
        /// them must use text.
        /// </summary>
        public string RegType { get; set; } = "1";
        public string ReservedName { get; set; } = "";
        public int RegTimeSpan { get; set; }
        public string LoginType { get; set; } = "1";
        /// <summary>
        /// The default name "accountName" matches nothing in this class; it is only a starting
        /// value for the field.
        /// </summary>
        public string ShadowName { get; set; } = "accountName";
        public int IsRemember { get; set; } = 1;
        /// <summary>
        /// Defaults to 5 failures and 20 for the online expiry; the unit of OnlineUserExpire is not
        /// fixed by this class.
        /// </summary>
        public int LoginFailTimes { get; set; } = 5;
        public int OnlineUserExpire { get; set; } = 20;
        /// <summary>
        /// Thirty-four characters: the ten digits and the lowercase letters without l and o (24
        /// letters).
        /// </summary>
        public string RandomLibrary { get; set; } = "0123456789abcdefghijkmnpqrstuvwxyz";

        // Site, shop, access, account, performance and upload settings of the admin System pages (#10).
        public string ShopName { get; set; } = "";
        public string SiteUrl { get; set; } = "";
        public string SiteTitle { get; set; } = "";
        public string SEOKeyword { get; set; } = "";
        public string SEODescription { get; set; } = "";
        public string ICP { get; set; } = "";
        public string Script { get; set; } = "";
        public int IsLicensed { get; set; }
        public int IsGuestSC { get; set; }
        public int SCSubmitType { get; set; }
        public int GuestSCCount { get; set; }
        public int MemberSCCount { get; set; }
        public int SCExpire { get; set; }
        public string OSNFormat { get; set; } = "";
        public int OnlinePayExpire { get; set; }
        public int OfflinePayExpire { get; set; }
        public int BroHisCount { get; set; }
        public int MaxShipAddress { get; set; }
        public int FavoriteCount { get; set; }
        public int IsClosed { get; set; }
        public string CloseReason { get; set; } = "";
        /// <summary>
        /// The access time and IP rules are single strings, so any list inside them has to be split
        /// by whoever reads them.
        /// </summary>
        public string BanAccessTime { get; set; } = "";
        public string BanAccessIP { get; set; } = "";
        public string AllowAccessIP { get; set; } = "";
        public string AdminAllowAccessIP { get; set; } = "";
        public string IgnoreWords { get; set; } = "";
        public int IsWebcomeMsg { get; set; }
        public string WebcomeMsg { get; set; } = "";
        public string ImageCDN { get; set; } = "";
        public string CSSCDN { get; set; } = "";
        public string ScriptCDN { get; set; } = "";
        public int UpdateOnlineTimeSpan { get; set; }
        public int MaxOnlineCount { get; set; }
        public int OnlineCountExpire { get; set; }
        public int UpdatePVStatTimespan { get; set; }
        /// <summary>
        /// These three statistics switches start at 1, unlike the other int flags here, which start
        /// at 0.
        /// </summary>
        public int IsStatBrowser { get; set; } = 1;
        public int IsStatOS { get; set; } = 1;
        public int IsStatRegion { get; set; } = 1;
        public string UploadImgType { get; set; } = "";
        public int UploadImgSize { get; set; }
        public int WatermarkType { get; set; }
        public int WatermarkQuality { get; set; }
        public int WatermarkPosition { get; set; }
        public string WatermarkImg { get; set; } = "";
        public int WatermarkImgOpacity { get; set; }
        public string WatermarkText { get; set; } = "";
        public string WatermarkTextFont { get; set; } = "";
        public int WatermarkTextSize { get; set; }
        /// <summary>
        /// Thumbnail sizes are kept as text, so their format is set by whatever code parses them.
        /// </summary>
        public string BrandThumbSize { get; set; } = "";
        public string ProductShowThumbSize { get; set; } = "";
        public string UserAvatarThumbSize { get; set; } = "";
        public string UserRankAvatarThumbSize { get; set; } = "";
    }
}
