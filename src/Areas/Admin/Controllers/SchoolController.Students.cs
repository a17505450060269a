/*
 * Handles admin pages and actions for three record kinds: course-student links, students and study
 * lines. Each action picks its path from a posted pageAction or viewAction string. GET actions
 * render a view, either empty or filled with an entity fetched by id. POST actions do one of three
 * things: import rows from an uploaded Excel sheet, page through a related table for a picker
 * dialog, or build one entity from form fields and save it through the matching data class.
 * Replies are JSON carrying an sa_code status and a msg, except the checks and outcomes that go
 * through PromptView.
 */
using Microsoft.AspNetCore.Mvc;
using Ralvovo.Core;
using Ralvovo.Model;
using Ralvovo.Services;
using System;
using System.Collections.Generic;
using System.Data;
using ReturnStatusCode = Ralvovo.Model.GlobalVariable.ReturnStatusCode;

namespace Ralvovo.Web.Areas.Admin.Controllers
{
    public partial class SchoolController : Ralvovo.Web.Framework.BaseAdminController
    {
        #region School_Coursestudent

        /// <summary>
        /// 编辑操作
        /// </summary>
        [HttpPost]
        public ActionResult school_coursestudentEdit(string pageAction = "")
        {
            // The posted pageAction picks one of five paths. fileImport bulk-inserts sheet rows.
            // getcourseidpage, getchapteridpage and getuidpage feed picker dialogs for course,
            // chapter and user ids. Any other value, including the empty default, updates one
            // existing link record.
            if (pageAction == "fileImport")
            {
                //文件导入
                string file_path = WebHelper.GetFormString("fileimport_value");
                // An empty path is rejected before mapping. A path that maps to no existing file
                // gets is_valid_err instead of reaching the Excel reader.
                if (string.IsNullOrEmpty(file_path) || !FileHelper.FileExists(FileHelper.GetMapPath(file_path)))
                {
                    return Json(new { sa_code = (int)ReturnStatusCode.is_valid_err, msg = "文件不存在" });
                }

                // The sheet name Sheet1 is passed explicitly, so the upload must keep its data on
                // a sheet with that name.
                DataTable table = FileOfficeHelper.ReadExcelToDataTable(FileHelper.GetMapPath(file_path), "Sheet1", true);
                // A null table and a table with zero rows both get the same database_err reply
                // with the same message, so the reply alone does not tell them apart.
                if (table == null)
                {
                    return Json(new { sa_code = (int)ReturnStatusCode.database_err, msg = "无上传数据" });
                }

                if (table.Rows.Count < 1)
                {
                    return Json(new { sa_code = (int)ReturnStatusCode.database_err, msg = "无上传数据" });
                }

                List<School_CoursestudentInfo> entityList = new List<School_CoursestudentInfo>();
                School_CoursestudentInfo entity; int excel_id = 0;
                // Cells are read by column position, not by header: 0 courseid, 1 chapterid, 2
                // studentid, 3 uid, 4 sort. Reordering the sheet's columns shifts values into the
                // wrong fields.
                foreach (DataRow row in table.Rows)
                {
                    excel_id = excel_id + 1;
                    entity = new School_CoursestudentInfo();
                    // Every row gets a fresh id, so this branch only adds new link records even
                    // though it sits in the edit action. Nothing here matches rows against stored
                    // records, so a file imported twice is submitted twice.
                    entity.id = RandomHelper.GetId();
                    entity.courseid = ObjectHelper.ObjectToLong(row[0], 0);
                    entity.chapterid = ObjectHelper.ObjectToLong(row[1], 0);
                    entity.studentid = ObjectHelper.ObjectToLong(row[2], 0);
                    entity.uid = ObjectHelper.ObjectToLong(row[3], 0);
                    entity.sort = ObjectHelper.ObjectToInt(row[4], 0);
                    // addtime and adduid come from the server clock and the signed-in admin, never
                    // from the sheet, so all rows of one import share the same importer.
                    entity.addtime = DateTime.Now;
                    entity.adduid = WorkContext.Uid;
                    entityList.Add(entity);
                }

                //插入列表
                if (entityList.Count > 0)
                {
                    // InsertByList receives the whole list in one call, so a false result yields
                    // the generic fail reply without naming any row.
                    if (School_Coursestudent.InsertByList(entityList))
                    {
                        return Json(new { sa_code = (int)ReturnStatusCode.success, msg = "sucess" });
                    }
                }
                // Reached when InsertByList returns false; the reply carries database_err and the
                // message fail.
                return Json(new { sa_code = ReturnStatusCode.database_err, msg = "fail" });
            }
            else if (pageAction == "getcourseidpage")
            {
                //彈網頁-分頁
                PageListInfo pageInfo = new PageListInfo();
                // The course picker reads pageIndex and pageSize from the form, passing 1 and 20
                // as defaults. The typed keyword is the only entry put into whereKey.
                pageInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                pageInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
                pageInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
    
                // GetPageList returns a PageListInfo whose ret_AllCount and ret_Table are sent
                // back to the dialog as allCount and list.
                pageInfo = School_Course.GetPageList(pageInfo);
                var dataResult = new { sa_code = ReturnStatusCode.success, msg = "sucesss", allCount = pageInfo.ret_AllCount, list = pageInfo.ret_Table };
                // Clearing the local does not release the page data, because dataResult still
                // references ret_Table until the JSON is written.
                pageInfo = null;
                return Json(dataResult);
            }
            else if (pageAction == "getchapteridpage")
            {
                //彈網頁-分頁
                PageListInfo pageInfo = new PageListInfo();
                pageInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                pageInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
                pageInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
    
                // Same paging contract as the course picker, run through School_Coursechapter. The
                // keyword is the only filter, so the results are not narrowed to the course chosen
                // in the form.
                pageInfo = School_Coursechapter.GetPageList(pageInfo);
                var dataResult = new { sa_code = ReturnStatusCode.success, msg = "sucesss", allCount = pageInfo.ret_AllCount, list = pageInfo.ret_Table };
                pageInfo = null;
                return Json(dataResult);
            }
            else if (pageAction == "getuidpage")
            {
                //彈網頁-分頁
                PageListInfo pageInfo = new PageListInfo();
                pageInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                pageInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
                pageInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
    
                // The user picker calls Sys_Users.GetUserPageList instead of a GetPageList method,
                // but fills and reads PageListInfo the same way.
                pageInfo = Sys_Users.GetUserPageList(pageInfo);
                var dataResult = new { sa_code = ReturnStatusCode.success, msg = "sucesss", allCount = pageInfo.ret_AllCount, list = pageInfo.ret_Table };
                pageInfo = null;
                return Json(dataResult);
            }
            else
            {
                // The posted id is used only to look up the stored record, which then replaces the
                // freshly created entity. Fields not assigned below, such as addtime and adduid,
                // therefore keep their stored values.
                School_CoursestudentInfo entity = new School_CoursestudentInfo();
                entity.id = WebHelper.GetFormLong("id");
                entity = School_Coursestudent.GetById(entity.id);
                // Not-found answers with JSON, while the save outcome below answers through
                // PromptView, so the caller must handle both reply shapes.
                if (null == entity)
                {
                    return Json(new { sa_code = ReturnStatusCode.database_err, msg = "数据不存在" });
                }
                // Every editable field is overwritten from the form, so a field missing from the
                // post is saved with whatever GetFormLong or GetFormInt returns for an absent key,
                // not with its old value.
                entity.courseid = WebHelper.GetFormLong("courseid");
                entity.chapterid = WebHelper.GetFormLong("chapterid");
                entity.studentid = WebHelper.GetFormLong("studentid");
                entity.uid = WebHelper.GetFormLong("uid");
                entity.sort = WebHelper.GetFormInt("sort");
                if (School_Coursestudent.Update(entity))
                {
                    return PromptView("编辑成功", (int)ReturnStatusCode.success);
                }
                else
                {
                    return PromptView("编辑失败", (int)ReturnStatusCode.database_err);
                }
            }
        }
        
