/*
 * Handles the admin pages for three tables (course materials, course comments and learning
 * records) by reading posted form values through WebHelper, filling info models and passing them
 * to the School_* classes for lookup, insert, update, delete and paging. Each POST action is
 * routed by pageAction. A spreadsheet import branch and several picker branches that page through
 * courses, sections or chapters, and users are checked first. Only when none of them match does
 * the action fall through to the plain add or edit. List actions render a view on GET and return
 * JSON page data on POST. Every row created here is stamped with a generated id, the server time
 * and WorkContext.Uid.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Ralvovo.Core;
using Ralvovo.Model;
using Ralvovo.Services;
using Microsoft.AspNetCore.Mvc;
using Ralvovo.Web.Framework;
using ReturnStatusCode = Ralvovo.Model.GlobalVariable.ReturnStatusCode;

namespace Ralvovo.Web.Areas.Admin.Controllers
{
    public partial class SchoolController : BaseAdminController
    {
        #region 讲课课件=====================================================================================

        #region 编辑讲课课件
        /// <summary>
        /// Only a POST edit exists for materials in this file, and one action answers four kinds of
        /// request: import, course picker, section picker and the actual save. A request whose
        /// pageAction matches none of the branch names is treated as a save.
        /// </summary>
        [HttpPost]
        public ActionResult school_coursematerialEdit(string pageAction="")
        {
            #region 文件导入 
            // Excel import shares this POST action with the edit form and is routed by pageAction,
            // so it has to be checked before the id lookup below, which would reject an import
            // request that carries no id.
            if (pageAction == "fileImport")
            {
                string fileimport_value = WebHelper.GetFormString("fileimport_value");
                // The form value is a site-relative path; it is mapped to a physical path both for
                // the existence check and for the read, so the two must use the same mapping.
                if (string.IsNullOrEmpty(fileimport_value) || !FileHelper.FileExists(FileHelper.GetMapPath(fileimport_value)))
                {
                    // This reply uses the literal status 101 rather than a ReturnStatusCode
                    // member. A client checking for the Error code will not match it, so the
                    // missing-file case needs its own check on the caller side.
                    return Json(new { status = 101, msg = "文件不存在" });
                }
                // Only the sheet named "Sheet1" is read, and the true flag has its first row taken
                // as headers, so data starts on the second spreadsheet row.
                DataTable dt = FileOfficeHelper.ReadExcelToDataTable(FileHelper.GetMapPath(fileimport_value), "Sheet1", true);
                // A null table and an empty table both produce the same "无上传数据" reply, so the
                // client cannot tell a sheet that failed to read from a sheet with no rows.
                if (dt == null)
                {
                    return Json(new { status = ReturnStatusCode.Error, msg = "无上传数据" });
                }
                // A sheet with headers but no data rows gives an empty table and is rejected here
                // before any insert.
                if (dt.Rows.Count < 1)
                {
                    return Json(new { status = ReturnStatusCode.Error, msg = "无上传数据" });
                }
                List<School_CoursematerialInfo> addList = new List<School_CoursematerialInfo>();
                School_CoursematerialInfo addmodel;
                int rowCount = 0;//已读取的数据数
                // Columns are read by position, not by header text: 0 course, 1 section, 2 number,
                // 3 name, 4 type, 5 path, 6 description, 7 sort. Reordering the sheet's columns
                // silently shifts fields.
                foreach (DataRow trow in dt.Rows)
                {
                    rowCount++;
                    addmodel = new School_CoursematerialInfo();
                    // Every imported row gets a fresh generated id, so importing the same sheet
                    // twice adds the rows twice.
                    addmodel.id = RandomHelper.GetId();
                    // Cells that cannot be read as numbers fall back to 0, so a blank or text cell
                    // gives course 0 rather than an error.
                    addmodel.courseid = ObjectHelper.ObjectToLong(trow[0], 0);
                    addmodel.sectionid = ObjectHelper.ObjectToLong(trow[1], 0);
                    addmodel.sn = ObjectHelper.ObjectToString(trow[2]);
                    addmodel.name = ObjectHelper.ObjectToString(trow[3]);
                    addmodel.type = ObjectHelper.ObjectToInt(trow[4], 0);
                    addmodel.path = ObjectHelper.ObjectToString(trow[5]);
                    addmodel.des = ObjectHelper.ObjectToString(trow[6]);
                    addmodel.sort = ObjectHelper.ObjectToInt(trow[7], 0);
                    addmodel.addtime = DateTime.Now;
                    addmodel.adduid = WorkContext.Uid;
                    addList.Add(addmodel);
                }
                // The list holds one model per table row, and the empty table was already rejected
                // above. For any table that reaches this point, the count is the number of
                // spreadsheet data rows. For example, 3 data rows give 3 inserts in one call.
                if (addList.Count > 0)
                {
                    // All rows go in one list call, and the reply reports only overall success or
                    // failure, never which row failed.
                    if (School_Coursematerial.InsertByList(addList))
                    {
                        return Json(new { status = ReturnStatusCode.Success, msg = "sucess" });
                    }
                    else
                    {
                        return Json(new { status = ReturnStatusCode.Error, msg = "fail" });
                    }
                }
                else
                {
                    return Json(new { status = ReturnStatusCode.Error, msg = "fail" });
                }
            }
            #endregion
            #region  分页异步查询 课程ID
            if (pageAction == "getcourseidpage")
            {
                // Each picker request builds a fresh PageListInfo, so no paging state is kept
                // between calls. The client sends the page number and keyword every time.
                PageListInfo pageList = new PageListInfo();
                // Paging defaults are page 1 and 20 rows when the form omits them; the keyword
                // goes into whereKey, and the reply carries the total count and the current page's
                // table.
                pageList.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                pageList.pageSize = WebHelper.GetFormInt("pageSize", 20);
                pageList.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                pageList = School_Course.GetPageList(pageList);
                // Every paging branch in this file returns the same four keys: status, msg,
                // allCount and pageTable. This lets one client-side handler serve all the pickers
                // and lists.
                object obj = new { status = ReturnStatusCode.Success, msg = "sucesss", allCount = pageList.ret_AllCount, pageTable = pageList.ret_Table };
                pageList = null;
                return Json(obj);
            }
            #endregion
            #region  分页异步查询 章节ID
            // The material form asks for sections with "getsectionidpage" and pages
            // School_Coursesection. The comment and learning-record forms instead ask for
            // "getchapteridpage" and page School_Coursechapter, so each page must send the name
            // its own action checks.
            if (pageAction == "getsectionidpage")
            {
                PageListInfo pageList = new PageListInfo();
                pageList.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                pageList.pageSize = WebHelper.GetFormInt("pageSize", 20);
                pageList.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                pageList = School_Coursesection.GetPageList(pageList);
                object obj = new { status = ReturnStatusCode.Success, msg = "sucesss", allCount = pageList.ret_AllCount, pageTable = pageList.ret_Table };
                pageList = null;
                return Json(obj);
            }
            #endregion
            // Fields not posted keep nothing from the form: the row is loaded by id first, then
            // every editable field is overwritten, so a missing form value becomes the helper's
            // default rather than the stored value.
            School_CoursematerialInfo reqModel = new School_CoursematerialInfo();
            reqModel.id = WebHelper.GetFormLong("id");
            // The model built above only carries the id; it is replaced by the stored row, so a
            // missing or unknown id ends in the "数据不存在" reply, not in an insert.
            reqModel = School_Coursematerial.GetById(reqModel.id);
            if (reqModel == null)
            {
                return Json(new { status = ReturnStatusCode.Error, msg = "数据不存在" });
            }
            reqModel.courseid = WebHelper.GetFormLong("courseid");		//课程ID
            reqModel.sectionid = WebHelper.GetFormLong("sectionid");		//章节ID
            reqModel.sn = WebHelper.GetFormString("sn");		//课件编号
            reqModel.name = WebHelper.GetFormString("name");		//课件名称
            reqModel.type = WebHelper.GetFormInt("type");		//课件类型
            reqModel.path = WebHelper.GetFormString("path");		//课件地址
            reqModel.des = WebHelper.GetFormString("des");		//课件说明
            reqModel.sort = WebHelper.GetFormInt("sort");		//排序
            //字段超出长度判断
            if (reqModel.sn.Length > 50 || reqModel.name.Length > 50 || reqModel.path.Length > 200 || reqModel.des.Length > int.MaxValue)
            {
                return Json(new { status = ReturnStatusCode.Error, msg = "字符超出" });
            }
            // Update reports success as a bool. Note that the add actions further down instead
            // treat an Insert count above 0 as success.
            if (School_Coursematerial.Update(reqModel))
            {
                // Success and failure here return a prompt page, while the import and lookup
                // branches of the same action return JSON, so callers must handle both reply
                // kinds.
                return PromptView("编辑成功", (int)ReturnStatusCode.Success);
            }
            return PromptView("编辑失败", (int)ReturnStatusCode.Error);
        }
        #endregion

        #region 删除讲课课件
        /// <summary>
        /// Deletes need both a POST and a valid anti-forgery token, so a plain link or a forged
        /// form cannot trigger them.
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult school_coursematerialDel(long id=-1)
        {
            // Ids below 1, including the -1 default when none is passed, are rejected before any
            // delete is tried.
            if (id<1)
            {
                return PromptView("ID不存在", (int)ReturnStatusCode.Error);
            }
            // Any false result from DelById gives "删除失败". The reply does not say whether the row
            // was missing or the delete failed.
            if (School_Coursematerial.DelById(id))
            {
                return PromptView("删除成功", (int)ReturnStatusCode.Success);
            }
            return PromptView("删除失败", (int)ReturnStatusCode.Error);
        }
        #endregion

        #region 讲课课件列表
        /// <summary>
        /// This action has no verb attribute, so the same route serves the GET page and the POST
        /// data call. The branch below tells them apart with WebHelper.IsPost.
        /// </summary>
        public ActionResult school_coursematerialList(string pageAction="")
        {
            #region 列表查询
            // A GET renders the list page; only a POST with pageAction "getpage" returns data, and
            // any other POST action gets the unknown-error reply.
            if (WebHelper.IsPost())
            {
                #region 分页查询
                if (pageAction == "getpage")
                {
                    PageListInfo pageList = new PageListInfo();
                    pageList.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                    pageList.pageSize = WebHelper.GetFormInt("pageSize", 20);
                    pageList.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                    // pageSource names the calling list so the shared paging query can tell which
                    // list asked.
                    pageList.pageSource = "school_coursematerialList";
                    // GetPageList returns the PageListInfo that gets reused for the reply, with
                    // ret_AllCount holding the total match count and ret_Table holding only the
                    // rows of the requested page.
                    pageList = School_Coursematerial.GetPageList(pageList);
                    object obj = new { status = ReturnStatusCode.Success, msg = "sucesss", allCount = pageList.ret_AllCount, pageTable = pageList.ret_Table };
                    pageList = null;
                    return Json(obj);
                }
                #endregion
                // This reply uses UnknownError, not Error, which lets the client tell an
                // unrecognized list action apart from a failed query.
                return Json(new { status = ReturnStatusCode.UnknownError, msg = "未知错误" });
            }
            #endregion
            return View();
        }
        #endregion

        #endregion

        #region 课堂讨论=====================================================================================

        #region 课堂讨论详情
        /// <summary>
        /// The detail page checks the id range before any lookup. The -1 default means a request
        /// with no id never reaches GetById. These PromptView calls pass no status code, unlike the
        /// delete actions.
        /// </summary>
        public ActionResult school_coursecommentInfo(long id=-1L)
        {
            if (id<1)
            {
                return PromptView("ID不存在");
            }
            // A null result covers any id that has no stored comment. It is shown as "信息不存在"
            // rather than an empty page.
            School_CoursecommentInfo reqModel = School_Coursecomment.GetById(id);
            if (reqModel == null)
            {
                return PromptView("信息不存在");
            }
            return View(reqModel);
        }
        #endregion

        #region 添加课堂讨论
        /// <summary>
        /// The GET with viewAction "fileImport" shows the import page; any other value shows the
        /// plain add form after Load prepares the view.
        /// </summary>
        public ActionResult school_coursecommentAdd(string viewAction="formAdd")
        {
            #region 文件导入
            if (viewAction == "fileImport")
            {
                // The import page is returned straight away, without the Load call that the plain
                // add form gets below.
                return View("school_coursecommentImport");
            }
            #endregion
            // Load is called only on the add-form path and always before View, so whatever it
            // prepares is in place when the form renders.
            Load();
            return View();
        }
        /// <summary>
        /// The order of branches matters: import first, then the course, chapter and commenter
        /// pickers, and only then the insert. A picker request must never reach the insert code,
        /// which would otherwise create a row from an almost empty form.
        /// </summary>
        [HttpPost]
        public ActionResult school_coursecommentAdd(string pageAction="add",string pageObj="")
        {
            #region 文件导入 
            if (pageAction == "fileImport")
            {
                string fileimport_value = WebHelper.GetFormString("fileimport_value");
                if (string.IsNullOrEmpty(fileimport_value) || !FileHelper.FileExists(FileHelper.GetMapPath(fileimport_value)))
                {
                    // As in the material import, a missing file answers with the literal status
                    // 101 rather than a ReturnStatusCode value.
                    return Json(new { status = 101, msg = "文件不存在" });
                }
                // The sheet must be named "Sheet1" and have a header row. A workbook whose data is
                // on a sheet with another name gives no rows here.
                DataTable dt = FileOfficeHelper.ReadExcelToDataTable(FileHelper.GetMapPath(fileimport_value), "Sheet1", true);
                if (dt == null)
                {
                    return Json(new { status = ReturnStatusCode.Error, msg = "无上传数据" });
                }
                if (dt.Rows.Count < 1)
                {
                    return Json(new { status = ReturnStatusCode.Error, msg = "无上传数据" });
                }
                List<School_CoursecommentInfo> addList = new List<School_CoursecommentInfo>();
                School_CoursecommentInfo addmodel;
                int rowCount = 0;//已读取的数据数
                // Columns are taken by position: 0 course, 1 chapter, 2 commenter, 3 sort;
                // unreadable cells become 0.
                foreach (DataRow trow in dt.Rows)
                {
                    rowCount++;
                    addmodel = new School_CoursecommentInfo();
                    // Each imported row gets a new generated id, so reimporting a sheet duplicates
                    // its rows.
                    addmodel.id = RandomHelper.GetId();
                    addmodel.courseid = ObjectHelper.ObjectToLong(trow[0], 0);
                    addmodel.chapterid = ObjectHelper.ObjectToLong(trow[1], 0);
                    addmodel.commentuid = ObjectHelper.ObjectToLong(trow[2], 0);
                    addmodel.sort = ObjectHelper.ObjectToInt(trow[3], 0);
                    addmodel.addtime = DateTime.Now;
                    addmodel.adduid = WorkContext.Uid;
                    addList.Add(addmodel);
                }
                // The list has one entry per data row, and an empty table was already rejected
                // above. The whole list goes to InsertByList in a single call, and the reply gives
                // only overall success or failure.
                if (addList.Count > 0)
                {
                    if (School_Coursecomment.InsertByList(addList))
                    {
                        return Json(new { status = ReturnStatusCode.Success, msg = "sucess" });
                    }
                    else
                    {
                        return Json(new { status = ReturnStatusCode.Error, msg = "fail" });
                    }
                }
                else
                {
                    return Json(new { status = ReturnStatusCode.Error, msg = "fail" });
                }
            }
            #endregion
            #region  分页异步查询 课程ID
            // This course picker is the same query as the one in the material edit action. It
            // pages School_Course with the posted keyword.
            if (pageAction == "getcourseidpage")
            {
                PageListInfo pageList = new PageListInfo();
                pageList.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                pageList.pageSize = WebHelper.GetFormInt("pageSize", 20);
                pageList.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                pageList = School_Course.GetPageList(pageList);
                object obj = new { status = ReturnStatusCode.Success, msg = "sucesss", allCount = pageList.ret_AllCount, pageTable = pageList.ret_Table };
                pageList = null;
                return Json(obj);
            }
            #endregion
            #region  分页异步查询 章节ID
            // The chapter picker pages School_Coursechapter. The chapterid saved below is expected
            // to be one of the ids this list returns.
            if (pageAction == "getchapteridpage")
            {
                PageListInfo pageList = new PageListInfo();
                pageList.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                pageList.pageSize = WebHelper.GetFormInt("pageSize", 20);
                pageList.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                pageList = School_Coursechapter.GetPageList(pageList);
                object obj = new { status = ReturnStatusCode.Success, msg = "sucesss", allCount = pageList.ret_AllCount, pageTable = pageList.ret_Table };
                pageList = null;
                return Json(obj);
            }
            #endregion
            #region  分页异步查询 评论人ID
            // Commenter choices come from the user list through Sys_Users.GetUserPageList, so
            // commentuid holds a user id, not a comment id.
            if (pageAction == "getcommentuidpage")
            {
                PageListInfo pageList = new PageListInfo();
                pageList.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                pageList.pageSize = WebHelper.GetFormInt("pageSize", 20);
                pageList.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                pageList = Sys_Users.GetUserPageList(pageList);
                object obj = new { status = ReturnStatusCode.Success, msg = "sucesss", allCount = pageList.ret_AllCount, pageTable = pageList.ret_Table };
                pageList = null;
                return Json(obj);
            }
            #endregion
            // The insert path is reached only when pageAction matched none of the branches above,
            // which includes the default value "add".
            School_CoursecommentInfo reqModel = new School_CoursecommentInfo();
            // A new comment always gets a generated id; any id in the form is never read here.
            reqModel.id = RandomHelper.GetId();
            // The ids are stored exactly as posted. This action does not check that the course,
            // chapter or user exists, and an absent value becomes whatever GetFormLong returns by
            // default.
            reqModel.courseid = WebHelper.GetFormLong("courseid");		//课程ID
            reqModel.chapterid = WebHelper.GetFormLong("chapterid");		//章节ID
            reqModel.commentuid = WebHelper.GetFormLong("commentuid");		//评论人ID
            reqModel.sort = WebHelper.GetFormInt("sort");		//排序
            // The creation time and creator are set on the server, so nothing the client posts can
            // change them.
            reqModel.addtime = DateTime.Now;
            reqModel.adduid = WorkContext.Uid;
            // Insert returning a count above 0 counts as success; 0 or less yields "添加失败".
            if (School_Coursecomment.Insert(reqModel) > 0)
            {
                return Json(new { status = ReturnStatusCode.Success, msg = "添加成功" });
            }
            else
            {
                // Any Insert result of 0 or less ends here. The reply is JSON, whereas the edit
                // action below answers with a prompt page.
                return Json(new { status = ReturnStatusCode.Error, msg = "添加失败" });
            }
        }
        #endregion

        #region 编辑课堂讨论
        /// <summary>
        /// The GET edit page rejects ids below 1, including the -1 default, before the row lookup.
        /// </summary>
        public ActionResult school_coursecommentEdit(long id=-1L)
        {
            if (id<1)
            {
                return PromptView("ID不存在");
            }
            // The GET edit page looks the row up first so a stale or unknown id shows "信息不存在"
            // instead of an empty form.
            School_CoursecommentInfo reqModel = School_Coursecomment.GetById(id);
            if (reqModel == null)
            {
                return PromptView("信息不存在");
            }
            return View(reqModel);
        }
        /// <summary>
        /// The POST edit shares its import and picker branches with the add action. Only the final
        /// save differs: it updates an existing row instead of inserting one.
        /// </summary>
        [HttpPost]
        public ActionResult school_coursecommentEdit(string pageAction="")
        {
            #region 文件导入 
            // An import sent to the edit action still inserts brand-new comment rows with fresh
            // ids. It never changes the row being edited.
            if (pageAction == "fileImport")
            {
                string fileimport_value = WebHelper.GetFormString("fileimport_value");
                if (string.IsNullOrEmpty(fileimport_value) || !FileHelper.FileExists(FileHelper.GetMapPath(fileimport_value)))
                {
                    return Json(new { status = 101, msg = "文件不存在" });
                }
                DataTable dt = FileOfficeHelper.ReadExcelToDataTable(FileHelper.GetMapPath(fileimport_value), "Sheet1", true);
                if (dt == null)
                {
                    return Json(new { status = ReturnStatusCode.Error, msg = "无上传数据" });
                }
                if (dt.Rows.Count < 1)
                {
                    return Json(new { status = ReturnStatusCode.Error, msg = "无上传数据" });
                }
                List<School_CoursecommentInfo> addList = new List<School_CoursecommentInfo>();
                School_CoursecommentInfo addmodel;
                int rowCount = 0;//已读取的数据数
                // Columns are read by position, as on the add action: 0 course, 1 chapter, 2
                // commenter, 3 sort. Unreadable cells become 0.
                foreach (DataRow trow in dt.Rows)
                {
                    rowCount++;
                    addmodel = new School_CoursecommentInfo();
                    addmodel.id = RandomHelper.GetId();
                    addmodel.courseid = ObjectHelper.ObjectToLong(trow[0], 0);
                    addmodel.chapterid = ObjectHelper.ObjectToLong(trow[1], 0);
                    addmodel.commentuid = ObjectHelper.ObjectToLong(trow[2], 0);
                    addmodel.sort = ObjectHelper.ObjectToInt(trow[3], 0);
                    addmodel.addtime = DateTime.Now;
                    addmodel.adduid = WorkContext.Uid;
                    addList.Add(addmodel);
                }
                if (addList.Count > 0)
                {
                    if (School_Coursecomment.InsertByList(addList))
                    {
                        return Json(new { status = ReturnStatusCode.Success, msg = "sucess" });
                    }
                    else
                    {
                        return Json(new { status = ReturnStatusCode.Error, msg = "fail" });
                    }
                }
                else
                {
                    return Json(new { status = ReturnStatusCode.Error, msg = "fail" });
                }
            }
            #endregion
            #region  分页异步查询 课程ID
            if (pageAction == "getcourseidpage")
            {
                PageListInfo pageList = new PageListInfo();
                pageList.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                pageList.pageSize = WebHelper.GetFormInt("pageSize", 20);
                pageList.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                pageList = School_Course.GetPageList(pageList);
                object obj = new { status = ReturnStatusCode.Success, msg = "sucesss", allCount = pageList.ret_AllCount, pageTable = pageList.ret_Table };
                pageList = null;
                return Json(obj);
            }
            #endregion
            #region  分页异步查询 章节ID
            if (pageAction == "getchapteridpage")
            {
                PageListInfo pageList = new PageListInfo();
                pageList.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                pageList.pageSize = WebHelper.GetFormInt("pageSize", 20);
                pageList.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                pageList = School_Coursechapter.GetPageList(pageList);
                object obj = new { status = ReturnStatusCode.Success, msg = "sucesss", allCount = pageList.ret_AllCount, pageTable = pageList.ret_Table };
                pageList = null;
                return Json(obj);
            }
            #endregion
            #region  分页异步查询 评论人ID
            if (pageAction == "getcommentuidpage")
            {
                PageListInfo pageList = new PageListInfo();
                pageList.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                pageList.pageSize = WebHelper.GetFormInt("pageSize", 20);
                pageList.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                pageList = Sys_Users.GetUserPageList(pageList);
                object obj = new { status = ReturnStatusCode.Success, msg = "sucesss", allCount = pageList.ret_AllCount, pageTable = pageList.ret_Table };
                pageList = null;
                return Json(obj);
            }
            #endregion
            School_CoursecommentInfo reqModel = new School_CoursecommentInfo();
            // The id comes from the form, not the route. A post without an id field reads the
            // helper's default, finds no row and ends with "数据不存在".
            reqModel.id = WebHelper.GetFormLong("id");
            // The stored row replaces the empty model, so an unknown id ends with "数据不存在" and
            // nothing is written.
            reqModel = School_Coursecomment.GetById(reqModel.id);
            if (reqModel == null)
            {
                return Json(new { status = ReturnStatusCode.Error, msg = "数据不存在" });
            }
            // Only these four fields are overwritten. Because the model came from GetById, addtime
            // and adduid keep their stored values, and the edit does not restamp them.
            reqModel.courseid = WebHelper.GetFormLong("courseid");		//课程ID
            reqModel.chapterid = WebHelper.GetFormLong("chapterid");		//章节ID
            reqModel.commentuid = WebHelper.GetFormLong("commentuid");		//评论人ID
            reqModel.sort = WebHelper.GetFormInt("sort");		//排序
            // Unlike the material edit, there is no length check here, because every edited field
            // is numeric.
            if (School_Coursecomment.Update(reqModel))
            {
                return PromptView("编辑成功", (int)ReturnStatusCode.Success);
            }
            return PromptView("编辑失败", (int)ReturnStatusCode.Error);
        }
        #endregion

        #region 删除课堂讨论
        /// <summary>
        /// Comment deletes follow the same rules as material deletes: POST plus anti-forgery token,
        /// and ids below 1 are rejected before DelById.
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult school_coursecommentDel(long id=-1)
        {
            if (id<1)
            {
                return PromptView("ID不存在", (int)ReturnStatusCode.Error);
            }
            if (School_Coursecomment.DelById(id))
            {
                return PromptView("删除成功", (int)ReturnStatusCode.Success);
            }
            return PromptView("删除失败", (int)ReturnStatusCode.Error);
        }
        #endregion

        #region 课堂讨论列表
        /// <summary>
        /// This list action also has no verb attribute. A GET renders the page, and the POST below
        /// serves the data calls.
        /// </summary>
        public ActionResult school_coursecommentList(string pageAction="")
        {
            #region 列表查询
            // A GET renders the page; only a POST with pageAction "getpage" returns rows.
            if (WebHelper.IsPost())
            {
                #region 分页查询
                if (pageAction == "getpage")
                {
                    PageListInfo pageList = new PageListInfo();
                    pageList.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                    pageList.pageSize = WebHelper.GetFormInt("pageSize", 20);
                    pageList.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                    // pageSource is set to this action's own name, so the shared paging query can
                    // tell that the request came from the comment list.
                    pageList.pageSource = "school_coursecommentList";
                    pageList = School_Coursecomment.GetPageList(pageList);
                    object obj = new { status = ReturnStatusCode.Success, msg = "sucesss", allCount = pageList.ret_AllCount, pageTable = pageList.ret_Table };
                    pageList = null;
                    return Json(obj);
                }
                #endregion
                // A POST with any pageAction other than "getpage" gets UnknownError instead of
                // data.
                return Json(new { status = ReturnStatusCode.UnknownError, msg = "未知错误" });
            }
            #endregion
            return View();
        }
        #endregion

        #endregion

        #region 学习记录=====================================================================================

        #region 学习记录详情
        /// <summary>
        /// The detail page for learning records follows the same path as the comment detail page:
        /// range check, lookup, then either the view or a prompt.
        /// </summary>
        public ActionResult school_courselearnrecordInfo(long id=-1L)
        {
            if (id<1)
            {
                return PromptView("ID不存在");
            }
            School_CourselearnrecordInfo reqModel = School_Courselearnrecord.GetById(id);
            if (reqModel == null)
            {
                return PromptView("信息不存在");
            }
            return View(reqModel);
        }
        #endregion

        #region 添加学习记录
        /// <summary>
        /// viewAction "fileImport" returns the learning-record import view by name. Every other
        /// value, including the "formAdd" default, shows the add form.
        /// </summary>
        public ActionResult school_courselearnrecordAdd(string viewAction="formAdd")
        {
            #region 文件导入
            if (viewAction == "fileImport")
            {
                return View("school_courselearnrecordImport");
            }
            #endregion
            // Load runs only before the add form, not before the import view returned above.
            Load();
            return View();
        }
        /// <summary>
        /// Learning-record adds offer only course and chapter pickers; there is no user picker. The
        /// uid saved below therefore comes straight from the posted form.
        /// </summary>
        [HttpPost]
        public ActionResult school_courselearnrecordAdd(string pageAction="add",string pageObj="")
        {
            #region 文件导入 
            if (pageAction == "fileImport")
            {
                string fileimport_value = WebHelper.GetFormString("fileimport_value");
                if (string.IsNullOrEmpty(fileimport_value) || !FileHelper.FileExists(FileHelper.GetMapPath(fileimport_value)))
                {
                    return Json(new { status = 101, msg = "文件不存在" });
                }
                // The import reads the same fixed "Sheet1" with a header row as the other imports,
                // and missing or empty data gives the same replies.
                DataTable dt = FileOfficeHelper.ReadExcelToDataTable(FileHelper.GetMapPath(fileimport_value), "Sheet1", true);
                if (dt == null)
                {
                    return Json(new { status = ReturnStatusCode.Error, msg = "无上传数据" });
                }
                if (dt.Rows.Count < 1)
                {
                    return Json(new { status = ReturnStatusCode.Error, msg = "无上传数据" });
                }
                List<School_CourselearnrecordInfo> addList = new List<School_CourselearnrecordInfo>();
                School_CourselearnrecordInfo addmodel;
                int rowCount = 0;//已读取的数据数
                // Columns by position: 0 course, 1 chapter, 2 learner, 3 viewed flag, 4 video
                // length, 5 count; unreadable cells become 0.
                foreach (DataRow trow in dt.Rows)
                {
                    rowCount++;
                    addmodel = new School_CourselearnrecordInfo();
                    // A fresh id per row means the same sheet imported twice gives duplicate
                    // learning records.
                    addmodel.id = RandomHelper.GetId();
                    addmodel.courseid = ObjectHelper.ObjectToLong(trow[0], 0);
                    addmodel.chapterid = ObjectHelper.ObjectToLong(trow[1], 0);
                    addmodel.uid = ObjectHelper.ObjectToLong(trow[2], 0);
                    // isview, videolength and downloadtimes are all read as ints. A blank or text
                    // cell stores 0, so an imported row with a blank flag is saved as 0.
                    addmodel.isview = ObjectHelper.ObjectToInt(trow[3], 0);
                    addmodel.videolength = ObjectHelper.ObjectToInt(trow[4], 0);
                    addmodel.downloadtimes = ObjectHelper.ObjectToInt(trow[5], 0);
                    addmodel.addtime = DateTime.Now;
                    addmodel.adduid = WorkContext.Uid;
                    addList.Add(addmodel);
                }
                if (addList.Count > 0)
                {
                    if (School_Courselearnrecord.InsertByList(addList))
                    {
                        return Json(new { status = ReturnStatusCode.Success, msg = "sucess" });
                    }
                    else
                    {
                        return Json(new { status = ReturnStatusCode.Error, msg = "fail" });
                    }
                }
                else
                {
                    return Json(new { status = ReturnStatusCode.Error, msg = "fail" });
                }
            }
            #endregion
            #region  分页异步查询 课程ID
            // This course picker is identical to the one on the comment add action and returns the
            // same JSON shape.
            if (pageAction == "getcourseidpage")
            {
                PageListInfo pageList = new PageListInfo();
                pageList.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                pageList.pageSize = WebHelper.GetFormInt("pageSize", 20);
                pageList.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                pageList = School_Course.GetPageList(pageList);
                object obj = new { status = ReturnStatusCode.Success, msg = "sucesss", allCount = pageList.ret_AllCount, pageTable = pageList.ret_Table };
                pageList = null;
                return Json(obj);
            }
            #endregion
            #region  分页异步查询 章节ID
            // The chapter ids offered here come from School_Coursechapter, the same source the
            // comment actions use.
            if (pageAction == "getchapteridpage")
            {
                PageListInfo pageList = new PageListInfo();
                pageList.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                pageList.pageSize = WebHelper.GetFormInt("pageSize", 20);
                pageList.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                pageList = School_Coursechapter.GetPageList(pageList);
                object obj = new { status = ReturnStatusCode.Success, msg = "sucesss", allCount = pageList.ret_AllCount, pageTable = pageList.ret_Table };
                pageList = null;
                return Json(obj);
            }
            #endregion
            // The add path is reached only when pageAction matched neither the import nor the two
            // picker names.
            School_CourselearnrecordInfo reqModel = new School_CourselearnrecordInfo();
            // A new record always gets a generated id; the form's id is never read on add.
            reqModel.id = RandomHelper.GetId();
            reqModel.courseid = WebHelper.GetFormLong("courseid");		//课程ID
            reqModel.chapterid = WebHelper.GetFormLong("chapterid");		//章节ID
            // The learner id is taken as posted; nothing here checks it against the user table.
            reqModel.uid = WebHelper.GetFormLong("uid");		//学员ID
            reqModel.isview = WebHelper.GetFormInt("isview");		//是否学习
            reqModel.videolength = WebHelper.GetFormInt("videolength");		//视频时长
            reqModel.downloadtimes = WebHelper.GetFormInt("downloadtimes");		//学习次数
            // Creation time and creator are stamped on the server, as for imported rows.
            reqModel.addtime = DateTime.Now;
            reqModel.adduid = WorkContext.Uid;
            // Success means Insert returned a count above 0.
            if (School_Courselearnrecord.Insert(reqModel) > 0)
            {
                return Json(new { status = ReturnStatusCode.Success, msg = "添加成功" });
            }
            else
            {
                return Json(new { status = ReturnStatusCode.Error, msg = "添加失败" });
            }
        }
        #endregion

        #region 编辑学习记录
        /// <summary>
        /// Only the GET edit page for learning records is shown. It rejects ids below 1 before
        /// looking the row up.
        /// </summary>
        public ActionResult school_courselearnrecordEdit(long id=-1L)
        {
            if (id<1)
            {
                return PromptView("ID不存在");
            }
            // The row is fetched before showing the edit form so an unknown id gives "信息不存在".
            School_CourselearnrecordInfo reqModel = School_Courselearnrecord.GetById(id);
            // A null row means the id has no stored record. The prompt is shown instead of an
            // empty edit form.
            if (reqModel == null)
            {
                return PromptView("信息不存在");
            }
            return View(reqModel);
        }
        #endregion

        #endregion

    }
}
