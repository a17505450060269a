/*
 * Carries the figures for the run info page: online counts, plus host and runtime details held as
 * strings the controller formats before display.
 */
namespace Ralvovo.Web.Admin.Models
{
    public class SystemRunInfoModel
    {
        public int OnlineUserCount { get; set; }
        public int OnlineGuestCount { get; set; }
        public int OnlineMemberCount { get; set; }
        public string ShopVersion { get; set; }
        public string NetVersion { get; set; }
        public string OSVersion { get; set; }
        public string TickCount { get; set; }
        public string ProcessorCount { get; set; }
        public string WorkingSet { get; set; }
    }
}
