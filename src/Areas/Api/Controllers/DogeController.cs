/*
 * Gets an upload token from the Dogecloud API for a video the client wants to upload.
 * GetUploadToken gives the file a random id as its name, keeping the extension, and builds the
 * request URL. It signs the URL with HMAC-SHA1 using the secret key and sends it with a TOKEN
 * authorization header. The new name and the API's reply go back to the caller.
 */
using Microsoft.AspNetCore.Mvc;
using Ralvovo.Core;
using Ralvovo.Model;
using static Ralvovo.Model.GlobalVariable;
using Ralvovo.Services;
using Ralvovo.Web.Areas.Api.Models;
using System;

namespace Ralvovo.Web.Areas.Api.Controllers
{
    /// <summary>
    /// 【接口】多吉云视频操作
    /// </summary>
    [Area("Api")]
    public class DogeController : Ralvovo.Web.Framework.BaseApiController
    {
        /// <summary>
        /// 获取上传Token
        /// </summary>
        /// <returns></returns>
        public JsonResult GetUploadToken()
        {
            string videotitle = WebHelper.GetQueryString("videotitle");
            string filename = WebHelper.GetQueryString("filename");
            // Only the file name is required. videotitle may be empty and is still sent as vn.
            if (string.IsNullOrEmpty(filename))
            {
                return Json(new
                {
                    statusCode = 101,
                    msg = "请选择上传视频文件"
                });
            }
            int extindex = filename.LastIndexOf(".");
            // LastIndexOf keeps only the final extension, so "a.b.mp4" becomes "<id>.mp4". A name
            // with no dot gets no extension.
            string filenamenew = RandomHelper.GetId().ToString() + (extindex >= 0 ? filename.Substring(extindex) : "");

            string requestUrl = Dogecloud.ApiUrl + "/auth/upload.json?filename=" + filenamenew + "&vn=" + videotitle;

            string sign = Dogecloud.HMACSHA1Text(requestUrl, Dogecloud.SecretKey);
            // The header value has the form "TOKEN accessKey:signature", and the signature covers
            // the full request URL.
            sign = "TOKEN " + Dogecloud.AccessKey + ":" + sign;
            string message = NetHelper.HttpGet(requestUrl, "", sign);

            //the token API's answer goes back to the caller, with the file name to upload under
            return Json(new
            {
                statusCode = 200,
                filenamenew,
                data = message.StartsWith("{") ? JsonHelper.JSONToObject<object>(message) : message
            });
        }
    }
}