        /// <summary>
        /// 删除操作
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult school_coursestudentDel(long id = -1)
        {
            // Ids below 1, including the -1 default when no id is bound, are rejected before any
            // delete is attempted.
            if (id < 1)
            {
                return PromptView("ID不存在", (int)ReturnStatusCode.database_err);
            }

            // DelById's boolean alone decides between the success and failure prompts.
            if (School_Coursestudent.DelById(id))
            {
                return PromptView("删除成功", (int)ReturnStatusCode.success);
            }
            else
            {
                return PromptView("删除失败", (int)ReturnStatusCode.database_err);
            }
        }
        
        /// <summary>
        /// 列表
        /// </summary>
        public ActionResult school_coursestudentList(string pageAction = "")
        {
            // GET only renders the list page. The rows are served by a POST to this same action
            // with pageAction getpage.
            if (WebHelper.IsPost())
            {
                if (pageAction == "getpage")
                {
                    //彈網頁-分頁
                    PageListInfo pageInfo = new PageListInfo();
                    pageInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                    pageInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
                    pageInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                    // Only the list actions set pageSource; the picker branches in the add and
                    // edit actions leave it at its default.
                    pageInfo.pageSource = "school_coursestudentList";
                    pageInfo = School_Coursestudent.GetPageList(pageInfo);
                    var dataResult = new { sa_code = (int)ReturnStatusCode.success, msg = "sucesss", allCount = pageInfo.ret_AllCount, list = pageInfo.ret_Table };
                    pageInfo = null;
                    return Json(dataResult);
                }
                else
                {
                    // Any other posted pageAction, including an empty one, gets the custom status
                    // with an unknown-error message.
                    return Json(new { sa_code = (int)ReturnStatusCode.custom, msg = "未知错误" });
                }
            }
            else
            {
                return View();
            }
        }
        

