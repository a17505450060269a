using Microsoft.AspNetCore.Mvc;
using Ralvovo.Model;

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
    }
}
