using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using Ralvovo.Model;
using Ralvovo.Services;

namespace Ralvovo.Web.Framework
{
    /// <summary>
    /// The base of the admin area: only the Account pages are open; any other action needs a signed-in user
    /// who is the super administrator or holds the action through a role.
    /// </summary>
    public class BaseAdminController : BaseWebController
    {
        protected override Sys_Config_PlatformCode Platform => Sys_Config_PlatformCode.ADMIN;

        public override void OnActionExecuting(ActionExecutingContext context)
        {
            base.OnActionExecuting(context);
            string controller = RouteData.Values["controller"]?.ToString() ?? "";
            string action = RouteData.Values["action"]?.ToString() ?? "";
            if (string.Equals(controller, "account", StringComparison.OrdinalIgnoreCase))
                return;
            if (WorkContext.Uid < 1)
            {
                context.Result = Redirect("/admin/account/login?returnUrl=" + Uri.EscapeDataString(Request.Path + Request.QueryString));
                return;
            }
            if (WorkContext.Uid == Sys_Users.SuperAdminUid)
                return;
            bool granted = WorkContext.AdminGid > 0 && Sys_Adminactions.GetListByUid(WorkContext.Uid).Any(a =>
                string.Equals(a.area, "admin", StringComparison.OrdinalIgnoreCase)
                && string.Equals(a.controller, controller, StringComparison.OrdinalIgnoreCase)
                && string.Equals(a.action, action, StringComparison.OrdinalIgnoreCase));
            if (!granted)
                context.Result = PromptView("没有权限");
        }

        /// <summary>
        /// Records what the signed-in administrator did.
        /// </summary>
        [NonAction]
        public void AddAdminOperateLog(string operation, string description = "")
        {
            Sys_Adminoperatelogs.Add(WorkContext.Uid, WorkContext.NickName, WorkContext.AdminGid, WorkContext.IP, operation, description);
        }

        /// <summary>
        /// The success reply of an AJAX action: {statusCode: 100000, msg}.
        /// </summary>
        [NonAction]
        public ActionResult PromptViewSucess(string message)
        {
            return PromptView(message, (int)GlobalVariable.ReturnStatusCode.Success);
        }
    }
}
