/*
 * Serves the admin pages and JSON endpoints for six sets of reference data: positions,
 * professional fields, industry categories, dictionary entries, units and unit conversions. Most
 * sets follow one cycle: GET actions render a detail, add or edit view; POST actions read form
 * fields through WebHelper, check lengths and pass an entity to the matching static service such
 * as Basic_Position or Basic_Unit; and a list action returns its page on GET or, on a POST with
 * pageAction "getpage", a JSON page of rows. The dictionary, unit and conversion add actions can
 * also bulk-insert rows read from a spreadsheet, whose path MapImportPath first confines to the
 * site root. Lookup lists that the add and edit forms need are served by extra pageAction values
 * on those same POST actions.
 */
using Microsoft.AspNetCore.Mvc;
using Ralvovo.Core;
using Ralvovo.Model.Basic;
using static Ralvovo.Model.GlobalVariable;
using Ralvovo.Services;
using Ralvovo.Services.Basic;
using Ralvovo.Web.Framework;
using System;
using System.Collections.Generic;
using System.Data;

namespace Ralvovo.Web.Areas.Admin.Controllers
{
    /// <summary>
    /// 基础资料
    /// </summary>
    [Area("Admin")]
    public class BasicController : BaseAdminController
    {

        #region 职位信息相关

        /// <summary>
        /// 职位信息详情
        /// </summary>
        /// <returns></returns>
        public ActionResult basic_positionInfo(long id = -1)
        {
            // The id defaults to -1 when the request carries none, so a missing id and any id
            // below 1 both show the "ID不存在" prompt without touching the database.
            if (id < 1)
            {
                return PromptView("ID不存在");
            }

            //获取实体对像
            Basic_PositionInfo model = Basic_Position.GetById(id);
            // A null from GetById means no stored row has this id; that case shows a prompt page,
            // and otherwise the entity becomes the view's model.
            if (model == null)
            {
                return PromptView("信息不存在");
            }
            return View(model);
        }


        /// <summary>
        /// 添加职位信息
        /// </summary>
        /// <returns></returns>
        public ActionResult basic_positionAdd()
        {
            // base.Load() runs before the empty add form is rendered; the detail and edit pages do
            // not call it.
            base.Load();
            return View();
        }

        /// <summary>
        /// 添加职位信息
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public ActionResult basic_positionAdd(string action = "add")
        {
            // The action parameter is never read in the body; it gives this POST overload a
            // signature distinct from the parameterless GET one. The entity is filled from the
            // form first, and validation runs on the filled entity afterwards.
            Basic_PositionInfo model = new Basic_PositionInfo();
            // The id comes from RandomHelper.GetId and not from the form, and createtime is the
            // server's local time, so neither can be set by the posted data.
            model.id = RandomHelper.GetId();
            model.sn = WebHelper.GetFormString("sn");
            model.title = WebHelper.GetFormString("title");
            model.subtitle = WebHelper.GetFormString("subtitle");
            model.createtime = DateTime.Now;
            model.sort = WebHelper.GetFormInt("sort");
            model.adduid = WorkContext.Uid;

            // Only sn is required here; an empty title or subtitle passes through to the length
            // check.
            if (string.IsNullOrEmpty(model.sn))
            {
                return Json(new { status = (int)ReturnStatusCode.Fail, msg = "不能为空" });
            }
            // Lengths count UTF-16 chars: a 51-character sn or a 201-character title returns
            // "字符超出", and a character outside the Basic Multilingual Plane counts as two.
            if (model.sn.Length > 50 || model.title.Length > 200 || model.subtitle.Length > 200)
            {
                return Json(new { status = (int)ReturnStatusCode.Fail, msg = "字符超出" });
            }
            // Insert returns a count; any value above zero is reported as "添加成功", and zero or less
            // as "添加失败".
            if (Basic_Position.Insert(model) > 0)
            {
                return Json(new { status = (int)ReturnStatusCode.Success, msg = "添加成功" });
            }
            return Json(new { status = (int)ReturnStatusCode.Fail, msg = "添加失败" });
        }

        /// <summary>
        /// 修改职位信息
        /// </summary>
        /// <returns></returns>
        public ActionResult basic_positionEdit(long id = -1)
        {
            if (id < 1)
            {
                return PromptView("ID不存在");
            }

            //获取实体对像
            Basic_PositionInfo model = Basic_Position.GetById(id);
            if (model == null)
            {
                return PromptView("信息不存在");
            }
            return View(model);
        }

        /// <summary>
        /// This POST takes the id from the posted form, not the route, and overwrites sn, title,
        /// subtitle, sort and adduid on the loaded entity while createtime keeps its stored value.
        /// Not-found and over-length cases answer with JSON, whereas the Update outcome is reported
        /// through PromptView with a status code.
        /// </summary>
        [HttpPost]
        public ActionResult basic_positionEdit()
        {
            long id = WebHelper.GetFormLong("id");

            Basic_PositionInfo model = Basic_Position.GetById(id);
            if (model == null)
            {
                return Json(new { status = (int)ReturnStatusCode.Fail, msg = "数据不存在" });
            }

            model.sn = WebHelper.GetFormString("sn");
            model.title = WebHelper.GetFormString("title");
            model.subtitle = WebHelper.GetFormString("subtitle");
            model.sort = WebHelper.GetFormInt("sort");
            // adduid is replaced by the editing user's Uid, so after an edit it holds the last
            // editor rather than the creator.
            model.adduid = WorkContext.Uid;

            // The same upper bounds as on add apply on edit: sn 50, title 200, subtitle 200
            // characters.
            if (model.sn.Length > 50 || model.title.Length > 200 || model.subtitle.Length > 200)
            {
                return Json(new { status = (int)ReturnStatusCode.Fail, msg = "字符超出" });
            }

            // Update returns a bool, and that result alone chooses between the success and failure
            // prompt.
            if (Basic_Position.Update(model) == true)
            {
                return PromptView("编辑成功", (int)ReturnStatusCode.Success);
            }
            else
            {
                return PromptView("编辑失败", (int)ReturnStatusCode.Fail);
            }
        }


        /// <summary>
        /// 删除职位信息
        /// </summary>
        /// <returns></returns>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult basic_positionDel(long id = -1)
        {

            // The attributes accept only POST and require a valid antiforgery token, which the
            // framework checks before this body runs. An id below 1, including the -1 default, is
            // refused here before DelById is reached.
            if (id < 1)
            {
                return PromptView("ID不存在", (int)ReturnStatusCode.Fail);
            }
            //删除相应数据       
            if (Basic_Position.DelById(id) == true)
            {
                return PromptView("删除成功", (int)ReturnStatusCode.Success);
            }
            else
            {
                return PromptView("删除失败", (int)ReturnStatusCode.Fail);
            }
        }

