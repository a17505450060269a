/*
 * Admin actions for three school record types: learn records (edit, delete, list), course
 * preferences (view, add, edit, delete, list) and course students (view, add, edit form). Each
 * POST add or edit action branches on pageAction. "fileImport" reads Sheet1 of an uploaded
 * spreadsheet and bulk-inserts one new record per row. The lookup values ("getcourseidpage",
 * "getchapteridpage" and, for students, "getuidpage") return a JSON page of picker rows. Any other
 * value falls through to saving a single record from form fields. New records are stamped with a
 * RandomHelper id, the current time and WorkContext.Uid; GET actions reject ids below 1 or unknown
 * records through PromptView before rendering a view.
 */
namespace Ralvovo.Web.Areas.Admin.Controllers
{
    #region 加载类库
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using System.Data;
    using System.Web;
    using Microsoft.AspNetCore;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Http;
    using Newtonsoft.Json;
    using Ralvovo.Core;
    using Ralvovo.Model;
    using Ralvovo.Services;
    using Ralvovo.Web.Framework;
    #endregion 加载类库

    public partial class SchoolController : BaseAdminController
    {
        /// <summary>
		/// 编辑school_courselearnrecord
		/// </summary>
        [Microsoft.AspNetCore.Mvc.HttpPost]
        public ActionResult school_courselearnrecordEdit(string pageAction = "")
        {
            // This branch adds new learn records through InsertByList rather than changing
            // existing ones; the posted id is never read on this path.
            if (pageAction == "fileImport")
            {
                string fileimport_value = WebHelper.GetFormString("fileimport_value");
                // An empty value short-circuits before GetMapPath is called; otherwise the form
                // value is mapped to a disk path and must point at an existing file. This reply
                // uses the literal status 101, not a ReturnStatusCode member.
                if (string.IsNullOrEmpty(fileimport_value) || !FileHelper.FileExists(FileHelper.GetMapPath(fileimport_value)))
                {
                    return Json(new { status = 101, msg = "文件不存在" });
                }
                // Only the worksheet named "Sheet1" is read. The disk path is mapped again here
                // from the same form value.
                var importData = FileOfficeHelper.ReadExcelToDataTable(FileHelper.GetMapPath(fileimport_value), "Sheet1", true);
                // A missing table and a table with no rows give the same reply, so the client
                // cannot tell them apart.
                if (importData == null)
                {
                    return Json(new { status = (int)ReturnStatusCode.Fail, msg = "无上传数据" });
                }
                if (importData.Rows.Count < 1)
                {
                    return Json(new { status = (int)ReturnStatusCode.Fail, msg = "无上传数据" });
                }

                List<School_CourselearnrecordInfo> _list = new List<School_CourselearnrecordInfo>();
                School_CourselearnrecordInfo info;
                var check_index = 0;
                // Columns are read by position, not by header. For example, a row of 5, 12, 7, 1,
                // 300, 2 becomes courseid 5, chapterid 12, uid 7, isview 1, videolength 300 and
                // downloadtimes 2.
                foreach (DataRow row in importData.Rows)
                {
                    check_index++;

                    info = new School_CourselearnrecordInfo();
                    // Each row gets a fresh id and is never matched against stored records, so
                    // importing the same file twice stores every row twice under different ids.
                    info.id = RandomHelper.GetId();
                    info.courseid = ObjectHelper.ObjectToLong(row[0]);
                    info.chapterid = ObjectHelper.ObjectToLong(row[1]);
                    info.uid = ObjectHelper.ObjectToLong(row[2]);
                    info.isview = ObjectHelper.ObjectToInt(row[3]);
                    info.videolength = ObjectHelper.ObjectToInt(row[4]);
                    info.downloadtimes = ObjectHelper.ObjectToInt(row[5]);
                    // The time is read once per row, so rows of one import can carry slightly
                    // different addtime values. adduid is the signed-in admin, not a spreadsheet
                    // column.
                    info.addtime = DateTime.Now;
                    info.adduid = WorkContext.Uid;
                    _list.Add(info);
                }
                // The && short-circuits, so InsertByList is not reached with an empty list. The
                // whole batch gets one success or fail reply, with no per-row result.
                if (_list.Count > 0 && School_Courselearnrecord.InsertByList(_list))
                {
                    return Json(new { status = (int)ReturnStatusCode.Success, msg = "sucess" });
                }
                else
                {
                    return Json(new { status = (int)ReturnStatusCode.Fail, msg = "fail" });
                }
            }
            else if (pageAction == "getcourseidpage")
            {
                // Serves the course picker on the edit form. The page index and size come from the
                // form, with 1 and 20 passed as defaults, and the keyword goes into whereKey for
                // GetPageList to filter on.
                PageListInfo pager = new PageListInfo();
                pager.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                pager.pageSize = WebHelper.GetFormInt("pageSize", 20);
                pager.whereKey.Add("keyword", WebHelper.GetFormString("keyword"));
                // GetPageList hands back the pager with ret_AllCount (total matches) and ret_Table
                // (the current page's rows) filled in. Both are copied into the JSON reply below.
                pager = School_Course.GetPageList(pager);
                var pageData = new
                {
                    status = (int)ReturnStatusCode.Success,
                    msg = "sucesss",
                    recordCount = pager.ret_AllCount,
                    dataList = pager.ret_Table
                };
                // pageData already holds the total and the table reference, so clearing the local
                // has no effect on the response.
                pager = null;
                return Json(pageData);
            }
            else if (pageAction == "getchapteridpage")
            {
                // Same paging as the course lookup, but over chapters.
                PageListInfo pager = new PageListInfo();
                pager.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                pager.pageSize = WebHelper.GetFormInt("pageSize", 20);
                pager.whereKey.Add("keyword", WebHelper.GetFormString("keyword"));
                pager = School_Coursechapter.GetPageList(pager);
                var pageData = new
                {
                    status = (int)ReturnStatusCode.Success,
                    msg = "sucesss",
                    recordCount = pager.ret_AllCount,
                    dataList = pager.ret_Table
                };
                pager = null;
                return Json(pageData);
            }
            // Reached for any pageAction other than the three above, including the empty default.
            // It updates one stored learn record.
            School_CourselearnrecordInfo model = new School_CourselearnrecordInfo();
            model.id = WebHelper.GetFormLong("id");
            // The new instance only carries the posted id into GetById and is then replaced by the
            // loaded record. Because of that, addtime and adduid keep their stored values through
            // the update.
            model = School_Courselearnrecord.GetById(model.id);
            if (model == null)
            {
                return Json(new { status = (int)ReturnStatusCode.Fail, msg = "数据不存在" });
            }
            // All six editable fields are overwritten from the form. Unlike the preference edit,
            // no field is validated before Update.
            model.courseid = WebHelper.GetFormLong("courseid");
            model.chapterid = WebHelper.GetFormLong("chapterid");
            model.uid = WebHelper.GetFormLong("uid");
            model.isview = WebHelper.GetFormInt("isview");
            model.videolength = WebHelper.GetFormInt("videolength");
            model.downloadtimes = WebHelper.GetFormInt("downloadtimes");
            // Success and failure render through PromptView, while the not-found case above
            // answers with JSON. Callers must handle both response kinds.
            if (School_Courselearnrecord.Update(model))
            {
                return PromptView("编辑成功", (int)ReturnStatusCode.Success);
            }
            else
            {
                return PromptView("编辑失败", (int)ReturnStatusCode.Fail);
            }
        }

