/*
 * Runs the admin back office for site content: news categories, news articles with their sections
 * and attached files, comments, ad positions and ads, link categories and links, help entries and
 * help categories, download categories and downloads, site_info records, info templates, messages
 * and navigation entries. Most list screens use one action for both verbs: GET renders the page,
 * and POST, switched on a form field such as "a", "action" or "pageAction", fills a PageListInfo
 * and returns the service's total and DataTable as JSON. Add and edit actions copy form fields or
 * a bound model onto an Info entity, store an optional image through FileUploadHelper, move staged
 * media into per-feature upload folders, and then call the matching service. Before a stored file
 * is deleted or moved, IsPathUnder checks that its mapped location lies inside an expected folder.
 * Results return as PromptView pages or as JSON PageResultInfo objects that carry a
 * ReturnStatusCode.
 */
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Ralvovo.Model;
using Ralvovo.Web.Admin.Models;
using Ralvovo.Web.Framework;
using Ralvovo.Core;
using System.Data;
using Ralvovo.Services.Site;
using Ralvovo.Tool.Data;
using Ralvovo.Model.Site;
using Ralvovo.Factory.Tools;

namespace Ralvovo.Web.Areas.Admin.Controllers
{
    /// <summary>
    /// Every action reads request data through WebHelper and calls the static service classes
    /// directly. PromptView, AddAdminOperateLog, Load and WorkContext are used here without being
    /// declared in this class, so they come from BaseAdminController. Each action handles one
    /// record type and keeps no state between requests. The few private members near the end
    /// (NewLoad, site_navsLoad, IsPathUnder) are shared by several actions.
    /// </summary>
    [Area("Admin")]
    public class SiteController : BaseAdminController
    {


        /// <summary>
        /// 新闻类型管理
        /// </summary>
        /// <returns></returns>
        public ActionResult site_newstypesList()
        {
            // One URL serves both the page and its data. A plain GET returns the view shell. A
            // POST counts as a data request, and its form field "a" names what to return.
            if (WebHelper.IsPost())
            {
                string action = WebHelper.GetFormString("a");


                // Only "getdata" is recognised, and it returns the whole category list unpaged
                // with Success status. Any other or missing "a" value falls through to the
                // SystemError reply below. A new POST action therefore needs its own branch placed
                // before that final return.
                if (action == "getdata")
                {
                    return Json(new PageResultInfoWithData<int, string, List<NewsTypeInfo>>((int)ReturnStatusCode.Success, "sucesss", Site_NewsTypes.GetNewsTypeList()));
                }


                return Json(new PageResultInfo<int, string>((int)ReturnStatusCode.SystemError, "未知错误"));
            }
            else
            {




                return View();
            }
        }

        /// <summary>
        /// 新闻类型添加
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        public ActionResult site_newstypesAdd()
        {
            // NewLoad puts the category drop-down into ViewData before the view renders, so the
            // form can offer the list of categories. Every path that renders this form needs that
            // call before View().
            NewLoad();
            NewsTypeModel model = new NewsTypeModel();

            return View(model);
        }
        /// <summary>
        /// The name lookup runs before ModelState.IsValid is read. A duplicate name therefore makes
        /// the submission invalid in the same way an attribute validation error would, and no row
        /// is written.
        /// </summary>
        [HttpPost]
        public ActionResult site_newstypesAdd(NewsTypeModel model)
        {
            if (Site_NewsTypes.GetNewsTypeByName(model.NewsTypeName) != null)
                ModelState.AddModelError("NewsTypeName", "名称已经存在");
            if (ModelState.IsValid)
            {
                // The entity is filled from the bound model. listImg starts as an empty string and
                // changes only when an upload succeeds, so a category saved without an image
                // stores "" rather than null.
                var newsTypeInfo = new NewsTypeInfo
                {
                    Name = model.NewsTypeName,
                    DisplayOrder = model.DisplayOrder,
                    language = model.Language,
                    base_id = model.Base_Id,
                    listImg = "",
                    remark = model.Remark,
                    isshow = model.Isshow,
                    father_id = model.Father_Id,



                };
                // levelId comes from the parent and never from the form. It is computed after
                // father_id has been copied onto the entity, so choosing a different parent also
                // changes the stored level.
                newsTypeInfo.levelId = Site_NewsTypes.GetNewsTypelevelByFatherid(newsTypeInfo.father_id);
                //展位图
                IFormFile file = Request.Form.Files.GetFile("listImg");
                // An upload is attempted only when the multipart form has a part named "listImg"
                // whose file name is non-empty. In every other case listImg keeps its empty value
                // and the category is still created.
                if (file != null && !string.IsNullOrEmpty(file.FileName))
                {
                    // UploadFileInfo works as an in/out record. The in* fields give
                    // FileUploadHelper the allowed extensions, the target folder and an empty file
                    // name. After the call, uploadState and uploadFilePath hold the outcome.
                    UploadFileInfo ufo = new UploadFileInfo();
                    ufo.inFormats = "jpg,png,gif,jpeg";
                    ufo.inHttpPostedFile = file;
                    ufo.inFilePath = "/upload/news/newstype/";
                    ufo.inFileName = "";
                    FileUploadHelper.UploadHttpPostedFile(ufo);
                    // Only uploadState 1 counts as success. Any other state leaves listImg empty,
                    // and the category is still saved with no error shown.
                    if (ufo.uploadState == 1)
                    {
                        newsTypeInfo.listImg = ufo.uploadFilePath;
                    }
                }

                // The steps run in this order: create the row, write the admin log, then return
                // the prompt. CreateNewsType's return value is not read, so the log records the
                // submitted name rather than a new id.
                Site_NewsTypes.CreateNewsType(newsTypeInfo);
                AddAdminOperateLog("添加新闻类型", "添加新闻类型,新闻类型为:" + model.NewsTypeName);
                return PromptView("site_newstypesList", "新闻类型添加成功");

            }
            else
            {
                // On validation failure the action returns a prompt pointing back to the list with
                // a generic message. It does not re-render the form with the posted model.
                return PromptView("site_newstypesList", "验证失败，请检查输入");
            }
        }




        /// <summary>
        /// 新闻类型编辑
        /// </summary>
        /// <param name="newsTypeId"></param>
        /// <returns></returns>
        [HttpGet]
        public ActionResult site_newstypesEdit(int newsTypeId = -1)
        {
            // The drop-down is loaded before the record lookup so it is already in ViewData when
            // View(model) runs. On the not-found path that load goes unused.
            NewLoad();
            // If the query has no newsTypeId, the lookup uses the default -1. A null result from
            // GetNewsTypeById leads to the not-found prompt.
            NewsTypeInfo infoData = Site_NewsTypes.GetNewsTypeById(newsTypeId);
            if (infoData == null)
                return PromptView("site_newstypesList", "新闻类型不存在");

            // The stored entity's fields are copied one by one into the view model. Listimg
            // carries the stored image path, so the form can show the current image and post it
            // back.
            NewsTypeModel model = new NewsTypeModel();
            model.Newstypeid = infoData.NewsTypeId;
            model.NewsTypeName = infoData.Name;
            model.DisplayOrder = infoData.DisplayOrder;
            model.Language = infoData.language;
            model.Base_Id = infoData.base_id;
            model.Listimg = infoData.listImg;
            model.Remark = infoData.remark;
            model.Isshow = infoData.isshow;
            model.Father_Id = infoData.father_id;
            return View(model);
        }
        [HttpPost]
        public ActionResult site_newstypesEdit(NewsTypeModel model)
        {


            // The id comes from the raw form field "newsTypeId", not from the bound model's
            // Newstypeid. The edit form must therefore post a field with exactly that name. A
            // value below 1 stops the action here, before any database call.
            int newsTypeId = WebHelper.GetFormInt("newsTypeId");
            if (newsTypeId < 1)
                return PromptView("新闻类型不存在");
            NewsTypeInfo info = Site_NewsTypes.GetNewsTypeById(newsTypeId);
            if (info == null)
                return PromptView("site_newstypesList", "新闻类型不存在");

            // Finding this same category by name is not a conflict; only a match with a different
            // NewsTypeId adds the error. Example: saving category 5 under its current name finds
            // id 5 and passes, while choosing the name used by category 8 fails.
            NewsTypeInfo nameTypeInfo = Site_NewsTypes.GetNewsTypeByName(model.NewsTypeName);
            if (nameTypeInfo != null && nameTypeInfo.NewsTypeId != newsTypeId)
                ModelState.AddModelError("NewsTypeName", "名称已经存在");
            if (ModelState.IsValid)
            {
                info.Name = model.NewsTypeName;
                info.DisplayOrder = model.DisplayOrder;
                info.Name = model.NewsTypeName;
                info.DisplayOrder = model.DisplayOrder;
                info.language = model.Language;
                info.base_id = model.Base_Id;
                // listImg is cleared here and then always set again by one of the branches below.
                // It becomes the new upload path, or the posted listImg_hidden value when no file
                // was sent or the upload failed.
                info.listImg = "";
                info.remark = model.Remark;
                info.isshow = model.Isshow;
                info.father_id = model.Father_Id;
                // The level is recomputed from father_id, which may have changed. This must stay
                // after the father_id assignment above, or the level would be computed from the
                // old parent.
                info.levelId = Site_NewsTypes.GetNewsTypelevelByFatherid(info.father_id);

                //展位图
                IFormFile file = Request.Form.Files.GetFile("listImg");
                if (file != null && !string.IsNullOrEmpty(file.FileName))
                {
                    UploadFileInfo ufo = new UploadFileInfo();
                    ufo.inFormats = "jpg,png,gif,jpeg";
                    ufo.inHttpPostedFile = file;
                    ufo.inFilePath = "/upload/news/newstype/";
                    ufo.inFileName = "";
                    FileUploadHelper.UploadHttpPostedFile(ufo);
                    if (ufo.uploadState == 1)
                    {
                        info.listImg = ufo.uploadFilePath;
                        //修改时如果有附件则删除原来的
                        if (IsPathUnder(Request.Form["listImg_hidden"], "/upload/"))
                        {
                            // The old image path is posted back in listImg_hidden. That file is
                            // deleted only after the new upload has succeeded, and only when its
                            // mapped location lies inside /upload/. An empty path, or one that
                            // maps outside that folder, is left on disk.
                            FileHelper.DeleteFile(FileHelper.GetMapPath(Request.Form["listImg_hidden"]));
                        }
                    }
                    else
                    {
                        // When a file was sent but the upload failed, the path posted in
                        // listImg_hidden is kept, so the record keeps its current picture.
                        info.listImg = Request.Form["listImg_hidden"];
                    }
                }
                else
                {
                    info.listImg = Request.Form["listImg_hidden"];
                }

                // The entity loaded at the start, with the form values laid over it, goes to
                // UpdateNewsType. Any column not assigned above keeps its stored value.
                Site_NewsTypes.UpdateNewsType(info);
                AddAdminOperateLog("修改新闻类型", "修改新闻类型,新闻类型ID为:" + newsTypeId);
                return PromptView("site_newstypesList", "新闻类型修改成功");
            }
            else
            {
                // On validation failure the form is rendered again with the posted model. NewLoad
                // rebuilds the drop-down, and Listimg is filled again from listImg_hidden so the
                // current image still shows.
                NewLoad();
                model.Listimg = Request.Form["listImg_hidden"];
                return View(model);
            }
        }



        /// <summary>
        /// 删除新闻分类
        /// </summary>
        /// <param name="newsTypeId"></param>
        /// <returns></returns>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult site_newstypesDel(int newsTypeId = -1)
        {
            // If newsTypeId is missing it stays -1. A null lookup result returns the not-found
            // prompt with Fail status, and nothing is deleted.
            NewsTypeInfo info = Site_NewsTypes.GetNewsTypeById(newsTypeId);
            if (info == null) { return PromptView("新闻类型不存在", (int)ReturnStatusCode.Fail); }
            //删除原来的文件
            if (!string.IsNullOrEmpty(info.listImg))
            {
                // The image file is deleted first, using the path read from the stored row, and
                // only when that path is non-empty. The row itself is deleted afterwards.
                FileHelper.DeleteFile(FileHelper.GetMapPath(info.listImg));
            }

            Site_NewsTypes.DeleteNewsTypeById(newsTypeId);
            AddAdminOperateLog("删除新闻类型", "删除新闻类型,新闻类型ID为:" + newsTypeId);
            return PromptView("新闻类型删除成功", (int)ReturnStatusCode.Success);
        }




        public ActionResult site_newsInfo(int newsId = -1)
        {
            NewsInfo newsInfo = Site_News.GetNewsById(newsId);
            // Sections come from GetListTreeCache filtered by newsid. The "getpage" branch of
            // site_newsSectionList uses the same source and filter, so both screens show the same
            // set, in the cache's order.
            List<Site_NewssectionInfo> list = Site_Newssection.GetListTreeCache();
            Site_NewsInfoModel model = new Site_NewsInfoModel
            {
                NewsInfo = newsInfo,
                NewsecctionList = list.FindAll(m => m.newsid == newsId)
            };

            return View(model);
        }




        /// <summary>
        /// 新闻管理
        /// </summary>
        /// <returns></returns>
        public ActionResult site_newsList()
        {
            if (WebHelper.IsPost())
            {
                string action = WebHelper.GetFormString("a");
                // "getpage" fills a PageListInfo. pageIndex and pageSize are given 1 and 20 as the
                // GetFormInt defaults. whereKey carries the filters under the exact key names
                // isshow (default 0), keyword and newstypeid (default -1). pageSource tags the
                // query with "adminGetList".
                if (action == "getpage")
                {
                    PageListInfo pageListInfo = new PageListInfo();
                    pageListInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                    pageListInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
                    pageListInfo.whereKey["isshow"] = WebHelper.GetFormInt("isshow", 0);
                    pageListInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                    pageListInfo.whereKey["newstypeid"] = WebHelper.GetFormInt("newstypeid", -1);
                    pageListInfo.pageSource = "adminGetList";
                    // The PageListInfo returned by GetPageList carries ret_AllCount and ret_Table.
                    // These become the total and the data of the JSON reply, next to the Success
                    // status.
                    pageListInfo = Site_News.GetPageList(pageListInfo);
                    PageResultInfoWithDataAndTotal<int, string, int, System.Data.DataTable> resultData = new PageResultInfoWithDataAndTotal<int, string, int, System.Data.DataTable>((int)ReturnStatusCode.Success, "sucesss", pageListInfo.ret_AllCount, pageListInfo.ret_Table);
                    // Setting pageListInfo to null only drops the local reference. resultData
                    // still holds the DataTable until Json serialises it.
                    pageListInfo = null;
                    return Json(resultData);
                }


                // "getcategories" returns the same unpaged category list as site_newstypesList, so
                // the news list can fill its category filter from it.
                if (action == "getcategories")
                {
                    return Json(new PageResultInfoWithData<int, string, List<NewsTypeInfo>>((int)ReturnStatusCode.Success, "sucesss", Site_NewsTypes.GetNewsTypeList()));
                }
                return Json(new PageResultInfo<int, string>((int)ReturnStatusCode.SystemError, "未知错误"));
            }
            else
            {
                return View();
            }
        }

        /// <summary>
        /// 新闻添加
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        public ActionResult site_newsAdd()
        {
            //加载数据
            NewLoad();
            // The model is empty. NewLoad supplies the category drop-down, and Load runs as well.
            // Both calls are repeated on every path that renders this form, including the
            // re-render after a validation failure.
            NewsModel model = new NewsModel();
            Load();

            return View(model);
        }
        [HttpPost]
        public ActionResult site_newsAdd(NewsModel model)
        {
            // A title used by any article (the lookup returns an id above 0) makes the submission
            // invalid. Unlike the edit action, no id is excluded, because the article does not
            // exist yet.
            if (Site_News.AdminGetNewsIdByTitle(model.Title) > 0)
                ModelState.AddModelError("Title", "标题已经存在");
            if (ModelState.IsValid)
            {
                // AddTime is parsed from the posted text, with DateTime.Now passed as the default
                // value. A null Url or Body becomes an empty string, and listImg starts empty.
                NewsInfo infoData = new NewsInfo
                {
                    NewsTypeId = model.NewsTypeId,
                    IsShow = model.IsShow,
                    IsTop = model.IsTop,
                    IsHome = model.IsHome,
                    DisplayOrder = model.DisplayOrder,
                    AddTime = ObjectHelper.ObjectToDateTime(model.addtime,DateTime.Now),
                    Title = model.Title,
                    Url = model.Url == null ? "" : model.Url,
                    Body = model.Body == null ? "" : model.Body,
                    language = model.Language,
                    base_id = model.Base_Id,
                    listImg = "",
                    comment = model.Comment,
                    reviews = model.Reviews,
                    reviewbad = model.Reviewbad,
                    Subtitle = model.Subtitle,
                    Remark = model.Remark,
                    seotitle = model.seotitle,
                    seokeyword = model.seokeyword,
                    seodes = model.seodes
                };



                //展位图
                IFormFile file = Request.Form.Files.GetFile("listImg");
                if (file != null && !string.IsNullOrEmpty(file.FileName))
                {
                    UploadFileInfo ufo = new UploadFileInfo();
                    ufo.inFormats = "jpg,png,gif,jpeg";
                    ufo.inHttpPostedFile = file;
                    ufo.inFilePath = "/upload/news/";
                    ufo.inFileName = "";
                    FileUploadHelper.UploadHttpPostedFile(ufo);
                    // As with categories, only uploadState 1 sets the image. A failed upload still
                    // lets the article be created, with an empty listImg stored under
                    // /upload/news/.
                    if (ufo.uploadState == 1)
                    {
                        infoData.listImg = ufo.uploadFilePath;
                    }
                }

                // CreateNews saves the entity with whichever image path was set above. The log
                // records the title, and the prompt returns to the article list.
                Site_News.CreateNews(infoData);
                AddAdminOperateLog("添加新闻", "添加新闻,新闻为:" + model.Title);
                return PromptView("site_newsList", "新闻添加成功");
            }
            else
            {
                //加载数据
                NewLoad();
                Load();
                return View(model);
            }
        }