        #endregion School_Coursestudent
        
        #region School_Student

        /// <summary>
        /// 信息
        /// </summary>
        public ActionResult school_studentInfo(long id = -1)
        {
            // Ids below 1 never reach the data layer, and a well-formed but unknown id gets a
            // separate not-found prompt.
            if (id < 1)
            {
                return PromptView("ID不存在");
            }

            School_StudentInfo entity = School_Student.GetById(id);
            if (null == entity)
            {
                return PromptView("信息不存在");
            }

            return View(entity);
        }

        /// <summary>
        /// 新增
        /// </summary>
        public ActionResult school_studentAdd(string viewAction = "formAdd")
        {
            // viewAction fileImport swaps in the school_studentImport view. Any other value,
            // including the formAdd default, calls Load before rendering the normal form.
            if (viewAction == "fileImport")
            {
                return View("school_studentImport");
            }
            else
            {
                Load();
                return View();
            }
        }

        /// <summary>
        /// 新增操作
        /// </summary>
        [HttpPost]
        public ActionResult school_studentAdd(string pageAction = "add", string pageObj = "")
        {
            // Same dispatch shape as the link edit action. fileImport bulk-inserts,
            // getschoolidpage feeds the school picker, and any other pageAction, including the add
            // default, creates one student from form fields.
            if (pageAction == "fileImport")
            {
                //文件导入
                string file_path = WebHelper.GetFormString("fileimport_value");
                if (string.IsNullOrEmpty(file_path) || !FileHelper.FileExists(FileHelper.GetMapPath(file_path)))
                {
                    return Json(new { sa_code = (int)ReturnStatusCode.is_valid_err, msg = "文件不存在" });
                }

                DataTable table = FileOfficeHelper.ReadExcelToDataTable(FileHelper.GetMapPath(file_path), "Sheet1", true);
                if (table == null)
                {
                    return Json(new { sa_code = (int)ReturnStatusCode.database_err, msg = "无上传数据" });
                }

                if (table.Rows.Count < 1)
                {
                    return Json(new { sa_code = (int)ReturnStatusCode.database_err, msg = "无上传数据" });
                }

                List<School_StudentInfo> entityList = new List<School_StudentInfo>();
                School_StudentInfo entity; int excel_id = 0;
                foreach (DataRow row in table.Rows)
                {
                    excel_id = excel_id + 1;
                    entity = new School_StudentInfo();
                    entity.id = RandomHelper.GetId();
                    // Student sheet columns by position: 0 schoolid, 1 sn, 2 name, 3 mobile, 4
                    // cover, 5 des, 6 sort. The empty-sn and length checks of the single add below
                    // are not applied to imported rows.
                    entity.schoolid = ObjectHelper.ObjectToLong(row[0], 0);
                    entity.sn = ObjectHelper.ObjectToString(row[1]);
                    entity.name = ObjectHelper.ObjectToString(row[2]);
                    entity.mobile = ObjectHelper.ObjectToString(row[3]);
                    entity.cover = ObjectHelper.ObjectToString(row[4]);
                    entity.des = ObjectHelper.ObjectToString(row[5]);
                    entity.sort = ObjectHelper.ObjectToInt(row[6], 0);
                    entity.addtime = DateTime.Now;
                    entity.adduid = WorkContext.Uid;
                    entityList.Add(entity);
                }

                //插入列表
                if (entityList.Count > 0)
                {
                    if (School_Student.InsertByList(entityList))
                    {
                        return Json(new { sa_code = (int)ReturnStatusCode.success, msg = "sucess" });
                    }
                }
                return Json(new { sa_code = ReturnStatusCode.database_err, msg = "fail" });
            }
            else if (pageAction == "getschoolidpage")
            {
                //彈網頁-分頁
                PageListInfo pageInfo = new PageListInfo();
                pageInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                pageInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
                pageInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
    
                // The school id picker pages through School with the typed keyword as its
                // only filter.
                pageInfo = School.GetPageList(pageInfo);
                var dataResult = new { sa_code = ReturnStatusCode.success, msg = "sucesss", allCount = pageInfo.ret_AllCount, list = pageInfo.ret_Table };
                pageInfo = null;
                return Json(dataResult);
            }
            else
            {
                School_StudentInfo entity = new School_StudentInfo();
                // The new id is generated before validation, so a rejected request simply discards
                // it.
                entity.id = RandomHelper.GetId();
                entity.schoolid = WebHelper.GetFormLong("schoolid");
                entity.sn = WebHelper.GetFormString("sn");
                entity.name = WebHelper.GetFormString("name");
                entity.mobile = WebHelper.GetFormString("mobile");
                entity.cover = WebHelper.GetFormString("cover");
                entity.des = WebHelper.GetFormString("des");
                entity.sort = WebHelper.GetFormInt("sort");
                entity.addtime = DateTime.Now;
                entity.adduid = WorkContext.Uid;
                // sn is the only required field, and an empty sn is refused before the length caps
                // are checked.
                if (string.IsNullOrEmpty(entity.sn))
                {
                    return Json(new { sa_code = (int)ReturnStatusCode.database_err, msg = "不能为空" });
                }
    
                // Length caps are sn 30, name 50, mobile 30 and cover 200 characters. For example,
                // a 31-character sn fails here with the 字符超出 message even if every other field
                // fits.
                if (entity.sn.Length > 30 || entity.name.Length > 50 || entity.mobile.Length > 30 || entity.cover.Length > 200 || entity.des.Length > int.MaxValue)
                {
                    return Json(new { sa_code = (int)ReturnStatusCode.database_err, msg = "字符超出" });
                }

                // Insert counts as success only when its result is greater than 0; zero or a
                // negative value gives the add-failure reply.
                if (School_Student.Insert(entity) > 0)
                {
                    return Json(new { sa_code = (int)ReturnStatusCode.success, msg = "添加成功" });
                }
                else
                {
                    return Json(new { sa_code = (int)ReturnStatusCode.database_err, msg = "添加失败" });
                }
            }
        }