        /// <summary>
        /// 删除school_courselearnrecord
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult school_courselearnrecordDel(long id = -1)
        {
            // The -1 default means a request without an id is rejected here, as is 0. DelById is
            // only ever called with a positive id.
            if (id < 1)
            {
                return PromptView("ID不存在", (int)ReturnStatusCode.Fail);
            }
            if (School_Courselearnrecord.DelById(id))
            {
                return PromptView("删除成功", (int)ReturnStatusCode.Success);
            }
            else
            {
                return PromptView("删除失败", (int)ReturnStatusCode.Fail);
            }
        }

        /// <summary>
        /// school_courselearnrecord列表
        /// </summary>
        public ActionResult school_courselearnrecordList(string pageAction = "")
        {
            // A GET renders the list page shell, and the page's own POSTs fetch its rows.
            if (WebHelper.IsPost())
            {
                if (pageAction == "getpage")
                {
                    PageListInfo pager = new PageListInfo();
                    pager.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                    pager.pageSize = WebHelper.GetFormInt("pageSize", 20);
                    pager.whereKey.Add("keyword", WebHelper.GetFormString("keyword"));
                    // pageSource tells GetPageList which list is asking. It is set on the list
                    // queries but not on the picker lookups.
                    pager.pageSource = "school_courselearnrecordList";
                    pager = School_Courselearnrecord.GetPageList(pager);
                    var pageData = new
                    {
                        status = (int)ReturnStatusCode.Success,
                        msg = "sucesss",
                        recordCount = pager.ret_AllCount,
                        dataList = pager.ret_Table
                    };
                    pager = null;
                    return Json(pageData);
                }
                // A POST with any pageAction other than "getpage" ends here.
                return Json(new { status = (int)ReturnStatusCode.UnknownError, msg = "未知错误" });
            }
            return View();
        }