        /// <summary>
        /// 编辑新闻
        /// </summary>
        /// <param name="newsId"></param>
        /// <returns></returns>
        [HttpGet]
        public ActionResult site_newsEdit(int newsId = -1)
        {
            //加载数据
            NewLoad();
            NewsInfo infoData = Site_News.GetNewsById(newsId);
            if (infoData == null)
                return PromptView("site_newsList", "新闻不存在");

            NewsModel model = new NewsModel();
            model.Newsid = infoData.NewsId;
            model.NewsTypeId = infoData.NewsTypeId;
            model.IsShow = infoData.IsShow;
            model.IsTop = infoData.IsTop;
            model.IsHome = infoData.IsHome;
            model.DisplayOrder = infoData.DisplayOrder;
            // AddTime is written into the form as "yyyy-MM-dd HH:mm:ss" text. The POST action
            // parses it back through ObjectHelper.ObjectToDateTime, so the two formats must stay
            // compatible.
            model.addtime = infoData.AddTime.ToString("yyyy-MM-dd HH:mm:ss");
            model.Title = infoData.Title;
            model.Url = infoData.Url;
            model.Body = infoData.Body;
            model.Language = infoData.language;
            model.Base_Id = infoData.base_id;
            model.Listimg = infoData.listImg;
            model.Comment = infoData.comment;
            model.Reviews = infoData.reviews;
            model.Reviewbad = infoData.reviewbad;
            model.Subtitle = infoData.Subtitle;
            model.Remark = infoData.Remark;
            model.seotitle = infoData.seotitle;
            model.seokeyword = infoData.seokeyword;
            model.seodes = infoData.seodes;
            // Load runs after the model is filled, next to the NewLoad call at the start, so both
            // drop-down sources are in ViewData when the view renders.
            Load();

            return View(model);
        }

        /// <summary>
        /// MVC binds newsId from the request, not through WebHelper. A missing value leaves -1, and
        /// the null lookup then ends in the not-found prompt before any validation.
        /// </summary>
        [HttpPost]
        public ActionResult site_newsEdit(NewsModel model, int newsId = -1)
        {

            NewsInfo infoData = Site_News.GetNewsById(newsId);
            if (infoData == null)
                return PromptView("site_newsList", "新闻不存在");

            // The duplicate title check excludes this article. Example: article 12 keeping its
            // title finds id 12 and passes; taking the title of article 30 adds the model error.
            int nameNewsId = Site_News.AdminGetNewsIdByTitle(model.Title);
            if (nameNewsId > 0 && nameNewsId != newsId)
                ModelState.AddModelError("Title", "名称已经存在");
            if (ModelState.IsValid)
            {

                infoData.NewsTypeId = model.NewsTypeId;
                infoData.IsShow = model.IsShow;
                infoData.IsTop = model.IsTop;
                infoData.IsHome = model.IsHome;
                infoData.DisplayOrder = model.DisplayOrder;
                infoData.AddTime = ObjectHelper.ObjectToDateTime(model.addtime, DateTime.Now);
                infoData.Title = model.Title;
                infoData.Url = model.Url == null ? "" : model.Url;
                infoData.Body = model.Body == null ? "" : model.Body;
                infoData.language = model.Language;
                infoData.base_id = model.Base_Id;
                // listImg is cleared and then set by one of the three branches below: the new
                // upload path, the posted listImg_hidden on a failed upload, or listImg_hidden
                // when no file was sent.
                infoData.listImg = "";
                infoData.comment = model.Comment;
                infoData.reviews = model.Reviews;
                infoData.reviewbad = model.Reviewbad;
                infoData.Subtitle = model.Subtitle;
                infoData.Remark = model.Remark;
                infoData.seotitle = model.seotitle;
                infoData.seokeyword = model.seokeyword;
                infoData.seodes = model.seodes;


                //展位图
                IFormFile file = Request.Form.Files.GetFile("listImg");
                if (file != null && !string.IsNullOrEmpty(file.FileName))
                {
                    UploadFileInfo ufo = new UploadFileInfo();
                    ufo.inFormats = "jpg,png,gif,jpeg";
                    ufo.inHttpPostedFile = file;
                    // A replacement image for an article is stored under /upload/news/newstype/.
                    // The old file is deleted below only if its mapped path lies anywhere under
                    // /upload/.
                    ufo.inFilePath = "/upload/news/newstype/";
                    ufo.inFileName = "";
                    FileUploadHelper.UploadHttpPostedFile(ufo);
                    if (ufo.uploadState == 1)
                    {
                        infoData.listImg = ufo.uploadFilePath;
                        //修改时如果有附件则删除原来的
                        if (IsPathUnder(Request.Form["listImg_hidden"], "/upload/"))
                        {
                            // The old image is deleted only after the new upload has succeeded, so
                            // a failed upload never leaves the article without its previous file.
                            FileHelper.DeleteFile(FileHelper.GetMapPath(Request.Form["listImg_hidden"]));
                        }
                    }
                    else
                    {
                        infoData.listImg = Request.Form["listImg_hidden"];
                    }
                }
                else
                {
                    infoData.listImg = Request.Form["listImg_hidden"];
                }



                // Fields not assigned above keep the values loaded from the stored article,
                // because the same instance goes to UpdateNews.
                Site_News.UpdateNews(infoData);
                AddAdminOperateLog("修改新闻", "修改新闻,新闻ID为:" + newsId);
                // A successful save leads back to the edit page of the same article through the
                // newsId query string. The add action returns to the list instead.
                return PromptView($"site_newsEdit?newsId={newsId}", "新闻修改成功");
            }
            else
            {
                //加载数据
                NewLoad();
                Load();
                // The re-render restores both drop-down sources and the current image path from
                // listImg_hidden. Values the bound model carried are shown as the user entered
                // them.
                model.Listimg = Request.Form["listImg_hidden"];
                return View(model);
            }
        }

        /// <summary>
        /// 删除新闻
        /// </summary>
        /// <param name="newsid"></param>
        /// <returns></returns>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult site_newsDel(long newsid)
        {
            // The article is deleted by id with no lookup first. The log entry and the success
            // prompt follow whatever DeleteNewsById does.
            Site_News.DeleteNewsById(newsid);
            AddAdminOperateLog("删除新闻", "删除新闻,新闻ID为:" + newsid);
            return PromptViewSucess("新闻删除成功");
        }


        /// <summary>
        /// 新闻段落管理
        /// </summary>
        /// <param name="newsId"></param>
        /// <returns></returns>
        public ActionResult site_newsSectionList(long newsId = 0)
        {

            // Only negative ids are rejected. The default 0 passes, and the view gets that value
            // in ViewData["newsid"].
            if (newsId < 0)
                return PromptView("site_newsList", "ID不能为空");
            ViewData["newsid"] = newsId;
            return View();
        }

        /// <summary>
        /// This POST overload dispatches on parameter a, bound by MVC, to one of "getpage",
        /// "getfilepage" or "getinfo". The GET overload above renders the page, and the HttpPost
        /// attribute keeps the two apart.
        /// </summary>
        [HttpPost]
        //同时返回多个条件
        public ActionResult site_newsSectionList(long newsId = 0, string a = "")
        {
            //获取段落列表
            if (a == "getpage")
            {


                // Sections are filtered from the cached tree by newsid and returned unpaged, in
                // the cache's order.
                return Json(new PageResultInfoWithData<int, string, List<Site_NewssectionInfo>>((int)ReturnStatusCode.Success, "sucesss", Site_Newssection.GetListTreeCache().FindAll(m => m.newsid == newsId)));
            }

            //获取文件列表
            if (a == "getfilepage")
            {
                // Pages through the files attached to this article. newsid is fixed from the bound
                // parameter and keyword defaults to "". The pageSource tag "site_newsSectionList"
                // is the same one site_newsGetFileSelect sends to Site_Newsfile.GetPageList.
                PageListInfo pageListInfo = new PageListInfo();
                pageListInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                pageListInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
                pageListInfo.whereKey["newsid"] = newsId;
                pageListInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword", "");
                pageListInfo.pageSource = "site_newsSectionList";
                pageListInfo = Site_Newsfile.GetPageList(pageListInfo);
                PageResultInfoWithDataAndTotal<int, string, int, System.Data.DataTable> resultData = new PageResultInfoWithDataAndTotal<int, string, int, System.Data.DataTable>((int)ReturnStatusCode.Success, "sucesss", pageListInfo.ret_AllCount, pageListInfo.ret_Table);
                pageListInfo = null;
                return Json(resultData);
            }

            if (a == "getinfo")
            {
                // Only ids below 0 are rejected here. The value 0 reaches GetById, and the null
                // check that follows decides the reply.
                long id = WebHelper.GetFormLong("id");
                if (id<0)
                {
                    return Json(new PageResultInfo<int, string>((int)ReturnStatusCode.Fail, "参数错误"));
                }
                Site_NewssectionInfo newSection = Site_Newssection.GetById(id);
                if (newSection == null)
                {
                    return Json(new PageResultInfo<int, string>((int)ReturnStatusCode.Fail, "数据不存在"));
                }

                return Json(new PageResultInfoWithData<int, string, Site_NewssectionInfo>((int)ReturnStatusCode.Success, "sucesss", newSection));
            }
            return Json(new PageResultInfo<int, string>((int)ReturnStatusCode.SystemError, "未知错误"));
        }


        /// <summary>
        /// 添加新闻段落
        /// </summary>
        /// <returns></returns>
        public ActionResult site_newsSectionAdd()
        {
            return View();
        }
        [HttpPost]
        public ActionResult site_newsSectionAdd(string a = "")
        {
            // The section id comes from RandomHelper.GetId instead of the database, so the id is
            // known before Insert runs.
            Site_NewssectionInfo info = new Site_NewssectionInfo();
            info.id = RandomHelper.GetId();
            // number defaults to the current date formatted "yyMMdd" when the form sends none. The
            // sort value is later appended to it.
            info.number = WebHelper.GetFormString("number", DateTime.Now.ToString("yyMMdd"));
            info.newsid = WebHelper.GetFormLong("newsid", 0);
            info.newstypeid = WebHelper.GetFormLong("newstypeid", 0);
            info.type = WebHelper.GetFormInt("type", 0);
            info.addtime = DateTime.Now;
            info.title = WebHelper.GetFormString("title");
            info.subtitle = WebHelper.GetFormString("subtitle");
            info.abstracts = WebHelper.GetFormString("abstracts");
            info.body = WebHelper.GetFormString("body");
            info.paragraphid = WebHelper.GetFormLong("paragraphid", 0);
            info.sort = WebHelper.GetFormInt("sort", 1);
            // The sort is appended to whatever number was posted or defaulted. Example: a posted
            // number "A" with sort 3 becomes "A3"; with no number and sort 12, the result is the
            // six-digit date stamp followed by "12".
            info.number = info.number + info.sort.ToString();

            // A positive return from Insert counts as success. Zero or less gives the Fail prompt.
            if (Site_Newssection.Insert(info) > 0)
            {
                return PromptView("添加成功", (int)ReturnStatusCode.Success);
            }
            else
            {
                return PromptView("添加失败", (int)ReturnStatusCode.Fail);
            }


        }

        /// <summary>
        /// 编辑新闻段落
        /// </summary>
        /// <returns></returns>
        public ActionResult site_newsSectionEdit(long id = 0)
        {
            // The section goes to the view unchanged. If no section has this id, the view receives
            // null.
            Site_NewssectionInfo model = Site_Newssection.GetById(id);
            return View(model);
        }