        /// <summary>
        /// 编辑
        /// </summary>
        public ActionResult school_studentEdit(long id = -1)
        {
            // Same id checks as the info page; the stored student is then handed to the edit view
            // to prefill the form.
            if (id < 1)
            {
                return PromptView("ID不存在");
            }
            School_StudentInfo entity = School_Student.GetById(id);
            if (null == entity)
            {
                return PromptView("信息不存在");
            }
            return View(entity);
        }

        /// <summary>
        /// 编辑操作
        /// </summary>
        [HttpPost]
        public ActionResult school_studentEdit(string pageAction = "")
        {
            // This import repeats the add action's import, so the file still creates new students
            // with fresh ids rather than updating existing ones.
            if (pageAction == "fileImport")
            {
                //文件导入
                string file_path = WebHelper.GetFormString("fileimport_value");
                if (string.IsNullOrEmpty(file_path) || !FileHelper.FileExists(FileHelper.GetMapPath(file_path)))
                {
                    return Json(new { sa_code = (int)ReturnStatusCode.is_valid_err, msg = "文件不存在" });
                }

                DataTable table = FileOfficeHelper.ReadExcelToDataTable(FileHelper.GetMapPath(file_path), "Sheet1", true);
                if (table == null)
                {
                    return Json(new { sa_code = (int)ReturnStatusCode.database_err, msg = "无上传数据" });
                }

                if (table.Rows.Count < 1)
                {
                    return Json(new { sa_code = (int)ReturnStatusCode.database_err, msg = "无上传数据" });
                }

                List<School_StudentInfo> entityList = new List<School_StudentInfo>();
                School_StudentInfo entity; int excel_id = 0;
                foreach (DataRow row in table.Rows)
                {
                    excel_id = excel_id + 1;
                    entity = new School_StudentInfo();
                    entity.id = RandomHelper.GetId();
                    // Same column layout as the add import, so a sheet prepared for one action
                    // also fits the other.
                    entity.schoolid = ObjectHelper.ObjectToLong(row[0], 0);
                    entity.sn = ObjectHelper.ObjectToString(row[1]);
                    entity.name = ObjectHelper.ObjectToString(row[2]);
                    entity.mobile = ObjectHelper.ObjectToString(row[3]);
                    entity.cover = ObjectHelper.ObjectToString(row[4]);
                    entity.des = ObjectHelper.ObjectToString(row[5]);
                    entity.sort = ObjectHelper.ObjectToInt(row[6], 0);
                    entity.addtime = DateTime.Now;
                    entity.adduid = WorkContext.Uid;
                    entityList.Add(entity);
                }

                //插入列表
                if (entityList.Count > 0)
                {
                    if (School_Student.InsertByList(entityList))
                    {
                        return Json(new { sa_code = (int)ReturnStatusCode.success, msg = "sucess" });
                    }
                }
                return Json(new { sa_code = ReturnStatusCode.database_err, msg = "fail" });
            }
            else if (pageAction == "getschoolidpage")
            {
                //彈網頁-分頁
                PageListInfo pageInfo = new PageListInfo();
                pageInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                pageInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
                pageInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
    
                // School picker, identical to the one in the add action.
                pageInfo = School.GetPageList(pageInfo);
                var dataResult = new { sa_code = ReturnStatusCode.success, msg = "sucesss", allCount = pageInfo.ret_AllCount, list = pageInfo.ret_Table };
                pageInfo = null;
                return Json(dataResult);
            }
            else
            {
                School_StudentInfo entity = new School_StudentInfo();
                entity.id = WebHelper.GetFormLong("id");
                // The stored student replaces the new entity, so id, addtime and adduid survive
                // the edit while the form fields below overwrite the rest.
                entity = School_Student.GetById(entity.id);
                if (null == entity)
                {
                    return Json(new { sa_code = ReturnStatusCode.database_err, msg = "数据不存在" });
                }
                entity.schoolid = WebHelper.GetFormLong("schoolid");
                entity.sn = WebHelper.GetFormString("sn");
                entity.name = WebHelper.GetFormString("name");
                entity.mobile = WebHelper.GetFormString("mobile");
                entity.cover = WebHelper.GetFormString("cover");
                entity.des = WebHelper.GetFormString("des");
                entity.sort = WebHelper.GetFormInt("sort");
                // Same length caps as the add action, but an empty sn is not rejected on edit.
                if (entity.sn.Length > 30 || entity.name.Length > 50 || entity.mobile.Length > 30 || entity.cover.Length > 200 || entity.des.Length > int.MaxValue)
                {
                    return Json(new { sa_code = (int)ReturnStatusCode.database_err, msg = "字符超出" });
                }
                if (School_Student.Update(entity))
                {
                    // Success and failure of the update go through PromptView, while the not-found
                    // and length checks above reply with JSON.
                    return PromptView("编辑成功", (int)ReturnStatusCode.success);
                }
                else
                {
                    return PromptView("编辑失败", (int)ReturnStatusCode.database_err);
                }
            }
        }
        