        /// <summary>
        /// 查看school_coursepreference
        /// </summary>
        public ActionResult school_coursepreferenceInfo(long id = -1)
        {
            // Ids below 1, including the -1 default, never reach the data layer.
            if (id < 1)
            {
                return PromptView("ID不存在");
            }
            // A positive id with no stored record gets the separate "not found" prompt below.
            School_CoursepreferenceInfo model = School_Coursepreference.GetById(id);
            if (model == null)
            {
                return PromptView("信息不存在");
            }
            return View(model);
        }

        /// <summary>
        /// school_coursepreference添加
        /// </summary>
        public ActionResult school_coursepreferenceAdd(string viewAction = "formAdd")
        {
            // viewAction chooses between the spreadsheet upload page and the regular form. Load
            // runs only for the form, before it is rendered.
            if (viewAction == "fileImport")
            {
                return View("school_coursepreferenceImport");
            }
            Load();
            return View();
        }

        /// <summary>
        /// school_coursepreference添加
        /// </summary>
        [Microsoft.AspNetCore.Mvc.HttpPost]
        public ActionResult school_coursepreferenceAdd(string pageAction = "add", string pageObj = "")
        {
            // Same import flow as the learn-record edit, with preference columns. It is also the
            // only path here that accepts many preferences in one request.
            if (pageAction == "fileImport")
            {
                string fileimport_value = WebHelper.GetFormString("fileimport_value");
                if (string.IsNullOrEmpty(fileimport_value) || !FileHelper.FileExists(FileHelper.GetMapPath(fileimport_value)))
                {
                    return Json(new { status = 101, msg = "文件不存在" });
                }
                var importData = FileOfficeHelper.ReadExcelToDataTable(FileHelper.GetMapPath(fileimport_value), "Sheet1", true);
                if (importData == null)
                {
                    return Json(new { status = (int)ReturnStatusCode.Fail, msg = "无上传数据" });
                }
                if (importData.Rows.Count < 1)
                {
                    return Json(new { status = (int)ReturnStatusCode.Fail, msg = "无上传数据" });
                }

                List<School_CoursepreferenceInfo> _list = new List<School_CoursepreferenceInfo>();
                School_CoursepreferenceInfo info;
                var check_index = 0;
                foreach (DataRow row in importData.Rows)
                {
                    check_index++;

                    info = new School_CoursepreferenceInfo();
                    info.id = RandomHelper.GetId();
                    // Positional columns: a row of 3, 8, "Intro", 1, 10 yields courseid 3,
                    // chapterid 8, simplename "Intro", type 1 and sort 10. The empty and
                    // 50-character checks used by the form path are not run on imported names.
                    info.courseid = ObjectHelper.ObjectToLong(row[0]);
                    info.chapterid = ObjectHelper.ObjectToLong(row[1]);
                    info.simplename = ObjectHelper.ObjectToString(row[2]);
                    info.type = ObjectHelper.ObjectToInt(row[3]);
                    info.sort = ObjectHelper.ObjectToInt(row[4]);
                    info.addtime = DateTime.Now;
                    info.adduid = WorkContext.Uid;
                    _list.Add(info);
                }
                if (_list.Count > 0 && School_Coursepreference.InsertByList(_list))
                {
                    return Json(new { status = (int)ReturnStatusCode.Success, msg = "sucess" });
                }
                else
                {
                    return Json(new { status = (int)ReturnStatusCode.Fail, msg = "fail" });
                }
            }
            else if (pageAction == "getcourseidpage")
            {
                // Course and chapter pickers behave exactly as in the learn-record edit action,
                // sharing the same defaults and keyword filter.
                PageListInfo pager = new PageListInfo();
                pager.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                pager.pageSize = WebHelper.GetFormInt("pageSize", 20);
                pager.whereKey.Add("keyword", WebHelper.GetFormString("keyword"));
                pager = School_Course.GetPageList(pager);
                var pageData = new
                {
                    status = (int)ReturnStatusCode.Success,
                    msg = "sucesss",
                    recordCount = pager.ret_AllCount,
                    dataList = pager.ret_Table
                };
                pager = null;
                return Json(pageData);
            }
            else if (pageAction == "getchapteridpage")
            {
                PageListInfo pager = new PageListInfo();
                pager.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                pager.pageSize = WebHelper.GetFormInt("pageSize", 20);
                pager.whereKey.Add("keyword", WebHelper.GetFormString("keyword"));
                pager = School_Coursechapter.GetPageList(pager);
                var pageData = new
                {
                    status = (int)ReturnStatusCode.Success,
                    msg = "sucesss",
                    recordCount = pager.ret_AllCount,
                    dataList = pager.ret_Table
                };
                pager = null;
                return Json(pageData);
            }

            // Manual add path, taken when pageAction is "add" or any other unmatched value.
            School_CoursepreferenceInfo model = new School_CoursepreferenceInfo();
            // The id is generated before validation, so a request rejected below simply discards
            // it.
            model.id = RandomHelper.GetId();
            model.courseid = WebHelper.GetFormLong("courseid");
            model.chapterid = WebHelper.GetFormLong("chapterid");
            model.simplename = WebHelper.GetFormString("simplename");
            model.type = WebHelper.GetFormInt("type");
            model.sort = WebHelper.GetFormInt("sort");
            model.addtime = DateTime.Now;
            model.adduid = WorkContext.Uid;
            // Checks run after the model is built: empty first, then length. A 51-character name
            // gets 字符超出 and exactly 50 passes. Length counts UTF-16 code units, so each Chinese
            // character counts as one.
            if (string.IsNullOrEmpty(model.simplename))
            {
                return Json(new { status = (int)ReturnStatusCode.Fail, msg = "不能为空" });
            }
            if (model.simplename.Length > 50)
            {
                return Json(new { status = (int)ReturnStatusCode.Fail, msg = "字符超出" });
            }
            // Insert reports success as a count greater than zero; zero or less is treated as
            // failure.
            if (School_Coursepreference.Insert(model) > 0)
            {
                return Json(new { status = (int)ReturnStatusCode.Success, msg = "添加成功" });
            }
            else
            {
                return Json(new { status = (int)ReturnStatusCode.Fail, msg = "添加失败" });
            }
        }