        [HttpPost]
        public ActionResult site_newsSectionEdit(string a = "")
        {

            // The edit builds a fresh entity from the form rather than loading the stored row, so
            // every value Update writes comes from the posted fields. addtime is set to now on
            // each edit, and unlike add, sort is not appended to number.
            Site_NewssectionInfo info = new Site_NewssectionInfo();
            info.id = WebHelper.GetFormLong("id", 0);
            info.number = WebHelper.GetFormString("number", DateTime.Now.ToString("yyMMdd"));
            info.newsid = WebHelper.GetFormLong("newsid", 0);
            info.newstypeid = WebHelper.GetFormLong("newstypeid", 0);
            info.type = WebHelper.GetFormInt("type", 0);
            info.addtime = DateTime.Now;
            info.title = WebHelper.GetFormString("title");
            info.subtitle = WebHelper.GetFormString("subtitle");
            info.abstracts = WebHelper.GetFormString("abstracts");
            info.body = WebHelper.GetFormString("body");
            info.paragraphid = WebHelper.GetFormLong("paragraphid", 0);
            info.sort = WebHelper.GetFormInt("sort", 1);

            if (Site_Newssection.Update(info))
            {
              
                return PromptView("编辑成功", (int)ReturnStatusCode.Success);
            }
            else
            {
                return PromptView("编辑失败", (int)ReturnStatusCode.Fail);
            }


        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult site_newsSectionDel(long id)
        {
            // Ids below 1 are rejected before any lookup. The row is loaded first so that its id
            // and sort can still be read after DelById has removed it.
            if (id < 1)
            {
                return PromptView("参数错误", (int)ReturnStatusCode.Fail);
            }
            Site_NewssectionInfo news = Site_Newssection.GetById(id);
            if (news == null)
            {
                return PromptView("信息不存在", (int)ReturnStatusCode.Fail);
            }
            if (Site_Newssection.DelById(id))
            {
                // UpdateOtherSortById runs only after a successful delete. It receives the removed
                // section's own id and sort, which come from the copy loaded above.
                Site_Newssection.UpdateOtherSortById(news.id, news.sort);
                news = null;
                return PromptView("删除成功", (int)ReturnStatusCode.Success);

            }
            else
            {
                news = null;
                return PromptView("删除失败", (int)ReturnStatusCode.SystemError);
            }
        }



        //获取文件信息
        [HttpPost]
        public ActionResult site_newsGetFileSelect()
        {
            // Uses the same paging shape as the "getfilepage" branch. Here newsid is read from the
            // form as an int, and fileType (passed as -1 when absent) narrows the files by type.
            PageListInfo pageListInfo = new PageListInfo();
            pageListInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
            pageListInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
            pageListInfo.whereKey["newsid"] = WebHelper.GetFormInt("newsid");
            pageListInfo.whereKey["fileType"] = WebHelper.GetFormInt("fileType", -1);
            pageListInfo.pageSource = "site_newsSectionList";
            pageListInfo = Site_Newsfile.GetPageList(pageListInfo);
            PageResultInfoWithDataAndTotal<int, string, int, System.Data.DataTable> resultData = new PageResultInfoWithDataAndTotal<int, string, int, System.Data.DataTable>((int)ReturnStatusCode.Success, "sucesss", pageListInfo.ret_AllCount, pageListInfo.ret_Table);
            pageListInfo = null;
            return Json(resultData);
        }




        /// <summary>
        /// 文件列表
        /// </summary>
        /// <returns></returns>
        public ActionResult site_newsfileList(long newsId = 0)
        {
            // newsId goes to the view through ViewData. The POST overload below receives it again
            // as a bound parameter.
            ViewData["newsId"] = newsId;
            return View();
        }
        //获取文件信息
        [HttpPost]
        public ActionResult site_newsfileList(long newsId = 0, string a = "")
        {
            // Lists one article's files page by page. keyword defaults to "", and the
            // "site_newsfileList" pageSource separates this listing from the section screen's.
            PageListInfo pageListInfo = new PageListInfo();
            pageListInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
            pageListInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
            pageListInfo.whereKey["newsid"] = newsId;
            pageListInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword", "");
            pageListInfo.pageSource = "site_newsfileList";
            pageListInfo = Site_Newsfile.GetPageList(pageListInfo);
            PageResultInfoWithDataAndTotal<int, string, int, System.Data.DataTable> resultData = new PageResultInfoWithDataAndTotal<int, string, int, System.Data.DataTable>((int)ReturnStatusCode.Success, "sucesss", pageListInfo.ret_AllCount, pageListInfo.ret_Table);
            pageListInfo = null;
            return Json(resultData);
        }


        /// <summary>
        /// 添加文件
        /// </summary>
        /// <returns></returns>
        public ActionResult site_newsfileAdd(long newsId)
        {
            // A file can only be added for an article id of 1 or more. Any other value returns to
            // the news list.
            if (newsId < 1)
            {
                return PromptView("site_newsList", "参数错误");
            }
            ViewData["newsId"] = newsId;
            return View();
        }

        //post请求
        [HttpPost]
        public ActionResult site_newsfileAdd()
        {
            long newsId = WebHelper.GetFormLong("newsId");
            Site_NewsfileInfo info = new Site_NewsfileInfo();
            // The file id comes from RandomHelper.GetId. playtime, paragraph_id, type, down,
            // liketimes and readtimes start at 0, and playtime may be set again below for audio.
            info.id = RandomHelper.GetId();
            info.name = WebHelper.GetFormString("name");
            info.createtime = ObjectHelper.ObjectToDateTime(WebHelper.GetFormString("createtime"));
            info.path = WebHelper.GetFormString("path");
            info.extension = WebHelper.GetFormString("extension");
            info.size = WebHelper.GetFormInt("size", 0);
            info.playtime = 0;
            info.description = WebHelper.GetFormString("description");
            // article_id is read from the lower-case form field "newsid", separately from the
            // "newsId" value read above.
            info.article_id = WebHelper.GetFormLong("newsid", 0);
            info.sort = WebHelper.GetFormInt("sort", 0);
            info.paragraph_id = 0;
            info.type = 0;
            info.down = 0;
            info.filecover = WebHelper.GetFormString("filecover");
            info.liketimes = 0;
            info.readtimes = 0;
            info.title = WebHelper.GetFormString("title");
            if (IsPathUnder(info.filecover, "/"))
            {
                // IsPathUnder with "/" is true for any non-empty path that maps inside the mapped
                // site root. MoveFileReNewPath then places the file under /upload/site/news and
                // returns its new virtual path. The source is deleted, and the stored cover path
                // is replaced with the new one.
                string articleFileNewPath = FileHelper.MoveFileReNewPath(info.filecover, "/upload/site/news");
                FileHelper.DeleteFile(FileHelper.GetMapPath(info.filecover));
                info.filecover = articleFileNewPath;
            }


            // The main file is moved the same way. Its extension, size and playtime are then taken
            // from the moved file, replacing any posted values.
            if (IsPathUnder(info.path, "/"))
            {
                string articleFileNewPath = FileHelper.MoveFileReNewPath(info.path, "/upload/site/news");
                FileHelper.DeleteFile(FileHelper.GetMapPath(info.path));
                info.path = articleFileNewPath;
                // The extension is everything after the last dot in the new path. Example:
                // "/upload/site/news/a1.mp3" gives "mp3". A path with no dot makes LastIndexOf
                // return -1, so Substring(0) returns the whole path.
                info.extension = info.path.Substring(info.path.LastIndexOf(".") + 1);
                // The size is read from the moved file on disk, replacing the posted "size" value.
                info.size = FileHelper.GetDirFileSize(FileHelper.GetMapPath(info.path));
                //判断音频文件的时长
                if (FileHelper.CheckFileIsAudio(info.extension))
                {
                    // playtime is read from the moved file only when CheckFileIsAudio accepts the
                    // extension. Otherwise it stays 0.
                    info.playtime = FileHelper.GetFileTime(FileHelper.GetMapPath(info.path));
                }

            }
            // A positive Insert result gives the Success prompt. Any other result gives Fail.
            // Files moved above stay in /upload/site/news either way.
            if (Site_Newsfile.Insert(info) > 0)
            {
                return PromptView("添加成功", (int)ReturnStatusCode.Success);
            }

            return PromptView("添加失败", (int)ReturnStatusCode.Fail);
        }

        /// <summary>
        /// 编辑文件
        /// </summary>
        /// <param name="newsId"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public ActionResult site_newsfileEdit(long newsId = 0, long id = 0)
        {
            // Both ids must be 1 or more. The two-argument GetById looks up the file by article
            // and file id together, and its result goes straight to the view.
            if (newsId < 1 || id < 1)
            {
                return PromptView("参数错误", (int)ReturnStatusCode.Fail);
            }
            Site_NewsfileInfo file = Site_Newsfile.GetById(newsId, id);


            return View(file);

        }


        [HttpPost]
        public ActionResult site_newsfileEdit(long id = 0)
        {
            if (id < 1)
            {
                return PromptView("参数错误", (int)ReturnStatusCode.Fail);
            }
            // The stored row is loaded to confirm the file exists. Almost every field is then
            // overwritten from the form, id included (from the "id" field), so the edit form must
            // post all of them.
            Site_NewsfileInfo file = Site_Newsfile.GetById(id);
            if (file == null)
            {
                return PromptView("文件不存在", (int)ReturnStatusCode.Fail);
            }

            file.id = WebHelper.GetFormLong("id");
            file.name = WebHelper.GetFormString("name");
            file.path = WebHelper.GetFormString("path");
            file.extension = WebHelper.GetFormString("extension");
            file.size = WebHelper.GetFormInt("size");
            file.playtime = WebHelper.GetFormInt("playtime");
            file.description = WebHelper.GetFormString("description");
            file.article_id = WebHelper.GetFormLong("article_id");
            file.sort = WebHelper.GetFormInt("sort");
            // paragraph_id is read from the form field "articleparagraph_id", not "paragraph_id".
            file.paragraph_id = WebHelper.GetFormLong("articleparagraph_id");
            file.type = WebHelper.GetFormInt("type");
            file.filecover = WebHelper.GetFormString("filecover");//为了修改的时候删除原来的另外字段文件
            file.title = WebHelper.GetFormString("title");
            // filecoverOld and pathOld hold the paths from before the edit. Each is deleted only
            // after its replacement has been moved, and only if it maps inside /upload/.
            string filecoverOld = WebHelper.GetFormString("filecoverOld");
            // The cover is moved whenever its path is non-empty and maps inside the site root,
            // whether or not it differs from filecoverOld.
            if (IsPathUnder(file.filecover, "/"))
            {
                string articleFileNewPath = FileHelper.MoveFileReNewPath(file.filecover, "/upload/site/news");
                FileHelper.DeleteFile(FileHelper.GetMapPath(file.filecover));
                file.filecover = articleFileNewPath;
                //删除原来的文件
                if (IsPathUnder(filecoverOld, "/upload/"))
                {
                    FileHelper.DeleteFile(FileHelper.GetMapPath(filecoverOld));
                }
            }


            string pathOld = WebHelper.GetFormString("pathOld");//为了修改的时候删除原来的
            // The main file follows the same pattern as the cover. It is moved, then its
            // extension, size and, for audio, playtime are derived again from the moved file, and
            // finally pathOld is deleted when it lies under /upload/.
            if (IsPathUnder(file.path, "/"))
            {
                string articleFileNewPath = FileHelper.MoveFileReNewPath(file.path, "/upload/site/news");
                FileHelper.DeleteFile(FileHelper.GetMapPath(file.path));
                file.path = articleFileNewPath;
                file.extension = file.path.Substring(file.path.LastIndexOf(".") + 1);
                file.size = FileHelper.GetDirFileSize(FileHelper.GetMapPath(file.path));
                //判断音频文件的时长
                if (FileHelper.CheckFileIsAudio(file.extension))
                {
                    file.playtime = FileHelper.GetFileTime(FileHelper.GetMapPath(file.path));
                }
                //删除原来的文件
                if (IsPathUnder(pathOld, "/upload/"))
                {
                    FileHelper.DeleteFile(FileHelper.GetMapPath(pathOld));
                }

            }


            // Update's boolean result decides between the Success and SystemError prompts. Files
            // already moved or deleted above are not restored when Update fails.
            if (Site_Newsfile.Update(file))
            {
                return PromptView("编辑成功", (int)ReturnStatusCode.Success);
            }
            else
            {
                return PromptView("编辑失败", (int)ReturnStatusCode.SystemError);
            }



        }

        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult site_newsfileDel(long id = 0)
        {
            if (id < 1)
            {
                return PromptView("参数错误", (int)ReturnStatusCode.Fail);
            }
            Site_NewsfileInfo file = Site_Newsfile.GetById(id);
            if (file == null)
            {
                return PromptView("不存在该文件", (int)ReturnStatusCode.Fail);
            }
            // The cover and the main file are deleted from disk first. Each is deleted only when
            // its stored path is non-blank and the mapped file exists. The row is deleted last, by
            // the id from the stored record.
            if (!string.IsNullOrWhiteSpace(file.filecover))
            {
                if (FileHelper.FileExists(FileHelper.GetMapPath(file.filecover)))
                {
                    FileHelper.DeleteFile(FileHelper.GetMapPath(file.filecover));
                }
            }
            if (!string.IsNullOrWhiteSpace(file.path))
            {
                if (FileHelper.FileExists(FileHelper.GetMapPath(file.path)))
                {
                    FileHelper.DeleteFile(FileHelper.GetMapPath(file.path));
                }
            }

            if (Site_Newsfile.DelById(file.id))
            {
                return PromptView("删除成功", (int)ReturnStatusCode.Success);
            }
            else
            {
                return PromptView("删除失败", (int)ReturnStatusCode.SystemError);
            }

        }



        public ActionResult site_newsfileInfo(long newsId = 0, long id = 0)
        {
            if (newsId < 1 || id < 1)
            {
                return PromptView("参数错误", (int)ReturnStatusCode.Fail);
            }
            // Works like the GET edit action: both ids must be 1 or more, and the two-argument
            // lookup result goes to the view as is.
            Site_NewsfileInfo file = Site_Newsfile.GetById(newsId, id);

            return View(file);

        }



        /// <summary>
        /// 编辑评论信息
        /// </summary>
        /// <returns></returns>
        public ActionResult site_newuserEdit(int id = -1)
        {
            if (id < 1)
            {
                return PromptView("ID不存在");
            }
            // Ids below 1 are rejected before the lookup. A null result gives a separate "not
            // found" prompt. Load runs only when a record was found.
            Site_NewuserInfo newuserInfo = Site_Newuser.GetById(id);
            if (newuserInfo == null)
            {
                return PromptView("信息不存在");
            }
            Load();
            return View(newuserInfo);
        }


        [HttpPost]
        public ActionResult site_newuserEdit()
        {
            // This action has no bound parameters, so ModelState has no entries and this check
            // passes. The record is then rebuilt from form fields.
            if (ModelState.IsValid)
            {

                // uid and adminid are both set to the current admin's WorkContext.Uid, and
                // createtime to now. checktime is parsed from the posted text. Fields not listed
                // here are not set on the entity that goes to Update.
                Site_NewuserInfo newuserInfo = new Site_NewuserInfo
                {
                    id = WebHelper.GetFormInt("id"),
                    uid = WorkContext.Uid,

                    createtime = DateTime.Now,
                    ischeck = WebHelper.GetFormInt("ischeck"),
                    checktime = ObjectHelper.ObjectToDateTime(WebHelper.GetFormString("checktime")),
                    explanation = WebHelper.GetFormString("explanation"),
                    adminid = WorkContext.Uid,
                    modulecode = WebHelper.GetFormInt("modulecode"),
                };

                Site_Newuser.Update(newuserInfo);
                return PromptView("编辑成功");


            }
            else
            {
                return PromptView("编辑失败");
            }
        }

        /// <summary>
        /// 删除评论  返回json格式的数据
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult site_newuserDel(int id = -1)
        {
            if (id < 1)
            {
                // The replies are literal JSON text with statusCode and msg fields written inline,
                // returned through Content rather than Json.
                return Content("{\"statusCode\":100002,\"msg\":\"ID不存在\"}");
            }
            if (Site_Newuser.DelById(id))
            {
                return Content("{\"statusCode\":100000,\"msg\":\"删除成功\"}");
            }
            else
            {
                return Content("{\"statusCode\":100002,\"msg\":\"删除失败\"}");
            }

        }

        /// <summary>
        /// 政务咨询
        /// </summary>
        /// <param name="pageSize"></param>
        /// <param name="pageNumber"></param>
        /// <returns></returns>
        public ActionResult site_newuserList(int pageSize = 20, int pageNumber = 1)
        {
            if (WebHelper.IsPost())
            {
                // This list dispatches on a form field named "action", not "a" or "pageAction".
                // The pageSize and pageNumber parameters are not used; paging comes from the
                // posted pageIndex and pageSize.
                string action = WebHelper.GetFormString("action");
                if (action == "getpage")
                {
                    PageListInfo pageListInfo = new PageListInfo();
                    pageListInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                    pageListInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
                    pageListInfo.pageSource = "site_newuserList";
                    pageListInfo = Site_Newuser.GetPageList(pageListInfo);
                    PageResultInfoWithDataAndTotal<int, string, int, System.Data.DataTable> resultData = new PageResultInfoWithDataAndTotal<int, string, int, System.Data.DataTable>((int)ReturnStatusCode.Success, "sucesss", pageListInfo.ret_AllCount, pageListInfo.ret_Table);
                    pageListInfo = null;
                    return Json(resultData);
                }


                return Json(new PageResultInfo<int, string>((int)ReturnStatusCode.SystemError, "未知错误"));
            }
            else
            {




                return View();
            }
        }

        /// <summary>
        /// 添加文章评论
        /// </summary>
        /// <returns></returns>
        public ActionResult site_newcommentAdd()
        {
            Load();
            return View();
        }
        [HttpPost]
        public ActionResult site_newcommentAdd(string action = "add")
        {
            // Every field comes from the form, including id, nid, uid and ip. reviewtime is parsed
            // from the posted text, with "1970-01-01" as the default string when the field is
            // absent.
            Site_NewcommentInfo commentInfo = new Site_NewcommentInfo();
            commentInfo.id = WebHelper.GetFormInt("id");
            commentInfo.nid = WebHelper.GetFormInt("nid");

            commentInfo.uid = WebHelper.GetFormInt("uid");
            commentInfo.nickname = WebHelper.GetFormString("nickname");
            commentInfo.parentid = WebHelper.GetFormInt("parentid");
            commentInfo.message = WebHelper.GetFormString("message");
            commentInfo.reviewtime = TypeHelper.ObjectToDateTime(WebHelper.GetFormString("reviewtime", "1970-01-01"));
            commentInfo.zancount = WebHelper.GetFormInt("zancount");
            commentInfo.capingcount = WebHelper.GetFormInt("capingcount");
            commentInfo.ip = WebHelper.GetFormString("ip");
            // nickname is the only required field. The length limits are 20 characters for
            // nickname, 120 for message and 50 for ip. Example: a 21-character nickname returns
            // the "too long" reply without touching the database.
            if (string.IsNullOrEmpty(commentInfo.nickname))
            {
                return Json(new PageResultInfo<int, string>((int)ReturnStatusCode.Fail, "不能为空"));
            }
            if (commentInfo.nickname.Length > 20 || commentInfo.message.Length > 120 || commentInfo.ip.Length > 50)
            {
                return Json(new PageResultInfo<int, string>((int)ReturnStatusCode.Fail, "字符超出"));
            }
            // A positive Insert result counts as success. Every outcome of this action replies
            // with JSON.
            if (Site_Newcomment.Insert(commentInfo) > 0)
            {
                return Json(new PageResultInfo<int, string>((int)ReturnStatusCode.Success, "添加成功"));
            }
            else
            {
                return Json(new PageResultInfo<int, string>((int)ReturnStatusCode.Fail, "添加失败"));
            }
        }

        /// <summary>
        /// 编辑评论信息
        /// </summary>
        /// <returns></returns>
        public ActionResult site_newcommentEdit(int id = -1)
        {
            if (id < 1)
            {
                return PromptView("ID不存在");
            }
            // Ids below 1 and ids with no record both end in a prompt. A found comment goes to the
            // view as its model.
            Site_NewcommentInfo commentInfo = Site_Newcomment.GetById(id);
            if (commentInfo == null)
            {
                return PromptView("信息不存在");
            }


            return View(commentInfo);
        }


        [HttpPost]
        public ActionResult site_newcommentEdit()
        {
            // The edit rebuilds the comment from form fields, as add does, but skips the
            // empty-nickname check. The length check replies with JSON, while the update outcome
            // replies with a PromptView.
            Site_NewcommentInfo commentInfo = new Site_NewcommentInfo();
            commentInfo.id = WebHelper.GetFormInt("id");
            commentInfo.nid = WebHelper.GetFormInt("nid");
            commentInfo.uid = WebHelper.GetFormInt("uid");
            commentInfo.nickname = WebHelper.GetFormString("nickname");
            commentInfo.parentid = WebHelper.GetFormInt("parentid");
            commentInfo.message = WebHelper.GetFormString("message");
            commentInfo.reviewtime = TypeHelper.ObjectToDateTime(WebHelper.GetFormString("reviewtime", "1970-01-01"));
            commentInfo.zancount = WebHelper.GetFormInt("zancount");
            commentInfo.capingcount = WebHelper.GetFormInt("capingcount");
            commentInfo.ip = WebHelper.GetFormString("ip");
            if (commentInfo.nickname.Length > 20 || commentInfo.message.Length > 120 || commentInfo.ip.Length > 50)
            {
                return Json(new PageResultInfo<int, string>((int)ReturnStatusCode.Fail, "字符超出"));
            }
            if (Site_Newcomment.Update(commentInfo))
            {
                return PromptView($"编辑成功", (int)ReturnStatusCode.Success);
            }
            else
            {
                return PromptView("编辑失败", (int)ReturnStatusCode.Fail);
            }
        }

        /// <summary>
        /// 删除评论
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult site_newcommentDel(long id = -1)
        {
            if (id < 1)
            {
                return PromptView("ID不存在", (int)ReturnStatusCode.Fail);
            }
            // Ids below 1 never reach the service. DelById's boolean result picks between the
            // Success and Fail prompts.
            if (Site_Newcomment.DelById(id))
            {
                return PromptView("删除成功", (int)ReturnStatusCode.Success);
            }
            else
            {
                return PromptView("删除失败", (int)ReturnStatusCode.Fail);
            }

        }

        /// <summary>
        /// 评论管理
        /// </summary>
        /// <returns></returns>
        public ActionResult site_newcommentList()
        {
            return View();
        }
        [HttpPost]
        public ActionResult site_newcommentList(string pageAction = "")
        {
            // pageAction is bound by MVC. "getpage" pages through comments, "updateVerifycode"
            // changes one comment's flag, and any other value gets SystemError.
            if (pageAction == "getpage")
            {
                PageListInfo pageListInfo = new PageListInfo();
                pageListInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                pageListInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
                pageListInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                // verifycode filters the comment list, passed as -1 when absent. keyword narrows
                // it by text. AdminGetPageList is called without a pageSource tag.
                pageListInfo.whereKey["verifycode"] = WebHelper.GetFormInt("verifycode", -1);
                pageListInfo = Site_Newcomment.AdminGetPageList(pageListInfo);
                PageResultInfoWithDataAndTotal<int, string, int, System.Data.DataTable> resultData = new PageResultInfoWithDataAndTotal<int, string, int, System.Data.DataTable>((int)ReturnStatusCode.Success, "sucesss", pageListInfo.ret_AllCount, pageListInfo.ret_Table);
                pageListInfo = null;
                return Json(resultData);
            }
            else if (pageAction == "updateVerifycode")
            {
                // Changes one comment's verifycode. An id below 1 replies with the literal code
                // 101, and a failed update with 102, instead of ReturnStatusCode values.
                long id = WebHelper.GetFormLong("id");
                int verifycode = WebHelper.GetFormInt("verifycode");
                if (id < 1)
                {
                    return Json(new PageResultInfo<int, string>(101, "参数错误"));
                }
                if (Site_Newcomment.UpdateVerifycode(id, verifycode))
                {
                    return Json(new PageResultInfo<int, string>((int)ReturnStatusCode.Success, "sucess"));
                }
                else
                {
                    return Json(new PageResultInfo<int, string>(102, "更新失败"));
                }
            }
            else
            {
                return Json(new PageResultInfo<int, string>((int)ReturnStatusCode.SystemError, "未知错误"));
            }
        }


        /// <summary>
        /// 加载新闻类型下拉列表
        /// </summary>
        private void NewLoad()
        {

            //绑定类型下拉列表
            List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem> list = new List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem>();
            // The first entry is a placeholder with value "0", so a form submitted without
            // choosing a category posts 0. The categories follow in the order GetNewsTypeList
            // returns them, each with its NewsTypeId as the value.
            list.Add(new Microsoft.AspNetCore.Mvc.Rendering.SelectListItem { Text = "请选择类型", Value = "0" });


            foreach (NewsTypeInfo item in Site_NewsTypes.GetNewsTypeList())
            {
                list.Add(new Microsoft.AspNetCore.Mvc.Rendering.SelectListItem { Text = item.Name, Value = item.NewsTypeId.ToString() });

            }

            // The list is stored under the key "newsTypeList", which is where the news and
            // news-type forms look for their category options.
            ViewData["newsTypeList"] = list;

        }

        /// <summary>
        /// 广告位详情
        /// </summary>
        /// <returns></returns>
        public ActionResult site_advertpositionsInfo(long adposid = -1)
        {
            // Ids below 1 and missing records each give their own prompt. A found position goes to
            // the view as its model.
            if (adposid < 1)
            {
                return PromptView("ID不存在");
            }
            Site_AdvertpositionsInfo groupInfo = Site_Advertpositions.GetById(adposid);
            if (groupInfo == null)
            {
                return PromptView("信息不存在");
            }
            return View(groupInfo);
        }

        /// <summary>
        /// 广告添加
        /// </summary>
        /// <returns></returns>
        public ActionResult site_advertpositionsAdd()
        {
            Load();
            return View();
        }
        [HttpPost]
        public ActionResult site_advertpositionsAdd(string action = "add")
        {
            Site_AdvertpositionsInfo info = new Site_AdvertpositionsInfo();
            // The position id comes from RandomHelper.GetId, and displayorder, title and
            // description are read from the form.
            info.adposid = RandomHelper.GetId();
            info.displayorder = WebHelper.GetFormInt("displayorder");

            info.title = WebHelper.GetFormString("title");
            info.description = WebHelper.GetFormString("description");
            // title is required. title may have at most 50 characters and description at most 500,
            // and both are checked before Insert.
            if (string.IsNullOrEmpty(info.title))
            {
                return Json(new PageResultInfo<int, string>((int)ReturnStatusCode.Fail, "不能为空"));
            }

            if (info.title.Length > 50 || info.description.Length > 500)
            {
                return Json(new PageResultInfo<int, string>((int)ReturnStatusCode.Fail, "字符超出"));
            }

            if (Site_Advertpositions.Insert(info) > 0)
            {
                return Json(new PageResultInfo<int, string>((int)ReturnStatusCode.Success, "添加成功"));
            }
            else
            {
                return Json(new PageResultInfo<int, string>((int)ReturnStatusCode.Fail, "添加失败"));
            }
        }

        /// <summary>
        /// 广告编辑
        /// </summary>
        /// <returns></returns>
        public ActionResult site_advertpositionsEdit(long adposid = -1)
        {
            if (adposid < 1)
            {
                return PromptView("ID不存在");
            }
            Site_AdvertpositionsInfo groupInfo = Site_Advertpositions.GetById(adposid);
            if (groupInfo == null)
            {
                return PromptView("信息不存在");
            }
            return View(groupInfo);
        }

        /// <summary>
        /// 广告位编辑
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public ActionResult site_advertpositionsEdit()
        {
            // The edit builds a fresh entity from form fields. Only adposid, displayorder, title
            // and description are set, and they go to Update.
            Site_AdvertpositionsInfo info = new Site_AdvertpositionsInfo();
            info.adposid = WebHelper.GetFormLong("adposid");
            info.displayorder = WebHelper.GetFormInt("displayorder");

            info.title = WebHelper.GetFormString("title");
            info.description = WebHelper.GetFormString("description");

            // Unlike add, the edit does not check for an empty title; it only enforces the 50 and
            // 500 character limits. The length failure replies with JSON, and the update outcome
            // with a PromptView.
            if (info.title.Length > 50 || info.description.Length > 500)
            {
                return Json(new PageResultInfo<int, string>((int)ReturnStatusCode.Fail, "字符超出"));
            }
            if (Site_Advertpositions.Update(info))
            {
                return PromptView("编辑成功", (int)ReturnStatusCode.Success);
            }
            else
            {
                return PromptView("编辑失败", (int)ReturnStatusCode.Fail);
            }
        }

        /// <summary>
        /// 广告删除
        /// </summary>
        /// <param name="adposid"></param>
        /// <returns></returns>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult site_advertpositionsDel(long adposid = -1)
        {
            if (adposid < 1)
            {
                return PromptView("ID不存在", (int)ReturnStatusCode.Fail);
            }
            // Ids below 1 never reach DelById. Its boolean result picks between the Success and
            // Fail prompts.
            if (Site_Advertpositions.DelById(adposid))
            {
                return PromptView("删除成功", (int)ReturnStatusCode.Success);
            }
            else
            {
                return PromptView("删除失败", (int)ReturnStatusCode.Fail);
            }
        }

        /// <summary>
        /// 广告管理
        /// </summary>
        /// <returns></returns>
        public ActionResult site_advertpositionsList(string pageAction = "")
        {
            if (WebHelper.IsPost())
            {

                if (pageAction == "getpage")
                {
                    PageListInfo pageListInfo = new PageListInfo();

                    pageListInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                    pageListInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
                    pageListInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                    // Ad positions are paged with a keyword filter. The pageSource is set to this
                    // list's own admin path.
                    pageListInfo.pageSource = "/admin/site/site_advertpositionslist";
                    pageListInfo = Site_Advertpositions.GetPageList(pageListInfo);
                    PageResultInfoWithDataAndTotal<int, string, int, System.Data.DataTable> resultData = new PageResultInfoWithDataAndTotal<int, string, int, System.Data.DataTable>((int)ReturnStatusCode.Success, "sucesss", pageListInfo.ret_AllCount, pageListInfo.ret_Table);
                    pageListInfo = null;
                    return Json(resultData);
                }
                else
                {
                    return Json(new PageResultInfo<int, string>((int)ReturnStatusCode.SystemError, "未知错误"));
                }
            }
            else
            {
                return View();
            }
        }


        /// <summary>
        /// 广告详情
        /// </summary>
        /// <returns></returns>
        public ActionResult site_advertsInfo(long adid = -1)
        {

            // adid is not range-checked. Any value, including the default -1, goes to GetById, and
            // a null result gives the prompt.
            Site_AdvertsInfo adsInfo = Site_Adverts.GetById(adid);
            if (adsInfo == null)
            {
                return PromptView("广告不存在");
            }
            return View(adsInfo);
        }
        /// <summary>
        /// 广告的具体展示
        /// </summary>
        /// <returns></returns>
        public ActionResult site_advertsList()
        {
            if (WebHelper.IsPost())
            {
                // The dispatch field is "pageAction", read from the form. "pageList" pages the
                // ads, and "getgroup" returns every ad position for the filter drop-down.
                string pageAction = WebHelper.GetFormString("pageAction");
                if (pageAction == "pageList")
                {
                    PageListInfo pageListInfo = new PageListInfo();
                    pageListInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                    pageListInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
                    pageListInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                    // state is passed as -1 when absent and adposid as 0. Each is a whereKey
                    // filter, next to keyword.
                    pageListInfo.whereKey["state"] = WebHelper.GetFormInt("state", -1);
                    pageListInfo.whereKey["adposid"] = WebHelper.GetFormLong("adposid", 0);
                    pageListInfo.pageSource = "/admin/site/site_advertslist";
                    pageListInfo = Site_Adverts.GetPageList(pageListInfo);
                    PageResultInfoWithDataAndTotal<int, string, int, System.Data.DataTable> resultData = new PageResultInfoWithDataAndTotal<int, string, int, System.Data.DataTable>((int)ReturnStatusCode.Success, "sucesss", pageListInfo.ret_AllCount, pageListInfo.ret_Table);
                    pageListInfo = null;
                    return Json(resultData);
                }
                else if (pageAction == "getgroup")
                {
                    return Json(new PageResultInfoWithData<int, string, List<Site_AdvertpositionsInfo>>((int)ReturnStatusCode.Success, "sucesss", Site_Advertpositions.GetAllAdvertPosition()));
                }
                else
                {
                    return Json(new PageResultInfo<int, string>((int)ReturnStatusCode.SystemError, "未知错误"));
                }
            }
            else
            {
                return View();
            }
        }



        /// <summary>
        /// 广告的添加
        /// </summary>
        /// <returns></returns>
        public ActionResult site_advertsAdd()
        {
            // One action handles both verbs. A GET returns the form with all ad positions as its
            // model. Any other verb falls through and creates an ad from the posted fields.
            if (WebHelper.IsGet())
            {
              
                List<Site_AdvertpositionsInfo> adsGroupList = Site_Advertpositions.GetAllAdvertPosition();
                return View(adsGroupList);
            }
            Site_AdvertsInfo adsInfo = new Site_AdvertsInfo();
            // The ad id comes from RandomHelper.GetId. clickcount, adposid and state are read as
            // numbers from the form.
            adsInfo.adid = RandomHelper.GetId();
            adsInfo.clickcount = WebHelper.GetFormInt("clickcount");
            adsInfo.adposid = WebHelper.GetFormLong("adposid");
            adsInfo.state = WebHelper.GetFormInt("state");//默认是开启广告 0表示开启
            // starttime and endtime are parsed from the posted text, with "1970-01-01" as the
            // default string when a field is absent.
            adsInfo.starttime = TypeHelper.ObjectToDateTime(WebHelper.GetFormString("starttime", "1970-01-01"));
            adsInfo.endtime = TypeHelper.ObjectToDateTime(WebHelper.GetFormString("endtime", "1970-01-01"));
            adsInfo.displayorder = WebHelper.GetFormInt("displayorder");

            adsInfo.title = WebHelper.GetFormString("title");
            adsInfo.image = WebHelper.GetFormString("image");
            adsInfo.url = WebHelper.GetFormString("url");
            adsInfo.extfield1 = WebHelper.GetFormString("extfield1");
            adsInfo.extfield2 = WebHelper.GetFormString("extfield2");
            adsInfo.extfield3 = WebHelper.GetFormString("extfield3");
            adsInfo.extfield4 = WebHelper.GetFormString("extfield4");
            adsInfo.extfield5 = WebHelper.GetFormString("extfield5");

            if (string.IsNullOrEmpty(adsInfo.title) || string.IsNullOrEmpty(adsInfo.clickcount.ToString()))
            {
                return Json(new PageResultInfo<int, string>((int)ReturnStatusCode.Fail, "不能为空"));
            }
            //根据名单进行查找，如果查找到数据则不再进行插入
            if (Site_Adverts.GetByName(adsInfo.title, 0))
            {
                return Json(new PageResultInfo<int, string>((int)ReturnStatusCode.Fail, "已存在，请勿重复添加"));
            }
            // The return value of Insert is not read. The success reply is sent as soon as the
            // duplicate-title check has passed.
            Site_Adverts.Insert(adsInfo);
            return Json(new PageResultInfo<int, string>((int)ReturnStatusCode.Success, "添加成功"));
        }


        /// <summary>
        /// 广告的编辑(获取数据）
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        public ActionResult site_advertsEdit(long adid = -1)
        {
            Site_AdvertsInfo adsInfo = Site_Adverts.GetById(adid);
            if (adsInfo == null)
            {
                return PromptView("广告不存在");
            }
            return View(adsInfo);
        }

        /// <summary>
        /// 广告的编辑的提交
        /// </summary> 
        /// <returns></returns>
        [HttpPost]
        public ActionResult site_advertsEdit()
        {
            long adid = WebHelper.GetFormLong("adid");

            // The stored ad is loaded first, so fields not assigned below keep their stored
            // values. clickcount is never read from the form here, so an edit keeps the stored
            // click count.
            Site_AdvertsInfo adsInfo = Site_Adverts.GetById(adid);
            if (adsInfo == null)
            {
                return Json(new PageResultInfo<int, string>((int)ReturnStatusCode.Fail, "广告不存在"));
            }
            adsInfo.adposid = WebHelper.GetFormLong("adposid");
            adsInfo.state = WebHelper.GetFormInt("state");//默认是开启广告 0表示开启
            adsInfo.starttime = TypeHelper.ObjectToDateTime(WebHelper.GetFormString("starttime", "1970-01-01"));
            adsInfo.endtime = TypeHelper.ObjectToDateTime(WebHelper.GetFormString("endtime", "1970-01-01"));
            adsInfo.displayorder = WebHelper.GetFormInt("displayorder");

            adsInfo.title = WebHelper.GetFormString("title");
            adsInfo.image = WebHelper.GetFormString("image");
            adsInfo.url = WebHelper.GetFormString("url");
            adsInfo.extfield1 = WebHelper.GetFormString("extfield1");
            adsInfo.extfield2 = WebHelper.GetFormString("extfield2");
            adsInfo.extfield3 = WebHelper.GetFormString("extfield3");
            adsInfo.extfield4 = WebHelper.GetFormString("extfield4");
            adsInfo.extfield5 = WebHelper.GetFormString("extfield5");

            if (string.IsNullOrEmpty(adsInfo.title) || string.IsNullOrEmpty(adsInfo.clickcount.ToString()))
            {
                return Json(new PageResultInfo<int, string>((int)ReturnStatusCode.Fail, "不能为空"));
            }
            if (Site_Adverts.Update(adsInfo))
            {
                return Json(new PageResultInfo<int, string>((int)ReturnStatusCode.Success, "更新成功"));
            }
            return Json(new PageResultInfo<int, string>((int)ReturnStatusCode.Fail, "更新失败"));

        }

        /// <summary>
        /// 广告删除
        /// </summary>
        /// <param name="adid"></param>
        /// <returns></returns>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult site_advertsDel(long adid = -1)
        {
            if (adid < 1)
            {

                return Json(new PageResultInfo<int, string>((int)ReturnStatusCode.Fail, "删除失败"));
            }

            // The result of DelById is not read. Any id of 1 or more gets the Success reply.
            Site_Adverts.DelById(adid);
            return Json(new PageResultInfo<int, string>((int)ReturnStatusCode.Success, "删除成功"));
        }



        /// <summary>
        /// 友情链接添加
        /// </summary>
        /// <returns></returns>
        public ActionResult site_friendlinksAdd()
        {
            Load();
            return View();
        }
        [HttpPost]
        public ActionResult site_friendlinksAdd(string action = "add")
        {
            Site_FriendlinksInfo _site_friendlinksInfo = new Site_FriendlinksInfo();
            // The link id comes from RandomHelper.GetId. target, displayorder and type_id are read
            // as numbers.
            _site_friendlinksInfo.id = RandomHelper.GetId(); ;

            _site_friendlinksInfo.name = WebHelper.GetFormString("name");
            _site_friendlinksInfo.title = WebHelper.GetFormString("title");
            _site_friendlinksInfo.logo = WebHelper.GetFormString("logo");
            _site_friendlinksInfo.url = WebHelper.GetFormString("url");
            _site_friendlinksInfo.target = WebHelper.GetFormInt("target");
            _site_friendlinksInfo.displayorder = WebHelper.GetFormInt("displayorder");
            _site_friendlinksInfo.type_id = WebHelper.GetFormLong("type_id");
            if (string.IsNullOrEmpty(_site_friendlinksInfo.name))
            {
                return Json(new PageResultInfo<int, string>((int)ReturnStatusCode.Fail, "不能为空"));
            }
            // name is required. name may have at most 50 characters, title 100, logo 250 and url
            // 250. Both checks reply with JSON before Insert runs.
            if (_site_friendlinksInfo.name.Length > 50 || _site_friendlinksInfo.title.Length > 100 || _site_friendlinksInfo.logo.Length > 250 || _site_friendlinksInfo.url.Length > 250)
            {
                return Json(new PageResultInfo<int, string>((int)ReturnStatusCode.Fail, "字符超出"));
            }
            // The admin log is written only after a positive Insert result, and it records the
            // link's name.
            if (Site_Friendlinks.Insert(_site_friendlinksInfo) > 0)
            {
                AddAdminOperateLog("添加友情链接", "添加友情链接,友情链接为:" + _site_friendlinksInfo.name);
                return Json(new PageResultInfo<int, string>((int)ReturnStatusCode.Success, "添加成功"));
            }
            else
            {
                return Json(new PageResultInfo<int, string>((int)ReturnStatusCode.Fail, "添加失败"));
            }
        }

        /// <summary>
        /// 友情链接编辑
        /// </summary>
        /// <returns></returns>
        public ActionResult site_friendlinksEdit(long id = -1)
        {
            if (id < 1)
            {
                return PromptView("ID不存在");
            }
            Site_FriendlinksInfo friendlinksInfo = Site_Friendlinks.GetById(id);
            if (friendlinksInfo == null)
            {
                return PromptView("信息不存在");
            }


            return View(friendlinksInfo);
        }
        [HttpPost]
        public ActionResult site_friendlinksEdit()
        {
            // The edit builds a fresh entity from the form with the same fields as add. Only the
            // length limits are checked; an empty name is not.
            Site_FriendlinksInfo _site_friendlinksInfo = new Site_FriendlinksInfo();
            _site_friendlinksInfo.id = WebHelper.GetFormLong("id");
            _site_friendlinksInfo.name = WebHelper.GetFormString("name");
            _site_friendlinksInfo.title = WebHelper.GetFormString("title");
            _site_friendlinksInfo.logo = WebHelper.GetFormString("logo");
            _site_friendlinksInfo.url = WebHelper.GetFormString("url");
            _site_friendlinksInfo.target = WebHelper.GetFormInt("target");
            _site_friendlinksInfo.displayorder = WebHelper.GetFormInt("displayorder");
            _site_friendlinksInfo.type_id = WebHelper.GetFormInt("type_id");
            if (_site_friendlinksInfo.name.Length > 50 || _site_friendlinksInfo.title.Length > 100 || _site_friendlinksInfo.logo.Length > 250 || _site_friendlinksInfo.url.Length > 250)
            {
                return Json(new PageResultInfo<int, string>((int)ReturnStatusCode.Fail, "字符超出"));
            }
            if (Site_Friendlinks.Update(_site_friendlinksInfo))
            {
                return PromptView("编辑成功", (int)ReturnStatusCode.Success);
            }
            else
            {
                return PromptView("编辑失败", (int)ReturnStatusCode.Fail);
            }
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult site_friendlinksDel(long id = -1)
        {
            if (id < 1)
            {
                return PromptView("ID不存在", (int)ReturnStatusCode.Fail);
            }
            // Ids below 1 never reach DelById. Its boolean result picks between the Success and
            // Fail prompts.
            if (Site_Friendlinks.DelById(id))
            {
                return PromptView("删除成功", (int)ReturnStatusCode.Success);
            }
            else
            {
                return PromptView("删除失败", (int)ReturnStatusCode.Fail);
            }
        }

        /// <summary>
        /// 友情链接管理
        /// </summary>
        /// <returns></returns>
        public ActionResult site_friendlinksList(string pageAction = "")
        {
            if (WebHelper.IsPost())
            {

                if (pageAction == "getpage")
                {
                    PageListInfo pageListInfo = new PageListInfo();
                    pageListInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                    pageListInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
                    pageListInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                    pageListInfo.pageSource = "/admin/site/site_friendlinkslist";
                    pageListInfo = Site_Friendlinks.GetPageList(pageListInfo);
                    PageResultInfoWithDataAndTotal<int, string, int, System.Data.DataTable> resultData = new PageResultInfoWithDataAndTotal<int, string, int, System.Data.DataTable>((int)ReturnStatusCode.Success, "sucesss", pageListInfo.ret_AllCount, pageListInfo.ret_Table);
                    pageListInfo = null;
                    return Json(resultData);
                }
                else
                {
                    return Json(new PageResultInfo<int, string>((int)ReturnStatusCode.SystemError, "未知错误"));
                }
            }
            else
            {
                return View();
            }
        }
        #region 友情链接分类
        /// <summary>
        /// 友情链接分类添加
        /// </summary>
        /// <returns></returns>
        public ActionResult site_linktypeAdd()
        {
            Load();
            return View();
        }
        [HttpPost]
        public ActionResult site_linktypeAdd(Site_LinktypeAddModel model)
        {
            if (ModelState.IsValid)
            {
                // listimg starts as the posted text value. A successful upload from the separate
                // file part "listimgFile" replaces it. iscandel is always 0 for categories created
                // here.
                Site_LinktypeInfo info = new Site_LinktypeInfo
                {
                    name = model.Name,
                    listimg = model.Listimg,
                    introduce = model.Introduce,
                    father_id = model.Father_Id,
                    sort = model.Sort,
                    createtime = DateTime.Now,
                    islock = model.Islock,
                    iscandel = 0,


                };
                //展位图
                IFormFile file = Request.Form.Files.GetFile("listimgFile");
                if (file != null && !string.IsNullOrEmpty(file.FileName))
                {
                    UploadFileInfo ufo = new UploadFileInfo();
                    ufo.inFormats = "jpg,png,gif,jpeg";
                    ufo.inHttpPostedFile = file;
                    ufo.inFilePath = "/upload/site/linktype/";
                    ufo.inFileName = "";
                    FileUploadHelper.UploadHttpPostedFile(ufo);
                    if (ufo.uploadState == 1)
                    {
                        info.listimg = ufo.uploadFilePath;
                    }
                }
                // Insert runs without reading its result, and the prompt reports success once
                // validation has passed.
                Site_Linktype.Insert(info);
                return PromptView("添加成功");
            }
            else
            {
                // On validation failure, Load runs again before the form is rendered with the
                // posted model.
                Load();
                return View(model);
            }
        }

        /// <summary>
        /// 友情链接分类编辑
        /// </summary>
        /// <returns></returns>
        public ActionResult site_linktypeEdit(int id = -1)
        {
            if (id < 1)
            {
                return PromptView("ID不存在");
            }
            Site_LinktypeInfo groupInfo = Site_Linktype.GetById(id);
            if (groupInfo == null)
            {
                return PromptView("信息不存在");
            }
            Site_LinktypeEditModel model = new Site_LinktypeEditModel
            {
                Id = groupInfo.id,
                Name = groupInfo.name,
                Listimg = groupInfo.listimg,
                Introduce = groupInfo.introduce,
                Father_Id = groupInfo.father_id,
                Sort = groupInfo.sort,
                Islock = groupInfo.islock,

            };
            Load();
            return View(model);
        }
        [HttpPost]
        public ActionResult site_linktypeEdit(Site_LinktypeEditModel model)
        {
            if (ModelState.IsValid)
            {


                // The edit rebuilds the entity from the model. createtime is set to now on every
                // edit, and iscandel goes back to 0.
                Site_LinktypeInfo info = new Site_LinktypeInfo
                {
                    id = model.Id,
                    name = model.Name,
                    listimg = model.Listimg,
                    introduce = model.Introduce,
                    father_id = model.Father_Id,
                    sort = model.Sort,
                    createtime = DateTime.Now,
                    islock = model.Islock,
                    iscandel = 0,

                };

                //展位图
                IFormFile file = Request.Form.Files.GetFile("listimgFile");
                if (file != null && !string.IsNullOrEmpty(file.FileName))
                {
                    UploadFileInfo ufo = new UploadFileInfo();
                    ufo.inFormats = "jpg,png,gif,jpeg";
                    ufo.inHttpPostedFile = file;
                    ufo.inFilePath = "/upload/site/linktype/";
                    ufo.inFileName = "";
                    FileUploadHelper.UploadHttpPostedFile(ufo);
                    if (ufo.uploadState == 1)
                    {
                        // info.listimg still holds the path posted by the form, which is the
                        // current image. That file is deleted when it lies under /upload/, and
                        // only after the new upload has succeeded. A failed upload leaves the path
                        // unchanged.
                        if (IsPathUnder(info.listimg, "/upload/"))
                        {
                            FileHelper.DeleteFile(FileHelper.GetMapPath(info.listimg));
                        }
                        info.listimg = ufo.uploadFilePath;
                    }
                }

                Site_Linktype.Update(info);
                return PromptView("编辑成功");
            }
            else
            {
                return PromptView("编辑失败");
            }

        }

        /// <summary>
        /// 友情链接分类删除
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult site_linktypeDel(int id = -1)
        {
            if (id < 1)
            {
                return PromptView("ID不存在");
            }
            if (Site_Linktype.DelById(id))
            {
                return PromptView("删除成功");
            }
            else
            {
                return PromptView("删除失败");
            }

        }

        /// <summary>
        /// 友情链接分类管理
        /// </summary>
        /// <returns></returns>
        public ActionResult site_linktypeList(int pageSize = 20, int pageNumber = 1)
        {
            // Paging here happens on the server side through the query's pageNumber and pageSize,
            // not through a JSON endpoint.
            PageListInfo pageListInfo = new PageListInfo();
            pageListInfo.pageIndex = pageNumber;
            pageListInfo.pageSize = pageSize;

            pageListInfo = Site_Linktype.GetPageList(pageListInfo);


            ViewData["pageListInfo"] = pageListInfo;

            // The PageModel is built after GetPageList, so it uses the returned pageIndex,
            // pageSize and ret_AllCount.
            PageModel pm = new PageModel(pageListInfo.pageSize, pageListInfo.pageIndex, pageListInfo.ret_AllCount);
            ViewData["pageModel"] = pm;


            return View();
        }
        #endregion


        /// <summary>
        /// 帮助管理
        /// </summary>
        /// <returns></returns>
        public ActionResult site_helpsList(string pageAction = "")
        {
            if (WebHelper.IsPost())
            {

                if (pageAction == "getpage")
                {
                    PageListInfo pageListInfo = new PageListInfo();
                    pageListInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                    pageListInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
                    // pid is passed as 0 when absent. It narrows the list to the children of one
                    // help entry, and keyword narrows it by text.
                    pageListInfo.whereKey["pid"] = WebHelper.GetFormLong("pid", 0);
                    pageListInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword", "");
                    pageListInfo.pageSource = "/admin/site/site_helpslist";
                    pageListInfo = Site_Helps.GetPageList(pageListInfo);
                    PageResultInfoWithDataAndTotal<int, string, int, System.Data.DataTable> resultData = new PageResultInfoWithDataAndTotal<int, string, int, System.Data.DataTable>((int)ReturnStatusCode.Success, "sucesss", pageListInfo.ret_AllCount, pageListInfo.ret_Table);
                    pageListInfo = null;
                    return Json(resultData);
                }
                if (pageAction == "getGroupPage")
                {


                    // "getGroupPage" returns every entry whose pid is 0. Categories are stored
                    // this way, as site_helpsCategoryAdd shows.
                    return Json(new PageResultInfoWithData<int, string, List<Site_HelpsInfo>>((int)ReturnStatusCode.Success, "sucesss", Site_Helps.GetAllByPid(0)));
                }


                return Json(new PageResultInfo<int, string>((int)ReturnStatusCode.SystemError, "未知错误"));
            }
            else
            {
                return View();
            }
        }


        /// <summary>
        /// 帮助添加
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        public ActionResult site_helpsAdd()
        {
            HelpModel model = new HelpModel();

            Load();
            return View(model);
        }
        [HttpPost]
        public ActionResult site_helpsAdd(HelpModel model)
        {
            Site_HelpsInfo helpInfo = new Site_HelpsInfo();
            helpInfo.pid = WebHelper.GetFormInt("pid");
            helpInfo.title = WebHelper.GetFormString("title");
            helpInfo.url = WebHelper.GetFormString("url");
            // description comes from the bound model, while every other field is read directly
            // from the form.
            helpInfo.description = model.Description;
            helpInfo.displayorder = WebHelper.GetFormInt("displayorder");
            helpInfo.language = WebHelper.GetFormInt("language");
            helpInfo.state = WebHelper.GetFormInt("state");


            // The log is written only when CreateHelp returns a positive value, and it records the
            // title.
            if (Site_Helps.CreateHelp(helpInfo) > 0)
            {
                AddAdminOperateLog("添加帮助", "添加帮助,帮助为:" + helpInfo.title);
                return PromptView("帮助添加成功", (int)ReturnStatusCode.Success);
            }
            else
            {
                return PromptView("帮助添加失败", (int)ReturnStatusCode.Fail);
            }



        }


        /// <summary>
        /// 帮助编辑
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpGet]
        public ActionResult site_helpsEdit(int id = -1)
        {

            Site_HelpsInfo help = Site_Helps.GetHelpById(id);
            if (help == null)
                return PromptView("帮助不存在");
            return View(help);
        }

        [HttpPost]
        public ActionResult site_helpsEdit(HelpModel model)
        {

            Site_HelpsInfo helpInfo = new Site_HelpsInfo();
            helpInfo.id = WebHelper.GetFormInt("id");
            // The first object only holds the posted id. It is replaced by the stored record, so
            // fields not assigned below keep their stored values.
            helpInfo = Site_Helps.GetHelpById(helpInfo.id);
            if (helpInfo == null)
                return PromptView("帮助不存在", (int)ReturnStatusCode.Fail);
            helpInfo.pid = WebHelper.GetFormInt("pid");
            helpInfo.title = WebHelper.GetFormString("title");
            helpInfo.url = WebHelper.GetFormString("url");
            helpInfo.description = model.Description;
            helpInfo.displayorder = WebHelper.GetFormInt("displayorder");
            helpInfo.language = WebHelper.GetFormInt("language");
            helpInfo.state = WebHelper.GetFormInt("state");
            if (Site_Helps.UpdateHelp(helpInfo))
            {
                AddAdminOperateLog("修改帮助", "修改帮助,帮助ID为:" + helpInfo.id);
                return PromptView("帮助修改成功", (int)ReturnStatusCode.Success);

            }
            else
            {
                return PromptView("帮助修改失败", (int)ReturnStatusCode.Fail);

            }


        }

        /// <summary>
        /// 删除帮助
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult site_helpsDel(int id = -1)
        {
            // An entry that still has children (entries whose pid equals this id) is not deleted.
            // This check runs before DeleteHelpById.
            if (Site_Helps.GetAllByPid(id).Count > 0)
            {
                return PromptView("删除失败，请先删除此分类下的帮助", (int)ReturnStatusCode.Fail);
            }
            if (Site_Helps.DeleteHelpById(id))
            {
                AddAdminOperateLog("删除帮助", "删除帮助,帮助ID为:" + id);
                return PromptView("帮助删除成功", (int)ReturnStatusCode.Success);
            }
            else
            {
                return PromptView("帮助删除失败", (int)ReturnStatusCode.Fail);
            }
        }



        #region 修改帮助的显示顺序

        public ActionResult site_helpsUpdateSort(int id = -1, int displayOrder = 0)
        {
            // The log entry is written whether or not the update succeeded. The client gets plain
            // text "1" or "0" instead of JSON.
            bool ret = Site_Helps.UpdateHelpDisplayOrder(id, displayOrder);
            AddAdminOperateLog("修改帮助的顺序", "修改帮助的顺序,帮助ID:" + id);
            if (ret)
            {
                return Content("1");
            }
            else
            {
                return Content("0");
            }
        }
        #endregion



        #region 帮助分类管理

        /// <summary>
        /// 帮助分类添加
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        public ActionResult site_helpsCategoryAdd()
        {

            HelpCategoryModel model = new HelpCategoryModel();
            return View(model);
        }
        [HttpPost]
        public ActionResult site_helpsCategoryAdd(HelpCategoryModel model)
        {
            if (ModelState.IsValid)
            {
                // A category is a help entry with pid 0 and an empty url and description. The
                // "getGroupPage" branch of site_helpsList lists exactly these entries.
                Site_HelpsInfo helpInfo = new Site_HelpsInfo
                {
                    pid = 0,
                    title = model.HelpCategoryTitle,
                    url = "",
                    description = "",
                    displayorder = model.DisplayOrder,
                    language = model.Language,
                };


                Site_Helps.CreateHelp(helpInfo);
                AddAdminOperateLog("添加帮助分类", "添加帮助分类,帮助分类为:" + model.HelpCategoryTitle);
                return PromptView("帮助分类添加成功");
            }
            else
            {
                return View(model);
            }
        }


        /// <summary>
        /// 帮助分类编辑
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpGet]
        public ActionResult site_helpsCategoryEdit(int id = -1)
        {
            Site_HelpsInfo helpInfo = Site_Helps.GetHelpById(id);
            if (helpInfo == null)
                return PromptView("帮助分类不存在");
            HelpCategoryModel model = new HelpCategoryModel();
            model.HelpCategoryTitle = helpInfo.title;
            model.DisplayOrder = helpInfo.displayorder;
            model.Language = helpInfo.language;
            return View(model);
        }

