using System.Text;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using Newtonsoft.Json;
using Ralvovo.Core;
using Ralvovo.Model;
using Ralvovo.Services;

namespace Ralvovo.Web.Framework
{
    /// <summary>
    /// The base of every controller: builds the WorkContext of each request and gives the reply helpers.
    /// </summary>
    public class BaseWebController : Controller
    {
        public WorkContext WorkContext { get; private set; } = new WorkContext();

        protected virtual Sys_Config_PlatformCode Platform => Sys_Config_PlatformCode.PC;

        public override void OnActionExecuting(ActionExecutingContext context)
        {
            var wc = WorkContext;
            wc.ShopConfig = ConfigHelper.GetSystemConfigInfo();
            wc.IP = WebHelper.GetIP();
            string refusal = AccessRefusal(wc.ShopConfig, wc.IP);
            if (refusal != null) { context.Result = PromptView("", refusal); return; }
            wc.PlatformCode = (int)Platform;
            wc.Sid = Sys_Users.GetSidCookie();
            if (string.IsNullOrEmpty(wc.Sid))
            {
                wc.Sid = Sessions.GenerateSid();
                Sys_Users.SetSidCookie(wc.Sid);
            }
            var routes = RouteData.Values;
            wc.PageKey = string.Join("/", new[] { routes["area"], routes["controller"], routes["action"] }.Select(x => x?.ToString()).Where(x => !string.IsNullOrEmpty(x))).ToLower();
            wc.RequestParameters = Request.QueryString.Value + (Request.HasFormContentType ? "&" + string.Join("&", Request.Form.Select(x => x.Key + "=" + x.Value)) : "");

            var (uid, password) = Sys_Users.GetUserCookie();
            var user = uid > 0 ? Sys_Users.GetByUid(uid) : null;
            if (user != null && user.password == password)
                SetUser(user);
            Sys_Onlineusers.Update(wc.Sid, wc.Uid, wc.NickName, wc.IP, wc.RegionId);
            Sys_PVStats.Add(wc.RegionId);
            base.OnActionExecuting(context);
        }

        /// <summary>
        /// Why the access settings refuse this request, or null. A banned IP is refused everywhere; the admin area keeps to
        /// AdminAllowAccessIP; the public site and the Api to IsClosed, BanAccessIP, AllowAccessIP and BanAccessTime. The lists
        /// hold one IP or one time range HH:mm-HH:mm a line; a range may pass midnight.
        /// </summary>
        private string AccessRefusal(SystemConfigInfo config, string ip)
        {
            if (Sys_BannedIPs.CheckIP(ip))
                return "您的IP已被禁止访问";
            if (Platform == Sys_Config_PlatformCode.ADMIN)
                return string.IsNullOrWhiteSpace(config.AdminAllowAccessIP) || CommonHelper.IsInArray(ip, config.AdminAllowAccessIP, "\n") ? null : "您的IP不允许访问后台";
            if (config.IsClosed == 1)
                return config.CloseReason;
            if (CommonHelper.IsInArray(ip, config.BanAccessIP, "\n") || !string.IsNullOrWhiteSpace(config.AllowAccessIP) && !CommonHelper.IsInArray(ip, config.AllowAccessIP, "\n"))
                return "您的IP已被禁止访问";
            var now = DateTime.Now.TimeOfDay;
            bool banned = StringHelper.SplitString(config.BanAccessTime, "\n").Select(x => x.Split('-')).Any(r => r.Length == 2
                && TimeSpan.TryParse(r[0], out var from) && TimeSpan.TryParse(r[1], out var to)
                && (from <= to ? now >= from && now < to : now >= from || now < to));
            return banned ? "网站在此时段关闭访问" : null;
        }

        /// <summary>
        /// Makes the user the signed-in visitor of this request.
        /// </summary>
        protected void SetUser(Sys_UsersInfo user)
        {
            WorkContext.Uid = user.uid;
            WorkContext.Sys_UsersInfo = user;
            WorkContext.UserName = user.username;
            WorkContext.NickName = user.nickname;
            WorkContext.UserEmail = user.email;
            WorkContext.UserMobile = user.mobile;
            WorkContext.AdminGid = user.admingid;
        }

        protected ContentResult JsonContent(object value) => Content(JsonConvert.SerializeObject(value), "application/json", Encoding.UTF8);

        /// <summary>
        /// A message page with a link back to backUrl (an address, or an action of this controller); on an AJAX request, {msg, url} as JSON.
        /// </summary>
        [NonAction]
        public ActionResult PromptView(string backUrl, string message, bool isAutoBack = true)
        {
            if (!string.IsNullOrEmpty(backUrl) && !backUrl.StartsWith("/") && !backUrl.Contains("://"))
                backUrl = Url.Action(backUrl.Split('?')[0]) + (backUrl.Contains('?') ? backUrl.Substring(backUrl.IndexOf('?')) : "");
            if (WebHelper.IsAjax())
                return JsonContent(new { msg = message, url = backUrl });
            ViewData["backUrl"] = backUrl;
            ViewData["isAutoBack"] = isAutoBack;
            return View("PromptView", message);
        }

        [NonAction]
        public ActionResult PromptView(string message)
        {
            return PromptView(Request.Headers.Referer.ToString(), message, false);
        }

        /// <summary>
        /// The reply of an AJAX action: {statusCode, msg}.
        /// </summary>
        [NonAction]
        public ActionResult PromptView(string message, int statusCode)
        {
            return JsonContent(new { statusCode, msg = message });
        }

        /// <summary>
        /// {"state":state,"content":content}; content goes in as it is when it is already JSON.
        /// </summary>
        [NonAction]
        public ActionResult AjaxResult(string state, string content, bool contentIsJson = false)
        {
            return Content("{\"state\":" + JsonConvert.ToString(state) + ",\"content\":" + (contentIsJson ? content : JsonConvert.ToString(content)) + "}", "application/json", Encoding.UTF8);
        }

        /// <summary>
        /// A whole number from the route, or else the query.
        /// </summary>
        [NonAction]
        public int GetRouteInt(string key, int defaultValue = 0)
        {
            var value = RouteData.Values[key]?.ToString() ?? Request.Query[key].ToString();
            return TypeHelper.StringToInt(value, defaultValue);
        }

        /// <summary>
        /// Sets the view data that add forms share: the address to go back to.
        /// </summary>
        [NonAction]
        public void Load()
        {
            ViewData["referer"] = GetAdminRefererCookie();
        }

        [NonAction]
        public void SetAdminRefererCookie(string url)
        {
            Response.Cookies.Append("ralvovo_adminreferer", url ?? "", new Microsoft.AspNetCore.Http.CookieOptions { Path = "/" });
        }

        [NonAction]
        public string GetAdminRefererCookie()
        {
            string url = Request.Cookies["ralvovo_adminreferer"];
            return string.IsNullOrEmpty(url) ? "/admin/home/main" : url;
        }
    }
}