        /// <summary>
        /// school_coursepreference编辑
        /// </summary>
        public ActionResult school_coursepreferenceEdit(long id = -1)
        {
            // Same id guard and lookup as the info view, but the loaded record feeds the edit
            // form.
            if (id < 1)
            {
                return PromptView("ID不存在");
            }
            School_CoursepreferenceInfo model = School_Coursepreference.GetById(id);
            if (model == null)
            {
                return PromptView("信息不存在");
            }
            return View(model);
        }

        /// <summary>
		/// 编辑school_coursepreference
		/// </summary>
        [Microsoft.AspNetCore.Mvc.HttpPost]
        public ActionResult school_coursepreferenceEdit(string pageAction = "")
        {
            // As in the other edit import, this adds new preference rows with new ids; no existing
            // record is updated here.
            if (pageAction == "fileImport")
            {
                string fileimport_value = WebHelper.GetFormString("fileimport_value");
                if (string.IsNullOrEmpty(fileimport_value) || !FileHelper.FileExists(FileHelper.GetMapPath(fileimport_value)))
                {
                    return Json(new { status = 101, msg = "文件不存在" });
                }
                var importData = FileOfficeHelper.ReadExcelToDataTable(FileHelper.GetMapPath(fileimport_value), "Sheet1", true);
                if (importData == null)
                {
                    return Json(new { status = (int)ReturnStatusCode.Fail, msg = "无上传数据" });
                }
                if (importData.Rows.Count < 1)
                {
                    return Json(new { status = (int)ReturnStatusCode.Fail, msg = "无上传数据" });
                }

                List<School_CoursepreferenceInfo> _list = new List<School_CoursepreferenceInfo>();
                School_CoursepreferenceInfo info;
                var check_index = 0;
                foreach (DataRow row in importData.Rows)
                {
                    check_index++;

                    info = new School_CoursepreferenceInfo();
                    info.id = RandomHelper.GetId();
                    info.courseid = ObjectHelper.ObjectToLong(row[0]);
                    info.chapterid = ObjectHelper.ObjectToLong(row[1]);
                    // Imported names skip the empty and length rules that the form path below
                    // applies.
                    info.simplename = ObjectHelper.ObjectToString(row[2]);
                    info.type = ObjectHelper.ObjectToInt(row[3]);
                    info.sort = ObjectHelper.ObjectToInt(row[4]);
                    info.addtime = DateTime.Now;
                    info.adduid = WorkContext.Uid;
                    _list.Add(info);
                }
                if (_list.Count > 0 && School_Coursepreference.InsertByList(_list))
                {
                    return Json(new { status = (int)ReturnStatusCode.Success, msg = "sucess" });
                }
                else
                {
                    return Json(new { status = (int)ReturnStatusCode.Fail, msg = "fail" });
                }
            }
            else if (pageAction == "getcourseidpage")
            {
                PageListInfo pager = new PageListInfo();
                pager.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                pager.pageSize = WebHelper.GetFormInt("pageSize", 20);
                pager.whereKey.Add("keyword", WebHelper.GetFormString("keyword"));
                pager = School_Course.GetPageList(pager);
                var pageData = new
                {
                    status = (int)ReturnStatusCode.Success,
                    msg = "sucesss",
                    recordCount = pager.ret_AllCount,
                    dataList = pager.ret_Table
                };
                pager = null;
                return Json(pageData);
            }
            else if (pageAction == "getchapteridpage")
            {
                PageListInfo pager = new PageListInfo();
                pager.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                pager.pageSize = WebHelper.GetFormInt("pageSize", 20);
                pager.whereKey.Add("keyword", WebHelper.GetFormString("keyword"));
                pager = School_Coursechapter.GetPageList(pager);
                var pageData = new
                {
                    status = (int)ReturnStatusCode.Success,
                    msg = "sucesss",
                    recordCount = pager.ret_AllCount,
                    dataList = pager.ret_Table
                };
                pager = null;
                return Json(pageData);
            }
            // Reached when pageAction matches none of the branches above. It updates the stored
            // preference with the posted id.
            School_CoursepreferenceInfo model = new School_CoursepreferenceInfo();
            model.id = WebHelper.GetFormLong("id");
            // Loading the stored record first keeps addtime and adduid unchanged. Only the five
            // posted fields below are replaced.
            model = School_Coursepreference.GetById(model.id);
            if (model == null)
            {
                return Json(new { status = (int)ReturnStatusCode.Fail, msg = "数据不存在" });
            }
            model.courseid = WebHelper.GetFormLong("courseid");
            model.chapterid = WebHelper.GetFormLong("chapterid");
            model.simplename = WebHelper.GetFormString("simplename");
            model.type = WebHelper.GetFormInt("type");
            model.sort = WebHelper.GetFormInt("sort");
            // As on add, simplename must be 1 to 50 characters.
            if (string.IsNullOrEmpty(model.simplename))
            {
                return Json(new { status = (int)ReturnStatusCode.Fail, msg = "不能为空" });
            }
            if (model.simplename.Length > 50)
            {
                return Json(new { status = (int)ReturnStatusCode.Fail, msg = "字符超出" });
            }
            // Validation failures and a missing record answer with JSON, but the update result
            // renders through PromptView.
            if (School_Coursepreference.Update(model))
            {
                return PromptView("编辑成功", (int)ReturnStatusCode.Success);
            }
            else
            {
                return PromptView("编辑失败", (int)ReturnStatusCode.Fail);
            }
        }

