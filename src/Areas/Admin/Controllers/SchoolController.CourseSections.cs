/*
 * Admin controller actions for course sections and course materials: they add records from a form
 * or an Excel import, serve paged lookups for picker fields, load and save edits, delete, and
 * list. Each POST action branches on a pageAction string. Results come back as JSON objects with
 * status and message, though some outcomes go through PromptView instead. Imports read Sheet1 into
 * a DataTable, map cells to fields by column position, stamp the add time and adding user, and
 * insert all rows in one InsertByList call. Every paged lookup follows one pattern: fill a
 * PageListInfo with page index, page size and keyword, pass it to a service's page method, and
 * return the ret_AllCount and ret_Table it comes back with.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Common;
using Microsoft.AspNetCore.Mvc;

using Ralvovo.Core;
using Ralvovo.Services;
using Ralvovo.Model;
using Ralvovo.Web.Framework;


namespace Ralvovo.Web.Areas.Admin.Controllers
{
    /// <summary>
    /// Ralvovo.Web.Areas.Admin.Controllers
    /// School后台管理Controller
    /// </summary>
    public partial class SchoolController : BaseAdminController
    {

        #region 小节管理

        /// <summary>
        /// [后台]添加School_CoursesectionInfo
        /// </summary>
        /// <param name="pageAction">默认add：添加，fileImport：导入</param>
        /// <param name="pageObj">对象</param>
        [HttpPost]
        public ActionResult school_coursesectionAdd(string pageAction = "add", string pageObj = "")
        {
            // pageAction chooses one of five paths: fileImport, one of three picker lookups, or
            // anything else, which falls through to a single form add. For example,
            // "getchapteridpage" returns a page of chapters, while an unrecognized value such as
            // "save" adds a section.
            if (pageAction == "fileImport")//文件导入
            {
                // The posted value is a site-relative path that is mapped to a physical path
                // before the existence check. Because || short-circuits, an empty value returns at
                // once and never reaches GetMapPath or FileExists.
                string fileimport_value = WebHelper.GetFormString("fileimport_value");
                if (string.IsNullOrEmpty(fileimport_value) || !FileHelper.FileExists(FileHelper.GetMapPath(fileimport_value)))
                {
                    // This branch answers with the literal status 101, not one of the
                    // ReturnStatusCode values used by the other replies.
                    return Json(new { status = 101, message = "文件不存在" });
                }
                //读取Excel
                DataTable excelData = FileOfficeHelper.ReadExcelToDataTable(FileHelper.GetMapPath(fileimport_value), "Sheet1");
                // A null DataTable and a table with zero rows produce the same "无上传数据" reply, so
                // the loop below only runs when there is at least one row.
                if (excelData==null)
                {
                    return Json(new { status = (int)GlobalVariable.ReturnStatusCode.Fail, message = "无上传数据" });
                }
                if (excelData.Rows.Count<1)
                {
                    return Json(new { status = (int)GlobalVariable.ReturnStatusCode.Fail, message = "无上传数据" });
                }
                // All rows are turned into models first, and the whole batch is handed to
                // InsertByList in a single call. The reply reports one success or one failure for
                // the entire file, not a result per row.
                List<School_CoursesectionInfo> list = new List<School_CoursesectionInfo>();
                int k = 0;
                foreach (DataRow item in excelData.Rows)
                {
                    k++; 
                    // Every imported row gets a new id from RandomHelper.GetId. No id is read from
                    // the sheet, so importing the same file twice creates two sets of records.
                    School_CoursesectionInfo model = new School_CoursesectionInfo();
                    //赋值开始
                    model.id= RandomHelper.GetId();
                    // Cells are read by index with no header lookup: 0 course id, 1 chapter id, 2
                    // name, 3 cover, 4 video title, 5 video url, 6 live id, 7 contents, 8 author,
                    // 9 publisher uid, 10 views, 11 likes, 12 sort. A row "5, 12, Intro, …" gives
                    // courseid 5, chapterid 12, name "Intro", so the sheet's column order must
                    // match this layout.
                    model.courseid= ObjectHelper.ObjectToLong(item[0]);//课程ID；外键关联
	                model.chapterid= ObjectHelper.ObjectToLong(item[1]);//章节ID；外键关联
	                model.name= ObjectHelper.ObjectToString(item[2]);//名称；长度50
	                model.cover= ObjectHelper.ObjectToString(item[3]);//封面；长度200
	                model.videotitle= ObjectHelper.ObjectToString(item[4]);//视频标题；长度200
	                model.videourl= ObjectHelper.ObjectToString(item[5]);//视频地址；长度200
	                model.liveid= ObjectHelper.ObjectToLong(item[6]);//直播ID；外键关联
	                model.contents= ObjectHelper.ObjectToString(item[7]);//内容
	                model.author= ObjectHelper.ObjectToString(item[8]);//作者；长度50
	                model.publishuid= ObjectHelper.ObjectToLong(item[9]);//发布人UID；外键关联
	                model.viewtimes= ObjectHelper.ObjectToInt(item[10]);//浏览人次
	                model.liketimes= ObjectHelper.ObjectToInt(item[11]);//喜欢人次
	                model.sort= ObjectHelper.ObjectToInt(item[12]);//排序
	                // addtime and adduid are never taken from the sheet. They are stamped with the
	                // server time and the logged-in admin's Uid. Imported rows also skip the
	                // empty-name and length checks that the form path applies.
	                model.addtime=DateTime.Now;//添加时间
                    model.adduid = WorkContext.Uid;//添加人UID；外键关联 
	                //赋值结束
                    list.Add(model);
                }
                // Count is tested first, so an empty list never reaches InsertByList. Success
                // depends only on the boolean the service returns.
                if (list.Count > 0 && School_Coursesection.InsertByList(list))
                {
                    return Json(new { status = (int)GlobalVariable.ReturnStatusCode.Success, message = "sucess" });
                }
                else
                {
                    return Json(new { status = GlobalVariable.ReturnStatusCode.Fail, message = "fail" });
                }
            }
            else if (pageAction == "getcourseidpage")
            {
                // Course picker lookup. pageIndex defaults to 1 and pageSize to 20 when the form
                // omits them, and the keyword goes into whereKey as a filter. Posting nothing
                // returns the first 20 courses with the total count.
                PageListInfo pageList = new PageListInfo();
                pageList.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                pageList.pageSize = WebHelper.GetFormInt("pageSize", 20);
                pageList.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                // GetPageList returns the PageListInfo filled in. ret_AllCount holds the total
                // number of matches and ret_Table holds the current page's rows, and these become
                // rowscount and rows in the reply.
                pageList = School_Course.GetPageList(pageList);
                var dataResult = new
                {
                    status = GlobalVariable.ReturnStatusCode.Success,
                    message = "sucesss",
                    rowscount = pageList.ret_AllCount,
                    rows = pageList.ret_Table
                };
                // The anonymous result already holds the count and the table reference, so
                // clearing the local variable does not affect what is serialized.
                pageList = null;
                return Json(dataResult);
            }
            else if (pageAction == "getchapteridpage")
            {
                // Chapter picker. It uses the same paging defaults and keyword filter as the
                // course lookup, but queries School_Coursechapter.
                PageListInfo pageList = new PageListInfo();
                pageList.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                pageList.pageSize = WebHelper.GetFormInt("pageSize", 20);
                pageList.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                pageList = School_Coursechapter.GetPageList(pageList);
                var dataResult = new
                {
                    status = GlobalVariable.ReturnStatusCode.Success,
                    message = "sucesss",
                    rowscount = pageList.ret_AllCount,
                    rows = pageList.ret_Table
                };
                pageList = null;
                return Json(dataResult);
            }
            else if (pageAction == "getpublishuidpage")
            {
                // Publisher picker. It pages users through Sys_Userdetails.GetAdminPageList, with
                // the same page and keyword inputs as the other lookups.
                PageListInfo pageList = new PageListInfo();
                pageList.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                pageList.pageSize = WebHelper.GetFormInt("pageSize", 20);
                pageList.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                pageList = Sys_Userdetails.GetAdminPageList(pageList);
                var dataResult = new
                {
                    status = GlobalVariable.ReturnStatusCode.Success,
                    message = "sucesss",
                    rowscount = pageList.ret_AllCount,
                    rows = pageList.ret_Table
                };
                pageList = null;
                return Json(dataResult);
            }
            else//添加
            {
                // Single-record form add. Every field comes from the posted form, and the id is
                // generated on the server, not posted.
                School_CoursesectionInfo model = new School_CoursesectionInfo();
                //赋值开始
                model.id= RandomHelper.GetId();
                model.courseid= WebHelper.GetFormLong("courseid");
                model.chapterid= WebHelper.GetFormLong("chapterid");
                model.name= WebHelper.GetFormString("name");
                model.cover= WebHelper.GetFormString("cover");
                model.videotitle= WebHelper.GetFormString("videotitle");
                model.videourl= WebHelper.GetFormString("videourl");
                model.liveid= WebHelper.GetFormLong("liveid");
                model.contents= WebHelper.GetFormString("contents");
                model.author= WebHelper.GetFormString("author");
                model.publishuid= WebHelper.GetFormLong("publishuid");
                model.viewtimes= WebHelper.GetFormInt("viewtimes");
                model.liketimes= WebHelper.GetFormInt("liketimes");
                model.sort= WebHelper.GetFormInt("sort");
                // As in the import path, the add time and the adding user come from the server and
                // the login context, never from the form.
                model.addtime=DateTime.Now;//添加时间
                model.adduid = WorkContext.Uid;//添加人UID；外键关联 
                //赋值结束

                if (string.IsNullOrEmpty(model.name))//为空判断
                {
                    return Json(new { status = (int)GlobalVariable.ReturnStatusCode.Fail, message = "不能为空" });
                }
                // These limits match the column sizes noted in the import comments: name and
                // author 50 characters; cover, video title and video url 200. A 51-character name
                // is rejected with "字符超出" before anything is written.
                if (model.name.Length > 50 || model.cover.Length > 200 || model.videotitle.Length > 200 || model.videourl.Length > 200 || model.contents.Length > Int32.MaxValue || model.author.Length > 50)//长度判断
                {
                    return Json(new { status = (int)GlobalVariable.ReturnStatusCode.Fail, message = "字符超出" });
                }

                // Insert reports success through a return value greater than zero. Zero or less
                // produces the "添加失败" reply.
                if (School_Coursesection.Insert(model) > 0)
                {
                    return Json(new { status = (int)GlobalVariable.ReturnStatusCode.Success, message = "添加成功" });
                }
                else
                {
                    return Json(new { status = (int)GlobalVariable.ReturnStatusCode.Fail, message = "添加失败" });
                }
            }
        }

        /// <summary>
        /// [后台]编辑School_CoursesectionInfo
        /// </summary>
        /// <param name="id">ID</param>
        public ActionResult school_coursesectionEdit(long id = -1)
            {
                // GET edit page. The id defaults to -1 when none is supplied, so a missing id or
                // any id below 1 is rejected before any database lookup.
                if (id < 1)
                {
                    return PromptView("ID不存在");
                }
                // A valid id with no matching row shows "信息不存在". Otherwise the loaded record is
                // passed to the edit view.
                School_CoursesectionInfo model = School_Coursesection.GetById(id);
                if (model == null)
                {
                    return PromptView("信息不存在");
                }


                return View(model);
            }

        /// <summary>
        /// [后台]编辑School_CoursesectionInfo
        /// </summary>
        /// <param name="pageAction">默认为空：编辑，fileImport：导入</param>
        [HttpPost]
        public ActionResult school_coursesectionEdit(string pageAction = "")
        {
            // The fileImport path of the edit POST is identical to the add import. Every row gets
            // a new id and goes through InsertByList, so the import creates records and does not
            // change existing ones.
            if (pageAction == "fileImport")//文件导入
            {
                string fileimport_value = WebHelper.GetFormString("fileimport_value");
                if (string.IsNullOrEmpty(fileimport_value) || !FileHelper.FileExists(FileHelper.GetMapPath(fileimport_value)))
                {
                    return Json(new { status = 101, message = "文件不存在" });
                }
                //读取Excel
                DataTable excelData = FileOfficeHelper.ReadExcelToDataTable(FileHelper.GetMapPath(fileimport_value), "Sheet1");
                if (excelData == null)
                {
                    return Json(new { status = (int)GlobalVariable.ReturnStatusCode.Fail, message = "无上传数据" });
                }
                if (excelData.Rows.Count < 1)
                {
                    return Json(new { status = (int)GlobalVariable.ReturnStatusCode.Fail, message = "无上传数据" });
                }
                List<School_CoursesectionInfo> list = new List<School_CoursesectionInfo>();
                int k = 0;
                foreach (DataRow item in excelData.Rows)
                {
                    k++; 
                    School_CoursesectionInfo model = new School_CoursesectionInfo();
                    //赋值开始
                    model.id= RandomHelper.GetId();
                    // The column layout is the same as in the add import: indexes 0 through 12 map
                    // to the same fields in the same order.
                    model.courseid= ObjectHelper.ObjectToLong(item[0]);//课程ID；外键关联
	                model.chapterid= ObjectHelper.ObjectToLong(item[1]);//章节ID；外键关联
	                model.name= ObjectHelper.ObjectToString(item[2]);//名称；长度50
	                model.cover= ObjectHelper.ObjectToString(item[3]);//封面；长度200
	                model.videotitle= ObjectHelper.ObjectToString(item[4]);//视频标题；长度200
	                model.videourl= ObjectHelper.ObjectToString(item[5]);//视频地址；长度200
	                model.liveid= ObjectHelper.ObjectToLong(item[6]);//直播ID；外键关联
	                model.contents= ObjectHelper.ObjectToString(item[7]);//内容
	                model.author= ObjectHelper.ObjectToString(item[8]);//作者；长度50
	                model.publishuid= ObjectHelper.ObjectToLong(item[9]);//发布人UID；外键关联
	                model.viewtimes= ObjectHelper.ObjectToInt(item[10]);//浏览人次
	                model.liketimes= ObjectHelper.ObjectToInt(item[11]);//喜欢人次
	                model.sort= ObjectHelper.ObjectToInt(item[12]);//排序
	                model.addtime=DateTime.Now;//添加时间
                    model.adduid = WorkContext.Uid;//添加人UID；外键关联 
	                //赋值结束
                    list.Add(model);
                }
                if (list.Count > 0 && School_Coursesection.InsertByList(list))
                {
                    return Json(new { status = (int)GlobalVariable.ReturnStatusCode.Success, message = "sucess" });
                }
                else
                {
                    return Json(new { status = GlobalVariable.ReturnStatusCode.Fail, message = "fail" });
                }
            }
            else if (pageAction == "getcourseidpage")
            {
                // These picker lookups repeat the ones in the add action, so a form can use the
                // same pageAction values against either endpoint.
                PageListInfo pageList = new PageListInfo();
                pageList.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                pageList.pageSize = WebHelper.GetFormInt("pageSize", 20);
                pageList.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                pageList = School_Course.GetPageList(pageList);
                var dataResult = new
                {
                    status = GlobalVariable.ReturnStatusCode.Success,
                    message = "sucesss",
                    rowscount = pageList.ret_AllCount,
                    rows = pageList.ret_Table
                };
                pageList = null;
                return Json(dataResult);
            }
            else if (pageAction == "getchapteridpage")
            {
                PageListInfo pageList = new PageListInfo();
                pageList.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                pageList.pageSize = WebHelper.GetFormInt("pageSize", 20);
                pageList.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                pageList = School_Coursechapter.GetPageList(pageList);
                var dataResult = new
                {
                    status = GlobalVariable.ReturnStatusCode.Success,
                    message = "sucesss",
                    rowscount = pageList.ret_AllCount,
                    rows = pageList.ret_Table
                };
                pageList = null;
                return Json(dataResult);
            }
            else if (pageAction == "getpublishuidpage")
            {
                PageListInfo pageList = new PageListInfo();
                pageList.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                pageList.pageSize = WebHelper.GetFormInt("pageSize", 20);
                pageList.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                pageList = Sys_Userdetails.GetAdminPageList(pageList);
                var dataResult = new
                {
                    status = GlobalVariable.ReturnStatusCode.Success,
                    message = "sucesss",
                    rowscount = pageList.ret_AllCount,
                    rows = pageList.ret_Table
                };
                pageList = null;
                return Json(dataResult);
            }
            else
            {
                // Save-edit path. The stored record is loaded by the posted id, so id, addtime and
                // adduid keep their database values; the form cannot change them.
                School_CoursesectionInfo model = new School_CoursesectionInfo();
                model.id= WebHelper.GetFormLong("id");
                // The new instance created above only carries the posted id into GetById. It is
                // then replaced by the loaded record, or by null if no row matches.
                model = School_Coursesection.GetById(model.id);
                if (model == null)
                {
                    return Json(new { status = GlobalVariable.ReturnStatusCode.Fail, message = "数据不存在" });
                }
                //赋值开始
                model.courseid= WebHelper.GetFormLong("courseid");
                model.chapterid= WebHelper.GetFormLong("chapterid");
                model.name= WebHelper.GetFormString("name");
                model.cover= WebHelper.GetFormString("cover");
                model.videotitle= WebHelper.GetFormString("videotitle");
                model.videourl= WebHelper.GetFormString("videourl");
                model.liveid= WebHelper.GetFormLong("liveid");
                model.contents= WebHelper.GetFormString("contents");
                model.author= WebHelper.GetFormString("author");
                model.publishuid= WebHelper.GetFormLong("publishuid");
                model.viewtimes= WebHelper.GetFormInt("viewtimes");
                model.liketimes= WebHelper.GetFormInt("liketimes");
                model.sort= WebHelper.GetFormInt("sort");
                //赋值结束

                if (string.IsNullOrEmpty(model.name))//为空判断
                {
                    return Json(new { status = (int)GlobalVariable.ReturnStatusCode.Fail, message = "不能为空" });
                }
                if (model.name.Length > 50 || model.cover.Length > 200 || model.videotitle.Length > 200 || model.videourl.Length > 200 || model.contents.Length > Int32.MaxValue || model.author.Length > 50)//长度判断
                {
                    return Json(new { status = (int)GlobalVariable.ReturnStatusCode.Fail, message = "字符超出" });
                }

                // Validation failures above return JSON, but the update result goes through
                // PromptView. A caller must therefore handle both response types from this one
                // action.
                if (School_Coursesection.Update(model))
                {
                    return PromptView("编辑成功", (int)GlobalVariable.ReturnStatusCode.Success);
                }
                else
                {
                    return PromptView("编辑失败", (int)GlobalVariable.ReturnStatusCode.Fail);
                }
            }
        }

        /// <summary>
        /// [后台]删除School_CoursesectionInfo
        /// </summary>
        /// <param name="id">ID</param>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult school_coursesectionDel(long id = -1)
        {
            // Delete requires POST with a valid antiforgery token. The id defaults to -1, so a
            // missing id or any id below 1 is answered with "ID不存在" and DelById is never called.
            if (id < 1)
            {
                return PromptView("ID不存在", (int)GlobalVariable.ReturnStatusCode.Fail);
            }
            // The outcome depends only on the boolean from DelById, and success or failure is
            // shown through PromptView.
            if (School_Coursesection.DelById(id))
            {
                return PromptView("删除成功", (int)GlobalVariable.ReturnStatusCode.Success);
            }
            else
            {
                return PromptView("删除失败", (int)GlobalVariable.ReturnStatusCode.Fail);
            }
        }

        /// <summary>
        /// [后台]School_CoursesectionInfo列表页面
        /// </summary>
        /// <param name="pageAction">getpage获取列表数据</param>          
        public ActionResult school_coursesectionList(string pageAction = "")
        {
            // A GET request renders the list view. A POST returns JSON: page data for "getpage",
            // or an UnknownError status for any other pageAction.
            if (WebHelper.IsPost())
            {
                if (pageAction == "getpage")//Page页面获取
                {
                    PageListInfo pageList = new PageListInfo();
                    // This uses the same paging defaults as the pickers: page 1, 20 rows, and a
                    // keyword filter when one is posted.
                    pageList.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                    pageList.pageSize = WebHelper.GetFormInt("pageSize", 20);
                    pageList.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                    // pageSource is set only on this list request. The section picker used by the
                    // materials add action calls the same GetPageList without it.
                    pageList.pageSource = "school_coursesectionList";  //或者直接使用语言包键值也可
                    pageList = School_Coursesection.GetPageList(pageList);
                    var dataResult = new
                    {
                        status = (int)GlobalVariable.ReturnStatusCode.Success,
                        message = "sucesss",
                        rowscount = pageList.ret_AllCount,
                        rows = pageList.ret_Table
                    };
                    pageList = null;
                    return Json(dataResult);
                }
                else
                {
                    // A POST with an unrecognized pageAction never renders the view. It always
                    // gets this error JSON.
                    return Json(new { status = (int)GlobalVariable.ReturnStatusCode.UnknownError, message = "未知错误" });
                }
            }
            return View();
        }
            
        #endregion        
        
        #region 资源管理

        /// <summary>
        /// [后台]详情School_CoursematerialInfo
        /// </summary>
        /// <param name="id">ID</param>
        public ActionResult school_coursematerialInfo(long id = -1)
        {
            // Material detail page. It uses the same guards as section edit: an id below 1 is
            // rejected first, then a missing row shows "信息不存在".
            if (id < 1)
            {
                return PromptView("ID不存在");
            }
            School_CoursematerialInfo model = School_Coursematerial.GetById(id);
            if (model == null)
            {
                return PromptView("信息不存在");
            }


            return View(model);
        }


        /// <summary>
        /// [后台]添加School_CoursematerialInfo
        /// </summary>
        /// <param name="viewAction">默认formAdd：表单添加，fileImport：导入</param>
        public ActionResult school_coursematerialAdd(string viewAction = "formAdd")
        {
            // GET add for materials. "fileImport" shows the import view, and any other value calls
            // Load() and then renders the default form view. Load() runs only on the form path.
            if (viewAction == "fileImport" )
            {     
                return View("school_coursematerialImport");
            }
            else
            {
                Load();
                return View();
            }
        }

        /// <summary>
        /// [后台]添加School_CoursematerialInfo
        /// </summary>
        /// <param name="pageAction">默认add：添加，fileImport：导入</param>
        /// <param name="pageObj">对象</param>
        [HttpPost]
        public ActionResult school_coursematerialAdd(string pageAction = "add", string pageObj = "")
        {
            // Material import follows the same steps as section import: path check, Sheet1 read,
            // null or empty check, then mapping by position and one batch insert.
            if (pageAction == "fileImport")//文件导入
            {
                string fileimport_value = WebHelper.GetFormString("fileimport_value");
                if (string.IsNullOrEmpty(fileimport_value) || !FileHelper.FileExists(FileHelper.GetMapPath(fileimport_value)))
                {
                    return Json(new { status = 101, message = "文件不存在" });
                }
                //读取Excel
                DataTable excelData = FileOfficeHelper.ReadExcelToDataTable(FileHelper.GetMapPath(fileimport_value), "Sheet1");
                if (excelData==null)
                {
                    return Json(new { status = (int)GlobalVariable.ReturnStatusCode.Fail, message = "无上传数据" });
                }
                if (excelData.Rows.Count<1)
                {
                    return Json(new { status = (int)GlobalVariable.ReturnStatusCode.Fail, message = "无上传数据" });
                }
                List<School_CoursematerialInfo> list = new List<School_CoursematerialInfo>();
                int k = 0;
                foreach (DataRow item in excelData.Rows)
                {
                    k++; 
                    School_CoursematerialInfo model = new School_CoursematerialInfo();
                    //赋值开始
                    model.id= RandomHelper.GetId();
                    // Columns by index: 0 course id, 1 section id, 2 sn, 3 name, 4 type, 5 path, 6
                    // description, 7 sort. A row "3, 41, M-01, Slides, 2, …" gives courseid 3,
                    // sectionid 41, sn "M-01", type 2.
                    model.courseid= ObjectHelper.ObjectToLong(item[0]);//课程ID；外键关联
	                model.sectionid= ObjectHelper.ObjectToLong(item[1]);//小节ID；外键关联
	                model.sn= ObjectHelper.ObjectToString(item[2]);//编号；长度50
	                model.name= ObjectHelper.ObjectToString(item[3]);//名称；长度50
	                model.type= ObjectHelper.ObjectToInt(item[4]);//类型_1图片_2附件
	                model.path= ObjectHelper.ObjectToString(item[5]);//地址；长度200
	                model.des= ObjectHelper.ObjectToString(item[6]);//简介
	                model.sort= ObjectHelper.ObjectToInt(item[7]);//排序
	                // addtime and adduid are stamped on the server here as well. The sn-required
	                // and length checks from the form path are not applied to imported rows.
	                model.addtime=DateTime.Now;//添加时间
                    model.adduid = WorkContext.Uid;//添加人UID；外键关联 
	                //赋值结束
                    list.Add(model);
                }
                if (list.Count > 0 && School_Coursematerial.InsertByList(list))
                {
                    return Json(new { status = (int)GlobalVariable.ReturnStatusCode.Success, message = "sucess" });
                }
                else
                {
                    return Json(new { status = GlobalVariable.ReturnStatusCode.Fail, message = "fail" });
                }
            }
            else if (pageAction == "getcourseidpage")
            {
                // Course picker for the material form, the same as the section actions' course
                // lookup.
                PageListInfo pageList = new PageListInfo();
                pageList.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                pageList.pageSize = WebHelper.GetFormInt("pageSize", 20);
                pageList.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                pageList = School_Course.GetPageList(pageList);
                var dataResult = new
                {
                    status = GlobalVariable.ReturnStatusCode.Success,
                    message = "sucesss",
                    rowscount = pageList.ret_AllCount,
                    rows = pageList.ret_Table
                };
                pageList = null;
                return Json(dataResult);
            }
            else if (pageAction == "getsectionidpage")
            {
                // Section picker. It pages School_Coursesection with the keyword filter, so the
                // material form can choose the section it belongs to.
                PageListInfo pageList = new PageListInfo();
                pageList.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                pageList.pageSize = WebHelper.GetFormInt("pageSize", 20);
                pageList.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                pageList = School_Coursesection.GetPageList(pageList);
                var dataResult = new
                {
                    status = GlobalVariable.ReturnStatusCode.Success,
                    message = "sucesss",
                    rowscount = pageList.ret_AllCount,
                    rows = pageList.ret_Table
                };
                pageList = null;
                return Json(dataResult);
            }
            else//添加
            {
                // Form add for a material, with a server-generated id and the posted field values.
                School_CoursematerialInfo model = new School_CoursematerialInfo();
                //赋值开始
                model.id= RandomHelper.GetId();
                model.courseid= WebHelper.GetFormLong("courseid");
                model.sectionid= WebHelper.GetFormLong("sectionid");
                model.sn= WebHelper.GetFormString("sn");
                model.name= WebHelper.GetFormString("name");
                model.type= WebHelper.GetFormInt("type");
                model.path= WebHelper.GetFormString("path");
                model.des= WebHelper.GetFormString("des");
                model.sort= WebHelper.GetFormInt("sort");
                model.addtime=DateTime.Now;//添加时间
                model.adduid = WorkContext.Uid;//添加人UID；外键关联 
                //赋值结束

                if (string.IsNullOrEmpty(model.sn))//为空判断
                {
                    return Json(new { status = (int)GlobalVariable.ReturnStatusCode.Fail, message = "不能为空" });
                }
                // Limits: sn and name 50 characters, path 200. A 201-character path is rejected
                // with "字符超出".
                if (model.sn.Length > 50 || model.name.Length > 50 || model.path.Length > 200 || model.des.Length > Int32.MaxValue)//长度判断
                {
                    return Json(new { status = (int)GlobalVariable.ReturnStatusCode.Fail, message = "字符超出" });
                }

                // As with sections, a return value greater than zero from Insert means the row was
                // added.
                if (School_Coursematerial.Insert(model) > 0)
                {
                    return Json(new { status = (int)GlobalVariable.ReturnStatusCode.Success, message = "添加成功" });
                }
                else
                {
                    return Json(new { status = (int)GlobalVariable.ReturnStatusCode.Fail, message = "添加失败" });
                }
            }
        }

        /// <summary>
        /// [后台]编辑School_CoursematerialInfo
        /// </summary>
        /// <param name="id">ID</param>
        public ActionResult school_coursematerialEdit(long id = -1)
            {
                // Material edit page. An id below 1, including the default -1, is rejected; a
                // missing record shows "信息不存在"; otherwise the loaded record goes to the view.
                if (id < 1)
                {
                    return PromptView("ID不存在");
                }
                School_CoursematerialInfo model = School_Coursematerial.GetById(id);
                if (model == null)
                {
                    return PromptView("信息不存在");
                }


                return View(model);
            }

        #endregion
    }
}