        /// <summary>
        /// 职位信息列表
        /// </summary>
        /// <returns></returns>
        public ActionResult basic_positionList(string pageAction = "")
        {
            // A GET renders the list page. Any POST is treated as a data request, and only
            // pageAction "getpage" is served; every other value gets the UnknownError JSON.
            if (WebHelper.IsPost())
            {
                if (pageAction == "getpage")
                {
                    //分页数据
                    PageListInfo pageListInfo = new PageListInfo();
                    // pageIndex falls back to 1 and pageSize to 20 when the form lacks them; for
                    // example, posting pageIndex=3 with no pageSize asks for page 3 with 20 rows
                    // per page. The keyword filter goes into whereKey and pageSource carries this
                    // list's name into GetPageList.
                    pageListInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                    pageListInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);

                    pageListInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                    pageListInfo.pageSource = "basic_positionList";
                    // GetPageList returns the filled PageListInfo; its ret_AllCount becomes
                    // totalCount and its ret_Table becomes list in the JSON below.
                    pageListInfo = Basic_Position.GetPageList(pageListInfo);



                    var jsondata = new { status = (int)ReturnStatusCode.Success, msg = "sucesss", totalCount = pageListInfo.ret_AllCount, list = pageListInfo.ret_Table };
                    // Setting the local to null only drops this reference; the anonymous object
                    // already built still holds the count and table it read.
                    pageListInfo = null;

                    return Json(jsondata);
                }
                else
                {
                    return Json(new { status = (int)ReturnStatusCode.UnknownError, msg = "未知错误" });
                }
            }

            return View();
        }

        #endregion

        #region 专业信息相关

        /// <summary>
        /// 专业信息详情
        /// </summary>
        /// <returns></returns>
        public ActionResult basic_professionalInfo(long id = -1)
        {
            // Same guard as the position detail: ids below 1, including the -1 default, stop here
            // with a prompt.
            if (id < 1)
            {
                return PromptView("ID不存在");
            }

            //获取实体对像
            Basic_ProfessionalInfo model = Basic_Professional.GetById(id);
            // A null from Basic_Professional.GetById shows "信息不存在" instead of rendering the view
            // with no model.
            if (model == null)
            {
                return PromptView("信息不存在");
            }
            return View(model);
        }


        /// <summary>
        /// 添加专业信息
        /// </summary>
        /// <returns></returns>
        public ActionResult basic_professionalAdd()
        {
            // base.Load() is called before the add form view, as in the position add page.
            base.Load();
            return View();
        }

        /// <summary>
        /// 添加专业信息
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public ActionResult basic_professionalAdd(string action = "add")
        {
            // The unused action parameter only separates this POST overload from the GET one. id,
            // createtime and adduid are set on the server; sn, title, subtitle and sort come from
            // the form.
            Basic_ProfessionalInfo model = new Basic_ProfessionalInfo();
            model.id = RandomHelper.GetId();
            model.sn = WebHelper.GetFormString("sn");
            model.title = WebHelper.GetFormString("title");
            model.subtitle = WebHelper.GetFormString("subtitle");
            model.createtime = DateTime.Now;
            model.sort = WebHelper.GetFormInt("sort");
            model.adduid = WorkContext.Uid;

            // sn is the one required field; title and subtitle may be empty strings.
            if (string.IsNullOrEmpty(model.sn))
            {
                return Json(new { status = (int)ReturnStatusCode.Fail, msg = "不能为空" });
            }
            // Limits are sn 50, title 200 and subtitle 200 UTF-16 chars; a 200-character title
            // passes and 201 fails.
            if (model.sn.Length > 50 || model.title.Length > 200 || model.subtitle.Length > 200)
            {
                return Json(new { status = (int)ReturnStatusCode.Fail, msg = "字符超出" });
            }
            // Insert must report more than zero affected rows for the add to count as successful.
            if (Basic_Professional.Insert(model) > 0)
            {
                return Json(new { status = (int)ReturnStatusCode.Success, msg = "添加成功" });
            }
            return Json(new { status = (int)ReturnStatusCode.Fail, msg = "添加失败" });
        }

        /// <summary>
        /// 修改专业信息
        /// </summary>
        /// <returns></returns>
        public ActionResult basic_professionalEdit(long id = -1)
        {
            if (id < 1)
            {
                return PromptView("ID不存在");
            }

            //获取实体对像
            Basic_ProfessionalInfo model = Basic_Professional.GetById(id);
            if (model == null)
            {
                return PromptView("信息不存在");
            }
            return View(model);
        }

        /// <summary>
        /// The id is read from the form; a value with no stored row gets the "数据不存在" JSON before
        /// any field is changed.
        /// </summary>
        [HttpPost]
        public ActionResult basic_professionalEdit()
        {
            long id = WebHelper.GetFormLong("id");

            Basic_ProfessionalInfo model = Basic_Professional.GetById(id);
            if (model == null)
            {
                return Json(new { status = (int)ReturnStatusCode.Fail, msg = "数据不存在" });
            }

            model.sn = WebHelper.GetFormString("sn");
            model.title = WebHelper.GetFormString("title");
            model.subtitle = WebHelper.GetFormString("subtitle");
            model.sort = WebHelper.GetFormInt("sort");
            // adduid is overwritten with the current Uid on each edit, while createtime is left as
            // stored.
            model.adduid = WorkContext.Uid;

            // Only upper bounds are checked here, matching the add action's limits.
            if (model.sn.Length > 50 || model.title.Length > 200 || model.subtitle.Length > 200)
            {
                return Json(new { status = (int)ReturnStatusCode.Fail, msg = "字符超出" });
            }

            // The bool from Update picks the prompt text and the ReturnStatusCode passed to
            // PromptView.
            if (Basic_Professional.Update(model) == true)
            {
                return PromptView("编辑成功", (int)ReturnStatusCode.Success);
            }
            else
            {
                return PromptView("编辑失败", (int)ReturnStatusCode.Fail);
            }
        }


        /// <summary>
        /// 删除专业信息
        /// </summary>
        /// <returns></returns>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult basic_professionalDel(long id = -1)
        {

            // Guarded by POST-only and antiforgery checks; ids below 1 are refused before DelById
            // runs, and DelById's bool decides the prompt.
            if (id < 1)
            {
                return PromptView("ID不存在", (int)ReturnStatusCode.Fail);
            }
            //删除相应数据       
            if (Basic_Professional.DelById(id) == true)
            {
                return PromptView("删除成功", (int)ReturnStatusCode.Success);
            }
            else
            {
                return PromptView("删除失败", (int)ReturnStatusCode.Fail);
            }
        }