        /// <summary>
        /// 删除school_coursepreference
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult school_coursepreferenceDel(long id = -1)
        {
            // The anti-forgery attribute must pass before this guard runs; ids of 0 or less are
            // refused without touching storage.
            if (id < 1)
            {
                return PromptView("ID不存在", (int)ReturnStatusCode.Fail);
            }
            if (School_Coursepreference.DelById(id))
            {
                return PromptView("删除成功", (int)ReturnStatusCode.Success);
            }
            else
            {
                return PromptView("删除失败", (int)ReturnStatusCode.Fail);
            }
        }

        /// <summary>
        /// school_coursepreference列表
        /// </summary>
        public ActionResult school_coursepreferenceList(string pageAction = "")
        {
            // Same GET-view / POST-data split as the learn-record list.
            if (WebHelper.IsPost())
            {
                if (pageAction == "getpage")
                {
                    PageListInfo pager = new PageListInfo();
                    pager.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                    pager.pageSize = WebHelper.GetFormInt("pageSize", 20);
                    pager.whereKey.Add("keyword", WebHelper.GetFormString("keyword"));
                    // Marks this query as coming from the preference list page.
                    pager.pageSource = "school_coursepreferenceList";
                    pager = School_Coursepreference.GetPageList(pager);
                    var pageData = new
                    {
                        status = (int)ReturnStatusCode.Success,
                        msg = "sucesss",
                        recordCount = pager.ret_AllCount,
                        dataList = pager.ret_Table
                    };
                    pager = null;
                    return Json(pageData);
                }
                return Json(new { status = (int)ReturnStatusCode.UnknownError, msg = "未知错误" });
            }
            return View();
        }