        /// <summary>
        /// 删除操作
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult school_studentDel(long id = -1)
        {
            // Same guard as the link delete: ids below 1 are refused without calling DelById.
            if (id < 1)
            {
                return PromptView("ID不存在", (int)ReturnStatusCode.database_err);
            }

            if (School_Student.DelById(id))
            {
                return PromptView("删除成功", (int)ReturnStatusCode.success);
            }
            else
            {
                return PromptView("删除失败", (int)ReturnStatusCode.database_err);
            }
        }
        
        /// <summary>
        /// 列表
        /// </summary>
        public ActionResult school_studentList(string pageAction = "")
        {
            // Same list contract as the course-student list, with pageSource set to
            // school_studentList and School_Student doing the paging.
            if (WebHelper.IsPost())
            {
                if (pageAction == "getpage")
                {
                    //彈網頁-分頁
                    PageListInfo pageInfo = new PageListInfo();
                    pageInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                    pageInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
                    pageInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                    pageInfo.pageSource = "school_studentList";
                    pageInfo = School_Student.GetPageList(pageInfo);
                    var dataResult = new { sa_code = (int)ReturnStatusCode.success, msg = "sucesss", allCount = pageInfo.ret_AllCount, list = pageInfo.ret_Table };
                    pageInfo = null;
                    return Json(dataResult);
                }
                else
                {
                    return Json(new { sa_code = (int)ReturnStatusCode.custom, msg = "未知错误" });
                }
            }
            else
            {
                return View();
            }
        }
        