        /// <summary>
        /// 专业信息列表
        /// </summary>
        /// <returns></returns>
        public ActionResult basic_professionalList(string pageAction = "")
        {
            // GET renders the page; a POST answers with JSON, paged data for "getpage" and
            // UnknownError for any other pageAction.
            if (WebHelper.IsPost())
            {
                if (pageAction == "getpage")
                {
                    //分页数据
                    PageListInfo pageListInfo = new PageListInfo();
                    // Page number defaults to 1 and page size to 20; pageSource
                    // "basic_professionalList" and the keyword reach GetPageList through
                    // PageListInfo.
                    pageListInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                    pageListInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);

                    pageListInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                    pageListInfo.pageSource = "basic_professionalList";
                    // The returned object supplies ret_AllCount as totalCount and ret_Table as the
                    // rows sent to the client.
                    pageListInfo = Basic_Professional.GetPageList(pageListInfo);



                    var jsondata = new { status = (int)ReturnStatusCode.Success, msg = "sucesss", totalCount = pageListInfo.ret_AllCount, list = pageListInfo.ret_Table };
                    pageListInfo = null;

                    return Json(jsondata);
                }
                else
                {
                    return Json(new { status = (int)ReturnStatusCode.UnknownError, msg = "未知错误" });
                }
            }