        [HttpPost]
        public ActionResult site_helpsCategoryEdit(HelpCategoryModel model, int id = -1)
        {
            Site_HelpsInfo helpInfo = Site_Helps.GetHelpById(id);
            if (helpInfo == null)
                return PromptView("帮助分类不存在");
            if (ModelState.IsValid)
            {
                // An edit sets pid back to 0 and clears url and description, so the entry stays a
                // top-level category.
                helpInfo.pid = 0;
                helpInfo.title = model.HelpCategoryTitle;
                helpInfo.url = "";
                helpInfo.description = "";
                helpInfo.displayorder = model.DisplayOrder;
                helpInfo.language = model.Language;
                Site_Helps.UpdateHelp(helpInfo);
                AddAdminOperateLog("修改帮助分类", "修改帮助分类,帮助分类ID为:" + id);
                return PromptView("帮助分类修改成功");
            }
            else
            {
                return View(model);
            }
        }
        #endregion


        /// <summary>
        /// 下载类型添加
        /// </summary>
        /// <returns></returns>
        public ActionResult site_downtypeAdd()
        {
            Load();
            return View();
        }
        [HttpPost]
        public ActionResult site_downtypeAdd(Site_DowntypeAddModel model)
        {
            if (ModelState.IsValid)
            {
                // A download category is built from the model with createtime set to now. listimg
                // starts as the posted value, and a successful upload from "listimgFile" replaces
                // it.
                Site_DowntypeInfo downType = new Site_DowntypeInfo
                {
                    name = model.Name,
                    listimg = model.Listimg,
                    introduce = model.Introduce,
                    fatherid = model.Fatherid,
                    sort = model.Sort,
                    language = model.Language,
                    islock = model.Islock,
                    createtime = DateTime.Now
                };

                //展位图
                IFormFile file = Request.Form.Files.GetFile("listimgFile");
                if (file != null && !string.IsNullOrEmpty(file.FileName))
                {
                    UploadFileInfo ufo = new UploadFileInfo();
                    ufo.inFormats = "jpg,png,gif,jpeg";
                    ufo.inHttpPostedFile = file;
                    ufo.inFilePath = "/upload/site/downtype/";
                    ufo.inFileName = "";
                    FileUploadHelper.UploadHttpPostedFile(ufo);
                    if (ufo.uploadState == 1)
                    {
                        downType.listimg = ufo.uploadFilePath;
                    }
                }
                Site_Downtype.Insert(downType);
                return PromptView("添加成功");
            }
            else
            {
                return PromptView("验证失败");
            }
        }