        #endregion School_Student
        
        #region School_Studyline

        /// <summary>
        /// 信息
        /// </summary>
        public ActionResult school_studylineInfo(long id = -1)
        {
            // Same id checks as the student info page, run against School_Studyline.
            if (id < 1)
            {
                return PromptView("ID不存在");
            }

            School_StudylineInfo entity = School_Studyline.GetById(id);
            if (null == entity)
            {
                return PromptView("信息不存在");
            }

            return View(entity);
        }

        /// <summary>
        /// 新增
        /// </summary>
        public ActionResult school_studylineAdd(string viewAction = "formAdd")
        {
            // viewAction fileImport renders school_studylineImport; any other value calls Load and
            // shows the normal add form.
            if (viewAction == "fileImport")
            {
                return View("school_studylineImport");
            }
            else
            {
                Load();
                return View();
            }
        }

        /// <summary>
        /// 新增操作
        /// </summary>
        [HttpPost]
        public ActionResult school_studylineAdd(string pageAction = "add", string pageObj = "")
        {
            // Mirrors the student add action's dispatch, with its own column layout, required
            // field and length caps.
            if (pageAction == "fileImport")
            {
                //文件导入
                string file_path = WebHelper.GetFormString("fileimport_value");
                if (string.IsNullOrEmpty(file_path) || !FileHelper.FileExists(FileHelper.GetMapPath(file_path)))
                {
                    return Json(new { sa_code = (int)ReturnStatusCode.is_valid_err, msg = "文件不存在" });
                }

                DataTable table = FileOfficeHelper.ReadExcelToDataTable(FileHelper.GetMapPath(file_path), "Sheet1", true);
                if (table == null)
                {
                    return Json(new { sa_code = (int)ReturnStatusCode.database_err, msg = "无上传数据" });
                }

                if (table.Rows.Count < 1)
                {
                    return Json(new { sa_code = (int)ReturnStatusCode.database_err, msg = "无上传数据" });
                }

                List<School_StudylineInfo> entityList = new List<School_StudylineInfo>();
                School_StudylineInfo entity; int excel_id = 0;
                foreach (DataRow row in table.Rows)
                {
                    excel_id = excel_id + 1;
                    entity = new School_StudylineInfo();
                    entity.id = RandomHelper.GetId();
                    // Columns: 0 schoolid, 1 name, 2 cover, 3 author, 4 des, 5 publishuid, 6 sort.
                    // publishuid comes from the sheet, while adduid is always the importing admin.
                    entity.schoolid = ObjectHelper.ObjectToLong(row[0], 0);
                    entity.name = ObjectHelper.ObjectToString(row[1]);
                    entity.cover = ObjectHelper.ObjectToString(row[2]);
                    entity.author = ObjectHelper.ObjectToString(row[3]);
                    entity.des = ObjectHelper.ObjectToString(row[4]);
                    entity.publishuid = ObjectHelper.ObjectToLong(row[5], 0);
                    entity.sort = ObjectHelper.ObjectToInt(row[6], 0);
                    entity.addtime = DateTime.Now;
                    entity.adduid = WorkContext.Uid;
                    entityList.Add(entity);
                }

                //插入列表
                if (entityList.Count > 0)
                {
                    if (School_Studyline.InsertByList(entityList))
                    {
                        return Json(new { sa_code = (int)ReturnStatusCode.success, msg = "sucess" });
                    }
                }
                return Json(new { sa_code = ReturnStatusCode.database_err, msg = "fail" });
            }
            else if (pageAction == "getschoolidpage")
            {
                //彈網頁-分頁
                PageListInfo pageInfo = new PageListInfo();
                pageInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                pageInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
                pageInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
    
                // Same school picker as in the student actions.
                pageInfo = School.GetPageList(pageInfo);
                var dataResult = new { sa_code = ReturnStatusCode.success, msg = "sucesss", allCount = pageInfo.ret_AllCount, list = pageInfo.ret_Table };
                pageInfo = null;
                return Json(dataResult);
            }
            else
            {
                School_StudylineInfo entity = new School_StudylineInfo();
                // The id is created before validation, so rejected requests just drop it.
                entity.id = RandomHelper.GetId();
                entity.schoolid = WebHelper.GetFormLong("schoolid");
                entity.name = WebHelper.GetFormString("name");
                entity.cover = WebHelper.GetFormString("cover");
                entity.author = WebHelper.GetFormString("author");
                entity.des = WebHelper.GetFormString("des");
                // publishuid is taken from the form and is kept separate from adduid, which is
                // always the signed-in admin.
                entity.publishuid = WebHelper.GetFormLong("publishuid");
                entity.sort = WebHelper.GetFormInt("sort");
                entity.addtime = DateTime.Now;
                entity.adduid = WorkContext.Uid;
                // name is the required field here, where the student form requires sn instead.
                if (string.IsNullOrEmpty(entity.name))
                {
                    return Json(new { sa_code = (int)ReturnStatusCode.database_err, msg = "不能为空" });
                }
    
                // Caps are name 50, cover 200 and author 50 characters. For example, a
                // 51-character author is rejected even when name is short.
                if (entity.name.Length > 50 || entity.cover.Length > 200 || entity.author.Length > 50 || entity.des.Length > int.MaxValue)
                {
                    return Json(new { sa_code = (int)ReturnStatusCode.database_err, msg = "字符超出" });
                }

                // As with students, only an Insert result above 0 counts as a successful add.
                if (School_Studyline.Insert(entity) > 0)
                {
                    return Json(new { sa_code = (int)ReturnStatusCode.success, msg = "添加成功" });
                }
                else
                {
                    return Json(new { sa_code = (int)ReturnStatusCode.database_err, msg = "添加失败" });
                }
            }
        }

        /// <summary>
        /// 编辑
        /// </summary>
        public ActionResult school_studylineEdit(long id = -1)
        {
            // Ids below 1 and unknown ids each get their own prompt; otherwise the stored study
            // line prefills the edit view.
            if (id < 1)
            {
                return PromptView("ID不存在");
            }
            School_StudylineInfo entity = School_Studyline.GetById(id);
            if (null == entity)
            {
                return PromptView("信息不存在");
            }
            return View(entity);
        }
        

        #endregion School_Studyline
        
    }
}
