/*
 * Serves the API area's helper endpoints: province, city and county lookups returned as hand-built
 * JSON arrays, a captcha image whose text is kept in a session keyed by a sid cookie, token
 * creation, SMS code requests, a barcode scan handler and several upload endpoints for different
 * front-end widgets. Most upload actions follow the same path. Each posted file is wrapped in an
 * UploadFileInfo with a target folder and an empty name, then passed to FileUploadHelper. An
 * uploadState of 1 decides whether the saved path, size and format go into the reply. Replies are
 * mostly JSON strings built by concatenation, so their exact shape is what clients parse.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Ralvovo.Core;
using Ralvovo.Model;
using Ralvovo.Services;
using Ralvovo.Web.Framework;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;

namespace Ralvovo.Web.Api.Controllers
{
    /// <summary>
    /// Actions use AjaxResult, PromptView and WorkContext, which this controller reaches through
    /// its BaseApiController base.
    /// </summary>
    [Area("Api")]
    public class ToolController : BaseApiController
    {

        #region 获取省市区

        /// <summary>
        /// Each region becomes {"id":"…","name":"…"} followed by a comma, and the last comma is
        /// then cut. For example, regions 1/A and 2/B give
        /// [{"id":"1","name":"A"},{"id":"2","name":"B"}]. The array string is passed to AjaxResult
        /// as its data.
        /// </summary>
        public ActionResult ProvinceList()
        {
            List<Sys_RegionsInfo> resultList = Sys_Regions.GetProvinceList();
            StringBuilder stb = new StringBuilder();
            stb.Append("[");
            foreach (Sys_RegionsInfo regionsInfo in resultList)
            {
                // The braces are passed in as arguments {0} and {3} because literal braces inside
                // a format string would have to be escaped as {{ and }}.
                stb.AppendFormat("{0}\"id\":\"{1}\",\"name\":\"{2}\"{3},", "{", regionsInfo.regionid, regionsInfo.name, "}");
            }
            // Only trim when something was appended; on an empty list the builder holds just "["
            // and removing that would leave "]" instead of "[]".
            if (resultList.Count > 0)
            {
                stb.Remove(stb.Length - 1, 1);
            }
            stb.Append("]");
            return AjaxResult("success", stb.ToString(), true);
        }
        /// <summary>
        /// Same array building as ProvinceList, for the cities of provinceId; -1 is what
        /// Sys_Regions receives when the parameter is absent.
        /// </summary>
        public ActionResult CityList(int provinceId = -1)
        {
            List<Sys_RegionsInfo> resultList = Sys_Regions.GetCityList(provinceId);
            StringBuilder stb = new StringBuilder();
            stb.Append("[");
            foreach (Sys_RegionsInfo regionsInfo in resultList)
            {
                stb.AppendFormat("{0}\"id\":\"{1}\",\"name\":\"{2}\"{3},", "{", regionsInfo.regionid, regionsInfo.name, "}");
            }
            if (resultList.Count > 0)
            {
                stb.Remove(stb.Length - 1, 1);
            }
            stb.Append("]");
            return AjaxResult("success", stb.ToString(), true);
        }

        /// <summary>
        /// Same array building as ProvinceList, for the counties of cityId, with -1 passed on when
        /// no cityId is given.
        /// </summary>
        public ActionResult CountyList(int cityId = -1)
        {
            List<Sys_RegionsInfo> resultList = Sys_Regions.GetCountyList(cityId);
            StringBuilder stb = new StringBuilder();
            stb.Append("[");
            foreach (Sys_RegionsInfo regionsInfo in resultList)
            {
                stb.AppendFormat("{0}\"id\":\"{1}\",\"name\":\"{2}\"{3},", "{", regionsInfo.regionid, regionsInfo.name, "}");
            }
            if (resultList.Count > 0)
            {
                stb.Remove(stb.Length - 1, 1);
            }
            stb.Append("]");
            return AjaxResult("success", stb.ToString(), true);
        }
        #endregion
        #region 验证码

        public ImageResult VerifyImage(int width = 56, int height = 20)
          {
            // The captcha text is stored per sid, so a caller without a sid cookie first gets a
            // new sid written to its cookie; otherwise the stored value could not be matched to a
            // later request.
            string sid = Sys_Users.GetSidCookie();
            if (string.IsNullOrEmpty(sid))
            {
                sid = Sessions.GenerateSid();
                Sys_Users.SetSidCookie(sid);
            }

            // Four random characters are lowercased before both drawing and storing, so the image
            // and the session value hold the same text.
            string verifyImageValue = Randoms.CreateRandomValue(4, false).ToLower();
              var verifyImage = Randoms.CreateRandomImage(verifyImageValue, width, height, System.Drawing.Color.White, System.Drawing.Color.Blue, System.Drawing.Color.DarkRed);
              // Written under the sid settled above, the same one the client's cookie now carries.
              Sessions.SetItem(sid, "verifyImageValue", verifyImageValue);
              return new ImageResult(verifyImage.Image, verifyImage.ContentType);
          }
        #endregion
        #region 获取token
        [HttpPost]
        public ContentResult GetToken()
        {
            // uid is converted with ObjectToLong and sid is taken as posted; the token goes back
            // as plain text content, not wrapped in JSON.
            string token = Sys_Users.CreateToken(ObjectHelper.ObjectToLong(Request.Form["uid"]),Request.Form["sid"]);
            return Content(token);
        }
        #endregion
        #region 发送验证码
        [HttpPost]
        public JsonResult SendSms(string mobile = "",string sendtxt="",int fromtype=0)
        {
            // Validation runs in order: blank number gives 100002011, then a number failing
            // IsMobile gives 100002012; only a valid number reaches record building.
            if (string.IsNullOrWhiteSpace(mobile))
            {
                return PromptView(100002011, "手机号不能为空");
            }
            if (!ValidateHelper.IsMobile(mobile))
            {
                return PromptView(100002012, "手机号码错误");
            }          
            // The record takes the caller's identity from WorkContext: Uid as creator, Sid as
            // shadowname, PlatformCode converted to int as sending, plus IP and OS name. issend
            // and isuse start at 0.
            Sys_VerificodeInfo verificodeInfo = new Sys_VerificodeInfo();
            verificodeInfo.number = RandomHelper.GetId();             
            verificodeInfo.createtime = DateTime.Now;
            verificodeInfo.sendadress = mobile;
            verificodeInfo.numbercode = "";
            verificodeInfo.sendtxt = sendtxt;
            verificodeInfo.issend = 0;
            verificodeInfo.sendtime = Convert.ToDateTime("1970-01-01");          
            verificodeInfo.createuid = WorkContext.Uid;
            verificodeInfo.shadowname = WorkContext.Sid;
            verificodeInfo.fromtype = fromtype;
            verificodeInfo.sending = ObjectHelper.ObjectToInt(WorkContext.PlatformCode);
            verificodeInfo.isuse = 0;
            verificodeInfo.interfacecode = 1002;
            verificodeInfo.interfacereturn = "";
            verificodeInfo.verifitype = 1001;
            verificodeInfo.ip = WorkContext.IP;
            verificodeInfo.osname = WebHelper.GetOSName();
            // The boolean from Sys_Verificode.SendSms is the only outcome: true maps to Success,
            // false to ParamsError.
            if (Sys_Verificode.SendSms(verificodeInfo))
            {
                return PromptView((int)ReturnStatusCode.Success, "sucess");
            }
            else
            {            
                return PromptView((int)ReturnStatusCode.ParamsError, "fail");
            }
        }
        #endregion
        #region 验证码发送返回
        [HttpPost]
        public ContentResult SendSmsCallBack()
        {
            // The action always answers with an empty body, whatever these fields hold.
            string verifyCode = WebHelper.GetFormString("verifyCode");
            string mobile = WebHelper.GetFormString("mobile");
            return Content("");

        }
        #endregion
        #region 文件上传
        [HttpPost]
        public ContentResult ReceiveUploadImg()
        {
            // The 100001 error reply is what goes back when imgByteStr is empty.
            string jsonStr = "{\"statusCode\":100001,\"msg\":\"system erro\"}";
            string imgName = WebHelper.GetFormString("imgName");
            string imgByte = WebHelper.GetFormString("imgByteStr");
            // The name is a timestamp to the second, so two uploads in the same second start from
            // the same base name.
            string fileName = DateTime.Now.ToString("yyyyMMddHHmmss");
            string tmpPath = "/upload/api/test/";
            if (!string.IsNullOrEmpty(imgByte))
            {
                // Puts back '+' characters that URL form decoding turns into spaces, as happens to
                // base64 text posted without escaping.
                imgByte = imgByte.Trim().Replace(" ", "+");
                // fileName is replaced by the name ImageToSave returns, and that returned name is
                // appended to tmpPath for image1.
                fileName = ImageHelper.ImageToSave(imgByte, fileName, FileHelper.GetMapPath(tmpPath));
                jsonStr = "{\"statusCode\":100000,\"msg\":\"ok\",\"imgName\":\"" + imgName + "\",\"image1\":\"" + tmpPath + fileName + "\"}";             
            }
            return Content(jsonStr);
        }

        #region Uploadify上传

        [HttpPost]
        public async Task<IActionResult> ReceiveUploadForUploadify()
        {
            // Returned unchanged when the request carries no files.
            string jsonStr = "{\"statusCode\":100001,\"msg\":\"system erro\"}";
            var files = Request.Form.Files;
            if (null != files && files.Count > 0)
            {
                int _count = 0;
                // Objects are joined by inserting "},{" before every object after the first and
                // closing once at the end. For example, two successes a and b give
                // {"url":"a"},{"url":"b"}. With files but no successes, the array holds a single
                // {} while count is 0.
                string _imgJson = "{";
                foreach (var formFile in files)
                {
                    UploadFileInfo fileInfo = new UploadFileInfo();
                    fileInfo.inHttpPostedFile = formFile;
                    fileInfo.inFilePath = "/upload/temp/";
                    fileInfo.inFileName = "";
                    await FileUploadHelper.UploadHttpPostedFileAsync(fileInfo);
                    if (fileInfo.uploadState == 1)
                    {
                        _imgJson += (_count > 0 ? "},{" : "") + "\"url\":\"" + fileInfo.uploadFilePath + "\"";
                        _count += 1;
                    }
                }
                _imgJson += "}";
                jsonStr = "{\"success\":true,\"erro\":1,\"msg\":\"sucess\",\"count\":" + _count.ToString() + ",\"imgurls\":[" + _imgJson + "]}";
            }
            return Content(jsonStr);
        }

        #endregion

        /// <summary>
        /// 大文件上传
        /// </summary>
        [HttpPost]
        [DisableFormValueModelBinding]
        public async Task<IActionResult> ReceiveUploadBigFile()
        {
            FormValueProvider formModel;
            // StreamFiles is given the raw Request so it can read the multipart body itself,
            // saving files under /upload/temp/. It returns the remaining form fields as a value
            // provider.
            formModel = await FileStreamingHelper.StreamFiles(Request, FileHelper.GetMapPath("/upload/temp/"));
            var viewModel = new MyViewModel();
            // The streamed form fields are bound onto MyViewModel with no prefix, so a field named
            // Username fills Username.
            var bindingSuccessful = await TryUpdateModelAsync(viewModel, prefix: "",
                valueProvider: formModel);
            // BadRequest is returned only when binding failed and ModelState is also invalid;
            // every other case answers Ok with the bound model.
            if (!bindingSuccessful)
            {
                if (!ModelState.IsValid)
                {
                    return BadRequest(ModelState);
                }
            }
            return Ok(viewModel);
        }

        /// <summary>
        /// /文件上传
        /// </summary>
        /// <param name="files">文件集</param>
        /// <returns></returns>
        public async Task<IActionResult> ReceiveUpload(List<IFormFile> files)
        {
            string jsonStr = "{\"statusCode\":100001,\"msg\":\"system erro\"}";
            // files is bound from form parts named "files"; an empty list gives 101001 before
            // anything is saved.
            if (files.Count < 1)
            {
                return Json(new { statusCode = 101001, msg = "请选择文件" });
            }
            else
            {
                int _count = 0;
                string _imgJson = "";
                foreach (var file in files)
                {
                    UploadFileInfo fileInfo = new UploadFileInfo();
                    fileInfo.inHttpPostedFile = file;
                    fileInfo.inFilePath = "/upload/temp/";
                    fileInfo.inFileName = "";
                    await FileUploadHelper.UploadHttpPostedFileAsync(fileInfo);
                    if (fileInfo.uploadState == 1)
                    {
                        _count += 1;
                        // Each success is written with a leading comma, for example ",{a},{b}",
                        // and the first comma is stripped afterwards. Failed files add nothing, so
                        // allcount equals the array length.
                        _imgJson += ",{\"path\":\"" + fileInfo.uploadFilePath +"\",\"size\":\"" + fileInfo.uploadFileSize
                            + "\",\"format\":\"" + fileInfo.uploadFileFormat + "\"}";
                    }
                }
                if (!string.IsNullOrEmpty(_imgJson))
                {
                    // Substring(1, Length - 1) drops only the leading comma.
                    _imgJson = _imgJson.Substring(1, _imgJson.Length - 1);
                }
                jsonStr = "{\"statusCode\":100000,\"msg\":\"sucess\",\"allcount\":\"" + _count + "\",\"imgspath\":[" + _imgJson + "]}";
                return Content(jsonStr);
            }
        }

     
        /// <summary>
        ///Uploadify 上传 统一入口
        /// </summary>
        /// <param name="file">文件集</param>
        /// <param name="operation">具体业务方法名</param>
        /// <returns></returns>
        public async Task<IActionResult> Uploadify(List<IFormFile> file,string operation = "")
        {
            // The default reply has AdminGid and operation appended to its message. It is returned
            // at the end only when the product branch received no file.
            string returnJson = "{\"statusCode\":100001,\"msg\":\"system erro"+WorkContext.AdminGid.ToString()+operation+"\"}";
         
            //商品上传
            if (operation == "uploadproductimage" && WorkContext.AdminGid > 1)
            {
                // Reached only for operation "uploadproductimage" with AdminGid above 1; any other
                // operation or a lower AdminGid takes the generic branch. Only file[0] is saved,
                // and the reply always reports uploadcount 1, size "0" and an empty format.
                if (null != file && file.Count > 0)
                {
                    UploadFileInfo fileInfo = new UploadFileInfo();
                    fileInfo.inHttpPostedFile = file[0];
                    fileInfo.inFilePath = "/upload/temp/";
                    fileInfo.inFileName = "";
                    await FileUploadHelper.UploadHttpPostedFileAsync(fileInfo);
                    returnJson = "{\"statusCode\":100000,\"msg\":\"sucess\",\"uploadcount\":" + 1 + ",\"files\":[{\"url\":\"" + fileInfo.uploadFilePath + "\",\"size\":\"0\",\"format\":\"\"}]}";
                    return Content(returnJson);
                }
            }
            else
            {
                // ContentResult uses the response's content type when its own is unset, so every
                // reply from this branch goes out as text/html even though the body is JSON.
                Response.ContentType = "text/html";
                if (null == file || file.Count < 1)
                {
                    return Content("{\"statusCode\":100002,\"msg\":\"文件不存在\"}");
                }
                else
                {
                    int uploadCount = 0;
                    returnJson = "";
                    foreach (var formFile in file)
                    {
                        // Every file opens an object, even one that fails. A failed upload leaves
                        // {} in the array without raising uploadCount, so uploadcount can be lower
                        // than the number of entries.
                        returnJson += ",{";
                        UploadFileInfo fileInfo = new UploadFileInfo();
                        fileInfo.inHttpPostedFile = formFile;
                        fileInfo.inFilePath = "/upload/temp/";
                        fileInfo.inFileName = "";
                        await FileUploadHelper.UploadHttpPostedFileAsync(fileInfo);
                        if(fileInfo.uploadState == 1)
                        {
                            uploadCount += 1;                        
                            returnJson += "\"url\":\"" + fileInfo.uploadFilePath + "\"";
                            returnJson += ",\"size\":\"" + fileInfo.uploadFileSize.ToString() + "\"";
                            // format is everything after the first dot in the saved path. For
                            // example, "/upload/temp/a.b.jpg" gives "b.jpg".
                            returnJson += ",\"format\":\"" + fileInfo.uploadFilePath.Substring(fileInfo.uploadFilePath.IndexOf(".") + 1) + "\"";
                        }
                        returnJson += "}";
                    }
                    if (!string.IsNullOrEmpty(returnJson))
                    {
                        // Removes the comma written before the first object.
                        returnJson = returnJson.Substring(1, returnJson.Length - 1);
                    }
                    returnJson = "{\"statusCode\":100000,\"msg\":\"sucess\",\"uploadcount\":" + uploadCount.ToString() + ",\"files\":["+returnJson+"]}";
                    return Content(returnJson);                
                }
            }
            return Content(returnJson);
        }
        #endregion

        #region Layui文件上传

        public async Task<IActionResult> LayuiUpload()
        {
            // Files are read from Request.Form.Files directly instead of being bound by parameter
            // name.
            IFormFileCollection files = Request.Form.Files;
            if (null == files || files.Count < 1)
            {
                // The empty case replies with a statusCode key, while success uses a code key, so
                // clients must check both names.
                return Json(new { statusCode = (int)ReturnStatusCode.Fail, msg = "文件不能为空" });
            }
            int uploadCount = 0;
            List<string> list = new List<string>();
            List<string> listName = new List<string>();

            foreach (var formFile in files)
            {
                UploadFileInfo fileInfo = new UploadFileInfo();
                fileInfo.inHttpPostedFile = formFile;
                fileInfo.inFilePath = "/upload/temp/";
                fileInfo.inFileName = "";
                await FileUploadHelper.UploadHttpPostedFileAsync(fileInfo);
                if (fileInfo.uploadState == 1)
                {
                    uploadCount += 1;
                    list.Add(fileInfo.uploadFilePath);
                    // list and listName grow together, so index i in data and in datalistname
                    // belong to the same successful file: saved path and original client file
                    // name.
                    listName.Add(fileInfo.inHttpPostedFile.FileName);
                }
            }
            return Json(new { code = (int)ReturnStatusCode.Success, msg = "sucess", filenumber = uploadCount, data = list ,datalistname = listName});
        }

        #endregion

        #region UEditor编辑器上传
        public async Task<IActionResult> EditorUpload(List<IFormFile> upfile, string folder = "")
        {
            // The UEditor field name upfile decides binding; no files gives 101001.
            if (upfile.Count < 1)
            {
                return Json(new { statusCode = 101001, msg = "请选择文件" });
            }
            string tmpPath = "/upload/temp/";
            // An optional folder moves the target to /upload/<folder>/ after passing
            // FilterSqlKeyWord.
            if (!string.IsNullOrEmpty(folder))
            {
                folder = SqlFilterHelper.FilterSqlKeyWord(folder);
                tmpPath = "/upload/" + folder + "/";
                // Both paths are resolved to full form, and the target must begin with the
                // /upload/ root, or the call fails with 参数错误. For example, a folder of "../x"
                // resolves beside upload and is rejected.
                if (!Path.GetFullPath(FileHelper.GetMapPath(tmpPath)).StartsWith(Path.GetFullPath(FileHelper.GetMapPath("/upload/")), StringComparison.Ordinal))
                {
                    return Json(new { statusCode = (int)ReturnStatusCode.Fail, msg = "参数错误" });
                }
            }
            // One object is reused for all files, so each success overwrites it and the reply
            // describes the last successful file. If none succeed, its fields keep their defaults
            // while state still reads SUCCESS.
            Sys_FileInfo uploadedFile = new Sys_FileInfo();
            foreach (var formFile in upfile)
            {
                UploadFileInfo fileInfo = new UploadFileInfo();
                //文件保存
                fileInfo.inHttpPostedFile = formFile;
                fileInfo.inFilePath = tmpPath;
                fileInfo.inFileName = "";
                await FileUploadHelper.UploadHttpPostedFileAsync(fileInfo);
                if (fileInfo.uploadState == 1)
                {
                    uploadedFile.filename = formFile.FileName;
                    uploadedFile.fileformat = fileInfo.uploadFileFormat;
                    uploadedFile.filesize = fileInfo.uploadFileSize;
                    uploadedFile.filepath = fileInfo.uploadFilePath;
                }
            }
            return Json(new { state = "SUCCESS", original = uploadedFile.filename, size = uploadedFile.filesize, url = uploadedFile.filepath, title = "title", type = uploadedFile.fileformat, statusCode = 0 });
        }

        #endregion

        /// <summary>
        /// 扫一扫
        /// </summary>
        /// <returns></returns>
        public ContentResult ScanCode()
        {
            // Only a logged-in caller (Uid of 1 or more) reaches parsing; others get 100004.
            if (WorkContext.Uid < 1)
            {
                return Content("{\"statusCode\":100004,\"msg\":\"用户未登陆\"}");
            }
            string barCode = Request.Form["jsonvalue"];//拿去原生app传过来的
            // The log entry is written before the value is checked, so empty and malformed scans
            // are logged too.
            Sys_Apilog.Insert(WebHelper.GetIP(), WorkContext.RequestParameters + "&jsonValue=" + barCode);
            if (string.IsNullOrEmpty(barCode))
            {
                return Content("{\"statusCode\":100002,\"msg\":\"参数错误\"}");
            }
            Sys_ReturnInfo returnLog = new Sys_ReturnInfo();
            // The reply lives in WorkContext.ResponseJsonStr. It starts as the 100001 system error
            // and is replaced according to codeType.
            WorkContext.ResponseJsonStr = "{\"statusCode\":100001,\"msg\":\"系统错误\"}";
            Sys_BarCodeInfo codeInfo = null;
            try
            {
                codeInfo = JsonHelper.JSONToObject<Sys_BarCodeInfo>(barCode);
            }
            catch
            {
                // A JSON parse exception gives a separate 00232 message, telling it apart from a
                // null result.
                return Content("{\"statusCode\":100002,\"msg\":\"参数错误00232\"}");
            }
            if (null == codeInfo)
            {
                return Content("{\"statusCode\":100002,\"msg\":\"参数错误\"}");
            }
            int num = codeInfo.codeType;
            if (num == 1001)
            {
                // Code and message come from returnLog, a fresh Sys_ReturnInfo, so the reply
                // carries whatever that object holds at this point.
                WorkContext.ResponseJsonStr = "{\"statusCode\":" + returnLog.returnCode.ToString() + ",\"msg\":\"" + returnLog.returnMsg + "\"}";
            }
            else if (num == 1002)
            {
            }
            else
            {
                // Any codeType other than 1001 and 1002 gets the 扫码类型不存在 reply.
                WorkContext.ResponseJsonStr = "{\"statusCode\":100002,\"msg\":\"扫码类型不存在\"}";
            }
            returnLog = null;
            return Content(WorkContext.ResponseJsonStr);
        }
        #region //uploadifyH5方式上传

        /// <summary>
        /// Builds the same reply as the generic Uploadify branch, for files bound from
        /// "filecollect", but saves through the synchronous UploadHttpPostedFile.
        /// </summary>
        public ContentResult UploadifyH5(List<IFormFile> filecollect)
        {
            string returnJson = "{\"statusCode\":100001,\"msg\":\"system erro\"}";
            Response.ContentType = "text/html";
            if (null == filecollect || filecollect.Count < 1)
            {
                return Content("{\"statusCode\":100002,\"msg\":\"文件不存在\"}");
            }
            else
            {
                int uploadCount = 0;
                returnJson = "";
                for (var i = 0; i < filecollect.Count; i += 1)
                {
                    // As in Uploadify, each file opens an object whether or not it saves, so
                    // failed files appear as {}.
                    returnJson += ",{";
                    UploadFileInfo fileInfo = new UploadFileInfo();
                    fileInfo.inHttpPostedFile = filecollect[i];
                    fileInfo.inFilePath = "/upload/temp/";
                    fileInfo.inFileName = "";
                    FileUploadHelper.UploadHttpPostedFile(fileInfo);
                    if (fileInfo.uploadState == 1)
                    {
                        uploadCount += 1;
                        returnJson += "\"url\":\"" + fileInfo.uploadFilePath + "\"";
                        returnJson += ",\"size\":\"" + fileInfo.uploadFileSize.ToString() + "\"";
                        // format is the text after the first dot of the saved path, as in
                        // Uploadify.
                        returnJson += ",\"format\":\"" + fileInfo.uploadFilePath.Substring(fileInfo.uploadFilePath.IndexOf(".") + 1) + "\"";
                    }
                    returnJson += "}";
                }
                if (!string.IsNullOrEmpty(returnJson))
                {
                    returnJson = returnJson.Substring(1, returnJson.Length - 1);
                }
                returnJson = "{\"statusCode\":100000,\"msg\":\"sucess\",\"uploadcount\":" + uploadCount.ToString() + ",\"files\":[" + returnJson + "]}";
                return Content(returnJson);
            }
        }

        #endregion
    }
}