        /// <summary>
        /// 下载类型编辑
        /// </summary>
        /// <returns></returns>
        public ActionResult site_downtypeEdit(int id = -1)
        {
            if (id < 1)
            {
                return PromptView("ID不存在");
            }
            Site_DowntypeInfo downtype = Site_Downtype.GetById(id);
            if (downtype == null)
            {
                return PromptView("信息不存在");
            }

            Site_DowntypeEditModel model = new Site_DowntypeEditModel
            {
                Id = downtype.id,
                Name = downtype.name,
                Listimg = downtype.listimg,
                Introduce = downtype.introduce,
                Fatherid = downtype.fatherid,
                Sort = downtype.sort,
                Language = downtype.language,
                Islock = downtype.islock

            };

            Load();
            return View(model);
        }
        [HttpPost]
        public ActionResult site_downtypeEdit(Site_DowntypeEditModel model)
        {
            if (ModelState.IsValid)
            {
                Site_DowntypeInfo downType = new Site_DowntypeInfo
                {
                    id = model.Id,
                    name = model.Name,
                    listimg = model.Listimg,
                    introduce = model.Introduce,
                    fatherid = model.Fatherid,
                    sort = model.Sort,
                    language = model.Language,
                    islock = model.Islock
                };


                //展位图
                IFormFile file = Request.Form.Files.GetFile("listimgFile");
                if (file != null && !string.IsNullOrEmpty(file.FileName))
                {
                    UploadFileInfo ufo = new UploadFileInfo();
                    ufo.inFormats = "jpg,png,gif,jpeg";
                    ufo.inHttpPostedFile = file;
                    ufo.inFilePath = "/upload/site/downtype/";
                    ufo.inFileName = "";
                    FileUploadHelper.UploadHttpPostedFile(ufo);
                    if (ufo.uploadState == 1)
                    {
                        // The old image path is the one posted in the model. It is deleted, when
                        // it lies under /upload/, only after the new upload has succeeded.
                        if (IsPathUnder(downType.listimg, "/upload/"))
                        {
                            FileHelper.DeleteFile(FileHelper.GetMapPath(downType.listimg));
                        }
                        downType.listimg = ufo.uploadFilePath;
                    }
                }
                Site_Downtype.Update(downType);
                return PromptView("编辑成功");
            }
            else
            {
                return PromptView("编辑失败");
            }

        }

