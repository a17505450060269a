/*
 * Admin actions that create, bulk-import, edit, delete and page course and chapter records, and
 * that show detail and add pages for sections. Each POST add or edit action branches on its
 * pageAction form value. "fileImport" reads Sheet1 of an uploaded spreadsheet and bulk-inserts one
 * record per row. A lookup value returns a JSON page of parent records for a picker. Any other
 * value maps the posted form into one model, checks field lengths and saves it. Every import
 * branch first passes the posted path through MapImportFilePath, which keeps it inside the site
 * root; replies go out either as JSON with a code and msg or through PromptView.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Ralvovo.Core;
using Ralvovo.Model;
using static Ralvovo.Model.GlobalVariable;
using Ralvovo.Services;
using Ralvovo.Web.Framework;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;

namespace Ralvovo.Web.Areas.Admin.Controllers
{
    public partial class SchoolController : Ralvovo.Web.Framework.BaseAdminController
    {
		/// <summary>
		/// 添加课程页面
		/// </summary>
		/// <returns></returns>
		[HttpPost]
		public ActionResult school_courseAdd(string pageAction = "add",string pageObj="")
		{
            // model is declared once and then assigned either per spreadsheet row in the import
            // loop or once for the single-form path further down.
            School_CourseInfo model;
            // "fileImport" is tested before the lookup branch; any other pageAction, including the
            // default "add", falls through to the single-record form insert.
            if (pageAction == "fileImport")
            {
                // The client-supplied path is resolved against the site root; a null from
                // MapImportFilePath (empty value or a path outside the root) and a missing file
                // both end in code 101.
                var ret_filepath = MapImportFilePath(WebHelper.GetFormString("fileimport_value"));
                if (string.IsNullOrEmpty(ret_filepath) || !FileHelper.FileExists(ret_filepath))
                {
                    return Json(new { code = 101, msg = "文件不存在" });
                }
                // Only the worksheet named Sheet1 is read.
                DataTable dt = FileOfficeHelper.ReadExcelToDataTable(ret_filepath, "Sheet1", true);

                // A null table and a table with zero rows give the same "无上传数据" reply, so the bulk
                // insert is never reached with an empty sheet.
                if (dt == null)
                {
                    return Json(new { code = (int)ReturnStatusCode.Fail, msg = "无上传数据" });
                }
                else
                {
                    if (dt.Rows.Count < 1)
                    {
                        return Json(new { code = (int)ReturnStatusCode.Fail, msg = "无上传数据" });
                    }
                }

                // All rows are turned into models before any database write, so the whole batch
                // goes to one InsertByList call.
                List<School_CourseInfo> models = new List<School_CourseInfo>();
                var number = 0;
                // Columns are read by position: 0 schoolid, 1 sn, 2 name, 3 cover, 4 author, 5
                // industrys, 6 types, 7 functions, 8 difficulty, 9 publishuid, 10 des, 11 sort; a
                // sheet with its columns in another order puts data into the wrong fields.
                foreach (DataRow _item in dt.Rows)
                {
                    number++;
                    model = new School_CourseInfo();
                    // Each imported row gets a newly generated id; no id is read from the sheet.
                    model.id = RandomHelper.GetId();
                    // ObjectToLong/ObjectToInt fall back to 0 for a cell they cannot convert, so a blank or
                    // non-numeric schoolid, difficulty, publishuid or sort cell is stored as 0
                    // rather than rejecting the row.
                    model.schoolid = ObjectHelper.ObjectToLong(_item[0], 0);
                    // String cells go through ObjectToString with no length or empty check in this
                    // loop; the sn and length rules further down belong only to the form path.
                    model.sn = ObjectHelper.ObjectToString(_item[1]);
                    model.name = ObjectHelper.ObjectToString(_item[2]);
                    model.cover = ObjectHelper.ObjectToString(_item[3]);
                    model.author = ObjectHelper.ObjectToString(_item[4]);
                    model.industrys = ObjectHelper.ObjectToString(_item[5]);
                    model.types = ObjectHelper.ObjectToString(_item[6]);
                    model.functions = ObjectHelper.ObjectToString(_item[7]);
                    model.difficulty = ObjectHelper.ObjectToInt(_item[8], 0);
                    model.publishuid = ObjectHelper.ObjectToLong(_item[9], 0);
                    model.des = ObjectHelper.ObjectToString(_item[10]);
                    model.sort = ObjectHelper.ObjectToInt(_item[11], 0);
                    // addtime and adduid come from the server clock and the signed-in admin, not
                    // from the sheet.
                    model.addtime = DateTime.Now;
                    model.adduid = WorkContext.Uid;
                    models.Add(model);
                }
                // The earlier row-count check means at least one model was added by this point; a
                // false from InsertByList falls through to the generic "fail" reply.
                if (models.Count > 0)
                {
                    if (School_Course.InsertByList(models))
                    {
                        return Json(new { code = (int)ReturnStatusCode.Success, msg = "sucess" });
                    }
                }

                return Json(new { code = ReturnStatusCode.Fail, msg = "fail" });
            }
            // Lookup for the school picker: pages School records (not courses) filtered by the
            // keyword form value, defaulting to page 1 with 20 rows per page.
            if (pageAction == "getschoolidpage")
            {
            PageListInfo ret_pageinfo = new PageListInfo();
            ret_pageinfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
            ret_pageinfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
                ret_pageinfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                
                // GetPageList hands back the PageListInfo with ret_AllCount (total matches) and
                // ret_Table (the rows of the requested page), both forwarded to the client
                // unchanged.
                ret_pageinfo = Ralvovo.Services.School.GetPageList(ret_pageinfo);
                var ret = new { code = ReturnStatusCode.Success, msg = "sucesss", ret_AllCount = ret_pageinfo.ret_AllCount, ret_Table = ret_pageinfo.ret_Table };
                ret_pageinfo = null;
                return Json(ret);
            }

            // Single-record add: every field comes from the posted form except id, addtime and
            // adduid, which are set on the server.
            model = new School_CourseInfo();
			model.id=RandomHelper.GetId();
            model.schoolid = WebHelper.GetFormLong("schoolid");
            model.sn = WebHelper.GetFormString("sn");
            model.name = WebHelper.GetFormString("name");
            model.difficulty = WebHelper.GetFormInt("difficulty");
            model.types = WebHelper.GetFormString("types");
            model.author = WebHelper.GetFormString("author");
            model.cover = WebHelper.GetFormString("cover");
            model.functions = WebHelper.GetFormString("functions");
            model.industrys = WebHelper.GetFormString("industrys");
            model.publishuid = WebHelper.GetFormLong("publishuid");
            model.des = WebHelper.GetFormString("des");
            model.sort = WebHelper.GetFormInt("sort");
            model.addtime=DateTime.Now;
			model.adduid=WorkContext.Uid;

            // sn is the only field required to be non-empty in this path, and it is checked before
            // the length limits.
            if (string.IsNullOrEmpty(model.sn))
            {
                return Json( new { code = (int)ReturnStatusCode.Fail, msg= "不能为空" });
            }
            
            // Limits in characters: sn 30, name 50, cover 200, author 50, industrys, types and
            // functions 500 each; for example a 31-character sn returns "字符超出" and nothing is
            // inserted.
            if (model.sn.Length> 30 || model.name.Length> 50 || model.cover.Length> 200 || model.author.Length> 50 || model.industrys.Length> 500 || model.types.Length> 500 || model.functions.Length> 500 || model.des.Length> int.MaxValue)
            {
                return Json( new { code = (int)ReturnStatusCode.Fail, msg= "字符超出" });
            }
            
            // Insert returns a count; any positive value is treated as success.
            if (School_Course.Insert(model) > 0)
            {
                return Json(new { code = (int)ReturnStatusCode.Success , msg= "添加成功" });
            }
            return Json(new { code = (int)ReturnStatusCode.Fail, msg = "添加失败" });
		}
		
		
        /// <summary>
        /// 编辑课程页面
        /// </summary>
        /// <returns></returns>
        public ActionResult school_courseEdit(long id = -1)
        {
            if (id < 1)
            {
                return PromptView( "ID不存在");
            }
            Ralvovo.Model.School_CourseFullInfo model = Ralvovo.Services.School_Course.GetFullById(id);
            if (model == null)
            {
                return PromptView( "信息不存在");
            }
            return View(model);
        }
		
		
        /// <summary>
        /// 编辑课程页面
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public ActionResult school_courseEdit(string pageAction = "")
        {
            School_CourseInfo model;
            // The import branch here works exactly as in school_courseAdd: every row is inserted
            // as a new record with a new id, not matched against existing courses.
            if (pageAction == "fileImport")
            {
                // Same root-confined path check as the add action; an unresolved or missing file
                // answers with code 101.
                var ret_filepath = MapImportFilePath(WebHelper.GetFormString("fileimport_value"));
                if (string.IsNullOrEmpty(ret_filepath) || !FileHelper.FileExists(ret_filepath))
                {
                    return Json(new { code = 101, msg = "文件不存在" });
                }
                DataTable dt = FileOfficeHelper.ReadExcelToDataTable(ret_filepath, "Sheet1", true);

                if (dt == null)
                {
                    return Json(new { code = (int)ReturnStatusCode.Fail, msg = "无上传数据" });
                }
                else
                {
                    if (dt.Rows.Count < 1)
                    {
                        return Json(new { code = (int)ReturnStatusCode.Fail, msg = "无上传数据" });
                    }
                }

                List<School_CourseInfo> models = new List<School_CourseInfo>();
                var number = 0;
                // Same positional layout as the add import, schoolid through sort in columns 0 to
                // 11.
                foreach (DataRow _item in dt.Rows)
                {
                    number++;
                    model = new School_CourseInfo();
                    model.id = RandomHelper.GetId();
                    model.schoolid = ObjectHelper.ObjectToLong(_item[0], 0);
                    model.sn = ObjectHelper.ObjectToString(_item[1]);
                    model.name = ObjectHelper.ObjectToString(_item[2]);
                    model.cover = ObjectHelper.ObjectToString(_item[3]);
                    model.author = ObjectHelper.ObjectToString(_item[4]);
                    model.industrys = ObjectHelper.ObjectToString(_item[5]);
                    model.types = ObjectHelper.ObjectToString(_item[6]);
                    model.functions = ObjectHelper.ObjectToString(_item[7]);
                    model.difficulty = ObjectHelper.ObjectToInt(_item[8], 0);
                    model.publishuid = ObjectHelper.ObjectToLong(_item[9], 0);
                    model.des = ObjectHelper.ObjectToString(_item[10]);
                    model.sort = ObjectHelper.ObjectToInt(_item[11], 0);
                    model.addtime = DateTime.Now;
                    model.adduid = WorkContext.Uid;
                    models.Add(model);
                }
                if (models.Count > 0)
                {
                    if (School_Course.InsertByList(models))
                    {
                        return Json(new { code = (int)ReturnStatusCode.Success, msg = "sucess" });
                    }
                }

                return Json(new { code = ReturnStatusCode.Fail, msg = "fail" });
            }
            // Same school picker lookup as in school_courseAdd, paging School records by keyword.
            if (pageAction == "getschoolidpage")
            {
            PageListInfo ret_pageinfo = new PageListInfo();
            ret_pageinfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
            ret_pageinfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
                ret_pageinfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                
                ret_pageinfo = Ralvovo.Services.School.GetPageList(ret_pageinfo);
                var ret = new { code = ReturnStatusCode.Success, msg = "sucesss", ret_AllCount = ret_pageinfo.ret_AllCount, ret_Table = ret_pageinfo.ret_Table };
                ret_pageinfo = null;
                return Json(ret);
            }
            
            // The posted id only selects the stored record; the model is then replaced by what
            // GetById returns, so id, addtime and adduid keep their stored values.
            model = new School_CourseInfo();
			model.id=WebHelper.GetFormLong("id");
            model = Ralvovo.Services.School_Course.GetById(model.id);
            // An unknown id stops here with a JSON reply before any other form field is read.
            if (model==null)
            {
                return Json(new { code = ReturnStatusCode.Fail, msg = "数据不存在" });
            }
            // Every editable field is overwritten from the form, so the edit form has to post all
            // of them or the missing ones are replaced by whatever the GetForm helpers return for
            // an absent key.
            model.schoolid = WebHelper.GetFormLong("schoolid");
            model.sn = WebHelper.GetFormString("sn");
            model.name = WebHelper.GetFormString("name");
            model.difficulty = WebHelper.GetFormInt("difficulty");
            model.types = WebHelper.GetFormString("types");
            model.author = WebHelper.GetFormString("author");
            model.cover = WebHelper.GetFormString("cover");
            model.functions = WebHelper.GetFormString("functions");
            model.industrys = WebHelper.GetFormString("industrys");
            model.publishuid = WebHelper.GetFormLong("publishuid");
            model.des = WebHelper.GetFormString("des");
            model.sort = WebHelper.GetFormInt("sort");
            
            // Same character limits as the add path; sn is checked here for length only.
            if (model.sn.Length> 30 || model.name.Length> 50 || model.cover.Length> 200 || model.author.Length> 50 || model.industrys.Length> 500 || model.types.Length> 500 || model.functions.Length> 500 || model.des.Length> int.MaxValue)
            {
                return Json(new { code = (int)ReturnStatusCode.Fail, msg = "字符超出" });
            }
            
            // The save result is reported through PromptView with a status code, while the
            // branches above reply with JSON.
            if (School_Course.Update(model))
            {
                return PromptView( "编辑成功",(int)ReturnStatusCode.Success);
            }
            return PromptView( "编辑失败",(int)ReturnStatusCode.Fail);
        }


		/// <summary>
		/// 删除课程
		/// </summary>
		[HttpPost, ValidateAntiForgeryToken]
		public ActionResult school_courseDel(long id = -1)
        {
            // id defaults to -1, so a post without an id is rejected here; the antiforgery
            // attribute means a request without a valid token is refused before this body runs.
            if (id < 1)
            {
                return PromptView( "ID不存在",(int)ReturnStatusCode.Fail);
            }
            // DelById's boolean result alone decides which message is shown.
            if (Ralvovo.Services.School_Course.DelById(id))
            {
                return PromptView( "删除成功",(int)ReturnStatusCode.Success);
            }
            return PromptView( "删除失败",(int)ReturnStatusCode.Fail);
        }

		/// <summary>
		/// 课程列表
		/// </summary>
		public ActionResult school_courseList(string pageAction = "")
        {
            // The same action serves the list page on GET and its data on POST; a POST with any
            // pageAction other than "getpage" gets the UnknownError reply.
            if (WebHelper.IsPost())
            {
                if (pageAction == "getpage")
                {
                PageListInfo ret_pageinfo = new PageListInfo();
                ret_pageinfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                ret_pageinfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
                    ret_pageinfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                
                    // pageSource passes this page's name to GetPageList; the picker lookups in the
                    // add and edit actions leave it unset.
                    ret_pageinfo.pageSource = "school_courseList";

                    ret_pageinfo = Ralvovo.Services.School_Course.GetPageList(ret_pageinfo);
                    var ret = new { code = (int)ReturnStatusCode.Success, msg = "sucesss", ret_AllCount = ret_pageinfo.ret_AllCount, ret_Table = ret_pageinfo.ret_Table };
                    ret_pageinfo = null;
                    return Json(ret);
                }
                return Json(new { code = (int)ReturnStatusCode.UnknownError, msg = "未知错误" });
            }
            
            return View();
        }
        /// <summary>
		/// 章节详情页面
		/// </summary>
		/// <returns></returns>
        public ActionResult school_coursechapterInfo(long id = -1)
        {
            // Zero or negative ids, including the -1 default when no id is given, are rejected
            // before any lookup.
            if (id < 1)
            {
                return PromptView( "ID不存在");
            }
            Ralvovo.Model.School_CoursechapterInfo model = Ralvovo.Services.School_Coursechapter.GetById(id);
            if (model == null)
            {
                return PromptView( "信息不存在");
            }
            return View(model);
        }
		
		/// <summary>
		/// 添加章节页面
		/// </summary>
		/// <returns></returns>
		public ActionResult school_coursechapterAdd(string viewAction = "formAdd")
		{
            // "fileImport" renders the import view without calling Load; any other viewAction runs
            // Load and then the default add view.
            if (viewAction == "fileImport")
            {
                return View("school_coursechapterImport");
            }
            
            Load();
			return View();
		}
		/// <summary>
		/// 添加章节页面
		/// </summary>
		/// <returns></returns>
		[HttpPost]
		public ActionResult school_coursechapterAdd(string pageAction = "add",string pageObj="")
		{
            School_CoursechapterInfo model;
            if (pageAction == "fileImport")
            {
                // Same root-confined path resolution as the course import; failures answer with
                // code 101.
                var ret_filepath = MapImportFilePath(WebHelper.GetFormString("fileimport_value"));
                if (string.IsNullOrEmpty(ret_filepath) || !FileHelper.FileExists(ret_filepath))
                {
                    return Json(new { code = 101, msg = "文件不存在" });
                }
                DataTable dt = FileOfficeHelper.ReadExcelToDataTable(ret_filepath, "Sheet1", true);

                // Null or empty tables are rejected before any chapter model is built.
                if (dt == null)
                {
                    return Json(new { code = (int)ReturnStatusCode.Fail, msg = "无上传数据" });
                }
                else
                {
                    if (dt.Rows.Count < 1)
                    {
                        return Json(new { code = (int)ReturnStatusCode.Fail, msg = "无上传数据" });
                    }
                }

                List<School_CoursechapterInfo> models = new List<School_CoursechapterInfo>();
                var number = 0;
                // Chapter columns by position: 0 courseid, 1 name, 2 cover, 3 contents, 4 author,
                // 5 sort; courseid and sort fall back to 0 for cells that do not convert.
                foreach (DataRow _item in dt.Rows)
                {
                    number++;
                    model = new School_CoursechapterInfo();
                    model.id = RandomHelper.GetId();
                    model.courseid = ObjectHelper.ObjectToLong(_item[0], 0);
                    model.name = ObjectHelper.ObjectToString(_item[1]);
                    model.cover = ObjectHelper.ObjectToString(_item[2]);
                    model.contents = ObjectHelper.ObjectToString(_item[3]);
                    model.author = ObjectHelper.ObjectToString(_item[4]);
                    model.sort = ObjectHelper.ObjectToInt(_item[5], 0);
                    // As with courses, addtime and adduid are set on the server for every imported
                    // chapter.
                    model.addtime = DateTime.Now;
                    model.adduid = WorkContext.Uid;
                    models.Add(model);
                }
                if (models.Count > 0)
                {
                    // The whole batch goes to one InsertByList call; a false result falls through
                    // to the "fail" reply.
                    if (School_Coursechapter.InsertByList(models))
                    {
                        return Json(new { code = (int)ReturnStatusCode.Success, msg = "sucess" });
                    }
                }

                return Json(new { code = ReturnStatusCode.Fail, msg = "fail" });
            }
            // Lookup for the course picker on the chapter form: pages School_Course records by
            // keyword, the same service the course list uses but without a pageSource.
            if (pageAction == "getcourseidpage")
            {
            PageListInfo ret_pageinfo = new PageListInfo();
            ret_pageinfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
            ret_pageinfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
                ret_pageinfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                
                ret_pageinfo = Ralvovo.Services.School_Course.GetPageList(ret_pageinfo);
                var ret = new { code = ReturnStatusCode.Success, msg = "sucesss", ret_AllCount = ret_pageinfo.ret_AllCount, ret_Table = ret_pageinfo.ret_Table };
                ret_pageinfo = null;
                return Json(ret);
            }
            
            // Single-chapter add: fields come from the form, while id, addtime and adduid are set
            // here.
            model = new School_CoursechapterInfo();
			model.id=RandomHelper.GetId();
            model.courseid = WebHelper.GetFormLong("courseid");
            model.name = WebHelper.GetFormString("name");
            model.cover = WebHelper.GetFormString("cover");
            model.contents = WebHelper.GetFormString("contents");
            model.author = WebHelper.GetFormString("author");
            model.sort = WebHelper.GetFormInt("sort");
            model.addtime=DateTime.Now;
			model.adduid=WorkContext.Uid;
            
            // name is the only field required to be non-empty for a chapter.
            if (string.IsNullOrEmpty(model.name))
            {
                return Json( new { code = (int)ReturnStatusCode.Fail, msg= "不能为空" });
            }
            
            // Limits in characters: name 50, cover 200, author 50; for example a 51-character name
            // returns "字符超出" and nothing is inserted.
            if (model.name.Length> 50 || model.cover.Length> 200 || model.contents.Length> int.MaxValue || model.author.Length> 50)
            {
                return Json( new { code = (int)ReturnStatusCode.Fail, msg= "字符超出" });
            }
            
            // Any positive count from Insert is treated as success.
            if (School_Coursechapter.Insert(model) > 0)
            {
                return Json(new { code = (int)ReturnStatusCode.Success , msg= "添加成功" });
            }
            return Json(new { code = (int)ReturnStatusCode.Fail, msg = "添加失败" });
		}
		
		
        /// <summary>
        /// 编辑章节页面
        /// </summary>
        /// <returns></returns>
        public ActionResult school_coursechapterEdit(long id = -1)
        {
            // The -1 default for a missing id and any other value below 1 stop here with a prompt
            // page.
            if (id < 1)
            {
                return PromptView( "ID不存在");
            }
            Ralvovo.Model.School_CoursechapterInfo model = Ralvovo.Services.School_Coursechapter.GetById(id);
            if (model == null)
            {
                return PromptView( "信息不存在");
            }
            return View(model);
        }
		
		
        /// <summary>
        /// 编辑章节页面
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public ActionResult school_coursechapterEdit(string pageAction = "")
        {
            School_CoursechapterInfo model;
            // The import branch inserts new chapter records with new ids, exactly as in
            // school_coursechapterAdd; existing chapters are not updated by it.
            if (pageAction == "fileImport")
            {
                var ret_filepath = MapImportFilePath(WebHelper.GetFormString("fileimport_value"));
                if (string.IsNullOrEmpty(ret_filepath) || !FileHelper.FileExists(ret_filepath))
                {
                    return Json(new { code = 101, msg = "文件不存在" });
                }
                DataTable dt = FileOfficeHelper.ReadExcelToDataTable(ret_filepath, "Sheet1", true);

                if (dt == null)
                {
                    return Json(new { code = (int)ReturnStatusCode.Fail, msg = "无上传数据" });
                }
                else
                {
                    if (dt.Rows.Count < 1)
                    {
                        return Json(new { code = (int)ReturnStatusCode.Fail, msg = "无上传数据" });
                    }
                }

                List<School_CoursechapterInfo> models = new List<School_CoursechapterInfo>();
                var number = 0;
                // Same positional layout as the add import: courseid, name, cover, contents,
                // author, sort in columns 0 to 5.
                foreach (DataRow _item in dt.Rows)
                {
                    number++;
                    model = new School_CoursechapterInfo();
                    model.id = RandomHelper.GetId();
                    model.courseid = ObjectHelper.ObjectToLong(_item[0], 0);
                    model.name = ObjectHelper.ObjectToString(_item[1]);
                    model.cover = ObjectHelper.ObjectToString(_item[2]);
                    model.contents = ObjectHelper.ObjectToString(_item[3]);
                    model.author = ObjectHelper.ObjectToString(_item[4]);
                    model.sort = ObjectHelper.ObjectToInt(_item[5], 0);
                    model.addtime = DateTime.Now;
                    model.adduid = WorkContext.Uid;
                    models.Add(model);
                }
                if (models.Count > 0)
                {
                    if (School_Coursechapter.InsertByList(models))
                    {
                        return Json(new { code = (int)ReturnStatusCode.Success, msg = "sucess" });
                    }
                }

                return Json(new { code = ReturnStatusCode.Fail, msg = "fail" });
            }
            // Same course picker lookup as the chapter add action.
            if (pageAction == "getcourseidpage")
            {
            PageListInfo ret_pageinfo = new PageListInfo();
            ret_pageinfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
            ret_pageinfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
                ret_pageinfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                
                ret_pageinfo = Ralvovo.Services.School_Course.GetPageList(ret_pageinfo);
                var ret = new { code = ReturnStatusCode.Success, msg = "sucesss", ret_AllCount = ret_pageinfo.ret_AllCount, ret_Table = ret_pageinfo.ret_Table };
                ret_pageinfo = null;
                return Json(ret);
            }
            
            // The posted id selects the stored chapter, and the model is replaced by GetById's
            // result, so id, addtime and adduid are kept from storage.
            model = new School_CoursechapterInfo();
			model.id=WebHelper.GetFormLong("id");
            model = Ralvovo.Services.School_Coursechapter.GetById(model.id);
            // An unknown id ends with a JSON reply before the form fields are applied.
            if (model==null)
            {
                return Json(new { code = ReturnStatusCode.Fail, msg = "数据不存在" });
            }
            // All editable chapter fields are overwritten from the form, including courseid, so a
            // post can move a chapter to another course.
            model.courseid = WebHelper.GetFormLong("courseid");
            model.name = WebHelper.GetFormString("name");
            model.cover = WebHelper.GetFormString("cover");
            model.contents = WebHelper.GetFormString("contents");
            model.author = WebHelper.GetFormString("author");
            model.sort = WebHelper.GetFormInt("sort");
            
            // Same character limits as the chapter add path; name is checked for length only here.
            if (model.name.Length> 50 || model.cover.Length> 200 || model.contents.Length> int.MaxValue || model.author.Length> 50)
            {
                return Json(new { code = (int)ReturnStatusCode.Fail, msg = "字符超出" });
            }
            
            // The save result goes back through PromptView rather than JSON.
            if (School_Coursechapter.Update(model))
            {
                return PromptView( "编辑成功",(int)ReturnStatusCode.Success);
            }
            return PromptView( "编辑失败",(int)ReturnStatusCode.Fail);
        }


		/// <summary>
		/// 删除章节
		/// </summary>
		[HttpPost, ValidateAntiForgeryToken]
		public ActionResult school_coursechapterDel(long id = -1)
        {
            // Ids below 1, including the -1 default, are rejected before DelById is called; the
            // antiforgery attribute also applies.
            if (id < 1)
            {
                return PromptView( "ID不存在",(int)ReturnStatusCode.Fail);
            }
            // DelById's boolean result alone picks the success or failure message.
            if (Ralvovo.Services.School_Coursechapter.DelById(id))
            {
                return PromptView( "删除成功",(int)ReturnStatusCode.Success);
            }
            return PromptView( "删除失败",(int)ReturnStatusCode.Fail);
        }

		/// <summary>
		/// 章节列表
		/// </summary>
		public ActionResult school_coursechapterList(string pageAction = "")
        {
            // GET renders the chapter list page; POST serves its data, and only pageAction
            // "getpage" is handled.
            if (WebHelper.IsPost())
            {
                if (pageAction == "getpage")
                {
                PageListInfo ret_pageinfo = new PageListInfo();
                ret_pageinfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                ret_pageinfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
                    ret_pageinfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                
                    // pageSource identifies this list to GetPageList, as school_courseList does
                    // for courses.
                    ret_pageinfo.pageSource = "school_coursechapterList";

                    // The returned PageListInfo supplies both the total count and the rows of the
                    // requested page.
                    ret_pageinfo = Ralvovo.Services.School_Coursechapter.GetPageList(ret_pageinfo);
                    var ret = new { code = (int)ReturnStatusCode.Success, msg = "sucesss", ret_AllCount = ret_pageinfo.ret_AllCount, ret_Table = ret_pageinfo.ret_Table };
                    ret_pageinfo = null;
                    return Json(ret);
                }
                return Json(new { code = (int)ReturnStatusCode.UnknownError, msg = "未知错误" });
            }
            
            return View();
        }
        /// <summary>
		/// 章节课程安排详情页面
		/// </summary>
		/// <returns></returns>
        public ActionResult school_coursesectionInfo(long id = -1)
        {
            // Ids below 1, including the -1 default, get a prompt page without a lookup.
            if (id < 1)
            {
                return PromptView( "ID不存在");
            }
            // A null from GetById leads to the "信息不存在" prompt instead of an empty view.
            Ralvovo.Model.School_CoursesectionInfo model = Ralvovo.Services.School_Coursesection.GetById(id);
            if (model == null)
            {
                return PromptView( "信息不存在");
            }
            return View(model);
        }
		
		/// <summary>
		/// 添加章节课程安排页面
		/// </summary>
		/// <returns></returns>
		public ActionResult school_coursesectionAdd(string viewAction = "formAdd")
		{
            // "fileImport" renders the section import view directly, skipping Load.
            if (viewAction == "fileImport")
            {
                return View("school_coursesectionImport");
            }
            
            // Any other viewAction runs Load before the default section add view.
            Load();
			return View();
		}

        /// <summary>
        /// 映射导入文件路径，仅允许站点目录内的文件
        /// </summary>
        private static string MapImportFilePath(string filepath)
        {
            // An empty value maps to null, which callers treat the same as a missing file.
            if (string.IsNullOrEmpty(filepath))
            {
                return null;
            }
            // The site root is made absolute with Path.GetFullPath so that it and the mapped file
            // path are compared in the same form.
            string root = Path.GetFullPath(FileHelper.GetMapPath("/"));
            // A trailing separator is forced on the root so that a sibling folder sharing its name
            // prefix does not pass: with root C:\site\ a path C:\site2\a.xlsx fails the StartsWith
            // test, while a bare C:\site would accept it.
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                root += Path.DirectorySeparatorChar;
            }
            // GetFullPath collapses "." and ".." segments in the mapped path, so a value that
            // climbs out of the site folder resolves to a path outside root and fails the check
            // below.
            string full = Path.GetFullPath(FileHelper.GetMapPath(filepath));
            // The prefix test ignores case; the normalised full path is returned when it lies
            // under the root, and null otherwise.
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase) ? full : null;
        }

    }
}