            return View();
        }

        #endregion

        #region 行业分类相关


        /// <summary>
        /// 添加行业分类
        /// </summary>
        /// <returns></returns>
        public ActionResult basic_industryAdd()
        {
            // Industry categories have no detail action; the add form is rendered after
            // base.Load().
            base.Load();
            return View();
        }

        /// <summary>
        /// 添加行业分类
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public ActionResult basic_industryAdd(string pageAction = "add")
        {
            // pageAction "getfatheridpage" returns a JSON page of industries for choosing fatherid
            // instead of adding anything. whereKey gets a fatherid value of 0 alongside the
            // keyword, and pageSource stays unset, unlike in basic_industryList.
            if (pageAction == "getfatheridpage")
            {
                //分页数据
                PageListInfo pageListInfo = new PageListInfo();
                pageListInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                pageListInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);

                pageListInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                pageListInfo.whereKey["fatherid"] = 0;
                pageListInfo = Basic_Industry.GetPageList(pageListInfo);

                // status here is the ReturnStatusCode value itself rather than an int cast, so its
                // JSON form follows the serializer's enum settings.
                var jsondata = new { status = ReturnStatusCode.Success, msg = "sucesss", totalCount = pageListInfo.ret_AllCount, list = pageListInfo.ret_Table };
                pageListInfo = null;

                return Json(jsondata);
            }
            // Any other pageAction, including the default "add", creates a new category from the
            // form.
            Basic_IndustryInfo model = new Basic_IndustryInfo();
            
            model.id = RandomHelper.GetId();
            model.fatherid = WebHelper.GetFormLong("fatherid");            
            // sn is produced by Basic_Industry.GenerateNo and never read from the form, so the
            // emptiness check below tests the generated number and the 30-character limit bounds
            // it as well.
            model.sn = Basic_Industry.GenerateNo();
            model.title = WebHelper.GetFormString("title");
            model.subtitle = WebHelper.GetFormString("subtitle");
            model.listimg = WebHelper.GetFormString("listimg");
            model.adduid = WorkContext.Uid;            
            model.addtime = DateTime.Now;
            model.sort = WebHelper.GetFormInt("sort");

            // An empty sn here can only come from GenerateNo, since the form has no say in it.
            if (string.IsNullOrEmpty(model.sn))
            {
                return Json(new { status = (int)ReturnStatusCode.Fail, msg = "不能为空" });
            }
            // Industry limits: sn and title 30, subtitle 800, listimg 150 characters; a
            // 31-character title returns "字符超出".
            if (model.sn.Length > 30 || model.title.Length > 30 || model.subtitle.Length > 800 || model.listimg.Length > 150)
            {
                return Json(new { status = (int)ReturnStatusCode.Fail, msg = "字符超出" });
            }
            // Insert's count must be above zero for "添加成功"; zero or less yields "添加失败".
            if (Basic_Industry.Insert(model) > 0)
            {
                return Json(new { status = (int)ReturnStatusCode.Success, msg = "添加成功" });
            }
            return Json(new { status = (int)ReturnStatusCode.Fail, msg = "添加失败" });
        }

        /// <summary>
        /// 修改行业分类
        /// </summary>
        /// <returns></returns>
        public ActionResult basic_industryEdit(long id = -1)
        {
            // Ids below 1, including the -1 default, show "ID不存在" without a lookup.
            if (id < 1)
            {
                return PromptView("ID不存在");
            }

            //获取实体对像
            Basic_IndustryFullInfo model = Basic_Industry.GetFullById(id);
            // The edit page loads the fuller Basic_IndustryFullInfo through GetFullById, while the
            // POST below works on the plain entity from GetById.
            if (model == null)
            {
                return PromptView("信息不存在");
            }
            return View(model);
        }

        /// <summary>
        /// The POST handles the same "getfatheridpage" lookup as the add action, with fatherid 0
        /// and no pageSource, before treating the request as a save.
        /// </summary>
        [HttpPost]
        public ActionResult basic_industryEdit(string pageAction = "")
        {
            if (pageAction == "getfatheridpage")
            {
                //分页数据
                PageListInfo pageListInfo = new PageListInfo();
                pageListInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                pageListInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);

                pageListInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                pageListInfo.whereKey["fatherid"] = 0;
                pageListInfo = Basic_Industry.GetPageList(pageListInfo);

                var jsondata = new { status = ReturnStatusCode.Success, msg = "sucesss", totalCount = pageListInfo.ret_AllCount, list = pageListInfo.ret_Table };
                pageListInfo = null;

                return Json(jsondata);
            }
            // The new entity only holds the posted id; GetById then replaces it with the stored
            // row, or with null when no row exists.
            Basic_IndustryInfo model = new Basic_IndustryInfo();
            model.id = WebHelper.GetFormLong("id");
            model = Basic_Industry.GetById(model.id);
            if (model == null)
            {
                return Json(new { status = (int)ReturnStatusCode.Fail, msg = "数据不存在" });
            }

            // fatherid, title, subtitle, listimg and sort are overwritten from the form; sn,
            // adduid and addtime keep their stored values.
            model.fatherid = WebHelper.GetFormLong("fatherid");            
            model.title = WebHelper.GetFormString("title");
            model.subtitle = WebHelper.GetFormString("subtitle");
            model.listimg = WebHelper.GetFormString("listimg");
            model.sort = WebHelper.GetFormInt("sort");

            // The stored sn still passes through the 30-character check alongside the edited
            // fields.
            if (model.sn.Length > 30 || model.title.Length > 30 || model.subtitle.Length > 800 || model.listimg.Length > 150)
            {
                return Json(new { status = (int)ReturnStatusCode.Fail, msg = "字符超出" });
            }

            // Update's bool picks the success or failure prompt.
            if (Basic_Industry.Update(model) == true)
            {
                return PromptView("编辑成功", (int)ReturnStatusCode.Success);
            }
            else
            {
                return PromptView("编辑失败", (int)ReturnStatusCode.Fail);
            }
        }


        /// <summary>
        /// 删除行业分类
        /// </summary>
        /// <returns></returns>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult basic_industryDel(long id = -1)
        {

            // POST-only with an antiforgery token; ids below 1 never reach DelById.
            if (id < 1)
            {
                return PromptView("ID不存在", (int)ReturnStatusCode.Fail);
            }
            //删除相应数据       
            if (Basic_Industry.DelById(id) == true)
            {
                return PromptView("删除成功", (int)ReturnStatusCode.Success);
            }
            else
            {
                return PromptView("删除失败", (int)ReturnStatusCode.Fail);
            }
        }

        /// <summary>
        /// 行业分类列表
        /// </summary>
        /// <returns></returns>
        public ActionResult basic_industryList(string pageAction = "")
        {
            // A GET renders the page; POSTs return JSON, with "getpage" paging through industries
            // and any other value giving UnknownError.
            if (WebHelper.IsPost())
            {
                if (pageAction == "getpage")
                {
                    //分页数据
                    PageListInfo pageListInfo = new PageListInfo();
                    pageListInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                    pageListInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);

                    pageListInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                    // pageSource "basic_industryList" is set here, unlike the fatherid lookups,
                    // which leave it empty; page defaults are 1 and 20.
                    pageListInfo.pageSource = "basic_industryList";
                    pageListInfo = Basic_Industry.GetPageList(pageListInfo);



                    var jsondata = new { status = (int)ReturnStatusCode.Success, msg = "sucesss", totalCount = pageListInfo.ret_AllCount, list = pageListInfo.ret_Table };
                    pageListInfo = null;

                    return Json(jsondata);
                }
                else
                {
                    return Json(new { status = (int)ReturnStatusCode.UnknownError, msg = "未知错误" });
                }
            }


            return View();
        }

        #endregion

        #region 数据字典管理

        /// <summary>
        /// 数据字典管理详情
        /// </summary>
        /// <returns></returns>
        public ActionResult basic_dictionaryInfo(long id = -1)
        {
            // Ids below 1 stop at the "ID不存在" prompt; a stored row is looked up only for positive
            // ids.
            if (id < 1)
            {
                return PromptView("ID不存在");
            }

            //获取实体对像
            Basic_DictionaryInfo model = Basic_Dictionary.GetById(id);
            if (model == null)
            {
                return PromptView("信息不存在");
            }
            return View(model);
        }


        /// <summary>
        /// 添加数据字典管理
        /// </summary>
        /// <returns></returns>
        public ActionResult basic_dictionaryAdd(string viewAction = "formAdd")
        {
            // viewAction picks the view: "fileImport" shows the import page, "dictionaryTypeAdd"
            // the type form, and anything else, after base.Load(), the standard add form.
            if (viewAction == "fileImport")
            {
                return View("basic_dictionaryImport");
            }
            else if (viewAction == "dictionaryTypeAdd")
            {
                return View("basic_dictionaryTypeAdd");
            }
            base.Load();
            return View();
        }

        /// <summary>
        /// 添加数据字典管理
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public ActionResult basic_dictionaryAdd(string pageAction = "add", string pageObj = "")
        {
            // pageAction decides the branch: "fileImport" bulk-inserts spreadsheet rows,
            // "getbelongidpage" returns a JSON page for choosing belongid, and every other value
            // falls through to a single-entry add. pageObj is not read.
            if (pageAction == "fileImport")
            {
                string fileImportValue = WebHelper.GetFormString("fileimport_value");
                // fileimport_value holds a site-relative path; MapImportPath returns null when it
                // is empty or resolves outside the site root, and that case and a path with no
                // file both answer FileNotExist.
                string fileImportPath = MapImportPath(fileImportValue);
                if (fileImportPath == null || !FileHelper.FileExists(fileImportPath))
                {
                    return Json(new { status = (int)ReturnStatusCode.FileNotExist, msg = "文件不存在" });
                }
                // Only the sheet named "Sheet1" is read; a null table or one with no rows answers
                // "无上传数据" and inserts nothing.
                var fileData = FileOfficeHelper.ReadExcelToDataTable(fileImportPath, "Sheet1");
                if (fileData == null)
                {
                    return Json(new { status = (int)ReturnStatusCode.Fail, msg = "无上传数据" });
                }
                if (fileData.Rows.Count < 1)
                {
                    return Json(new { status = (int)ReturnStatusCode.Fail, msg = "无上传数据" });
                }
                var addRowdata = new List<Basic_DictionaryInfo>();
                Basic_DictionaryInfo modelImport;
                Int32 fileRow = 0;
                // Each row becomes one entity with a fresh id, the current time and the importing
                // user's Uid. Cells are read by position, so the sheet's columns must run name,
                // describes, belongid, labelname, labelvalue, labelicon, sort; a shifted column
                // lands in the wrong field.
                foreach (DataRow nRow in fileData.Rows)
                {
                    fileRow++;
                    modelImport = new Basic_DictionaryInfo();
                    modelImport.id = RandomHelper.GetId();
                    // Imported cells go through ObjectHelper conversions only; the required-name
                    // and length checks of the single-entry path below are not applied to them.
                    modelImport.name = ObjectHelper.ObjectToString(nRow[0]);
                    modelImport.describes = ObjectHelper.ObjectToString(nRow[1]);
                    // belongid is read as a long, as the form path reads it; record ids exceed the
                    // int range.
                    modelImport.belongid = ObjectHelper.ObjectToLong(nRow[2]);
                    modelImport.labelname = ObjectHelper.ObjectToString(nRow[3]);
                    modelImport.labelvalue = ObjectHelper.ObjectToString(nRow[4]);
                    modelImport.labelicon = ObjectHelper.ObjectToString(nRow[5]);
                    modelImport.sort = ObjectHelper.ObjectToInt(nRow[6]);
                    modelImport.addtime = DateTime.Now;
                    modelImport.adduid = WorkContext.Uid;
                    addRowdata.Add(modelImport);
                }
                // Every row adds one entity, so Count is at least 1 once the row check above has
                // passed. All rows go to InsertByList in one call, and only its true result is
                // reported as success.
                if (addRowdata.Count > 0 && Basic_Dictionary.InsertByList(addRowdata) == true)
                {
                    return Json(new { status = (int)ReturnStatusCode.Success, msg = "sucess" });
                }
                return Json(new { status = (int)ReturnStatusCode.Fail, msg = "fail" });
            }
            else if (pageAction == "getbelongidpage")
            {
                //分页数据
                PageListInfo pageListInfo = new PageListInfo();
                // This lookup queries GetDictionaryPageList rather than GetPageList and sets no
                // pageSource, so its rows are not the ones basic_dictionaryList returns.
                pageListInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                pageListInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);

                pageListInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                pageListInfo = Basic_Dictionary.GetDictionaryPageList(pageListInfo);

                var jsondata = new { status = ReturnStatusCode.Success, msg = "sucesss", totalCount = pageListInfo.ret_AllCount, list = pageListInfo.ret_Table };
                pageListInfo = null;

                return Json(jsondata);
            }

            // The single-entry add builds the entity from the form with a server-side id, time and
            // Uid.
            Basic_DictionaryInfo model = new Basic_DictionaryInfo();

            model.id = RandomHelper.GetId();
            model.name = WebHelper.GetFormString("name");
            model.describes = WebHelper.GetFormString("describes");
            model.belongid = WebHelper.GetFormLong("belongid");
            model.labelname = WebHelper.GetFormString("labelname");
            model.labelvalue = WebHelper.GetFormString("labelvalue");
            model.labelicon = WebHelper.GetFormString("labelicon");
            model.sort = WebHelper.GetFormInt("sort");
            model.addtime = DateTime.Now;
            model.adduid = WorkContext.Uid;

            // name is the only required field; describes, the label fields and the icon may be
            // empty.
            if (string.IsNullOrEmpty(model.name))
            {
                return Json(new { status = (int)ReturnStatusCode.Fail, msg = "不能为空" });
            }

            // Limits: name, labelname and labelvalue 100, describes 2000, labelicon 200
            // characters; exceeding any one returns "字符超出".
            if (model.name.Length > 100 || model.describes.Length > 2000 || model.labelname.Length > 100 || model.labelvalue.Length > 100 || model.labelicon.Length > 200)
            {
                return Json(new { status = (int)ReturnStatusCode.Fail, msg = "字符超出" });
            }

            // Insert's count above zero is success; otherwise "添加失败" is returned.
            if (Basic_Dictionary.Insert(model) > 0)
            {
                return Json(new { status = (int)ReturnStatusCode.Success, msg = "添加成功" });
            }
            return Json(new { status = (int)ReturnStatusCode.Fail, msg = "添加失败" });
        }

        /// <summary>
        /// 修改数据字典管理
        /// </summary>
        /// <returns></returns>
        public ActionResult basic_dictionaryEdit(long id = -1)
        {
            // Same id guard as the detail action: ids below 1 stop here.
            if (id < 1)
            {
                return PromptView("ID不存在");
            }

            //获取实体对像
            Basic_DictionaryInfo model = Basic_Dictionary.GetById(id);
            if (model == null)
            {
                return PromptView("信息不存在");
            }
            return View(model);
        }

        [HttpPost]
        public ActionResult basic_dictionaryEdit(string pageAction = "")
        {
            // pageAction is accepted but not read, so every POST here is a save. The entity is
            // replaced by the stored row, or null when the posted id matches none.
            Basic_DictionaryInfo model = new Basic_DictionaryInfo();
            model.id = WebHelper.GetFormLong("id");
            model = Basic_Dictionary.GetById(model.id);
            if (model == null)
            {
                return Json(new { status = (int)ReturnStatusCode.Fail, msg = "数据不存在" });
            }
            // Every editable field, belongid included, is overwritten from the form; addtime and
            // adduid keep their stored values.
            model.name = WebHelper.GetFormString("name");
            model.describes = WebHelper.GetFormString("describes");
            model.belongid = WebHelper.GetFormLong("belongid");
            model.labelname = WebHelper.GetFormString("labelname");
            model.labelvalue = WebHelper.GetFormString("labelvalue");
            model.labelicon = WebHelper.GetFormString("labelicon");
            model.sort = WebHelper.GetFormInt("sort");

            // The same limits as on add apply, but an empty name is not rejected here.
            if (model.name.Length > 100 || model.describes.Length > 2000 || model.labelname.Length > 100 || model.labelvalue.Length > 100 || model.labelicon.Length > 200)
            {
                return Json(new { status = (int)ReturnStatusCode.Fail, msg = "字符超出" });
            }

            // The outcome of Update is shown through PromptView with the matching status code.
            if (Basic_Dictionary.Update(model) == true)
            {
                return PromptView("编辑成功", (int)ReturnStatusCode.Success);
            }
            else
            {
                return PromptView("编辑失败", (int)ReturnStatusCode.Fail);
            }
        }


        /// <summary>
        /// 删除数据字典管理
        /// </summary>
        /// <returns></returns>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult basic_dictionaryDel(long id = -1)
        {

            // POST-only with antiforgery validation; DelById runs only for ids of 1 or more, and
            // its bool picks the prompt.
            if (id < 1)
            {
                return PromptView("ID不存在", (int)ReturnStatusCode.Fail);
            }
            //删除相应数据       
            if (Basic_Dictionary.DelById(id) == true)
            {
                return PromptView("删除成功", (int)ReturnStatusCode.Success);
            }
            else
            {
                return PromptView("删除失败", (int)ReturnStatusCode.Fail);
            }
        }

        /// <summary>
        /// 数据字典管理列表
        /// </summary>
        /// <returns></returns>
        public ActionResult basic_dictionaryList(string pageAction = "")
        {
            // GET renders the page; a POST returns the "getpage" JSON or UnknownError.
            if (WebHelper.IsPost())
            {
                if (pageAction == "getpage")
                {
                    //分页数据
                    PageListInfo pageListInfo = new PageListInfo();
                    pageListInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                    pageListInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);

                    // The keyword goes into whereKey and pageSource "basic_dictionaryList"
                    // identifies this list to GetPageList; page defaults are 1 and 20.
                    pageListInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                    pageListInfo.pageSource = "basic_dictionaryList";
                    pageListInfo = Basic_Dictionary.GetPageList(pageListInfo);



                    var jsondata = new { status = (int)ReturnStatusCode.Success, msg = "sucesss", totalCount = pageListInfo.ret_AllCount, list = pageListInfo.ret_Table };
                    pageListInfo = null;

                    return Json(jsondata);
                }
                else
                {
                    return Json(new { status = (int)ReturnStatusCode.UnknownError, msg = "未知错误" });
                }
            }

            return View();
        }

        #endregion

        #region 单位管理

        /// <summary>
        /// 单位管理详情
        /// </summary>
        /// <returns></returns>
        public ActionResult basic_unitInfo(long id = -1)
        {
            // Ids below 1 show "ID不存在"; otherwise Basic_Unit.GetById supplies the model.
            if (id < 1)
            {
                return PromptView("ID不存在");
            }

            //获取实体对像
            Basic_UnitInfo model = Basic_Unit.GetById(id);
            if (model == null)
            {
                return PromptView("信息不存在");
            }
            return View(model);
        }


        /// <summary>
        /// 添加单位管理
        /// </summary>
        /// <returns></returns>
        public ActionResult basic_unitAdd(string viewAction = "formAdd")
        {
            // "fileImport" selects the import view; any other viewAction runs base.Load() and
            // shows the add form.
            if (viewAction == "fileImport")
            {
                return View("basic_unitImport");
            }
            base.Load();
            return View();
        }

        /// <summary>
        /// 添加单位管理
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public ActionResult basic_unitAdd(string pageAction = "add", string pageObj = "")
        {
            // Unit import reads two columns by position, name then sort, from Sheet1, after
            // MapImportPath has confined the path to the site root.
            if (pageAction == "fileImport")
            {
                string fileImportValue = WebHelper.GetFormString("fileimport_value");
                string fileImportPath = MapImportPath(fileImportValue);
                if (fileImportPath == null || !FileHelper.FileExists(fileImportPath))
                {
                    return Json(new { status = (int)ReturnStatusCode.FileNotExist, msg = "文件不存在" });
                }
                var fileData = FileOfficeHelper.ReadExcelToDataTable(fileImportPath, "Sheet1");
                if (fileData == null)
                {
                    return Json(new { status = (int)ReturnStatusCode.Fail, msg = "无上传数据" });
                }
                if (fileData.Rows.Count < 1)
                {
                    return Json(new { status = (int)ReturnStatusCode.Fail, msg = "无上传数据" });
                }
                var addRowdata = new List<Basic_UnitInfo>();
                Basic_UnitInfo modelImport;
                Int32 fileRow = 0;
                foreach (DataRow nRow in fileData.Rows)
                {
                    fileRow++;
                    modelImport = new Basic_UnitInfo();
                    modelImport.id = RandomHelper.GetId();
                    // Imported names are not checked for emptiness or the 50-character limit that
                    // the form path applies.
                    modelImport.name = ObjectHelper.ObjectToString(nRow[0]);                    
                    modelImport.sort = ObjectHelper.ObjectToInt(nRow[1]);
                    modelImport.addtime = DateTime.Now;
                    modelImport.adduid = WorkContext.Uid;
                    addRowdata.Add(modelImport);
                }
                // All rows are inserted by one InsertByList call, and only a true result counts as
                // success.
                if (addRowdata.Count > 0 && Basic_Unit.InsertByList(addRowdata) == true)
                {
                    return Json(new { status = (int)ReturnStatusCode.Success, msg = "sucess" });
                }
                return Json(new { status = (int)ReturnStatusCode.Fail, msg = "fail" });
            }

            // Any pageAction other than "fileImport" adds a single unit from the form.
            Basic_UnitInfo model = new Basic_UnitInfo();

            model.id = RandomHelper.GetId();
            model.name = WebHelper.GetFormString("name");            
            model.sort = WebHelper.GetFormInt("sort");
            model.addtime = DateTime.Now;
            model.adduid = WorkContext.Uid;

            if (string.IsNullOrEmpty(model.name))
            {
                return Json(new { status = (int)ReturnStatusCode.Fail, msg = "不能为空" });
            }
            // A unit name may hold up to 50 characters; 51 returns "字符超出".
            if (model.name.Length > 50)
            {
                return Json(new { status = (int)ReturnStatusCode.Fail, msg = "字符超出" });
            }
            // Insert must report more than zero for success.
            if (Basic_Unit.Insert(model) > 0)
            {
                return Json(new { status = (int)ReturnStatusCode.Success, msg = "添加成功" });
            }
            return Json(new { status = (int)ReturnStatusCode.Fail, msg = "添加失败" });
        }

        /// <summary>
        /// 修改单位管理
        /// </summary>
        /// <returns></returns>
        public ActionResult basic_unitEdit(long id = -1)
        {
            // Same guard as the unit detail: ids below 1 and ids with no stored row each end in a
            // prompt.
            if (id < 1)
            {
                return PromptView("ID不存在");
            }

            //获取实体对像
            Basic_UnitInfo model = Basic_Unit.GetById(id);
            if (model == null)
            {
                return PromptView("信息不存在");
            }
            return View(model);
        }

        [HttpPost]
        public ActionResult basic_unitEdit(string pageAction="")
        {
            // pageAction is not read; the posted id loads the stored unit, or null when none
            // matches.
            Basic_UnitInfo model = new Basic_UnitInfo();
            model.id = WebHelper.GetFormLong("id");
            model = Basic_Unit.GetById(model.id);
            if (model == null)
            {
                return Json(new { status = (int)ReturnStatusCode.Fail, msg = "数据不存在" });
            }            
            // Only name and sort change on edit; addtime and adduid keep their stored values.
            model.name = WebHelper.GetFormString("name");            
            model.sort = WebHelper.GetFormInt("sort");

            // The 50-character limit from add applies here, without an emptiness check.
            if (model.name.Length > 50)
            {
                return Json(new { status = (int)ReturnStatusCode.Fail, msg = "字符超出" });
            }

            if (Basic_Unit.Update(model) == true)
            {
                return PromptView("编辑成功", (int)ReturnStatusCode.Success);
            }
            else
            {
                return PromptView("编辑失败", (int)ReturnStatusCode.Fail);
            }
        }


        /// <summary>
        /// 删除单位管理
        /// </summary>
        /// <returns></returns>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult basic_unitDel(long id = -1)
        {

            // POST-only with antiforgery validation; ids below 1 are refused before DelById.
            if (id < 1)
            {
                return PromptView("ID不存在", (int)ReturnStatusCode.Fail);
            }
            //删除相应数据       
            if (Basic_Unit.DelById(id) == true)
            {
                return PromptView("删除成功", (int)ReturnStatusCode.Success);
            }
            else
            {
                return PromptView("删除失败", (int)ReturnStatusCode.Fail);
            }
        }

        /// <summary>
        /// 单位管理列表
        /// </summary>
        /// <returns></returns>
        public ActionResult basic_unitList(string pageAction = "")
        {
            // A GET renders the page; POSTs return the "getpage" JSON, or UnknownError for any
            // other pageAction.
            if (WebHelper.IsPost())
            {
                if (pageAction == "getpage")
                {
                    //分页数据
                    PageListInfo pageListInfo = new PageListInfo();
                    pageListInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                    pageListInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);

                    // pageSource "basic_unitList" and the keyword go to Basic_Unit.GetPageList,
                    // with page 1 and size 20 as defaults.
                    pageListInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                    pageListInfo.pageSource = "basic_unitList";
                    pageListInfo = Basic_Unit.GetPageList(pageListInfo);



                    var jsondata = new { status = (int)ReturnStatusCode.Success, msg = "sucesss", totalCount = pageListInfo.ret_AllCount, list = pageListInfo.ret_Table };
                    pageListInfo = null;

                    return Json(jsondata);
                }
                else
                {
                    return Json(new { status = (int)ReturnStatusCode.UnknownError, msg = "未知错误" });
                }
            }

            return View();
        }

        #endregion

        #region 单位换算管理

        /// <summary>
        /// 单位换算管理详情
        /// </summary>
        /// <returns></returns>
        public ActionResult basic_unittransformInfo(long id = -1)
        {
            // The detail page loads the fuller Basic_UnittransformFullInfo through GetFullById.
            if (id < 1)
            {
                return PromptView("ID不存在");
            }

            //获取实体对像
            Basic_UnittransformFullInfo model = Basic_Unittransform.GetFullById(id);
            if (model == null)
            {
                return PromptView("信息不存在");
            }
            return View(model);
        }


        /// <summary>
        /// 添加单位换算管理
        /// </summary>
        /// <returns></returns>
        public ActionResult basic_unittransformAdd(string viewAction = "formAdd")
        {
            // Only "fileImport" switches view here; any other value runs base.Load() and shows the
            // add form.
            if (viewAction == "fileImport")
            {
                return View("basic_unittransformImport");
            }
            base.Load();
            return View();
        }

        /// <summary>
        /// 添加单位换算管理
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public ActionResult basic_unittransformAdd(string pageAction = "add", string pageObj = "")
        {
            // pageAction picks the branch: "fileImport" bulk-inserts, "getunitidpage" and
            // "gettounitidpage" return unit lists, and any other value adds one conversion.
            if (pageAction == "fileImport")
            {
                string fileImportValue = WebHelper.GetFormString("fileimport_value");
                string fileImportPath = MapImportPath(fileImportValue);
                if (fileImportPath == null || !FileHelper.FileExists(fileImportPath))
                {
                    return Json(new { status = (int)ReturnStatusCode.FileNotExist, msg = "文件不存在" });
                }
                // Sheet1's columns are read by position: unitid, tounitid, multiple, sort.
                var fileData = FileOfficeHelper.ReadExcelToDataTable(fileImportPath, "Sheet1");
                if (fileData == null)
                {
                    return Json(new { status = (int)ReturnStatusCode.Fail, msg = "无上传数据" });
                }
                if (fileData.Rows.Count < 1)
                {
                    return Json(new { status = (int)ReturnStatusCode.Fail, msg = "无上传数据" });
                }
                var addRowdata = new List<Basic_UnittransformInfo>();
                Basic_UnittransformInfo modelImport;
                Int32 fileRow = 0;
                foreach (DataRow nRow in fileData.Rows)
                {
                    fileRow++;
                    modelImport = new Basic_UnittransformInfo();
                    modelImport.id = RandomHelper.GetId();
                    // unitid and tounitid are read as long, as the form paths read them; unit ids
                    // exceed the int range.
                    modelImport.unitid = ObjectHelper.ObjectToLong(nRow[0]);
                    modelImport.tounitid = ObjectHelper.ObjectToLong(nRow[1]);
                    // multiple is converted with ObjectToDecimal, given 0 as its second argument.
                    modelImport.multiple = ObjectHelper.ObjectToDecimal(nRow[2], 0);
                    modelImport.sort = ObjectHelper.ObjectToInt(nRow[3]);
                    modelImport.addtime = DateTime.Now;
                    modelImport.adduid = WorkContext.Uid;
                    addRowdata.Add(modelImport);
                }
                // Every row adds one entity, so Count is at least 1 here; InsertByList's true
                // result alone counts as success.
                if (addRowdata.Count > 0 && Basic_Unittransform.InsertByList(addRowdata) == true)
                {
                    return Json(new { status = (int)ReturnStatusCode.Success, msg = "sucess" });
                }
                return Json(new { status = (int)ReturnStatusCode.Fail, msg = "fail" });
            }
            else if (pageAction == "getunitidpage")
            {
                //分页数据
                PageListInfo pageListInfo = new PageListInfo();
                pageListInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                pageListInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);

                pageListInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                // Both unit lookups, for unitid and for tounitid, call Basic_Unit.GetPageList with
                // identical settings and no pageSource, so they list the same units; only
                // pageAction tells them apart.
                pageListInfo = Basic_Unit.GetPageList(pageListInfo);

                var jsondata = new { status = ReturnStatusCode.Success, msg = "sucesss", totalCount = pageListInfo.ret_AllCount, list = pageListInfo.ret_Table };
                pageListInfo = null;

                return Json(jsondata);
            }
            else if (pageAction == "gettounitidpage")
            {
                //分页数据
                PageListInfo pageListInfo = new PageListInfo();
                pageListInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                pageListInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);

                pageListInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                // Same query as the unitid lookup, kept under its own pageAction.
                pageListInfo = Basic_Unit.GetPageList(pageListInfo);

                var jsondata = new { status = ReturnStatusCode.Success, msg = "sucesss", totalCount = pageListInfo.ret_AllCount, list = pageListInfo.ret_Table };
                pageListInfo = null;

                return Json(jsondata);
            }

            // The single-entry add copies unitid, tounitid, multiple and sort from the form, adds
            // a server-side id, time and Uid, and passes the entity to Insert with no emptiness or
            // range checks.
            Basic_UnittransformInfo model = new Basic_UnittransformInfo();

            model.id = RandomHelper.GetId();
            model.unitid = WebHelper.GetFormLong("unitid");
            model.tounitid = WebHelper.GetFormLong("tounitid");
            model.multiple = WebHelper.GetFormDecimal("multiple");
            model.sort = WebHelper.GetFormInt("sort");
            model.addtime = DateTime.Now;
            model.adduid = WorkContext.Uid;

            // An Insert count above zero is reported as success.
            if (Basic_Unittransform.Insert(model) > 0)
            {
                return Json(new { status = (int)ReturnStatusCode.Success, msg = "添加成功" });
            }
            return Json(new { status = (int)ReturnStatusCode.Fail, msg = "添加失败" });
        }

        /// <summary>
        /// 修改单位换算管理
        /// </summary>
        /// <returns></returns>
        public ActionResult basic_unittransformEdit(long id = -1)
        {
            // The edit page uses GetFullById, while the save below loads the plain entity with
            // GetById.
            if (id < 1)
            {
                return PromptView("ID不存在");
            }

            //获取实体对像
            Basic_UnittransformFullInfo model = Basic_Unittransform.GetFullById(id);
            if (model == null)
            {
                return PromptView("信息不存在");
            }
            return View(model);
        }

        [HttpPost]
        public ActionResult basic_unittransformEdit(string pageAction = "")
        {
            // The edit POST carries the same import and unit-lookup branches as the add POST; a
            // "fileImport" here inserts new rows through InsertByList and leaves the record being
            // edited unchanged.
            if (pageAction == "fileImport")
            {
                string fileImportValue = WebHelper.GetFormString("fileimport_value");
                string fileImportPath = MapImportPath(fileImportValue);
                if (fileImportPath == null || !FileHelper.FileExists(fileImportPath))
                {
                    return Json(new { status = (int)ReturnStatusCode.FileNotExist, msg = "文件不存在" });
                }
                var fileData = FileOfficeHelper.ReadExcelToDataTable(fileImportPath, "Sheet1");
                if (fileData == null)
                {
                    return Json(new { status = (int)ReturnStatusCode.Fail, msg = "无上传数据" });
                }
                if (fileData.Rows.Count < 1)
                {
                    return Json(new { status = (int)ReturnStatusCode.Fail, msg = "无上传数据" });
                }
                var addRowdata = new List<Basic_UnittransformInfo>();
                Basic_UnittransformInfo modelImport;
                Int32 fileRow = 0;
                foreach (DataRow nRow in fileData.Rows)
                {
                    fileRow++;
                    modelImport = new Basic_UnittransformInfo();
                    modelImport.id = RandomHelper.GetId();
                    modelImport.unitid = ObjectHelper.ObjectToLong(nRow[0]);
                    modelImport.tounitid = ObjectHelper.ObjectToLong(nRow[1]);
                    modelImport.multiple = ObjectHelper.ObjectToDecimal(nRow[2], 0);
                    modelImport.sort = ObjectHelper.ObjectToInt(nRow[3]);
                    modelImport.addtime = DateTime.Now;
                    modelImport.adduid = WorkContext.Uid;
                    addRowdata.Add(modelImport);
                }
                if (addRowdata.Count > 0 && Basic_Unittransform.InsertByList(addRowdata) == true)
                {
                    return Json(new { status = (int)ReturnStatusCode.Success, msg = "sucess" });
                }
                return Json(new { status = (int)ReturnStatusCode.Fail, msg = "fail" });
            }
            else if (pageAction == "getunitidpage")
            {
                //分页数据
                PageListInfo pageListInfo = new PageListInfo();
                pageListInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                pageListInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);

                pageListInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                // The unitid and tounitid lookups both page through Basic_Unit with the same
                // settings.
                pageListInfo = Basic_Unit.GetPageList(pageListInfo);

                var jsondata = new { status = ReturnStatusCode.Success, msg = "sucesss", totalCount = pageListInfo.ret_AllCount, list = pageListInfo.ret_Table };
                pageListInfo = null;

                return Json(jsondata);
            }
            else if (pageAction == "gettounitidpage")
            {
                //分页数据
                PageListInfo pageListInfo = new PageListInfo();
                pageListInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                pageListInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);

                pageListInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                pageListInfo = Basic_Unit.GetPageList(pageListInfo);

                var jsondata = new { status = ReturnStatusCode.Success, msg = "sucesss", totalCount = pageListInfo.ret_AllCount, list = pageListInfo.ret_Table };
                pageListInfo = null;

                return Json(jsondata);
            }

            // Any other pageAction saves an edit: the posted id loads the stored conversion, or
            // null when none matches.
            Basic_UnittransformInfo model = new Basic_UnittransformInfo();
            model.id = WebHelper.GetFormLong("id");
            model = Basic_Unittransform.GetById(model.id);
            if (model == null)
            {
                return Json(new { status = (int)ReturnStatusCode.Fail, msg = "数据不存在" });
            }
            model.unitid = WebHelper.GetFormLong("unitid");
            model.tounitid = WebHelper.GetFormLong("tounitid");
            // multiple is read as a string and converted with TypeHelper.ObjectToDecimal, whereas
            // the add path uses WebHelper.GetFormDecimal.
            model.multiple = TypeHelper.ObjectToDecimal(WebHelper.GetFormString("multiple"));
            model.sort = WebHelper.GetFormInt("sort");
            // addtime and adduid are reset on every edit, so they hold the latest save's time and
            // user rather than the creation's.
            model.addtime = DateTime.Now;
            model.adduid = WorkContext.Uid;

            // Update's bool picks the success or failure prompt.
            if (Basic_Unittransform.Update(model) == true)
            {
                return PromptView("编辑成功", (int)ReturnStatusCode.Success);
            }
            else
            {
                return PromptView("编辑失败", (int)ReturnStatusCode.Fail);
            }
        }


        /// <summary>
        /// 删除单位换算管理
        /// </summary>
        /// <returns></returns>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult basic_unittransformDel(long id = -1)
        {

            // POST-only with antiforgery validation; ids below 1 are refused before DelById runs.
            if (id < 1)
            {
                return PromptView("ID不存在", (int)ReturnStatusCode.Fail);
            }
            //删除相应数据       
            if (Basic_Unittransform.DelById(id) == true)
            {
                return PromptView("删除成功", (int)ReturnStatusCode.Success);
            }
            else
            {
                return PromptView("删除失败", (int)ReturnStatusCode.Fail);
            }
        }

        /// <summary>
        /// 单位换算管理列表
        /// </summary>
        /// <returns></returns>
        public ActionResult basic_unittransformList(string pageAction = "")
        {
            // A GET renders the page; POSTs return the "getpage" JSON or UnknownError.
            if (WebHelper.IsPost())
            {
                if (pageAction == "getpage")
                {
                    //分页数据
                    PageListInfo pageListInfo = new PageListInfo();
                    pageListInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                    pageListInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);

                    pageListInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                    // pageSource "basic_unittransformList" and the keyword go to GetPageList, with
                    // page 1 and size 20 as defaults.
                    pageListInfo.pageSource = "basic_unittransformList";
                    pageListInfo = Basic_Unittransform.GetPageList(pageListInfo);



                    var jsondata = new { status = (int)ReturnStatusCode.Success, msg = "sucesss", totalCount = pageListInfo.ret_AllCount, list = pageListInfo.ret_Table };
                    pageListInfo = null;

                    return Json(jsondata);
                }
                else
                {
                    return Json(new { status = (int)ReturnStatusCode.UnknownError, msg = "未知错误" });
                }
            }

            return View();
        }

        #endregion

        /// <summary>
        /// 映射导入文件路径，路径须位于站点目录内
        /// </summary>
        private static string MapImportPath(string fileImportValue)
        {
            // An empty value maps to null, which each caller reports as a missing file.
            if (string.IsNullOrEmpty(fileImportValue))
            {
                return null;
            }
            // The site root is turned into an absolute path; GetFullPath also collapses any "."
            // and ".." segments.
            string rootPath = System.IO.Path.GetFullPath(FileHelper.GetMapPath("/"));
            // A trailing separator is appended so the prefix test below matches whole directory
            // names: with root C:\site\ the path C:\site2\a.xlsx is rejected, whereas a bare
            // C:\site would be a prefix of it.
            if (!rootPath.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
            {
                rootPath += System.IO.Path.DirectorySeparatorChar;
            }
            // The posted value is mapped and normalised the same way, so ../x.xlsx under root
            // C:\site\ resolves to C:\x.xlsx.
            string fullPath = System.IO.Path.GetFullPath(FileHelper.GetMapPath(fileImportValue));
            // Only a full path starting with the root, compared ordinally and so case-sensitively,
            // is returned; C:\x.xlsx from the example above yields null.
            return fullPath.StartsWith(rootPath, StringComparison.Ordinal) ? fullPath : null;
        }
    }
}