        /// <summary>
        /// 下载类型删除
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult site_downtypeDel(int id = -1)
        {
            if (id < 1)
            {
                return PromptView("ID不存在");
            }
            if (Site_Downtype.DelById(id))
            {
                return PromptView("删除成功");
            }
            else
            {
                return PromptView("删除失败");
            }

        }

        /// <summary>
        /// 下载类型管理
        /// </summary>
        /// <returns></returns>
        public ActionResult site_downtypeList(string pageAction = "")
        {
            if (WebHelper.IsPost())
            {

                if (pageAction == "getpage")
                {
                    // Download categories are paged with a keyword filter. An unknown pageAction
                    // gets a SystemError reply.
                    PageListInfo pageListInfo = new PageListInfo();
                    pageListInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                    pageListInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
                    pageListInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                    pageListInfo.pageSource = "/admin/site/site_downtypelist";
                    pageListInfo = Site_Downtype.GetPageList(pageListInfo);
                    PageResultInfoWithDataAndTotal<int, string, int, System.Data.DataTable> resultData = new PageResultInfoWithDataAndTotal<int, string, int, System.Data.DataTable>((int)ReturnStatusCode.Success, "sucesss", pageListInfo.ret_AllCount, pageListInfo.ret_Table);
                    pageListInfo = null;
                    return Json(resultData);
                }
                else
                {
                    return Json(new PageResultInfo<int, string>((int)ReturnStatusCode.SystemError, "系统错误"));
                }
            }
            else
            {
                return View();
            }

        }


        /// <summary>
        /// 下载添加
        /// </summary>
        /// <returns></returns>
        public ActionResult site_downloadAdd()
        {


            //获取Token
            ViewBag.Token = HttpContext.Request.Headers["Authorization"];
            // The value of the request's Authorization header has already been copied to
            // ViewBag.Token at this point. Load then fills the remaining view data.
            Load();
            return View();
        }
        [HttpPost]
        public ActionResult site_downloadAdd(Site_DownloadAddModel model)
        {
            if (ModelState.IsValid)
            {
                // loadtimes and filesize start at 0 and fileformat at "". createtime and the other
                // fields come from the model, filepath included.
                Site_DownloadInfo downInfo = new Site_DownloadInfo
                {
                    name = model.Name,
                    listimg = model.Listimg,
                    introduce = model.Introduce,
                    fatherid = model.Fatherid,
                    sort = model.Sort,
                    language = model.Language,
                    islock = model.Islock,
                    createtime = model.Createtime,
                    filepath = model.Filepath,
                    loadtimes = 0,
                    fileformat = "",
                    filesize = 0,
                    type_id = model.Type_Id
                };

                //展位图
                IFormFile file = Request.Form.Files.GetFile("listimgFile");
                if (file != null && !string.IsNullOrEmpty(file.FileName))
                {
                    UploadFileInfo ufo = new UploadFileInfo();
                    ufo.inFormats = "jpg,png,gif,jpeg";
                    ufo.inHttpPostedFile = file;
                    ufo.inFilePath = "/upload/site/download/";
                    ufo.inFileName = "";
                    FileUploadHelper.UploadHttpPostedFile(ufo);
                    if (ufo.uploadState == 1)
                    {
                        downInfo.listimg = ufo.uploadFilePath;
                    }
                }

                //文件路径处理
                string tmpFilePath = WebHelper.GetFormString("hidden_file_path_old");
                // hidden_file_path_old is the path the form started with, and the file handling
                // runs only when the posted filepath differs from it. The old staged file is
                // deleted when it maps inside the site root. The new path, when also inside the
                // root, is moved under /upload/site/download, and its source is deleted.
                if (downInfo.filepath != tmpFilePath)
                {
                    //先删除临时目录下
                    if (IsPathUnder(tmpFilePath, "/"))
                    {
                        FileHelper.DeleteFile(FileHelper.GetMapPath(tmpFilePath));
                    }
                    if (IsPathUnder(downInfo.filepath, "/"))
                    {
                        string newFilePath = FileHelper.MoveFileReNewPath(downInfo.filepath, "/upload/site/download");
                        FileHelper.DeleteFile(FileHelper.GetMapPath(downInfo.filepath));
                        downInfo.filepath = newFilePath;
                    }
                }
                Site_Download.Insert(downInfo);
                return PromptView("添加成功");
            }
            else
            {
                return PromptView("验证失败");
            }
        }

        /// <summary>
        /// 下载编辑
        /// </summary>
        /// <returns></returns>
        public ActionResult site_downloadEdit(int id = -1)
        {
            if (id < 1)
            {
                return PromptView("ID不存在");
            }
            Site_DownloadInfo download = Site_Download.GetById(id);
            if (download == null)
            {
                return PromptView("信息不存在");
            }

            Site_DownloadEditModel model = new Site_DownloadEditModel
            {
                Id = download.id,
                Name = download.name,
                Listimg = download.listimg,
                Introduce = download.introduce,
                Fatherid = download.fatherid,
                Sort = download.sort,
                Language = download.language,
                Islock = download.islock,
                Createtime = download.createtime,
                Filepath = download.filepath,
                Loadtimes = download.loadtimes,
                Fileformat = download.fileformat,
                Filesize = download.filesize,
                Type_Id = download.type_id
            };

            Load();
            return View(model);
        }
        [HttpPost]
        public ActionResult site_downloadEdit(Site_DownloadEditModel model)
        {
            if (ModelState.IsValid)
            {
            // The entity is rebuilt entirely from the model, including the counters loadtimes and
            // filesize and the fileformat value posted back by the form.
            Site_DownloadInfo downInfo = new Site_DownloadInfo
            {
                id = model.Id,
                name = model.Name,
                listimg = model.Listimg,
                introduce = model.Introduce,
                fatherid = model.Fatherid,
                sort = model.Sort,
                language = model.Language,
                islock = model.Islock,
                createtime = model.Createtime,
                filepath = model.Filepath,
                loadtimes = model.Loadtimes,
                fileformat = model.Fileformat,
                filesize = model.Filesize,
                type_id = model.Type_Id
            };


            //展位图
            IFormFile file = Request.Form.Files.GetFile("listimgFile");
            if (file != null && !string.IsNullOrEmpty(file.FileName))
            {
                UploadFileInfo ufo = new UploadFileInfo();
                ufo.inFormats = "jpg,png,gif,jpeg";
                ufo.inHttpPostedFile = file;
                ufo.inFilePath = "/upload/site/download/";
                ufo.inFileName = "";
                FileUploadHelper.UploadHttpPostedFile(ufo);
                if (ufo.uploadState == 1)
                {
                    // The old image path comes from the posted model. It is deleted, when under
                    // /upload/, after the replacement upload has succeeded.
                    if (IsPathUnder(downInfo.listimg, "/upload/"))
                    {
                        FileHelper.DeleteFile(FileHelper.GetMapPath(downInfo.listimg));
                    }
                    downInfo.listimg = ufo.uploadFilePath;
                }
            }

            //文件路径处理
            string tmpFilePath = WebHelper.GetFormString("hidden_file_path_old");
            // Only a changed path that maps inside the site root replaces the stored file. The old
            // file is deleted first, then the new one is moved under /upload/site/download. In
            // every other case filepath is set back to hidden_file_path_old.
            if (downInfo.filepath != tmpFilePath)
            {
           
                if (IsPathUnder(downInfo.filepath, "/"))
                {
                    //先删除原来的文档
                    if (IsPathUnder(tmpFilePath, "/"))
                    {
                        FileHelper.DeleteFile(FileHelper.GetMapPath(tmpFilePath));
                    }
                    string newFilePath = FileHelper.MoveFileReNewPath(downInfo.filepath, "/upload/site/download");
                    FileHelper.DeleteFile(FileHelper.GetMapPath(downInfo.filepath));
                    downInfo.filepath = newFilePath;
                }
                else
                {
                    downInfo.filepath = tmpFilePath;
                }
            }
            else
            {
                downInfo.filepath = tmpFilePath;
            }
            // Update's result is not read. The success prompt follows any valid submission.
            Site_Download.Update(downInfo);
               
                    return PromptView("编辑成功");
                
            }
            else
            {
                return PromptView("验证失败");
            }



       
        }

        /// <summary>
        /// 下载删除
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult site_downloadDel(int id = -1)
        {
            if (id < 1)
            {
                return PromptView("ID不存在");
            }
            if (Site_Download.DelById(id))
            {
                return PromptView("删除成功");
            }
            else
            {
                return PromptView("删除失败");
            }

        }



        /// <summary>
        /// 下载管理
        /// </summary>
        /// <returns></returns>
        public ActionResult site_downloadList(string pageAction = "")
        {
            if (WebHelper.IsPost())
            {

                if (pageAction == "getpage")
                {
                    PageListInfo pageListInfo = new PageListInfo();
                    pageListInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                    pageListInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
                    pageListInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                    pageListInfo.pageSource = "/admin/site/site_downloadlist";
                    pageListInfo = Site_Download.GetPageList(pageListInfo);

                    PageResultInfoWithDataAndTotal<int, string, int, System.Data.DataTable> resultData = new PageResultInfoWithDataAndTotal<int, string, int, System.Data.DataTable>((int)ReturnStatusCode.Success, "sucesss", pageListInfo.ret_AllCount, pageListInfo.ret_Table);
                    pageListInfo = null;
                    return Json(resultData);
                }

                else
                {
                    return Json(new PageResultInfo<int, string>((int)ReturnStatusCode.SystemError, "系统错误"));
                }
            }
            else
            {
                return View();
            }

        }
    
        /// <summary>
        /// 栏目信息添加
        /// </summary>
        /// <returns></returns>
        public ActionResult site_infoAdd()
        {
            int fatherid = WebHelper.GetQueryInt("fatherid", 0);
            // fatherid comes from the query string, is passed as 0 when absent, and reaches the
            // view through ViewData["Father_Id"].
            ViewData["Father_Id"] = fatherid;
            Load();
            return View();
        }

