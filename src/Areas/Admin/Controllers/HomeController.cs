/*
 * Serves the admin area's shell pages, each returning its default view, plus a runtime status page
 * that gathers online visitor counts and host environment figures into a SystemRunInfoModel.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Ralvovo.Services;
using Ralvovo.Web.Admin.Models;
using Ralvovo.Web.Framework;


namespace Ralvovo.Web.Areas.Admin.Controllers
{
    [Area("Admin")]
    public class HomeController : BaseAdminController
    {
        public ActionResult Index()
        {
            // Passes the base controller's WorkContext to the view through ViewBag, since Index
            // renders without a typed model.
            ViewBag.WorkContext = WorkContext;
            return View();
        }
        public IActionResult NewIndex()
        {
            return View();
        }
        public IActionResult Main()
        {
            return View();
        }

        public IActionResult NavBar()
        {
            return View();
        }

        public IActionResult Menu()
        {
            return View();
        }

        public IActionResult ShopRunInfo()
        {
            var model = new SystemRunInfoModel();
            model.OnlineUserCount = Sys_Onlineusers.GetOnlineUserCount();
            model.OnlineGuestCount = Sys_Onlineusers.GetOnlineGuestCount();
            // Members are derived as all online users minus guests; for example, 120 online with
            // 30 guests gives 90.
            model.OnlineMemberCount = model.OnlineUserCount - model.OnlineGuestCount;
            model.ShopVersion = "5.08.25";
            model.NetVersion = System.Environment.Version.ToString();
            model.OSVersion = System.Environment.OSVersion.ToString();
            // Environment.TickCount64 is milliseconds since system start, not process start.
            model.TickCount = (System.Environment.TickCount64 / 1000 / 60).ToString();
            model.ProcessorCount = System.Environment.ProcessorCount.ToString();
            // WorkingSet is in bytes; two integer divisions give whole megabytes, truncated, so
            // 157286400 becomes 150.
            model.WorkingSet = (System.Environment.WorkingSet / 1024 / 1024).ToString();
            // Stores this action's URL through the base controller's referer cookie helper before
            // the view renders.
            SetAdminRefererCookie(Url.Action("shopruninfo"));
            return View(model);
        }
    }
}