        /// <summary>
        /// 查看school_coursestudent
        /// </summary>
        public ActionResult school_coursestudentInfo(long id = -1)
        {
            // Missing or non-positive ids and unknown records each get their own prompt before the
            // detail view renders.
            if (id < 1)
            {
                return PromptView("ID不存在");
            }
            School_CoursestudentInfo model = School_Coursestudent.GetById(id);
            if (model == null)
            {
                return PromptView("信息不存在");
            }
            return View(model);
        }

        /// <summary>
        /// school_coursestudent添加
        /// </summary>
        public ActionResult school_coursestudentAdd(string viewAction = "formAdd")
        {
            // The "fileImport" view name switches to the student import page; any other value
            // shows the standard form after Load.
            if (viewAction == "fileImport")
            {
                return View("school_coursestudentImport");
            }
            Load();
            return View();
        }

        /// <summary>
        /// school_coursestudent添加
        /// </summary>
        [Microsoft.AspNetCore.Mvc.HttpPost]
        public ActionResult school_coursestudentAdd(string pageAction = "add", string pageObj = "")
        {
            // Bulk import of course students from Sheet1, one new record per spreadsheet row.
            if (pageAction == "fileImport")
            {
                string fileimport_value = WebHelper.GetFormString("fileimport_value");
                if (string.IsNullOrEmpty(fileimport_value) || !FileHelper.FileExists(FileHelper.GetMapPath(fileimport_value)))
                {
                    return Json(new { status = 101, msg = "文件不存在" });
                }
                var importData = FileOfficeHelper.ReadExcelToDataTable(FileHelper.GetMapPath(fileimport_value), "Sheet1", true);
                if (importData == null)
                {
                    return Json(new { status = (int)ReturnStatusCode.Fail, msg = "无上传数据" });
                }
                if (importData.Rows.Count < 1)
                {
                    return Json(new { status = (int)ReturnStatusCode.Fail, msg = "无上传数据" });
                }

                List<School_CoursestudentInfo> _list = new List<School_CoursestudentInfo>();
                School_CoursestudentInfo info;
                var check_index = 0;
                foreach (DataRow row in importData.Rows)
                {
                    check_index++;

                    // Column order: course, chapter, student, user, sort. For example, 4, 9, 120,
                    // 33, 1 becomes courseid 4, chapterid 9, studentid 120, uid 33 and sort 1.
                    info = new School_CoursestudentInfo();
                    info.id = RandomHelper.GetId();
                    info.courseid = ObjectHelper.ObjectToLong(row[0]);
                    info.chapterid = ObjectHelper.ObjectToLong(row[1]);
                    // Spreadsheet ids are read with ObjectToLong, as the manual form reads them with
                    // GetFormLong.
                    info.studentid = ObjectHelper.ObjectToLong(row[2]);
                    info.uid = ObjectHelper.ObjectToLong(row[3]);
                    info.sort = ObjectHelper.ObjectToInt(row[4]);
                    info.addtime = DateTime.Now;
                    info.adduid = WorkContext.Uid;
                    _list.Add(info);
                }
                // The batch is inserted in one call and reported as a single success or fail.
                if (_list.Count > 0 && School_Coursestudent.InsertByList(_list))
                {
                    return Json(new { status = (int)ReturnStatusCode.Success, msg = "sucess" });
                }
                else
                {
                    return Json(new { status = (int)ReturnStatusCode.Fail, msg = "fail" });
                }
            }
            else if (pageAction == "getcourseidpage")
            {
                // Course picker for the student form, identical in paging and keyword handling to
                // the other actions.
                PageListInfo pager = new PageListInfo();
                pager.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                pager.pageSize = WebHelper.GetFormInt("pageSize", 20);
                pager.whereKey.Add("keyword", WebHelper.GetFormString("keyword"));
                pager = School_Course.GetPageList(pager);
                var pageData = new
                {
                    status = (int)ReturnStatusCode.Success,
                    msg = "sucesss",
                    recordCount = pager.ret_AllCount,
                    dataList = pager.ret_Table
                };
                pager = null;
                return Json(pageData);
            }
            else if (pageAction == "getchapteridpage")
            {
                // Chapter picker, filtered by keyword only; the chosen course is not passed to
                // GetPageList.
                PageListInfo pager = new PageListInfo();
                pager.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                pager.pageSize = WebHelper.GetFormInt("pageSize", 20);
                pager.whereKey.Add("keyword", WebHelper.GetFormString("keyword"));
                pager = School_Coursechapter.GetPageList(pager);
                var pageData = new
                {
                    status = (int)ReturnStatusCode.Success,
                    msg = "sucesss",
                    recordCount = pager.ret_AllCount,
                    dataList = pager.ret_Table
                };
                pager = null;
                return Json(pageData);
            }
            else if (pageAction == "getuidpage")
            {
                // User picker, present only on the student add action. It pages through
                // Sys_Users.GetUserPageList with the same defaults and keyword filter as the other
                // lookups.
                PageListInfo pager = new PageListInfo();
                pager.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                pager.pageSize = WebHelper.GetFormInt("pageSize", 20);
                pager.whereKey.Add("keyword", WebHelper.GetFormString("keyword"));
                pager = Sys_Users.GetUserPageList(pager);
                var pageData = new
                {
                    status = (int)ReturnStatusCode.Success,
                    msg = "sucesss",
                    recordCount = pager.ret_AllCount,
                    dataList = pager.ret_Table
                };
                pager = null;
                return Json(pageData);
            }

            // Manual add with no field validation: every value posted is stored as read.
            School_CoursestudentInfo model = new School_CoursestudentInfo();
            model.id = RandomHelper.GetId();
            model.courseid = WebHelper.GetFormLong("courseid");
            model.chapterid = WebHelper.GetFormLong("chapterid");
            // studentid and uid are posted and stored as two separate values.
            model.studentid = WebHelper.GetFormLong("studentid");
            model.uid = WebHelper.GetFormLong("uid");
            model.sort = WebHelper.GetFormInt("sort");
            model.addtime = DateTime.Now;
            model.adduid = WorkContext.Uid;
            // A count above zero from Insert means the record was stored.
            if (School_Coursestudent.Insert(model) > 0)
            {
                return Json(new { status = (int)ReturnStatusCode.Success, msg = "添加成功" });
            }
            else
            {
                return Json(new { status = (int)ReturnStatusCode.Fail, msg = "添加失败" });
            }
        }

        /// <summary>
        /// school_coursestudent编辑
        /// </summary>
        public ActionResult school_coursestudentEdit(long id = -1)
        {
            // Loads the student record for the edit form, refusing ids below 1 and unknown records
            // first.
            if (id < 1)
            {
                return PromptView("ID不存在");
            }
            School_CoursestudentInfo model = School_Coursestudent.GetById(id);
            if (model == null)
            {
                return PromptView("信息不存在");
            }
            return View(model);
        }
    }
}