        [HttpPost]
        public ActionResult site_infoAdd(Site_InfoAddModel model)
        {
            if (ModelState.IsValid)
            {
                // number is the current time formatted "yyyyMMddHHmmss", followed by
                // GetRndNumString(4). levelcode starts at 0, isdel at 0, deltime at 1970-01-01,
                // canDel at 1 and isCanEdit at 0.
                Site_InfoInfo infoInfo = new Site_InfoInfo
                {
                    number = DateTime.Now.ToString("yyyyMMddHHmmss") + RandomHelper.GetRndNumString(4),
                    title = model.Title,
                    subtitle = model.Subtitle,
                    abstracts = model.Abstracts,
                    tags = model.Tags,
                    createtime = DateTime.Now,
                    videopath = model.Videopath,
                    audiopath = model.Audiopath,
                    bannerimg = model.Bannerimg,
                    listimg = model.Listimg,
                    levelcode = 0,
                    father_id = model.Father_Id,
                    introduction = model.Introduction,
                    description = model.Description,
                    sort = model.Sort,
                    islock = model.Islock,
                    isdel = 0,
                    deltime = DateTime.Parse("1970-01-01"),
                    del_uid = 0,
                    language = model.Language,
                    canDel = 1,
                    linkurl = model.Linkurl,
                    isCanEdit = 0
                };

                //判断父类ID
                if (infoInfo.father_id < 1)
                {
                    // A father_id below 1 returns here, before any lookup, so this action only
                    // creates child records.
                    return PromptView("site_infoList", "参数错误");
                }
                //如果父类ID不为0，则查找父类是否存在
                Site_InfoInfo infoInfoParent = Site_Info.GetById(infoInfo.father_id);
                // The new record's depth is the parent's levelcode plus one, and it must not
                // exceed the parent's levecount. Example: a parent with levelcode 2 and levecount
                // 3 gives 3 > 3, which is false, so the child is allowed; a parent at levelcode 3
                // gives 4 > 3 and is refused.
                if (infoInfoParent.levelcode + 1 > infoInfoParent.levecount)
                {
                    return PromptView("site_infoList", "不允许添加下级");
                }

                //如果父类ID大于0，则查找父类的code，leveCount,父类存在并且code不为空，则子类的code应为父类+id，子类的leveCount和子类的父类的leveCount相同，父类不存在或code为空，则子类的code应该是id，子类的leveCount等于当前的leveCount，父类存在但code为空,则子类的code等于id
                if (infoInfo.father_id > 0)
                {
                    Site_InfoInfo infoInfoFather = Site_Info.GetById(infoInfo.father_id);

                    infoInfo.code = infoInfoFather.code;
                    infoInfo.levecount = infoInfoFather.levecount;
                    infoInfo.levelcode = infoInfoFather.levelcode + 1;
                    // code and levecount are copied from the parent, and levelcode is the parent's
                    // plus one. canAddChild is 0 while the new levelcode is below levecount and 1
                    // once it reaches it. With levelcode 3 and levecount 3 it becomes 1.
                    infoInfo.canAddChild = infoInfo.levelcode < infoInfoFather.levecount ? 0 : 1;
                }



                //Banner图
                IFormFile fileBannerimg = Request.Form.Files.GetFile("FileBannerimg");
                // Banner and list images go to /upload/site/info/ through separate file parts. A
                // successful upload replaces the path posted in the model.
                if (fileBannerimg != null && !string.IsNullOrEmpty(fileBannerimg.FileName))
                {
                    UploadFileInfo ufo = new UploadFileInfo();
                    ufo.inFormats = "jpg,png,gif,jpeg";
                    ufo.inHttpPostedFile = fileBannerimg;
                    ufo.inFilePath = "/upload/site/info/";
                    ufo.inFileName = "";
                    FileUploadHelper.UploadHttpPostedFile(ufo);
                    if (ufo.uploadState == 1)
                    {
                        infoInfo.bannerimg = ufo.uploadFilePath;
                    }
                }
                //缩略图
                IFormFile fileListimg = Request.Form.Files.GetFile("FileListimg");
                if (fileListimg != null && !string.IsNullOrEmpty(fileListimg.FileName))
                {
                    UploadFileInfo ufo = new UploadFileInfo();
                    ufo.inFormats = "jpg,png,gif,jpeg";
                    ufo.inHttpPostedFile = fileListimg;
                    ufo.inFilePath = "/upload/site/info/";
                    ufo.inFileName = "";
                    FileUploadHelper.UploadHttpPostedFile(ufo);
                    if (ufo.uploadState == 1)
                    {
                        infoInfo.listimg = ufo.uploadFilePath;
                    }
                }


                //先移动

                if (IsPathUnder(infoInfo.videopath, "/"))
                {
                    // Staged video and audio files that map inside the site root are moved to
                    // /upload/site/info, and their sources are deleted. This happens before
                    // InsertByUser, so the stored paths point at the moved files.
                    string articleFileNewPath = FileHelper.MoveFileReNewPath(infoInfo.videopath, "/upload/site/info");
                    FileHelper.DeleteFile(FileHelper.GetMapPath(infoInfo.videopath));
                    infoInfo.videopath = articleFileNewPath;
                }
                if (IsPathUnder(infoInfo.audiopath, "/"))
                {
                    string articleFileNewPath = FileHelper.MoveFileReNewPath(infoInfo.audiopath, "/upload/site/info");
                    FileHelper.DeleteFile(FileHelper.GetMapPath(infoInfo.audiopath));
                    infoInfo.audiopath = articleFileNewPath;
                }
                // Records created here are saved through InsertByUser. The system-column action
                // further down saves through InsertByAdmin.
                Site_Info.InsertByUser(infoInfo);
                return PromptView("site_infoList", "添加成功");
            }
            else
            {
                Load();
                return View(model);
            }
        }
        /// <summary>
        /// 栏目信息编辑
        /// </summary>
        /// <returns></returns>
        public ActionResult site_infoEdit(int id = -1)
        {
            if (id < 1)
            {
                return PromptView("ID不存在");
            }
            Site_InfoInfo info = Site_Info.GetById(id);
            if (info == null)
            {
                return PromptView("信息不存在");
            }

            // The edit model carries only the fields a user may change. Hierarchy fields such as
            // father_id, code and levelcode are left out.
            Site_InfoEditModel model = new Site_InfoEditModel
            {
                Id = info.id,
                Title = info.title,
                Subtitle = info.subtitle,
                Abstracts = info.abstracts,
                Tags = info.tags,
                Createtime = info.createtime,
                Videopath = info.videopath,
                Audiopath = info.audiopath,
                Bannerimg = info.bannerimg,
                Listimg = info.listimg,
                Introduction = info.introduction,
                Description = info.description,
                Sort = info.sort,
                Islock = info.islock,
                Language = info.language,
                Linkurl = info.linkurl
            };

            Load();
            return View(model);
        }

        [HttpPost]
        public ActionResult site_infoEdit(Site_InfoEditModel model)
        {
            if (ModelState.IsValid)
            {
                // The entity is rebuilt from the model, so father_id, code, levelcode and the flag
                // fields are not set here when UpdateByAdUser receives it.
                Site_InfoInfo info = new Site_InfoInfo
                {
                    id = model.Id,
                    title = model.Title,
                    subtitle = model.Subtitle,
                    abstracts = model.Abstracts,
                    tags = model.Tags,
                    createtime = model.Createtime,
                    videopath = model.Videopath,
                    audiopath = model.Audiopath,
                    bannerimg = model.Bannerimg,
                    listimg = model.Listimg,
                    introduction = model.Introduction,
                    description = model.Description,
                    sort = model.Sort,
                    islock = model.Islock,
                    language = model.Language,
                    linkurl = model.Linkurl
                };

                //Banner图
                IFormFile fileBannerimg = Request.Form.Files.GetFile("FileBannerimg");
                // A successful upload replaces the banner or list image path. Only the stored path
                // changes here.
                if (fileBannerimg != null && !string.IsNullOrEmpty(fileBannerimg.FileName))
                {
                    UploadFileInfo ufo = new UploadFileInfo();
                    ufo.inFormats = "jpg,png,gif,jpeg";
                    ufo.inHttpPostedFile = fileBannerimg;
                    ufo.inFilePath = "/upload/site/info/";
                    ufo.inFileName = "";
                    FileUploadHelper.UploadHttpPostedFile(ufo);
                    if (ufo.uploadState == 1)
                    {
                        info.bannerimg = ufo.uploadFilePath;
                    }
                }
                //缩略图
                IFormFile fileListimg = Request.Form.Files.GetFile("FileListimg");
                if (fileListimg != null && !string.IsNullOrEmpty(fileListimg.FileName))
                {
                    UploadFileInfo ufo = new UploadFileInfo();
                    ufo.inFormats = "jpg,png,gif,jpeg";
                    ufo.inHttpPostedFile = fileListimg;
                    ufo.inFilePath = "/upload/site/info/";
                    ufo.inFileName = "";
                    FileUploadHelper.UploadHttpPostedFile(ufo);
                    if (ufo.uploadState == 1)
                    {
                        info.listimg = ufo.uploadFilePath;
                    }
                }


                //附件

                string videopathOld = WebHelper.GetFormString("VideopathOld");

                // A new video path is accepted only when it differs from VideopathOld and maps
                // inside the site root. The old file is deleted when it lies under /upload/, and
                // the new one is moved to /upload/site/info. Otherwise the old value is restored,
                // so an unchanged, cleared or outside path keeps the previous video.
                if (info.videopath != videopathOld && IsPathUnder(info.videopath, "/"))
                {
                    if (IsPathUnder(videopathOld, "/upload/"))
                    {
                        FileHelper.DeleteFile(FileHelper.GetMapPath(videopathOld));
                    }
                    string articleFileNewPath = FileHelper.MoveFileReNewPath(info.videopath, "/upload/site/info");
                    FileHelper.DeleteFile(FileHelper.GetMapPath(info.videopath));
                    info.videopath = articleFileNewPath;
                }
                else
                {
                    info.videopath = videopathOld;//还原为原来的值
                }


                string audiopathOld = WebHelper.GetFormString("AudiopathOld");

                // The audio path follows the same rules as the video path, with AudiopathOld as
                // the stored value.
                if (info.audiopath != audiopathOld && IsPathUnder(info.audiopath, "/"))
                {
                    if (IsPathUnder(audiopathOld, "/upload/"))
                    {
                        FileHelper.DeleteFile(FileHelper.GetMapPath(audiopathOld));
                    }
                    string articleFileNewPath = FileHelper.MoveFileReNewPath(info.audiopath, "/upload/site/info");
                    FileHelper.DeleteFile(FileHelper.GetMapPath(info.audiopath));
                    info.audiopath = articleFileNewPath;
                }
                else
                {
                    info.audiopath = audiopathOld;
                }


                Site_Info.UpdateByAdUser(info);


                return PromptView("site_infoList", "编辑成功");
            }
            else
            {
                return PromptView("site_infoList", "编辑失败");
            }

        }

        /// <summary>
        /// 栏目信息删除
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult site_infoDel(int id = -1)
        {
            if (id < 1)
            {
                return PromptView("ID不存在");
            }
            // The current admin's Uid goes to DelById together with the id. The service's boolean
            // result picks the prompt.
            if (Site_Info.DelById(id, WorkContext.Uid))
            {
                return PromptView("删除成功");
            }
            else
            {
                return PromptView("删除失败");
            }
        }

        /// <summary>
        /// 用户栏目信息管理
        /// </summary>
        /// <returns></returns>
        public ActionResult site_infoList(int pageSize = 20, int pageNumber = 1)
        {
            return View();
        }




        /// <summary>
        /// 用户栏目信息管理
        /// </summary>
        /// <returns></returns>
        public ActionResult site_infoList2(int pageSize = 20, int pageNumber = 1)
        {
            return View();
        }


        #region  系统栏目管理

        /// <summary>
        /// 栏目信息添加
        /// </summary>
        /// <returns></returns>
        public ActionResult site_infoSystemAdd()
        {
            int fatherid = WebHelper.GetQueryInt("fatherid", 0);
            ViewData["fatherid"] = fatherid;
            if (fatherid > 0)
            {
                // When fatherid is positive, the parent record is also put into ViewData for the
                // form. With 0, only the id is passed.
                Site_InfoInfo fatherInfo = Site_Info.GetById(fatherid);
                ViewData["site_infoInfoFather"] = fatherInfo;
            }
            Load();
            return View();
        }

        [HttpPost]
        public ActionResult site_infoSystemAdd(Site_InfoSystemAddModel model)
        {
            if (ModelState.IsValid)
            {
                // query_fatherid is read from the query string of the POST URL. When positive, it
                // takes precedence over the model's Father_Id for deriving the hierarchy fields.
                int query_fatherid = WebHelper.GetQueryInt("query_fatherid", 0);
                Site_InfoInfo infoInfo = new Site_InfoInfo
                {
                    number = DateTime.Now.ToString("yyyyMMddHHmmss") + RandomHelper.GetRndNumString(4),
                    code = model.Code,
                    title = model.Title,
                    subtitle = model.Subtitle,
                    abstracts = model.Abstracts,
                    tags = model.Tags,
                    createtime = DateTime.Now,
                    videopath = model.Videopath,
                    audiopath = model.Audiopath,
                    bannerimg = model.Bannerimg,
                    listimg = model.Listimg,
                    levelcode = 0,
                    father_id = model.Father_Id,
                    introduction = model.Introduction,
                    description = model.Description,
                    sort = model.Sort,
                    islock = model.Islock,
                    isdel = 0,
                    deltime = DateTime.Parse("1970-01-01"),
                    del_uid = 0,
                    language = model.Language,
                    canDel = model.CanDel,
                    canAddChild = model.CanAddChild,
                    linkurl = model.Linkurl,
                    isCanEdit = model.IsCanEdit,
                    levecount = model.Levecount
                };

                //根据传过来的父类进行处理

                if (query_fatherid > 0)
                {
                    Site_InfoInfo infoInfoFather = Site_Info.GetById(query_fatherid);
                    // A code typed into the form is kept; only an empty code is taken from the
                    // parent. levecount always comes from the parent, overriding the model's
                    // Levecount, and levelcode is the parent's plus one.
                    infoInfo.code = !string.IsNullOrEmpty(infoInfo.code) ? infoInfo.code : infoInfoFather.code;
                    infoInfo.levecount = infoInfoFather.levecount;
                    infoInfo.levelcode = infoInfoFather.levelcode + 1;
                    infoInfo.canAddChild = infoInfo.levelcode < infoInfoFather.levecount ? 0 : 1;
                }
                else
                {
                    //如果父类ID大于0，则查找父类的code，leveCount,父类存在并且code不为空，则子类的code应为父类+id，子类的leveCount和子类的父类的leveCount相同，父类不存在或code为空，则子类的code应该是id，子类的leveCount等于当前的leveCount，父类存在但code为空,则子类的code等于id
                    if (infoInfo.father_id > 0)
                    {
                        // With query_fatherid 0, the model's Father_Id is used the same way. When
                        // both are 0, code, levecount and canAddChild come from the model as
                        // given, and levelcode stays 0.
                        Site_InfoInfo infoInfoFather = Site_Info.GetById(infoInfo.father_id);
                        infoInfo.code = !string.IsNullOrEmpty(infoInfo.code) ? infoInfo.code : infoInfoFather.code;
                        infoInfo.levecount = infoInfoFather.levecount;
                        infoInfo.levelcode = infoInfoFather.levelcode + 1;
                        infoInfo.canAddChild = infoInfo.levelcode < infoInfoFather.levecount ? 0 : 1;
                    }
                }

                // InsertByAdmin saves the record with canDel and isCanEdit taken from the model,
                // unlike the user add action, which fixes them.
                Site_Info.InsertByAdmin(infoInfo);
                return PromptView("添加成功");
            }
            else
            {
                Load();
                return View(model);
            }
        }

        /// <summary>
        /// 栏目信息编辑
        /// </summary>
        /// <returns></returns>
        public ActionResult site_infoSystemEdit(int id = -1)
        {
            if (id < 1)
            {
                return PromptView("ID不存在");
            }
            Site_InfoInfo info = Site_Info.GetById(id);
            if (info == null)
            {
                return PromptView("信息不存在");
            }
            // Every column, the hierarchy and flag fields included, is copied into the model, so
            // an admin can change all of them.
            Site_InfoSystemEditModel model = new Site_InfoSystemEditModel
            {
                Id = info.id,
                Number = info.number,
                Code = info.code,
                Title = info.title,
                Subtitle = info.subtitle,
                Abstracts = info.abstracts,
                Tags = info.tags,
                Videopath = info.videopath,
                Audiopath = info.audiopath,
                Bannerimg = info.bannerimg,
                Listimg = info.listimg,
                Levelcode = info.levelcode,
                Father_Id = info.father_id,
                Introduction = info.introduction,
                Description = info.description,
                Sort = info.sort,
                Islock = info.islock,
                Isdel = info.isdel,
                Language = info.language,
                Levecount = info.levecount,
                CanDel = info.canDel,
                CanAddChild = info.canAddChild,
                Linkurl = info.linkurl,
                IsCanEdit = info.isCanEdit
            };

            Load();
            return View(model);
        }

        [HttpPost]
        public ActionResult site_infoSystemEdit(Site_InfoSystemEditModel model)
        {
            if (ModelState.IsValid)
            {
                Site_InfoInfo info = new Site_InfoInfo
                {
                    id = model.Id,
                    number = model.Number,
                    code = model.Code,
                    title = model.Title,
                    subtitle = model.Subtitle,
                    abstracts = model.Abstracts,
                    tags = model.Tags,
                    videopath = model.Videopath,
                    audiopath = model.Audiopath,
                    bannerimg = model.Bannerimg,
                    listimg = model.Listimg,
                    father_id = model.Father_Id,
                    introduction = model.Introduction,
                    description = model.Description,
                    sort = model.Sort,
                    islock = model.Islock,
                    isdel = model.Isdel,
                    language = model.Language,
                    levecount = model.Levecount,
                    canDel = model.CanDel,
                    canAddChild = model.CanAddChild,
                    linkurl = model.Linkurl,
                    isCanEdit = model.IsCanEdit
                };
                // The stored record is loaded to compare levecount and isdel and to carry over
                // deltime and del_uid. The entity that is saved is otherwise built entirely from
                // the model.
                Site_InfoInfo infooldInfo = Site_Info.GetById(info.id);
                if (infooldInfo == null)
                {
                    return PromptView("信息不存在");
                }
                //验证是否提交父类ID是否和本身ID相同，相同则提示错误
                if (info.father_id == infooldInfo.id)
                {
                    // A record cannot be its own parent. The check compares the posted father_id
                    // with the stored id.
                    return PromptView("验证失败，父类ID不能相同");
                }


                //如果修改了级别数，则所有的子类删除,父类不能修改级别师
                if (infooldInfo.levecount != info.levecount)
                {
                    // DelByFatherId runs with the record's own id, before UpdateByAdmin, whenever
                    // the posted levecount differs from the stored one.
                    Site_Info.DelByFatherId(infooldInfo.id);
                }




                //更新了isdel字段的话，则必须删除时间不等于原来的
                if (infooldInfo.isdel != info.isdel)
                {
                    // Example: a stored isdel of 0 posted as 1 stamps deltime with now and del_uid
                    // with the current admin. Posting the same isdel keeps the stored deltime and
                    // del_uid.
                    info.deltime = DateTime.Now;
                    info.del_uid = WorkContext.Uid;
                }
                else
                {
                    info.deltime = infooldInfo.deltime;
                    info.del_uid = infooldInfo.del_uid;
                }

                // A record with father_id 0 is at the top, with levelcode 0.
                if (info.father_id == 0)
                {
                    info.levelcode = 0;
                }
                else
                {
                    // The parent's levelcode is read directly from its site_info row through
                    // SelectObjFild and increased by one. The result is cast to int, so the parent
                    // row must exist. Example: a parent at levelcode 1 gives 2.
                    info.levelcode = (int)ServicesHelper.SelectObjFild("site_info", "levelcode", " and id=" + info.father_id) + 1;
                }

                Site_Info.UpdateByAdmin(info);
                return PromptView("编辑成功");
            }
            else
            {
                return PromptView("验证失败");
            }
        }

