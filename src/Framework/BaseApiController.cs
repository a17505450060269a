using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using Ralvovo.Core;
using Ralvovo.Model;
using Ralvovo.Services;

namespace Ralvovo.Web.Framework
{
    /// <summary>
    /// The base of the JSON API.
    /// </summary>
    public class BaseApiController : BaseWebController
    {
        protected override Sys_Config_PlatformCode Platform => Sys_Config_PlatformCode.API;

        /// <summary>
        /// {statusCode, msg}.
        /// </summary>
        [NonAction]
        public JsonResult PromptView(int statusCode, string msg) => Json(new { statusCode, msg });

        [NonAction]
        public JsonResult PromptViewFail(string msg) => PromptView((int)GlobalVariable.ReturnStatusCode.Fail, msg);

        [NonAction]
        public JsonResult PromptViewSucess(string msg) => PromptView((int)GlobalVariable.ReturnStatusCode.Success, msg);

        /// <summary>
        /// A client without the login cookie may send the token of Api/Tool/GetToken in the Authorization header ("Bearer "
        /// optional). It signs in the token's uid only while that uid is signed in on the token's sid (the sid cookie of a
        /// cookie sign-in), because GetToken itself issues a token for any uid.
        /// </summary>
        public override void OnActionExecuting(ActionExecutingContext context)
        {
            base.OnActionExecuting(context);
            string token = Request.Headers.Authorization.ToString();
            if (WorkContext.Uid > 0 || token == "")
                return;
            if (token.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase))
                token = token.Substring(7);
            var parts = SecureHelper.AESDecrypt(token, WorkContext.ShopConfig.SecretKey).Split('|');
            var user = parts.Length == 3 && Sys_Onlineusers.IsSignedIn(parts[1], TypeHelper.StringToLong(parts[0])) ? Sys_Users.GetByUid(TypeHelper.StringToLong(parts[0])) : null;
            if (user == null)
                return;
            SetUser(user);
        }
    }
}
