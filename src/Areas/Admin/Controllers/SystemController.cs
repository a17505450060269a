/*
 * Serves the admin area's "System" pages: record screens for API logs, app versions, groupings,
 * residential communities, banned IPs and login failures, plus forms for the XML-backed system,
 * SMS, email and event settings. Record screens follow one pattern. A GET action loads an entity
 * into an edit model and renders it. The POST action copies the model or raw form fields back into
 * an Info object and hands it to a static service class. Every settings POST reads the current
 * config object, overwrites only its own fields and saves the whole object again, so settings
 * edited on other pages are kept. Outcomes go back through PromptView messages, and a few list
 * actions return JSON for pages that fetch their own rows.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Ralvovo.Core;
using Ralvovo.Factory.Tools;
using Ralvovo.Model;
using Ralvovo.Services;
using Ralvovo.Tool.Data;
using Ralvovo.Web.Admin.Models;
using Ralvovo.Web.Framework;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Xml;

namespace Ralvovo.Web.Areas.Admin.Controllers
{
    /// <summary>
    /// Every action here sits under the Admin area route. Its helpers PromptView, Load,
    /// AddAdminOperateLog and the referer cookie methods come from BaseAdminController.
    /// </summary>
    [Area("Admin")]
    public class SystemController : BaseAdminController
    {
        /// <summary>
        /// 修改操作日志
        /// </summary>
        /// <param name="id">ID</param>
        /// <returns>ActionResult</returns>
        public ActionResult sys_apilogEdit(int id = -1)
        {
            // Any id below 1, including the default -1 used when the query string has none, is
            // rejected before the database is queried.
            if (id < 1)
            {
                return PromptView("ID不存在");
            }
            // GetById returns null for a missing row, and the next check turns that into a prompt
            // instead of rendering an empty form.
            var detail = Sys_Apilog.GetById(id);

            if (detail == null)
            {
                return PromptView("信息不存在");
            }

            // Only id, createtime, remark and ip are copied to the edit model, so these are the
            // only fields the form can show or post back.
            var model = new Sys_ApilogEditModel()
            {
                Id = detail.id,
                Createtime = detail.createtime,
                Remark = detail.remark,
                Ip = detail.ip,

            };
            //获Global.SiteInfo利下拉选择
            Load();
            // The view receives the model built from the stored row. After a failed lookup above,
            // no view is rendered at all.
            return View(model);
        }

        /// <summary>
        /// 修改操作日志
        /// </summary>
        /// <param name="model">提交数据模型</param>
        /// <returns>ActionResult</returns>
        [HttpPost]
        public ActionResult sys_apilogEdit(Sys_ApilogEditModel model)
        {
            // When validation fails this action does not redisplay the form. It answers with a
            // failure prompt, and the user's input is lost.
            if (ModelState.IsValid)
            {
                // The Info object is built entirely from posted values, including id and
                // createtime, so the row Update touches is chosen by the posted Id.
                var item = new Sys_ApilogInfo()
                {
                    id = model.Id,
                    createtime = model.Createtime,
                    remark = model.Remark,
                    ip = model.Ip,

                };

                // The result of Update is not checked, so a valid model always produces the
                // success prompt.
                Sys_Apilog.Update(item);
                return PromptView("编辑成功");
            }

            return PromptView("编辑失败");
        }

        /// <summary>
        /// 删除操作日志
        /// </summary>
        /// <returns>ActionResult</returns>
        [HttpPost, ValidateAntiForgeryToken]
        public ContentResult sys_apilogDel()
        {
            // listitem is a raw string of ids handed straight to DelByIds, which decides how to
            // split and parse it.
            var listitem = WebHelper.GetFormString("listitem");

            // An empty value and anything longer than 2000 characters are both answered with the
            // same "参数为空" message. For example, a selection whose ids add up to 2001 characters is
            // refused without touching the database.
            if (string.IsNullOrEmpty(listitem) || listitem.Length > 2000)
            {
                // These responses are hand-written JSON strings returned as content, unlike the
                // Json() results the list actions use. statusCode 100000 goes with the success
                // message and 100002 with both failure messages.
                return Content("{\"statusCode\":100002,\"msg\":\"参数为空\"}");
            }

            if (Sys_Apilog.DelByIds(listitem))
            {
                return Content("{\"statusCode\":100000,\"msg\":\"删除成功\"}");
            }
            return Content("{\"statusCode\":100002,\"msg\":\"删除失败\"}");
        }

        /// <summary>
        /// 列出操作日志
        /// </summary>
        /// <param name="pageAction">动作类型</param>
        /// <returns>ActionResult</returns>
        public ActionResult sys_apilogList(string pageAction = "")
        {
            // A GET request only renders the page shell. The rows arrive later through a POST to
            // this same action with pageAction set to "getpage".
            if (WebHelper.IsPost())
            {
                // Any POST with a different or missing pageAction falls through to the
                // UnknownError JSON below.
                if (pageAction == "getpage")
                {
                    PageListInfo inPageListInfo = new PageListInfo();
                    // pageIndex falls back to 1 and pageSize to 20 when the form field is missing
                    // or not an int.
                    inPageListInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                    inPageListInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
                    // The keyword is placed in whereKey under "keyword", and GetPageList reads its
                    // filter from that dictionary.
                    inPageListInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword", "");

                    // GetPageList takes the filled-in request and returns the same kind of object,
                    // with ret_AllCount and ret_Table filled in.
                    inPageListInfo = Sys_Apilog.GetPageList(inPageListInfo);

                    // rowCount carries the total row count across all pages, so the client can
                    // draw its pager. data carries only the current page's table.
                    var paramsJson = new { statusCode = (int)ReturnStatusCode.Success, msg = "sucesss", rowCount = inPageListInfo.ret_AllCount, data = inPageListInfo.ret_Table };
                    inPageListInfo = null;
                    return Json(paramsJson);
                }

                return Json(new
                {
                    statusCode = (int)ReturnStatusCode.UnknownError,
                    msg = "未知错误"
                });
            }

            return View();
        }
        /// <summary>
        /// 添加App版本号记录
        /// </summary>
        /// <returns>ActionResult</returns>
        public ActionResult sys_appversionAdd()
        {
            //获GlobalConstants.SiteInfo利下拉选择
            Load();
            // The empty add form still needs Load, because the view's drop-down lists depend on
            // what it prepares.
            return View();
        }

        /// <summary>
        /// 添加App版本号记录
        /// </summary>
        /// <param name="model">提交数据模型</param>
        /// <returns>ActionResult</returns>
        [HttpPost]
        public ActionResult sys_appversionAdd(Sys_AppversionAddModel model)
        {
            // On success the action goes straight to a prompt. On failure it calls Load again
            // before redisplaying the form, because the drop-down data is not posted back.
            if (ModelState.IsValid)
            {
                var item = new Sys_AppversionInfo()
                {
                    appType = model.Apptype,
                    versionCode = model.Versioncode,
                    isMustUp = model.Ismustup,
                    path = model.Path,
                    title = model.Title,
                    updateLog = model.Updatelog,
                    createtime = DateTime.Now,
                    releasetime = model.Releasetime,

                };

                // The return value of Insert is not checked, so a valid model always reports
                // "添加成功".
                Sys_Appversion.Insert(item);
                return PromptView("添加成功");
            }
            //获GlobalConstants.SiteInfo利下拉选择
            Load();
            return View(model);
        }
        /// <summary>
        /// 修改App版本号记录
        /// </summary>
        /// <param name="id">ID</param>
        /// <returns>ActionResult</returns>
        public ActionResult sys_appversionEdit(int id = -1)
        {
            // Same guard as the other edit pages: any id below 1, including the -1 default, gets a
            // prompt and no database call is made.
            if (id < 1)
            {
                return PromptView("ID不存在");
            }
            var detail = Sys_Appversion.GetById(id);

            if (detail == null)
            {
                return PromptView("信息不存在");
            }

            // createtime is not copied into the edit model, so the form neither shows nor posts
            // it.
            var model = new Sys_AppversionEditModel()
            {
                Id = detail.id,
                Apptype = detail.appType,
                Versioncode = detail.versionCode,
                Ismustup = detail.isMustUp,
                Path = detail.path,
                Title = detail.title,
                Updatelog = detail.updateLog,
                Releasetime = detail.releasetime,

            };
            //获GlobalConstants.SiteInfo利下拉选择
            Load();
            return View(model);
        }

        /// <summary>
        /// 修改App版本号记录
        /// </summary>
        /// <param name="model">提交数据模型</param>
        /// <returns>ActionResult</returns>
        [HttpPost]
        public ActionResult sys_appversionEdit(Sys_AppversionEditModel model)
        {
            if (ModelState.IsValid)
            {
                // This Info object has no createtime. Only the fields listed here carry posted
                // values to Update.
                var item = new Sys_AppversionInfo()
                {
                    id = model.Id,
                    appType = model.Apptype,
                    versionCode = model.Versioncode,
                    isMustUp = model.Ismustup,
                    path = model.Path,
                    title = model.Title,
                    updateLog = model.Updatelog,
                    releasetime = model.Releasetime,

                };

                Sys_Appversion.Update(item);
                return PromptView("编辑成功");
            }

            return PromptView("编辑失败");
        }

        /// <summary>
        /// 删除App版本号记录
        /// </summary>
        /// <param name="id">ID</param>
        /// <returns>ActionResult</returns>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult sys_appversionDel(int id = -1)
        {
            // Deletion is POST-only and checks the antiforgery token. A non-positive id is refused
            // before DelById runs.
            if (id < 1)
            {
                return PromptView("ID不存在");
            }
            // DelById reports success as a bool, and that value alone picks the prompt text.
            if (Sys_Appversion.DelById(id))
            {
                return PromptView("删除成功");
            }
            return PromptView("删除失败");
        }

        /// <summary>
        /// 列出App版本号记录
        /// </summary>
        /// <param name="pageSize">每页数量</param>
        /// <param name="pageNumber">页码</param>
        /// <returns>ActionResult</returns>
        public ActionResult sys_appversionList(int pageSize = 20, int pageNumber = 1)
        {

            // Paging values come straight from the query string: pageNumber defaults to 1 and
            // pageSize to 20. No range checks are made here.
            PageListInfo inPageListInfo = new PageListInfo();
            inPageListInfo.pageIndex = pageNumber;
            inPageListInfo.pageSize = pageSize;

            inPageListInfo = Sys_Appversion.GetPageList(inPageListInfo);
            // The view receives both the raw PageListInfo with its result table and a PageModel
            // for the pager. For example, pageSize 20, page 2 and ret_AllCount 45 give a pager
            // over 3 pages.
            ViewData["pageListInfo"] = inPageListInfo;
            var pageModel = new PageModel(inPageListInfo.pageSize, inPageListInfo.pageIndex, inPageListInfo.ret_AllCount);
            ViewData["pageModel"] = pageModel;

            return View();
        }
        /// <summary>
        /// 添加分类组织
        /// </summary>
        /// <returns>ActionResult</returns>
        public ActionResult sys_groupingAdd()
        {
            //获GlobalConstants.SiteInfo利下拉选择
            Load();
            return View();
        }

        /// <summary>
        /// 添加分类组织
        /// </summary>
        /// <param name="model">提交数据模型</param>
        /// <returns>ActionResult</returns>
        [HttpPost]
        public ActionResult sys_groupingAdd(Sys_GroupingAddModel model)
        {
            if (ModelState.IsValid)
            {
                // istop and ishot first take the posted flag values. The two checks below replace
                // a flag of 1 with a timestamp number.
                var item = new Sys_GroupingInfo()
                {
                    name = model.Name,
                    subtitle = model.Subtitle,
                    remark = model.Remark,
                    listimg = model.Listimg,
                    fatherid = model.Fatherid,
                    islock = model.Islock,
                    sort = model.Sort,

                    createtime = System.DateTime.Now,
                    istop = model.Istop,
                    isshow = model.Isshow,
                    ishot = model.Ishot,
                };
                // A ticked flag of 1 is stored as the current time formatted yyMMddHH and turned
                // into an int: two digits each for year, month, day and hour. That is at most
                // eight digits, so it always fits in an int, and a later stamp is always larger,
                // so the most recently flagged rows have the highest values. A flag of 0 is stored
                // as 0.
                if (model.Istop == 1)
                {
                    item.istop = System.DateTime.Now.ToString("yyMMddHH").ObjectToInt();
                }
                if (model.Ishot == 1)
                {
                    item.ishot = System.DateTime.Now.ToString("yyMMddHH").ObjectToInt();
                }

                // On the add form the image upload field is named "Listimg", the same name as the
                // model property. The edit form uses "listimgfile" instead.
                var listimgFile = Request.Form.Files.GetFile("Listimg");

                // An upload is tried only when a file part exists and its file name is not empty.
                // A form sent with no file chosen keeps the posted Listimg value.
                if (listimgFile != null && !string.IsNullOrEmpty(listimgFile.FileName))
                {
                    // The UploadFileInfo doubles as the request and the result. The in* fields say
                    // what to accept and where to store it, and UploadHttpPostedFile fills in
                    // uploadState and uploadFilePath.
                    UploadFileInfo fileInfo = new UploadFileInfo();
                    //指定上传扩展名
                    fileInfo.inFormats = "jpg,png,gif,jpeg";

                    //指定上传文件域
                    fileInfo.inHttpPostedFile = listimgFile;
                    //指定上传文件保存路径
                    fileInfo.inFilePath = "/upload/system/grouping/";
                    //指定上传文件名
                    fileInfo.inFileName = "";
                    //执行上传
                    FileUploadHelper.UploadHttpPostedFile(fileInfo);


                    // Only uploadState 1 replaces listimg. In any other state the record is
                    // inserted with the posted path unchanged.
                    if (fileInfo.uploadState == 1)
                    {
                        item.listimg = fileInfo.uploadFilePath;
                    }
                }

                Sys_Grouping.Insert(item);
                // Unlike the app version pages, grouping prompts take "sys_groupingList" as their
                // first argument, so they send the user back to the list.
                return PromptView("sys_groupingList", "添加成功");
            }
            //获GlobalConstants.SiteInfo利下拉选择
            Load();
            return View(model);
        }
        /// <summary>
        /// 修改分类组织
        /// </summary>
        /// <param name="id">ID</param>
        /// <returns>ActionResult</returns>
        public ActionResult sys_groupingEdit(int id = -1)
        {
            if (id < 1)
            {
                return PromptView("sys_groupingList", "ID不存在");
            }
            var detail = Sys_Grouping.GetById(id);

            if (detail == null)
            {
                return PromptView("sys_groupingList", "信息不存在");
            }

            // Istop and Ishot are first copied as stored, which may be a yyMMddHH timestamp
            // number.
            var model = new Sys_GroupingEditModel()
            {
                Id = detail.id,
                Name = detail.name,
                Subtitle = detail.subtitle,
                Remark = detail.remark,
                Listimg = detail.listimg,
                Fatherid = detail.fatherid,
                Islock = detail.islock,
                Sort = detail.sort,
                Istop = detail.istop,

                Isshow = detail.isshow,
                Ishot = detail.ishot,


            };

            // Any positive stored timestamp is collapsed to 1, so the form's flag shows as ticked.
            // For example, a stored eight-digit stamp becomes 1 and a stored 0 stays 0.
            if (detail.istop > 0)
            {
                model.Istop = 1;
            }

            if (detail.ishot > 0)
            {
                model.Ishot = 1;
            }

            //获GlobalConstants.SiteInfo利下拉选择
            Load();
            return View(model);
        }

        /// <summary>
        /// 修改分类组织
        /// </summary>
        /// <param name="model">提交数据模型</param>
        /// <returns>ActionResult</returns>
        [HttpPost]
        public ActionResult sys_groupingEdit(Sys_GroupingEditModel model)
        {
            if (ModelState.IsValid)
            {
                // The Info object is rebuilt from posted values only. listimg comes from the
                // posted model, so the form has to send the current image path back for it to
                // survive.
                var item = new Sys_GroupingInfo()
                {
                    id = model.Id,
                    name = model.Name,
                    subtitle = model.Subtitle,
                    remark = model.Remark,
                    listimg = model.Listimg,
                    fatherid = model.Fatherid,
                    islock = model.Islock,
                    sort = model.Sort,
                    istop = model.Istop,

                    isshow = model.Isshow,
                    ishot = model.Ishot,


                };
                // Saving with the top flag ticked stamps the current hour again, so the row's top
                // value moves to the time of this edit rather than keeping its first stamp. The
                // hot flag below works the same way.
                if (model.Istop == 1)
                {
                    item.istop = System.DateTime.Now.ToString("yyMMddHH").ObjectToInt();
                }
                if (model.Ishot == 1)
                {
                    item.ishot = System.DateTime.Now.ToString("yyMMddHH").ObjectToInt();
                }

                var listimgFile = Request.Form.Files.GetFile("listimgfile");

                if (listimgFile != null && !string.IsNullOrEmpty(listimgFile.FileName))
                {
                    // When a new file is posted, the file at the previously posted listimg path is
                    // deleted first, before the new upload is tried.
                    FileHelper.DeleteFile(FileHelper.GetMapPath(item.listimg));
                    UploadFileInfo fileInfo = new UploadFileInfo();
                    //指定上传扩展名
                    fileInfo.inFormats = "jpg,png,gif,jpeg";

                    //指定上传文件域
                    fileInfo.inHttpPostedFile = listimgFile;
                    //指定上传文件保存路径
                    fileInfo.inFilePath = "/upload/system/grouping/";
                    //指定上传文件名
                    fileInfo.inFileName = "";
                    //执行上传
                    FileUploadHelper.UploadHttpPostedFile(fileInfo);


                    // If the upload state is not 1, item.listimg keeps the posted old path even
                    // though that file was deleted just above.
                    if (fileInfo.uploadState == 1)
                    {
                        item.listimg = fileInfo.uploadFilePath;
                    }
                }


                Sys_Grouping.Update(item);
                return PromptView("sys_groupingList", "编辑成功");
            }

            return PromptView("sys_groupingList", "编辑失败");
        }

        /// <summary>
        /// 删除分类组织
        /// </summary>
        /// <param name="id">ID</param>
        /// <returns>ActionResult</returns>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult sys_groupingDel(int id = -1)
        {
            if (id < 1)
            {
                return PromptView("sys_groupingList", "ID不存在");
            }
            // A grouping is deleted by id alone. Child groupings that point to it through fatherid
            // are not checked here.
            if (Sys_Grouping.DelById(id))
            {
                return PromptView("sys_groupingList", "删除成功");
            }
            return PromptView("sys_groupingList", "删除失败");
        }

        /// <summary>
        /// 列出分类组织
        /// </summary>
        /// <param name="pageSize">每页数量</param>
        /// <param name="pageNumber">页码</param>
        /// <returns>ActionResult</returns>
        public ActionResult sys_groupingList(int pageSize = 20, int pageNumber = 1)
        {

            PageListInfo inPageListInfo = new PageListInfo();
            inPageListInfo.pageIndex = pageNumber;
            inPageListInfo.pageSize = pageSize;

            // Grouping paging follows the app version list: the query string supplies the paging
            // values and the view gets both PageListInfo and PageModel.
            inPageListInfo = Sys_Grouping.GetPageList(inPageListInfo);
            ViewData["pageListInfo"] = inPageListInfo;
            var pageModel = new PageModel(inPageListInfo.pageSize, inPageListInfo.pageIndex, inPageListInfo.ret_AllCount);
            ViewData["pageModel"] = pageModel;

            return View();
        }
        /// <summary>
        /// 添加小区
        /// </summary>
        /// <returns>ActionResult</returns>
        public ActionResult sys_villageAdd()
        {
            //获GlobalConstants.SiteInfo利下拉选择
            Load();
            return View();
        }

        /// <summary>
        /// 添加小区
        /// </summary>
        /// <param name="model">提交数据模型</param>
        /// <returns>ActionResult</returns>
        [HttpPost]
        public ActionResult sys_villageAdd(Sys_VillageModel model)
        {
            // This action never checks ModelState. Most fields are read directly from the form
            // with WebHelper, and only Introduce and Supporting come from the bound model. Missing
            // or non-numeric int fields take whatever default GetFormInt returns.
            var item = new Sys_VillageInfo()
            {
                id = RandomHelper.GetId(),
                countyid = WebHelper.GetFormInt("Countyid"),
                streetid = WebHelper.GetFormInt("streetid"),
                name = WebHelper.GetFormString("name"),
                coordinatex = WebHelper.GetFormString("coordinatex"),
                coordinatey = WebHelper.GetFormString("coordinatey"),
                familycount = WebHelper.GetFormInt("familycount"),
                peoplecount = WebHelper.GetFormInt("peoplecount"),
                housecount = WebHelper.GetFormInt("housecount"),
                housesetcount = WebHelper.GetFormInt("housesetcount"),
                houseprice = WebHelper.GetFormDecimal("houseprice"),
                carplacecount = WebHelper.GetFormInt("carplacecount"),
                carcount = WebHelper.GetFormInt("carcount"),
                introduce = model.Introduce,
                supporting = model.Supporting,
                imgs = WebHelper.GetFormString("imgs"),
                propertycosts = WebHelper.GetFormInt("propertycosts"),
                volumerate = WebHelper.GetFormInt("volumerate"),
                area = WebHelper.GetFormInt("area"),
                greening = WebHelper.GetFormInt("greening"),
                checkintime = WebHelper.GetFormString("checkintime").ObjectToDateTime(),
                createtime = DateTime.Now,
                goodreviewcount = WebHelper.GetFormInt("goodreviewcount"),
                badreviewcount = WebHelper.GetFormInt("badreviewcount"),
                sort = WebHelper.GetFormInt("sort"),
                adress = WebHelper.GetFormString("adress"),
                iconpath = WebHelper.GetFormString("iconpath"),
            };

            // The upload field is "iconpathFile". The separate "iconpath" form field supplies the
            // path used when no file is posted.
            var iconpathFile = Request.Form.Files.GetFile("iconpathFile");
            if (iconpathFile != null && !string.IsNullOrEmpty(iconpathFile.FileName))
            {
                UploadFileInfo fileInfo = new UploadFileInfo();
                //指定上传扩展名
                fileInfo.inFormats = "jpg,png,gif,jpeg";

                //指定上传文件域
                fileInfo.inHttpPostedFile = iconpathFile;
                //指定上传文件保存路径
                fileInfo.inFilePath = "/upload/system/sys_village/";
                //指定上传文件名
                fileInfo.inFileName = "";
                //执行上传
                FileUploadHelper.UploadHttpPostedFile(fileInfo);


                if (fileInfo.uploadState == 1)
                {
                    item.iconpath = fileInfo.uploadFilePath;
                }
            }
            // Success depends on Insert returning a positive number. Either way the prompt points
            // back to "sys_villageList".
            if (Sys_Village.Insert(item) > 0)
            {
                return PromptView("sys_villageList", "添加成功");
            }
            return PromptView("sys_villageList", "添加失败");
        }
        /// <summary>
        /// 修改小区
        /// </summary>
        /// <param name="id">ID</param>
        /// <returns>ActionResult</returns>
        public ActionResult sys_villageEdit(long id = -1)
        {
            if (id < 1)
            {
                return PromptView("sys_villageList", "ID不存在");
            }
            var detail = Sys_Village.GetById(id);

            if (detail == null)
            {
                return PromptView("sys_villageList", "信息不存在");
            }

            // Introduce and Supporting are lifted onto the model as separate properties, while
            // every other field reaches the view through the whole Sys_villageinfo object.
            Sys_VillageModel model = new Sys_VillageModel();
            model.Introduce = detail.introduce;
            model.Supporting = detail.supporting;
            model.Sys_villageinfo = detail;

            return View(model);
        }

        /// <summary>
        /// 修改小区
        /// </summary>
        /// <param name="model">提交数据模型</param>
        /// <returns>ActionResult</returns>
        [HttpPost]
        public ActionResult sys_villageEdit(Sys_VillageModel model)
        {
            // The record is found by the "id" form field, not by the bound model. A missing record
            // ends the edit before anything is written.
            var detail = Sys_Village.GetById(WebHelper.GetFormLong("id"));
            if (detail == null)
            {
                return PromptView("sys_villageList", "信息不存在");
            }
            var item = new Sys_VillageInfo()
            {
                id = detail.id,
                countyid = WebHelper.GetFormInt("Countyid"),
                streetid = WebHelper.GetFormInt("streetid"),
                name = WebHelper.GetFormString("name"),
                coordinatex = WebHelper.GetFormString("coordinatex"),
                coordinatey = WebHelper.GetFormString("coordinatey"),
                familycount = WebHelper.GetFormInt("familycount"),
                peoplecount = WebHelper.GetFormInt("peoplecount"),
                housecount = WebHelper.GetFormInt("housecount"),
                housesetcount = WebHelper.GetFormInt("housesetcount"),
                houseprice = WebHelper.GetFormDecimal("houseprice"),
                carplacecount = WebHelper.GetFormInt("carplacecount"),
                carcount = WebHelper.GetFormInt("carcount"),
                introduce = model.Introduce,
                supporting = model.Supporting,
                imgs = WebHelper.GetFormString("imgs"),
                propertycosts = WebHelper.GetFormInt("propertycosts"),
                volumerate = WebHelper.GetFormInt("volumerate"),
                area = WebHelper.GetFormInt("area"),
                greening = WebHelper.GetFormInt("greening"),
                checkintime = WebHelper.GetFormString("checkintime").ObjectToDateTime(),
                createtime = detail.createtime,
                goodreviewcount = WebHelper.GetFormInt("goodreviewcount"),
                badreviewcount = WebHelper.GetFormInt("badreviewcount"),
                sort = WebHelper.GetFormInt("sort"),
                adress = WebHelper.GetFormString("adress"),
                iconpath = WebHelper.GetFormString("iconpath"),
            };
            var iconpathFile = Request.Form.Files.GetFile("iconpathFile");

            if (iconpathFile != null && !string.IsNullOrEmpty(iconpathFile.FileName))
            {
                // A new icon file causes the file at the posted iconpath to be deleted first, but
                // only when that path is not empty. This avoids calling GetMapPath on an empty
                // value.
                if (!string.IsNullOrEmpty(item.iconpath))
                {
                    FileHelper.DeleteFile(FileHelper.GetMapPath(item.iconpath));
                }
                UploadFileInfo fileInfo = new UploadFileInfo();
                //指定上传扩展名
                fileInfo.inFormats = "jpg,png,gif,jpeg";

                //指定上传文件域
                fileInfo.inHttpPostedFile = iconpathFile;
                //指定上传文件保存路径
                fileInfo.inFilePath = "/upload/system/sys_village/";
                //指定上传文件名
                fileInfo.inFileName = "";
                //执行上传
                FileUploadHelper.UploadHttpPostedFile(fileInfo);


                // Only a successful upload changes iconpath. Otherwise the posted path is saved as
                // it is.
                if (fileInfo.uploadState == 1)
                {
                    item.iconpath = fileInfo.uploadFilePath;
                }
            }
            // Update returns a bool, and that value picks between the success and failure prompts.
            if (Sys_Village.Update(item))
            {
                return PromptView("sys_villageList", "编辑成功");
            }

            return PromptView("sys_villageList", "编辑失败");
        }

        /// <summary>
        /// 删除小区
        /// </summary>
        /// <param name="id">ID</param>
        /// <returns>ActionResult</returns>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult sys_villageDel(long id = -1)
        {
            // These prompts, unlike the village add and edit prompts, pass no "sys_villageList"
            // target.
            if (id < 1)
            {
                return PromptView("ID不存在");
            }
            if (Sys_Village.DelById(id))
            {
                return PromptView("删除成功");
            }
            return PromptView("删除失败");
        }

        /// <summary>
        /// 列出小区
        /// </summary>
        /// <param name="pageSize">每页数量</param>
        /// <param name="pageNumber">页码</param>
        /// <returns>ActionResult</returns>
        public ActionResult sys_villageList(int pageSize = 20, int pageNumber = 1)
        {

            PageListInfo inPageListInfo = new PageListInfo();
            inPageListInfo.pageIndex = pageNumber;
            inPageListInfo.pageSize = pageSize;
            // pageSource "adminPage" tells Sys_Village.GetPageList which page is asking, and that
            // service may choose its query from this tag.
            inPageListInfo.pageSource = "adminPage";

            inPageListInfo = Sys_Village.GetPageList(inPageListInfo);
            ViewData["pageListInfo"] = inPageListInfo;
            ViewData["pageModel"] = new PageModel(inPageListInfo.pageSize, inPageListInfo.pageIndex, inPageListInfo.ret_AllCount);

            return View();
        }


        /// <summary>
        /// 禁用IP列表
        /// </summary>
        /// <param name="ip">IP</param>
        /// <param name="pageSize">每页数量</param>
        /// <param name="pageNumber">页码</param>
        /// <returns>ActionResult</returns>
        public ActionResult sys_bannedipsList(string ip, int pageSize = 15, int pageNumber = 1)
        {
            // The total count for the optional ip filter is fetched first, because PageModel needs
            // it. The list query then uses the page size and number as PageModel holds them.
            var pageModel = new PageModel(pageSize, pageNumber, Sys_BannedIPs.AdminGetBannedIPCount(ip));
            var model = new BannedIPListModel()
            {
                PageModel = pageModel,
                BannedIPList = Sys_BannedIPs.AdminGetBannedIPList(pageModel.PageSize, pageModel.PageNumber, ip),
                IP = ip
            };
            return View(model);
        }

        /// <summary>
        /// 添加禁止IP--get
        /// </summary>
        /// <returns>ActionResult</returns>
        [HttpGet]
        public ActionResult sys_bannedipsAdd()
        {
            var model = new BannedIPModel();
            // The referer cookie set by an earlier list page is passed to the view, which can use
            // it for a back link.
            ViewData["referer"] = GetAdminRefererCookie();
            return View(model);
        }

        /// <summary>
        /// 添加禁止IP--post
        /// </summary>
        /// <param name="model">BannedIPModel</param>
        /// <returns>ActionResult</returns>
        [HttpPost]
        public ActionResult sys_bannedipsAdd(BannedIPModel model)
        {
            string ip = "";
            if (string.IsNullOrWhiteSpace(model.IP4))
            {
                ip = string.Format("{0}.{1}.{2}", model.IP1, model.IP2, model.IP3);
            }
            else
            {
                ip = string.Format("{0}.{1}.{2}.{3}", model.IP1, model.IP2, model.IP3, model.IP4);
            }
            //检查IP是否已经存在
            if (Sys_BannedIPs.GetBannedIPIdByIP(ip) > 0)
            {
                ModelState.AddModelError("IP4", "IP已经存在");
            }

            // ModelState.IsValid also covers the duplicate error added above, so a duplicate IP
            // leads to redisplaying the form rather than an insert.
            if (ModelState.IsValid)
            {
                var bannedIP = new BannedIPInfo();
                bannedIP.IP = ip;
                bannedIP.LiftBanTime = model.LiftBanTime;
                Sys_BannedIPs.AddBannedIP(bannedIP);
                // The operation log records the banned IP string itself, while the edit action
                // below logs the record id instead.
                AddAdminOperateLog("添加禁止IP", "添加禁止IP,禁止IP为:" + ip);
                return PromptView("禁止IP添加成功");
            }

            ViewData["referer"] = GetAdminRefererCookie();
            return View(model);
        }

        /// <summary>
        /// 修改禁止IP--get
        /// </summary>
        /// <param name="id">禁止IP编号</param>
        /// <returns>ActionResult</returns>
        [HttpGet]
        public ActionResult sys_bannedipsEdit(int id = -1)
        {
            // The banned IP record is looked up before anything else, so an unknown id, including
            // the -1 default, only shows a prompt.
            BannedIPInfo bannedIP = Sys_BannedIPs.GetBannedIPById(id);
            if (bannedIP == null)
            {
                return PromptView("禁止IP不存在");
            }
            // The stored IP is split on dots to refill the four inputs. A three-part prefix leaves
            // IP4 empty, matching how the add action builds it.
            var ips = StringHelper.SplitString(bannedIP.IP, ".");
            BannedIPModel model = new BannedIPModel()
            {
                IP1 = ips[0],
                IP2 = ips[1],
                IP3 = ips[2],
                IP4 = ips.Length == 4 ? ips[3] : "",
                LiftBanTime = bannedIP.LiftBanTime
            };
            ViewData["referer"] = GetAdminRefererCookie();
            return View(model);
        }

        /// <summary>
        /// 修改禁止IP--post
        /// </summary>
        /// <param name="model">BannedIPModel</param>
        /// <param name="id">禁止IP编号</param>
        /// <returns>ActionResult</returns>
        [HttpPost]
        public ActionResult sys_bannedipsEdit(BannedIPModel model, int id = -1)
        {
            BannedIPInfo bannedIP = Sys_BannedIPs.GetBannedIPById(id);
            if (bannedIP == null)
            {
                return PromptView("禁止IP不存在");
            }
            string ip = "";
            if (string.IsNullOrWhiteSpace(model.IP4))
            {
                ip = string.Format("{0}.{1}.{2}", model.IP1, model.IP2, model.IP3);
            }
            else
            {
                ip = string.Format("{0}.{1}.{2}.{3}", model.IP1, model.IP2, model.IP3, model.IP4);
            }
            //检查IP是否已经存在
            int findId = Sys_BannedIPs.GetBannedIPIdByIP(ip);
            // A match that is this same record is not a conflict, so saving an edit that keeps its
            // IP unchanged passes. For example, editing id 4 whose IP is found at id 4 adds no
            // error, while a match at id 9 does.
            if (findId > 0 && findId != id)
            {
                ModelState.AddModelError("IP4", "IP已经存在");
            }

            if (ModelState.IsValid)
            {
                // The record fetched above is changed in place and passed to UpdateBannedIP, so
                // fields not on the form keep their stored values.
                bannedIP.IP = ip;
                bannedIP.LiftBanTime = model.LiftBanTime;
                Sys_BannedIPs.UpdateBannedIP(bannedIP);
                AddAdminOperateLog("修改禁止IP", "修改禁止IP,禁止IPID为:" + id);
                return PromptView("禁止IP修改成功");
            }
            ViewData["referer"] = GetAdminRefererCookie();
            return View(model);
        }

        /// <summary>
        /// 删除禁止IP
        /// </summary>
        /// <param name="idList">禁止IP编号列表</param>
        /// <returns>ActionResult</returns>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult sys_bannedipsDel(int[] idList)
        {
            // Every id in idList goes to the service in one call. The log then lists the ids
            // joined by CommonHelper.IntArrayToString.
            Sys_BannedIPs.DeleteBannedIPById(idList);
            AddAdminOperateLog("删除禁止IP", "删除禁止IP,禁止IPID为:" + CommonHelper.IntArrayToString(idList));
            return PromptView("禁止IP删除成功");
        }



        /// <summary>
        /// 站点配置--get
        /// </summary>
        /// <returns>ActionResult</returns>
        [HttpGet]
        public ActionResult SiteConfig()
        {
            // These settings live in the system XML config returned by ConfigHelper. Only the
            // site-related fields are copied to the form model.
            var systemConfigInfo = ConfigHelper.GetSystemConfigInfo();

            var model = new SiteModel();
            model.ShopName = systemConfigInfo.ShopName;
            model.SiteUrl = systemConfigInfo.SiteUrl;
            model.SiteTitle = systemConfigInfo.SiteTitle;
            model.SEOKeyword = systemConfigInfo.SEOKeyword;
            model.SEODescription = systemConfigInfo.SEODescription;
            model.ICP = systemConfigInfo.ICP;
            model.Script = systemConfigInfo.Script;
            model.IsLicensed = systemConfigInfo.IsLicensed;
            return View(model);
        }

        /// <summary>
        /// 站点配置--post
        /// </summary>
        /// <param name="model">站点配置数据模型</param>
        /// <returns>ActionResult</returns>
        [HttpPost]
        public ActionResult SiteConfig(SiteModel model)
        {
            if (ModelState.IsValid)
            {
                // The config is read fresh and only this form's fields are overwritten, so the
                // save below writes back every other system setting unchanged.
                var systemConfigInfo = ConfigHelper.GetSystemConfigInfo();
                // Each null text field is stored as an empty string, so the XML file never holds a
                // null for these settings.
                systemConfigInfo.ShopName = model.ShopName == null ? "" : model.ShopName;
                systemConfigInfo.SiteUrl = model.SiteUrl == null ? "" : model.SiteUrl;
                systemConfigInfo.SiteTitle = model.SiteTitle == null ? "" : model.SiteTitle;
                systemConfigInfo.SEOKeyword = model.SEOKeyword == null ? "" : model.SEOKeyword;
                systemConfigInfo.SEODescription = model.SEODescription == null ? "" : model.SEODescription;
                systemConfigInfo.ICP = model.ICP == null ? "" : model.ICP;
                systemConfigInfo.Script = model.Script == null ? "" : model.Script;
                systemConfigInfo.IsLicensed = model.IsLicensed;
                // The whole config object is written to the XML file named by ConfigHelper.system.
                // Every settings page below saves to that same file the same way.
                ConfigHelper.XmlConfigSave(systemConfigInfo, ConfigHelper.system);
                AddAdminOperateLog("修改站点信息");
                // PromptView gets the URL of this same settings page, so after saving the user
                // returns to the form.
                return PromptView(Url.Action("SiteConfig"), "修改站点信息成功");
            }
            return View(model);
        }

        /// <summary>
        /// 商城配置--get
        /// </summary>
        /// <returns>ActionResult</returns>
        [HttpGet]
        public ActionResult SystemConfig()
        {
            // This page edits another group of fields in the same system config object. Numeric
            // fields are copied as they are, with no null handling needed.
            var systemConfigInfo = ConfigHelper.GetSystemConfigInfo();

            var model = new ShopModel();
            model.IsGuestSC = systemConfigInfo.IsGuestSC;
            model.SCSubmitType = systemConfigInfo.SCSubmitType;
            model.GuestSCCount = systemConfigInfo.GuestSCCount;
            model.MemberSCCount = systemConfigInfo.MemberSCCount;
            model.SCExpire = systemConfigInfo.SCExpire;
            model.OSNFormat = systemConfigInfo.OSNFormat;
            model.OnlinePayExpire = systemConfigInfo.OnlinePayExpire;
            model.OfflinePayExpire = systemConfigInfo.OfflinePayExpire;
            model.BroHisCount = systemConfigInfo.BroHisCount;
            model.MaxShipAddress = systemConfigInfo.MaxShipAddress;
            model.FavoriteCount = systemConfigInfo.FavoriteCount;
            return View(model);
        }

        /// <summary>
        /// 商城配置--post
        /// </summary>
        /// <param name="model">商城配置数据模型</param>
        /// <returns>ActionResult</returns>
        [HttpPost]
        public ActionResult SystemConfig(ShopModel model)
        {
            if (ModelState.IsValid)
            {
                // Same read, modify and save order as SiteConfig. Only the listed fields change
                // and everything else in the config is written back as it was.
                var systemConfigInfo = ConfigHelper.GetSystemConfigInfo();
                systemConfigInfo.IsGuestSC = model.IsGuestSC;
                systemConfigInfo.SCSubmitType = model.SCSubmitType;
                systemConfigInfo.GuestSCCount = model.GuestSCCount;
                systemConfigInfo.MemberSCCount = model.MemberSCCount;
                systemConfigInfo.SCExpire = model.SCExpire;
                systemConfigInfo.OSNFormat = model.OSNFormat;
                systemConfigInfo.OnlinePayExpire = model.OnlinePayExpire;
                systemConfigInfo.OfflinePayExpire = model.OfflinePayExpire;
                systemConfigInfo.BroHisCount = model.BroHisCount;
                systemConfigInfo.MaxShipAddress = model.MaxShipAddress;
                systemConfigInfo.FavoriteCount = model.FavoriteCount;
                ConfigHelper.XmlConfigSave(systemConfigInfo, ConfigHelper.system);
                AddAdminOperateLog("修改商城设置");
                return PromptView(Url.Action("SystemConfig"), "修改商城设置成功");
            }
            return View(model);
        }

        /// <summary>
        /// 主题设置
        /// </summary>
        /// <returns>ActionResult</returns>
        public ActionResult ThemeConfig()
        {
            ThemeModel model = new ThemeModel();
            // All theme columns are strings. The column names have to match the attribute names
            // used in each theme.xml.
            Type type = System.Type.GetType("System.String");
            DataTable pcThemeDataTable = new DataTable();
            pcThemeDataTable.Columns.Add("name", type);
            pcThemeDataTable.Columns.Add("title", type);
            pcThemeDataTable.Columns.Add("author", type);
            pcThemeDataTable.Columns.Add("version", type);
            pcThemeDataTable.Columns.Add("supVersion", type);
            pcThemeDataTable.Columns.Add("createTime", type);
            pcThemeDataTable.Columns.Add("copyright", type);
            string folderPath = FileHelper.GetMapPath("/themes");
            // Only when the "/themes" folder exists are the theme lists built and the model's list
            // and default fields set. Without it the view gets a ThemeModel whose list fields were
            // never assigned here.
            if (FileHelper.CheckDir(folderPath))
            {
                DirectoryInfo dirInfo = new DirectoryInfo(folderPath);
                DirectoryInfo[] dirInfoArray = dirInfo.GetDirectories();
                // Each subfolder is one theme, and its folder name becomes the "name" column.
                // Every subfolder must hold a theme.xml, because XmlDocument.Load throws when the
                // file is missing.
                foreach (DirectoryInfo item in dirInfoArray)
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(Path.Combine(item.FullName, "theme.xml"));
                    DataRow row = pcThemeDataTable.NewRow();
                    row["name"] = item.Name;
                    // Each attribute of the root element is written to the column of the same
                    // name. An attribute with no matching column makes the DataRow indexer throw
                    // ArgumentException, so theme.xml may only use the seven column names.
                    foreach (XmlAttribute attribute in doc.DocumentElement.Attributes)
                    {
                        row[attribute.Name] = attribute.Value;
                    }
                    pcThemeDataTable.Rows.Add(row);
                }

                DataTable mobileThemeDataTable = new DataTable();
                mobileThemeDataTable.Columns.Add("name", type);
                mobileThemeDataTable.Columns.Add("title", type);
                mobileThemeDataTable.Columns.Add("author", type);
                mobileThemeDataTable.Columns.Add("version", type);
                mobileThemeDataTable.Columns.Add("supVersion", type);
                mobileThemeDataTable.Columns.Add("createTime", type);
                mobileThemeDataTable.Columns.Add("copyright", type);
                // The mobile themes are read from "/App_mobile/themes" the same way. When that
                // folder is missing the mobile table stays empty and no exception is raised.
                folderPath = FileHelper.GetMapPath("/App_mobile/themes");
                dirInfo = new DirectoryInfo(folderPath);
                if (dirInfo.Exists)
                {
                    dirInfoArray = dirInfo.GetDirectories();
                    foreach (DirectoryInfo item in dirInfoArray)
                    {
                        XmlDocument doc = new XmlDocument();
                        doc.Load(Path.Combine(item.FullName, "theme.xml"));
                        DataRow row = mobileThemeDataTable.NewRow();
                        row["name"] = item.Name;
                        foreach (XmlAttribute attribute in doc.DocumentElement.Attributes)
                        {
                            row[attribute.Name] = attribute.Value;
                        }
                        mobileThemeDataTable.Rows.Add(row);
                    }
                }
                model.PCThemeList = pcThemeDataTable;
                // The current defaults come from WorkContext.ShopConfig, which the view can
                // compare with each row's name to mark the active theme.
                model.DefaultPCTheme = WorkContext.ShopConfig.PCTheme;
                model.MobileThemeList = mobileThemeDataTable;
                model.DefaultMobileTheme = WorkContext.ShopConfig.MobileTheme;
            }
            return View(model);
        }

        /// <summary>
        /// 设置默认主题
        /// </summary>
        /// <param name="type">主题类型</param>
        /// <param name="name">主题名称</param>
        /// <returns>ActionResult</returns>
        public ActionResult ThemeDefaultConfig(int type = 0, string name = "")
        {
            // An empty or whitespace name skips all work and ends at the "主题不存在" prompt.
            if (!string.IsNullOrWhiteSpace(name))
            {
                string folderPath = null;
                if (type == 0)
                {
                    folderPath = FileHelper.GetMapPath("/themes");
                }
                else if (type == 1)
                {
                    folderPath = FileHelper.GetMapPath("/App_mobile/themes");
                }

                DirectoryInfo dirInfo = new DirectoryInfo(folderPath);
                // The name is passed to GetDirectories as a search pattern, and the first matching
                // folder is used.
                DirectoryInfo[] dirInfoArray = dirInfo.GetDirectories(name);
                if (dirInfoArray != null && dirInfoArray.Length > 0)
                {
                    XmlDocument doc = new XmlDocument();
                    // The theme's theme.xml is loaded before the config changes, and its title
                    // attribute is read later for the log message.
                    doc.Load(Path.Combine(dirInfoArray[0].FullName, "theme.xml"));
                    var systemConfigInfo = ConfigHelper.GetSystemConfigInfo();
                    if (type == 0)
                    {
                        // The stored theme is the matched folder's own Name rather than the raw
                        // request value.
                        systemConfigInfo.PCTheme = dirInfoArray[0].Name;
                    }
                    else if (type == 1)
                    {
                        systemConfigInfo.MobileTheme = dirInfoArray[0].Name;
                    }

                    ConfigHelper.XmlConfigSave(systemConfigInfo, ConfigHelper.system);
                    AddAdminOperateLog("设置默认主题", "设置默认主题,主题为:" + doc.DocumentElement.Attributes["title"].Value);
                    return PromptView(Url.Action("ThemeConfig"), "设置默认主题成功");
                }
            }
            return PromptView(Url.Action("ThemeConfig"), "主题不存在");
        }

        /// <summary>
        /// 短信接口配置--get
        /// </summary>
        /// <returns>ActionResult</returns>
        [HttpGet]
        public ActionResult SmsConfig()
        {
            // SMS settings live in their own XML config, loaded by type with XmlConfigGet under
            // the ConfigHelper.sms key.
            var smsConfigInfo = ConfigHelper.XmlConfigGet<SmsConfigInfo>(ConfigHelper.sms);
            //读取POST所保存的短信接口配置
            var model = new SMSModel();
            model.Url = smsConfigInfo.Url;
            model.UserName = smsConfigInfo.UserName;
            model.Password = smsConfigInfo.Password;
            model.FindPwdBody = smsConfigInfo.FindPwdBody;
            model.SCVerifyBody = smsConfigInfo.SCVerifyBody;
            model.SCUpdateBody = smsConfigInfo.SCUpdateBody;
            model.WebcomeBody = smsConfigInfo.WebcomeBody;
            return View(model);
        }

        /// <summary>
        /// 短信接口配置--post
        /// </summary>
        /// <param name="model">短信接口配置数据模型</param>
        /// <returns>ActionResult</returns>
        [HttpPost]
        public ActionResult SmsConfig(SMSModel model)
        {
            //发件箱设置兼容短信接口配置
            if (ModelState.IsValid)
            {
                // The SMS config is read again at save time and only the form's fields are
                // overwritten. Unlike most settings pages, null values are stored as they arrive,
                // with no "" substitution.
                var config = ConfigHelper.XmlConfigGet<SmsConfigInfo>(ConfigHelper.sms);
                config.Url = model.Url;
                config.UserName = model.UserName;
                config.Password = model.Password;
                config.FindPwdBody = model.FindPwdBody;
                config.SCVerifyBody = model.SCVerifyBody;
                config.SCUpdateBody = model.SCUpdateBody;
                config.WebcomeBody = model.WebcomeBody;
                //保存发件箱设置兼容短信接口配置
                ConfigHelper.XmlConfigSave(config, ConfigHelper.sms);
                AddAdminOperateLog("修改短信设置");
                return PromptView(Url.Action("SmsConfig"), "修改短信设置成功");
            }
            return View(model);
        }

        /// <summary>
        /// 邮箱设置--get
        /// </summary>
        /// <returns>ActionResult</returns>
        [HttpGet]
        public ActionResult EmailConfig()
        {
            // Email settings come from their own config object through GetEmailConfigInfo rather
            // than from the system config.
            var emailConfigInfo = ConfigHelper.GetEmailConfigInfo();
            var model = new EmailModel();
            model.Host = emailConfigInfo.Host;
            model.Port = emailConfigInfo.Port;
            model.From = emailConfigInfo.From;
            model.FromName = emailConfigInfo.FromName;
            model.UserName = emailConfigInfo.UserName;
            model.Password = emailConfigInfo.Password;
            model.FindPwdBody = emailConfigInfo.FindPwdBody;
            model.SCVerifyBody = emailConfigInfo.SCVerifyBody;
            model.SCUpdateBody = emailConfigInfo.SCUpdateBody;
            model.WebcomeBody = emailConfigInfo.WebcomeBody;
            return View(model);
        }

        /// <summary>
        /// 邮箱设置--post
        /// </summary>
        /// <param name="model">邮箱设置数据模型</param>
        /// <returns>ActionResult</returns>
        [HttpPost]
        public ActionResult EmailConfig(EmailModel model)
        {
            if (ModelState.IsValid)
            {
                var emailConfigInfo = ConfigHelper.GetEmailConfigInfo();
                emailConfigInfo.Host = model.Host;
                emailConfigInfo.Port = model.Port;
                emailConfigInfo.From = model.From;
                emailConfigInfo.FromName = model.FromName;
                emailConfigInfo.UserName = model.UserName;
                emailConfigInfo.Password = model.Password;
                emailConfigInfo.FindPwdBody = model.FindPwdBody;
                emailConfigInfo.SCVerifyBody = model.SCVerifyBody;
                emailConfigInfo.SCUpdateBody = model.SCUpdateBody;
                emailConfigInfo.WebcomeBody = model.WebcomeBody;
                // The email config is saved through Sys_Email.ConfigSave instead of
                // ConfigHelper.XmlConfigSave, so that service decides how it is stored.
                Sys_Email.ConfigSave(emailConfigInfo);
                AddAdminOperateLog("修改邮箱设置");
                return PromptView(Url.Action("EmailConfig"), "修改邮箱设置成功");
            }
            return View(model);
        }

        /// <summary>
        /// 访问控制--get
        /// </summary>
        /// <returns>ActionResult</returns>
        [HttpGet]
        public ActionResult AccessConfig()
        {
            var systemConfigInfo = ConfigHelper.GetSystemConfigInfo();
            var model = new AccessModel();
            model.IsClosed = systemConfigInfo.IsClosed;
            model.CloseReason = systemConfigInfo.CloseReason;
            model.BanAccessTime = systemConfigInfo.BanAccessTime;
            model.BanAccessIP = systemConfigInfo.BanAccessIP;
            model.AllowAccessIP = systemConfigInfo.AllowAccessIP;
            model.AdminAllowAccessIP = systemConfigInfo.AdminAllowAccessIP;
            model.SecretKey = systemConfigInfo.SecretKey;
            model.CookieDomain = systemConfigInfo.CookieDomain;
            model.RandomLibrary = systemConfigInfo.RandomLibrary;
            // VerifyPages is held as one string in the config. It is split into an array for the
            // model, and the raw string also goes to ViewData for the view.
            model.VerifyPages = StringHelper.SplitString(systemConfigInfo.VerifyPages);
            model.IgnoreWords = systemConfigInfo.IgnoreWords;
            model.AllowEmailProvider = systemConfigInfo.AllowEmailProvider;
            model.BanEmailProvider = systemConfigInfo.BanEmailProvider;
            ViewData["verifyPages"] = systemConfigInfo.VerifyPages;
            return View(model);
        }

        /// <summary>
        /// 访问控制--post
        /// </summary>
        /// <param name="model">访问控制数据模型</param>
        /// <returns>ActionResult</returns>
        [HttpPost]
        public ActionResult AccessConfig(AccessModel model)
        {
            if (ModelState.IsValid)
            {
                var systemConfigInfo = ConfigHelper.GetSystemConfigInfo();
                systemConfigInfo.IsClosed = model.IsClosed;
                // Null text inputs become empty strings. SecretKey is the exception and is
                // assigned exactly as posted.
                systemConfigInfo.CloseReason = model.CloseReason == null ? "" : model.CloseReason;
                systemConfigInfo.BanAccessTime = model.BanAccessTime == null ? "" : model.BanAccessTime;
                systemConfigInfo.BanAccessIP = model.BanAccessIP == null ? "" : model.BanAccessIP;
                systemConfigInfo.AllowAccessIP = model.AllowAccessIP == null ? "" : model.AllowAccessIP;
                systemConfigInfo.AdminAllowAccessIP = model.AdminAllowAccessIP == null ? "" : model.AdminAllowAccessIP;
                systemConfigInfo.SecretKey = model.SecretKey;
                // Dots at either end of the cookie domain are trimmed before saving. For example,
                // ".shop.local." is stored as "shop.local".
                systemConfigInfo.CookieDomain = model.CookieDomain == null ? "" : model.CookieDomain.Trim('.');
                systemConfigInfo.RandomLibrary = model.RandomLibrary == null ? "" : model.RandomLibrary;
                // The page-array from the form is joined back into the single string the config
                // stores.
                systemConfigInfo.VerifyPages = CommonHelper.StringArrayToString(model.VerifyPages);
                systemConfigInfo.IgnoreWords = model.IgnoreWords == null ? "" : model.IgnoreWords;
                systemConfigInfo.AllowEmailProvider = model.AllowEmailProvider == null ? "" : model.AllowEmailProvider;
                systemConfigInfo.BanEmailProvider = model.BanEmailProvider == null ? "" : model.BanEmailProvider;
                ConfigHelper.XmlConfigSave(systemConfigInfo, ConfigHelper.system);

                // Both resets run only after the XML save succeeds, and only on the valid path, so
                // they see the newly saved RandomLibrary and IgnoreWords.
                Randoms.ResetRandomLibrary();
                Sys_Filterwords.ResetIgnoreWordsRegex();
                AddAdminOperateLog("修改访问控制");
                return PromptView(Url.Action("AccessConfig"), "修改访问控制成功");
            }
            // On redisplay the verifyPages ViewData is rebuilt from the posted array, since the
            // view reads that entry as well as the model.
            ViewData["verifyPages"] = CommonHelper.StringArrayToString(model.VerifyPages);
            return View(model);
        }

        /// <summary>
        /// 账号设置--get
        /// </summary>
        /// <returns>ActionResult</returns>
        [HttpGet]
        public ActionResult AccountConfig()
        {
            var systemConfigInfo = ConfigHelper.GetSystemConfigInfo();
            var model = new AccountModel();
            // RegType and LoginType are stored as strings and turned into int arrays for the
            // form's multi-selects. The POST action turns them back into strings.
            model.RegType = StringHelper.StringToIntArray(systemConfigInfo.RegType);
            model.ReservedName = systemConfigInfo.ReservedName;
            model.RegTimeSpan = systemConfigInfo.RegTimeSpan;
            model.IsWebcomeMsg = systemConfigInfo.IsWebcomeMsg;
            model.WebcomeMsg = systemConfigInfo.WebcomeMsg;
            model.LoginType = StringHelper.StringToIntArray(systemConfigInfo.LoginType);
            model.ShadowName = systemConfigInfo.ShadowName;
            model.IsRemember = systemConfigInfo.IsRemember;
            model.LoginFailTimes = systemConfigInfo.LoginFailTimes;
            return View(model);
        }

        /// <summary>
        /// 账号设置--post
        /// </summary>
        /// <param name="model">账号设置数据模型</param>
        /// <returns>ActionResult</returns>
        [HttpPost]
        public ActionResult AccountConfig(AccountModel model)
        {
            if (ModelState.IsValid)
            {
                var systemConfigInfo = ConfigHelper.GetSystemConfigInfo();
                // A null array, for example when no option is ticked, is stored as an empty
                // string. Otherwise the ints are joined by CommonHelper.IntArrayToString.
                systemConfigInfo.RegType = model.RegType == null ? "" : CommonHelper.IntArrayToString(model.RegType, "");
                systemConfigInfo.ReservedName = model.ReservedName == null ? "" : model.ReservedName;
                systemConfigInfo.RegTimeSpan = model.RegTimeSpan;
                systemConfigInfo.IsWebcomeMsg = model.IsWebcomeMsg;
                systemConfigInfo.WebcomeMsg = model.WebcomeMsg == null ? "" : model.WebcomeMsg;
                systemConfigInfo.LoginType = model.LoginType == null ? "" : CommonHelper.IntArrayToString(model.LoginType, "");
                systemConfigInfo.ShadowName = model.ShadowName == null ? "" : model.ShadowName;
                systemConfigInfo.IsRemember = model.IsRemember;
                systemConfigInfo.LoginFailTimes = model.LoginFailTimes;
                ConfigHelper.XmlConfigSave(systemConfigInfo, ConfigHelper.system);
                AddAdminOperateLog("修改账号设置");
                return PromptView(Url.Action("AccountConfig"), "修改账号设置成功");
            }
            return View(model);
        }

        /// <summary>
        /// 性能设置--get
        /// </summary>
        /// <returns>ActionResult</returns>
        [HttpGet]
        public ActionResult PerformanceConfig()
        {
            var systemConfigInfo = ConfigHelper.GetSystemConfigInfo();
            var model = new PerformanceModel();
            model.ImageCDN = systemConfigInfo.ImageCDN;
            model.CSSCDN = systemConfigInfo.CSSCDN;
            model.ScriptCDN = systemConfigInfo.ScriptCDN;
            model.OnlineUserExpire = systemConfigInfo.OnlineUserExpire;
            model.UpdateOnlineTimeSpan = systemConfigInfo.UpdateOnlineTimeSpan;
            model.MaxOnlineCount = systemConfigInfo.MaxOnlineCount;
            model.OnlineCountExpire = systemConfigInfo.OnlineCountExpire;
            model.UpdatePVStatTimespan = systemConfigInfo.UpdatePVStatTimespan;
            model.IsStatBrowser = systemConfigInfo.IsStatBrowser;
            model.IsStatOS = systemConfigInfo.IsStatOS;
            model.IsStatRegion = systemConfigInfo.IsStatRegion;
            return View(model);
        }

        /// <summary>
        /// 性能设置--post
        /// </summary>
        /// <param name="model">性能设置数据模型</param>
        /// <returns>ActionResult</returns>
        [HttpPost]
        public ActionResult PerformanceConfig(PerformanceModel model)
        {
            if (ModelState.IsValid)
            {
                var systemConfigInfo = ConfigHelper.GetSystemConfigInfo();
                // The CDN addresses are the only text fields here. A null becomes "", and the
                // numeric settings are copied unchanged.
                systemConfigInfo.ImageCDN = model.ImageCDN == null ? "" : model.ImageCDN;
                systemConfigInfo.CSSCDN = model.CSSCDN == null ? "" : model.CSSCDN;
                systemConfigInfo.ScriptCDN = model.ScriptCDN == null ? "" : model.ScriptCDN;
                systemConfigInfo.OnlineUserExpire = model.OnlineUserExpire;
                systemConfigInfo.UpdateOnlineTimeSpan = model.UpdateOnlineTimeSpan;
                systemConfigInfo.MaxOnlineCount = model.MaxOnlineCount;
                systemConfigInfo.OnlineCountExpire = model.OnlineCountExpire;
                systemConfigInfo.UpdatePVStatTimespan = model.UpdatePVStatTimespan;
                systemConfigInfo.IsStatBrowser = model.IsStatBrowser;
                systemConfigInfo.IsStatOS = model.IsStatOS;
                systemConfigInfo.IsStatRegion = model.IsStatRegion;
                ConfigHelper.XmlConfigSave(systemConfigInfo, ConfigHelper.system);
                AddAdminOperateLog("修改性能设置");
                return PromptView(Url.Action("PerformanceConfig"), "修改性能设置成功");
            }
            return View(model);
        }


        /// <summary>
        /// 上传参数配置--get
        /// </summary>
        /// <returns>ActionResult</returns>
        [HttpGet]
        public ActionResult UploadConfig()
        {
            var systemConfigInfo = ConfigHelper.GetSystemConfigInfo();
            var model = new UploadModel();
            model.UploadImgType = systemConfigInfo.UploadImgType;
            // The stored size is divided by 1000 for display, and the POST multiplies by 1000
            // again. Integer division drops the remainder, so a stored 2048000 shows as 2048,
            // while a stored 1500 shows as 1 and saves back as 1000.
            model.UploadImgSize = systemConfigInfo.UploadImgSize / 1000;
            model.WatermarkType = systemConfigInfo.WatermarkType;
            model.WatermarkQuality = systemConfigInfo.WatermarkQuality;
            model.WatermarkPosition = systemConfigInfo.WatermarkPosition;
            model.WatermarkImg = systemConfigInfo.WatermarkImg;
            model.WatermarkImgOpacity = systemConfigInfo.WatermarkImgOpacity;
            model.WatermarkText = systemConfigInfo.WatermarkText;
            model.WatermarkTextFont = systemConfigInfo.WatermarkTextFont;
            model.WatermarkTextSize = systemConfigInfo.WatermarkTextSize;
            model.BrandThumbSize = systemConfigInfo.BrandThumbSize;
            model.ProductShowThumbSize = systemConfigInfo.ProductShowThumbSize;
            model.UserAvatarThumbSize = systemConfigInfo.UserAvatarThumbSize;
            model.UserRankAvatarThumbSize = systemConfigInfo.UserRankAvatarThumbSize;


            // The font list has to be loaded before the view renders, both here and when a failed
            // POST redisplays the form.
            LoadFont();
            return View(model);
        }


        /// <summary>
        /// 上传参数配置--post
        /// </summary>
        /// <param name="model">上传参数配置数据模型</param>
        /// <returns>ActionResult</returns>
        [HttpPost]
        public ActionResult UploadConfig(UploadModel model)
        {
            if (ModelState.IsValid)
            {
                var systemConfigInfo = ConfigHelper.GetSystemConfigInfo();
                systemConfigInfo.UploadImgType = model.UploadImgType;
                // The posted size is scaled by 1000 before storing. For example, 500 entered on
                // the form is saved as 500000.
                systemConfigInfo.UploadImgSize = model.UploadImgSize * 1000;
                systemConfigInfo.WatermarkType = model.WatermarkType;
                systemConfigInfo.WatermarkQuality = model.WatermarkQuality;
                systemConfigInfo.WatermarkPosition = model.WatermarkPosition;
                systemConfigInfo.WatermarkImg = model.WatermarkImg == null ? "" : model.WatermarkImg;
                systemConfigInfo.WatermarkImgOpacity = model.WatermarkImgOpacity;
                systemConfigInfo.WatermarkText = model.WatermarkText == null ? "" : model.WatermarkText;
                systemConfigInfo.WatermarkTextFont = model.WatermarkTextFont;
                systemConfigInfo.WatermarkTextSize = model.WatermarkTextSize;
                systemConfigInfo.BrandThumbSize = model.BrandThumbSize;
                systemConfigInfo.ProductShowThumbSize = model.ProductShowThumbSize;
                systemConfigInfo.UserAvatarThumbSize = model.UserAvatarThumbSize;
                systemConfigInfo.UserRankAvatarThumbSize = model.UserRankAvatarThumbSize;

                ConfigHelper.XmlConfigSave(systemConfigInfo, ConfigHelper.system);
                AddAdminOperateLog("修改上传设置");
                return PromptView(Url.Action("UploadConfig"), "修改上传设置成功");
            }
            LoadFont();
            return View(model);
        }


        /// <summary>
        /// 清除系统缓存--get
        /// </summary>
        /// <returns>ActionResult</returns>
        public ActionResult ClearCache()
        {
            return View();
        }

        /// <summary>
        /// 清除系统缓存--post
        /// </summary>
        /// <returns>ActionResult</returns>
        [HttpPost]
        public ActionResult ClearCache(string ids)
        {
            // The whole BSPCache is cleared at once. Nothing here uses ids to pick entries.
            Ralvovo.Core.Cache.BSPCache.Clear();

            return PromptView(Url.Action("ClearCache"), "清除成功");
        }

        /// <summary>
        /// 数据管理
        /// </summary>
        /// <returns>ActionResult</returns>
        public ActionResult SystemDataManage()
        {
            return View();
        }

        /// <summary>
        /// 运行SQL语句
        /// </summary>
        /// <param name="sql">SQL语句</param>
        /// <returns>ActionResult</returns>
        public ActionResult SystemRunSql(string sql = "")
        {
            // A blank statement is rejected before ServicesHelper is called.
            if (string.IsNullOrWhiteSpace(sql))
            {
                return PromptView(Url.Action("SystemDataManage"), "SQL语句不能为空");
            }
            // The posted text goes to ServicesHelper.RunSql as it is. An empty or whitespace
            // return value means success, and anything else is treated as the error message.
            string sqlError = ServicesHelper.RunSql(sql);
            if (string.IsNullOrWhiteSpace(sqlError))
            {
                // The statement is written to the operation log only when it succeeds. On failure
                // the prompt shows the error text and passes false as its third argument.
                AddAdminOperateLog("运行SQL语句", "运行SQL语句,SQL语句为:" + sql);
                return PromptView(Url.Action("SystemDataManage"), "SQL语句运行成功");
            }
            return PromptView(Url.Action("SystemDataManage"), "SQL语句运行失败错误信息为：" + sqlError, false);
        }

        /// <summary>
        /// 系统事件列表
        /// </summary>
        /// <returns>ActionResult</returns>
        public ActionResult SystemEventList()
        {
            EventListModel model = new EventListModel();
            // GetEventConfigInfo is called once for each field read here. All three values come
            // from the events config.
            model.BSPEventState = ConfigHelper.GetEventConfigInfo().BSPEventState;
            model.BSPEventList = ConfigHelper.GetEventConfigInfo().BSPEventList;
            model.BSPEventPeriod = ConfigHelper.GetEventConfigInfo().BSPEventPeriod;
            // This page records itself as the referer, so the event add and edit pages'
            // ViewData["referer"] point back to this list.
            SetAdminRefererCookie(Url.Action("SystemEventList"));
            return View(model);
        }

        /// <summary>
        /// 添加系统事件--get
        /// </summary>
        /// <returns>ActionResult</returns>
        [HttpGet]
        public ActionResult SystemEventAdd()
        {
            var model = new EventModel();
            ViewData["referer"] = GetAdminRefererCookie();
            return View(model);
        }

        /// <summary>
        /// 添加系统事件--post
        /// </summary>
        /// <param name="model">EventModel</param>
        /// <returns>ActionResult</returns>
        [HttpPost]
        public ActionResult SystemEventAdd(EventModel model)
        {

            //检查事件名称是否已经存在
            if (!string.IsNullOrWhiteSpace(model.Key))
            {
                // Keys are normalised by trimming and lower-casing before comparison. Stored keys
                // are saved the same way, so " Daily " clashes with a stored "daily".
                if (ConfigHelper.GetEventConfigInfo().BSPEventList.Find(delegate (EventInfo x) { return x.Key == model.Key.Trim().ToLower(); }) != null)
                {
                    ModelState.AddModelError("Key", "键已经存在");
                }
            }
            if (!string.IsNullOrWhiteSpace(model.Title))
            {
                // Titles are also compared in their trimmed, lower-cased form, because that is how
                // titles are saved below.
                if (ConfigHelper.GetEventConfigInfo().BSPEventList.Find(delegate (EventInfo x) { return x.Title == model.Title.Trim().ToLower(); }) != null)
                {
                    ModelState.AddModelError("Title", "名称已经存在");
                }
            }


            if (ModelState.IsValid)
            {
                var item = new EventInfo();
                // Both Key and Title are stored trimmed and lower-cased, so the duplicate checks
                // above compare like with like.
                item.Key = model.Key.Trim().ToLower();
                item.Title = model.Title.Trim().ToLower();
                item.TimeType = model.TimeType;
                item.TimeValue = model.TimeValue;
                item.ClassName = model.ClassName;
                item.Code = model.Code == null ? "" : model.Code;
                item.Enabled = model.Enabled;
                // The new event is added to the list from one GetEventConfigInfo call, and the
                // save is passed the result of another. The event reaches the file only if both
                // calls return the same config instance.
                ConfigHelper.GetEventConfigInfo().BSPEventList.Add(item);
                // The whole events config is written under the ConfigHelper.events key.
                ConfigHelper.XmlConfigSave(ConfigHelper.GetEventConfigInfo(), ConfigHelper.events);

                AddAdminOperateLog("添加事件", "添加事件,事件为:" + model.Title);
                return PromptView("事件添加成功");
            }
            ViewData["referer"] = GetAdminRefererCookie();
            return View(model);
        }

        /// <summary>
        /// 修改系统事件--get
        /// </summary>
        /// <param name="key">事件Key</param>
        /// <returns>ActionResult</returns>
        [HttpGet]
        public ActionResult SystemEventEdit(string key = "")
        {
            // The key must match a stored key exactly. No trimming or lower-casing is done here,
            // unlike the add action.
            EventInfo item = ConfigHelper.GetEventConfigInfo().BSPEventList.Find(delegate (EventInfo x) { return x.Key == key; });
            if (item == null)
            {
                return PromptView("事件不存在");
            }
            EventModel model = new EventModel();
            model.Key = item.Key;
            model.Title = item.Title;
            model.TimeType = item.TimeType;
            model.TimeValue = item.TimeValue;
            model.ClassName = item.ClassName;
            model.Code = item.Code;
            model.Enabled = item.Enabled;
            ViewData["referer"] = GetAdminRefererCookie();
            return View(model);
        }

        /// <summary>
        /// 修改系统事件--post
        /// </summary>
        /// <param name="model">EventModel</param>
        /// <returns>ActionResult</returns>
        [HttpPost]
        public ActionResult SystemEventEdit(EventModel model)
        {
            EventInfo item = null;
            if (!string.IsNullOrWhiteSpace(model.Key))
            {
                // The event is found by the posted key, and that key is never changed by an edit.
                // The fields below are updated on the found instance itself.
                item = ConfigHelper.GetEventConfigInfo().BSPEventList.Find(delegate (EventInfo x) { return x.Key == model.Key; });
            }
            if (item == null)
            {
                return PromptView("事件不存在");
            }

            //检查事件名称是否已经存在
            if (!string.IsNullOrWhiteSpace(model.Title))
            {
                var eve = ConfigHelper.GetEventConfigInfo().BSPEventList.Find(delegate (EventInfo x) { return x.Title == model.Title.Trim().ToLower(); });
                // A title match counts as a conflict only when it belongs to a different key, so
                // keeping an event's own title passes.
                if (eve != null && eve.Key != item.Key)
                {
                    ModelState.AddModelError("Title", "名称已经存在");
                }
            }
            if (ModelState.IsValid)
            {
                // The list entry is changed in place, and the save below writes that same config
                // object back. The same shared-instance rule as in the add action applies.
                item.Title = model.Title.Trim().ToLower();
                item.TimeType = model.TimeType;
                item.TimeValue = model.TimeValue;
                item.ClassName = model.ClassName;
                item.Code = model.Code == null ? "" : model.Code;
                item.Enabled = model.Enabled;
                ConfigHelper.XmlConfigSave(ConfigHelper.GetEventConfigInfo(), ConfigHelper.events);

                AddAdminOperateLog("编辑事件", "编辑事件,事件为:" + model.Title);
                return PromptView("事件编辑成功");
            }
            ViewData["referer"] = GetAdminRefererCookie();
            return View(model);
        }

        /// <summary>
        /// 手动执行事件
        /// </summary>
        /// <param name="key">事件Key</param>
        /// <returns>ActionResult</returns>
        public ActionResult SystemEventExecute(string key = "")
        {
            // The key must match a stored key exactly. A missing key gets the "事件不存在" prompt.
            EventInfo item = ConfigHelper.GetEventConfigInfo().BSPEventList.Find(delegate (EventInfo x) { return x.Key == key; });
            if (item == null)
            {
                return PromptView("事件不存在");
            }
            ViewData["referer"] = GetAdminRefererCookie();
            return PromptView("事件执行成功");
        }


        /// <summary>
        /// 在线用户列表
        /// </summary>
        /// <param name="provinceId">省份ID</param>
        /// <param name="cityId">城市ID</param>
        /// <param name="regionId">州县ID</param>
        /// <param name="pageSize">每页数量</param>
        /// <param name="pageNumber">页码</param>
        /// <returns>ActionResult</returns>
        public ActionResult OnlineUserList(int provinceId = -1, int cityId = -1, int regionId = -1, int pageNumber = 1, int pageSize = 15)
        {
            int regionType = 0;
            int rId = 0;
            // The most specific id given wins: region first, then city, then province. For
            // example, provinceId 3, cityId 12 and regionId -1 give regionType 1 and rId 12. With
            // no ids, regionType and rId both stay 0.
            if (regionId > 0)
            {
                regionType = 2;
                rId = regionId;
            }
            else if (cityId > 0)
            {
                regionType = 1;
                rId = cityId;
            }
            else if (provinceId > 0)
            {
                regionType = 0;
                rId = provinceId;
            }

            // The count for the chosen region scope sizes the pager first. The list query then
            // uses PageModel's page size and number.
            var pageModel = new PageModel(pageSize, pageNumber, Sys_Onlineusers.GetOnlineUserCount(regionType, rId));

            var model = new OnlineUserListModel()
            {
                PageModel = pageModel,
                OnlineUserList = Sys_Onlineusers.GetOnlineUserList(pageModel.PageSize, pageModel.PageNumber, regionType, rId),
                ProvinceId = provinceId,
                CityId = cityId,
                RegionId = regionId
            };
            return View(model);
        }

        /// <summary>
        /// 在线用户走势
        /// </summary>
        /// <returns>ActionResult</returns>
        public ActionResult OnlineUserTrend()
        {
            OnlineUserTrendModel model = new OnlineUserTrendModel();
            // The trend view is given today's statistics grouped by hour, from Sys_PVStats.
            model.PVStatList = Sys_PVStats.GetTodayHourPVStatList();
            return View(model);
        }

        /// <summary>
        /// 客户端分析
        /// </summary>
        /// <returns>ActionResult</returns>
        public ActionResult ClientStat()
        {
            ClientStatModel model = new ClientStatModel();
            // Browser and OS breakdowns are fetched separately into one model for the client
            // analysis view.
            model.BrowserStat = Sys_PVStats.GetBrowserStat();
            model.OSStat = Sys_PVStats.GetOSStat();
            return View(model);
        }

        /// <summary>
        /// 来访区域分析
        /// </summary>
        /// <returns>ActionResult</returns>
        public ActionResult RegionStat()
        {
            RegionStatModel model = new RegionStatModel();
            // The region breakdown is grouped by province.
            model.RegionStat = Sys_PVStats.GetProvinceRegionStat();
            return View(model);
        }

        #region 登录错误
        /// <summary>
        /// 查看登录错误记录
        /// </summary>
        /// <param name="id">ID</param>
        /// <returns>ActionResult</returns>
        public ActionResult sys_loginfailInfo(long id = -1)
        {
            if (id < 1)
            {
                return PromptView("ID不存在");
            }
            // A missing row leads to the "信息不存在" prompt. A found row is passed to the view as the
            // entity itself, with no view model.
            var detail = Sys_Loginfail.GetById(id);

            if (detail == null)
            {
                return PromptView("信息不存在");
            }

            return View(detail);
        }


        /// <summary>
        /// 删除登录错误记录
        /// </summary>
        /// <param name="id">ID</param>
        /// <returns>ActionResult</returns>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult sys_loginfailDel(long id = -1)
        {
            if (id < 1)
            {
                // Unlike the other delete actions, this one passes a ReturnStatusCode value to
                // PromptView, so callers get a success or fail code as well as the text.
                return PromptView("ID不存在", (int)ReturnStatusCode.Fail);
            }
            if (Sys_Loginfail.DelById(id))
            {
                return PromptView("删除成功", (int)ReturnStatusCode.Success);
            }
            return PromptView("删除失败", (int)ReturnStatusCode.Fail);
        }

        /// <summary>
        /// 列出登录错误记录
        /// </summary>
        /// <param name="pageAction">动作类型</param>
        /// <returns>ActionResult</returns>
        public ActionResult sys_loginfailList(string pageAction = "")
        {
            if (WebHelper.IsPost())
            {
                if (pageAction == "getpage")
                {
                    PageListInfo inPageListInfo = new PageListInfo();
                    // pageIndex falls back to 1 and pageSize to 20, as in the API log list.
                    inPageListInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                    inPageListInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
                    // Here the keyword is read without an explicit default, so GetFormString's own
                    // default applies when the field is missing.
                    inPageListInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                    // pageSource "sys_loginfailList" lets Sys_Loginfail.GetPageList pick its query
                    // for this page.
                    inPageListInfo.pageSource = "sys_loginfailList";
                    inPageListInfo = Sys_Loginfail.GetPageList(inPageListInfo);

                    var paramsJson = new { statusCode = (int)ReturnStatusCode.Success, msg = "sucesss", rowCount = inPageListInfo.ret_AllCount, data = inPageListInfo.ret_Table };
                    inPageListInfo = null;
                    return Json(paramsJson);
                }

                return Json(new
                {
                    statusCode = (int)ReturnStatusCode.UnknownError,
                    msg = "未知错误"
                });
            }

            return View();
        }

        #endregion

        /// <summary>
        /// Builds the watermark font drop-down from the font families installed on the server
        /// machine, not the browser's.
        /// </summary>
        private void LoadFont()
        {
            List<SelectListItem> systemFontList = new List<SelectListItem>();
            InstalledFontCollection fonts = new InstalledFontCollection();
            foreach (FontFamily ff in fonts.Families)
            {
                // Each font family's name is used both as the shown text and as the value, so
                // WatermarkTextFont stores the family name.
                systemFontList.Add(new SelectListItem { Text = ff.Name, Value = ff.Name });
            }
            // The upload settings view reads the list from ViewData["fontList"]. That is why both
            // UploadConfig paths that render the view call this method first.
            ViewData["fontList"] = systemFontList;
        }
    }
}