        /// <summary>
        /// 栏目信息删除
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult site_infoSystemDel(int id = -1)
        {
            if (id < 1)
            {
                return PromptView("ID不存在");
            }
            // System records are deleted through DelBaseById, not through the DelById used by
            // site_infoDel.
            if (Site_Info.DelBaseById(id))
            {
                return PromptView("删除成功");
            }
            else
            {
                return PromptView("删除失败");
            }
        }

        /// <summary>
        /// 系统栏目信息管理
        /// </summary>
        /// <returns></returns>
        public ActionResult site_infoSystemList(int pageSize = 20, int pageNumber = 1)
        {
            return View();
        }
        #endregion
        #region 栏目模型管理

        /// <summary>
        /// 栏目模型添加
        /// </summary>
        /// <returns></returns>
        public ActionResult site_infoediteAdd()
        {
            Load();
            return View();
        }
        [HttpPost]
        public ActionResult site_infoediteAdd(Site_InfoediteAddModel model)
        {
            if (ModelState.IsValid)
            {
                // The template record stores which fields a form shows. Each isshow* value is
                // copied unchanged from the model.
                Site_InfoediteInfo info = new Site_InfoediteInfo
                {
                    number = model.Number,
                    isshowabstract = model.Isshowabstract,
                    isshowtags = model.Isshowtags,
                    isshowvideo = model.Isshowvideo,
                    isshowaudio = model.Isshowaudio,
                    isshowbannerimg = model.Isshowbannerimg,
                    isshowlistimg = model.Isshowlistimg,
                    isshowlevelcode = model.Isshowlevelcode,
                    isshowdescription = model.Isshowdescription,
                    isshowlanguage = model.Isshowlanguage,
                    name = model.Name,
                };
                Site_Infoedite.Insert(info);
                return PromptView("添加成功");
            }
            else
            {
                Load();
                return View(model);
            }
        }

        /// <summary>
        /// 栏目模型编辑
        /// </summary>
        /// <returns></returns>
        public ActionResult site_infoediteEdit(int id = -1)
        {
            if (id < 1)
            {
                return PromptView("ID不存在");
            }
            Site_InfoediteInfo info = Site_Infoedite.GetById(id);
            if (info == null)
            {
                return PromptView("信息不存在");
            }
            Site_InfoediteEditModel model = new Site_InfoediteEditModel
            {
                Id = info.id,
                Number = info.number,
                Isshowabstract = info.isshowabstract,
                Isshowtags = info.isshowtags,
                Isshowvideo = info.isshowvideo,
                Isshowaudio = info.isshowaudio,
                Isshowbannerimg = info.isshowbannerimg,
                Isshowlistimg = info.isshowlistimg,
                Isshowlevelcode = info.isshowlevelcode,
                Isshowdescription = info.isshowdescription,
                Isshowlanguage = info.isshowlanguage,
                Name = info.name,
            };

            Load();
            return View(model);
        }
        [HttpPost]
        public ActionResult site_infoediteEdit(Site_InfoediteEditModel model)
        {
            if (ModelState.IsValid)
            {
                // The edit trims Number and Name before saving. The add action stores them as
                // posted.
                Site_InfoediteInfo info = new Site_InfoediteInfo
                {
                    id = model.Id,
                    number = model.Number.Trim(),
                    isshowabstract = model.Isshowabstract,
                    isshowtags = model.Isshowtags,
                    isshowvideo = model.Isshowvideo,
                    isshowaudio = model.Isshowaudio,
                    isshowbannerimg = model.Isshowbannerimg,
                    isshowlistimg = model.Isshowlistimg,
                    isshowlevelcode = model.Isshowlevelcode,
                    isshowdescription = model.Isshowdescription,
                    isshowlanguage = model.Isshowlanguage,
                    name = model.Name.Trim(),
                };

                Site_Infoedite.Update(info);
                return PromptView("编辑成功");
            }
            else
            {
                return PromptView("编辑失败");
            }

        }

        /// <summary>
        /// 栏目模型删除
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult site_infoediteDel(int id = -1)
        {
            if (id < 1)
            {
                return PromptView("ID不存在");
            }
            if (Site_Infoedite.DelById(id))
            {
                return PromptView("删除成功");
            }
            else
            {
                return PromptView("删除失败");
            }

        }

        /// <summary>
        /// 栏目模型管理
        /// </summary>
        /// <returns></returns>
        public ActionResult site_infoediteList(int pageSize = 20, int pageNumber = 1)
        {
            // Paging happens on the server side here, as in site_linktypeList, and the PageModel
            // is built from the returned values.
            PageListInfo pageListInfo = new PageListInfo();
            pageListInfo.pageIndex = pageNumber;
            pageListInfo.pageSize = pageSize;

            pageListInfo = Site_Infoedite.GetPageList(pageListInfo);

            ViewData["pageListInfo"] = pageListInfo;

            PageModel pm = new PageModel(pageListInfo.pageSize, pageListInfo.pageIndex, pageListInfo.ret_AllCount);
            ViewData["pageModel"] = pm;


            return View();
        }


        #endregion

        /// <summary>
        /// 留言管理 留言信息存放在message 表中，但是对应在留言管理中进行添加编辑。 
        /// 
        /// </summary>
        /// <returns></returns>
        public ActionResult site_messageAdd()
        {
            Load();
            return View();
        }
        [HttpPost]
        public ActionResult site_messageAdd(Site_MessageAddModel model)
        {
            if (ModelState.IsValid)
            {
                // The message id comes from RandomHelper.GetId, and createtime is set to now. The
                // remaining fields come from the model.
                Site_MessageInfo messageInfo = new Site_MessageInfo
                {
                    id = RandomHelper.GetId(),
                    title = model.Title,
                    createtime = DateTime.Now,
                    contents = model.Contents,
                    userName = model.Username,
                    email = model.Email,
                    phone = model.Phone,
                    islook = model.Islook,
                    source = model.Source,
                };

                Site_Message.Insert(messageInfo);
                return PromptView("添加成功");

            }
            else
            {
                Load();
                return View(model);
            }
        }
        public ActionResult site_messageInfo(long id = -1)
        {
            if (id < 1)
            {
                return PromptView("ID不存在");
            }
            Site_MessageInfo messageInfo = Site_Message.GetById(id);
            if (messageInfo == null)
            {
                return PromptView("信息不存在");
            }
            return View(messageInfo);
        }


        public ActionResult site_messageEdit(long id = -1)
        {
            if (id < 1)
            {
                return PromptView("ID不存在");
            }
            Site_MessageInfo messageInfo = Site_Message.GetById(id);
            if (messageInfo == null)
            {
                return PromptView("信息不存在");
            }
          
            return View(messageInfo);
        }
        [HttpPost]
        public ActionResult site_messageEdit(Site_MessageEditModel model)
        {
            if (ModelState.IsValid)
            {
                // The edit builds a fresh entity from the model. createtime is not assigned on it.
                Site_MessageInfo messageInfo = new Site_MessageInfo
                {
                    id = model.Id,
                    title = model.Title,
                    contents = model.Contents,
                    userName = model.Username,
                    email = model.Email,
                    phone = model.Phone,
                    islook = model.Islook,
                    source = model.Source,
                };
                Site_Message.Update(messageInfo);
                return PromptView("编辑成功");
            }
            else
            {
                return PromptView("编辑失败");
            }
        }

        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult site_messageDel(long id = -1)
        {
            if (id < 1)
            {
                return PromptView("ID不存在", (int)ReturnStatusCode.Fail);
            }
            if (Site_Message.DelById(id))
            {
             
                // A successful delete replies through PromptViewSucess. Ids below 1 and failed
                // deletes reply with Fail prompts.
                return PromptViewSucess("删除成功");
            }
            else
            {
                return PromptView("删除失败", (int)ReturnStatusCode.Fail);
            }
        }


        /// <summary>
        /// 留言管理
        /// </summary>
        /// <returns></returns>
        public ActionResult site_messageList(string pageAction = "")
        {
            if (WebHelper.IsPost())
            {

                if (pageAction == "getpage")
                {
                    PageListInfo pageListInfo = new PageListInfo();
                    pageListInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                    pageListInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
                    pageListInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                    // Messages are paged with a keyword filter. GetPageList is called without a
                    // pageSource tag.
                    pageListInfo = Site_Message.GetPageList(pageListInfo);
                    PageResultInfoWithDataAndTotal<int, string, int, System.Data.DataTable> resultData = new PageResultInfoWithDataAndTotal<int, string, int, System.Data.DataTable>((int)ReturnStatusCode.Success, "sucesss", pageListInfo.ret_AllCount, pageListInfo.ret_Table);
                    pageListInfo = null;
                    return Json(resultData);
                }
                else
                {
                    return Json(new PageResultInfo<int, string>((int)ReturnStatusCode.SystemError, "未知错误"));
                }
            }
            else
            {
                return View();
            }
        }


        #region 导航管理

        /// <summary>
        /// 导航管理
        /// </summary>
        /// <returns></returns>
        public ActionResult site_navsList(string pageAction = "")
        {
            if (WebHelper.IsPost())
            {

                if (pageAction == "getpage")
                {
                    PageListInfo pageListInfo = new PageListInfo();
                    pageListInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                    pageListInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
                    // attrgroupid is passed as -1 when absent and keyword as "". Both go into
                    // whereKey for Site_Navs.GetPageList.
                    pageListInfo.whereKey["attrgroupid"] = WebHelper.GetFormLong("attrgroupid", -1);
                    pageListInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword", "");
                    pageListInfo.pageSource = "/admin/site/site_navslist";
                    pageListInfo = Site_Navs.GetPageList(pageListInfo);
                    PageResultInfoWithDataAndTotal<int, string, int, System.Data.DataTable> resultData = new PageResultInfoWithDataAndTotal<int, string, int, System.Data.DataTable>((int)ReturnStatusCode.Success, "sucesss", pageListInfo.ret_AllCount, pageListInfo.ret_Table);
                    pageListInfo = null;
                    return Json(resultData);
                }
                else
                {
                    return Json(new PageResultInfo<int, string>((int)ReturnStatusCode.SystemError, "未知错误"));
                }

            }
            else
            {
                return View();
            }
        }





        /// <summary>
        /// 导航添加
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        public ActionResult site_navsAdd()
        {
            // site_navsLoad puts the full nav list into ViewData for the parent choice, and Load
            // fills the rest of the view data.
            site_navsLoad();
            Load();
            
            return View();
        }
        [HttpPost]
        public ActionResult site_navsAdd(string pageAction = "")
        {
            NavInfo navInfo = new NavInfo();
            // The nav id comes from RandomHelper.GetId. Pid defaults to 0, and Target and
            // DisplayOrder to 0.
            navInfo.Id = RandomHelper.GetId();
            navInfo.Pid = WebHelper.GetFormLong("Pid", 0);
            navInfo.Name = WebHelper.GetFormString("Name");
            navInfo.Title = WebHelper.GetFormString("Title");
            navInfo.Url = WebHelper.GetFormString("Url");
            navInfo.Target = WebHelper.GetFormInt("Target", 0);
            navInfo.DisplayOrder = WebHelper.GetFormInt("DisplayOrder", 0);

            // A non-zero Pid must name an existing nav. Pid 0 needs no lookup.
            if (navInfo.Pid != 0)
            {
                if (Site_Navs.GetNavById(navInfo.Pid) == null)
                {

                    return PromptView("父导航不存在", (int)ReturnStatusCode.Fail);

                }
            }
            Site_Navs.CreateNav(navInfo);
            AddAdminOperateLog("添加导航", "添加导航,导航为:" + navInfo.Name);
            return PromptView("导航添加成功", (int)ReturnStatusCode.Success);

          

        }

        /// <summary>
        /// 导航编辑
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpGet]
        public ActionResult site_navsEdit(long id = -1)
        {

            site_navsLoad();
            NavInfo navInfo = Site_Navs.GetNavById(id);
            if (navInfo == null)
            {
                return PromptView("导航不存在");
            }

            return View(navInfo);
        }
        [HttpPost]
        public ActionResult site_navsEdit(string pageAciton = "", long id = -1)
        {
            NavInfo navInfo = Site_Navs.GetNavById(id);
            if (navInfo == null)
            {
                return PromptView("导航不存在");
            }
            navInfo.Pid = WebHelper.GetFormLong("Pid", 0);
            navInfo.Name = WebHelper.GetFormString("Name");
            navInfo.Title = WebHelper.GetFormString("Title");
            navInfo.Url = WebHelper.GetFormString("Url");
            navInfo.Target = WebHelper.GetFormInt("Target", 0);
            navInfo.DisplayOrder = WebHelper.GetFormInt("DisplayOrder", 0);
            // oldPid is read from a form field as an int and goes to UpdateNav together with the
            // changed entity.
            int oldPid = WebHelper.GetFormInt("oldPid", 0);

            // Three checks protect the new parent: it is not the nav itself, it exists, and it is
            // not one of the nav's own descendants as GetSubNavList returns them. Example: nav 4
            // with child 7 cannot be moved under 7, because 7 appears in that list.
            if (navInfo.Pid == navInfo.Id)
            {
                return PromptView("不能将自己作为父导航", (int)ReturnStatusCode.Fail);

            }
            if (navInfo.Pid != 0)
            {
                if (Site_Navs.GetNavById(navInfo.Pid) == null)
                {
                    return PromptView("父导航不存在", (int)ReturnStatusCode.Fail);
                }
                if (Site_Navs.GetSubNavList(navInfo.Id).FindIndex(x => x.Id == navInfo.Pid) != -1)
                {
                    return PromptView("不能将导航调整到自己子导航下", (int)ReturnStatusCode.Fail);
                }
            }
            // The save goes through Site_AdminNavs.UpdateNav with the previous parent id. The log
            // and the success prompt follow without reading a result.
            Site_AdminNavs.UpdateNav(navInfo, oldPid);
            AddAdminOperateLog("修改导航", "修改导航,导航ID为:" + id);
            return PromptView("导航修改成功", (int)ReturnStatusCode.Success);

        }

        /// <summary>
        /// 删除导航
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult site_navsDel(long id = -1)
        {
            // DeleteNavById returns an int. Only 0 is treated as failure, and every other value
            // leads to the log entry and the success prompt.
            int ret = Site_Navs.DeleteNavById(id);
            //如果为0 ，则表示含有子导航
            if (ret == 0)
            {
                return PromptView("删除失败，请先删除此导航下的子导航", (int)ReturnStatusCode.Fail);
            }
            //删除成功
            AddAdminOperateLog("删除导航", "删除导航,导航ID为:" + id);
            return PromptView("导航删除成功", (int)ReturnStatusCode.Success);

        }



        private void site_navsLoad()
        {
            // The nav list is stored under "navList" for the add and edit forms.
            ViewData["navList"] = Site_Navs.GetNavList();
        }

        /// <summary>
        /// 判断虚拟路径映射后是否位于指定目录下
        /// </summary>
        private static bool IsPathUnder(string virtualPath, string folder)
        {
            // A null or empty path is never under any folder, so callers can pass optional form
            // values directly.
            if (string.IsNullOrEmpty(virtualPath))
                return false;
            // Both the folder and the candidate are mapped to physical paths and normalised with
            // Path.GetFullPath, which resolves "." and ".." segments before they are compared.
            string root = System.IO.Path.GetFullPath(FileHelper.GetMapPath(folder));
            // A separator is appended to the root, so the folder "/upload/" cannot match a sibling
            // such as "/uploads".
            if (!root.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                root += System.IO.Path.DirectorySeparatorChar;
            string full = System.IO.Path.GetFullPath(FileHelper.GetMapPath(virtualPath));
            // The comparison is ordinal and case-insensitive. Example: "/upload/news/a.jpg" with
            // folder "/upload/" is true, while "/upload/../a.jpg" normalises to a file directly in
            // the mapped root and is false. With folder "/", any path that maps inside the mapped
            // root is accepted.
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
     
        #endregion

	[HttpGet]
	public ActionResult site_newsGetFileSelect(int T, long newsId = 0)
        {
            // This is the GET counterpart of the POST site_newsGetFileSelect. It renders the
            // picker view with T in ViewData["Type"] and newsId in ViewData["newsid"].
            ViewData["Type"] = T;
            ViewData["newsid"] = newsId;
            return View();
        }
}
}
