/*
 * Admin actions that create, list, edit, delete and bulk-import study lines, study-line courses
 * and teachers. Each POST action branches on pageAction. "fileImport" reads the worksheet named
 * Sheet1 from an uploaded Excel file into a DataTable, builds one record per row by column
 * position, and bulk-inserts the records. A "get...page" action returns a paged list from a
 * related table as JSON for a picker. Any other value binds form fields onto a record, checks
 * field lengths, and inserts or updates it. The GET actions load a record by id and render its
 * view, or show a prompt when the id is below 1 or no record matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data;
using Ralvovo.Core;
using Ralvovo.Model;
using static Ralvovo.Model.GlobalVariable;
using Ralvovo.Services;
using Ralvovo.Web.Framework;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;

namespace Ralvovo.Web.Areas.Admin.Controllers
{
	public partial class SchoolController :  BaseAdminController
    {
		#region Studyline
        /// <summary>
        /// Edits a study line. Its fileImport branch does not touch the edited record: it builds
        /// new study-line records with fresh ids and inserts them, exactly as an import would.
        /// </summary>
        [HttpPost]
		public ActionResult school_studylineEdit(string pageAction = "")
		{
			if (pageAction == "fileImport")
			{
				// The posted value is a site-relative path, so it is mapped to a physical path
				// before the existence check. An empty value short-circuits the check, so
				// GetMapPath is never called with an empty string. This branch returns the literal
				// code 101 rather than a ReturnStatusCode value.
				var filePath = WebHelper.GetFormString("fileimport_value");
				if (string.IsNullOrEmpty(filePath) || !FileHelper.FileExists(FileHelper.GetMapPath(filePath)))
				{
					return Json(new { ret = 101, msg = "文件不存在" });
				}
				// Only the sheet named Sheet1 is read. Rows on any other sheet are ignored.
				var dt = FileOfficeHelper.ReadExcelToDataTable(FileHelper.GetMapPath(filePath), "Sheet1", true);
				// A null table and a table with no rows both produce the same "no uploaded data"
				// reply, so the client cannot tell an unreadable file from an empty one.
				if (dt == null)
				{
					return Json(new { ret = (int)ReturnStatusCode.Failure, msg = "无上传数据" });
				}
				if (dt.Rows.Count < 1)
				{
					return Json(new { ret = (int)ReturnStatusCode.Failure, msg = "无上传数据" });
				}
				List<School_StudylineInfo> setList = new List<School_StudylineInfo>();
				School_StudylineInfo infoIn;
				int count = 0;
				// Cells are read by position: 0 schoolid, 1 name, 2 cover, 3 author, 4 des, 5
				// publishuid, 6 sort. Numeric columns pass 0 as the fallback, so a cell such as
				// "abc" in column 0 yields schoolid 0. A sheet with fewer than seven columns makes
				// row[6] throw, because the DataRow indexer rejects an out-of-range index.
				foreach (DataRow row in dt.Rows)
				{
					count++;
					infoIn = new School_StudylineInfo();
					// Every row gets a newly generated id, and nothing here checks for existing
					// rows. Importing the same sheet twice therefore stores every line twice.
					infoIn.id = RandomHelper.GetId();
					infoIn.schoolid = ObjectHelper.ObjectToLong(row[0], 0);
									infoIn.name = ObjectHelper.ObjectToString(row[1]);
									infoIn.cover = ObjectHelper.ObjectToString(row[2]);
									infoIn.author = ObjectHelper.ObjectToString(row[3]);
									infoIn.des = ObjectHelper.ObjectToString(row[4]);
									infoIn.publishuid = ObjectHelper.ObjectToLong(row[5], 0);
									infoIn.sort = ObjectHelper.ObjectToInt(row[6], 0);
									// The time is read separately for each row, so rows from one
									// import can carry slightly different addtime values. adduid
									// is the current admin's uid.
									infoIn.addtime = System.DateTime.Now;
					infoIn.adduid = WorkContext.Uid;
					setList.Add(infoIn);
				}
				// Success depends only on the boolean that InsertByList returns for the whole
				// list. This action does not report which row caused a failure.
				if (setList.Count > 0 && School_Studyline.InsertByList(setList))
				{
					return Json(new { ret = (int)ReturnStatusCode.Success, msg = "sucess" });
				}
				return Json(new { ret = ReturnStatusCode.Failure, msg = "fail" });
			}
			#region 外键表查询
			if (pageAction == "getschoolidpage")
			{
				PageListInfo getPageInfo = new PageListInfo();
				// pageIndex falls back to 1 and pageSize to 20 when the form omits them. The
				// keyword goes into the whereKey dictionary for GetPageList to filter on.
				getPageInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
				getPageInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
				getPageInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
				getPageInfo = School.GetPageList(getPageInfo);
				// This lookup feeds the school picker from the school list. It sets no pageSource.
				var res = new { ret = ReturnStatusCode.Success, msg = "sucesss", count = getPageInfo.ret_AllCount, list = getPageInfo.ret_Table };
				getPageInfo = null;
				return Json(res);
			}

			#endregion
			// The new instance is immediately replaced by the stored record. Only the posted id is
			// used, to look the record up.
			School_StudylineInfo info = new School_StudylineInfo();
			info.id=WebHelper.GetFormLong("id");
			info = School_Studyline.GetById(info.id);
			if (info == null)
			{
				return Json(new { ret = ReturnStatusCode.Failure, msg = "数据不存在"});
			}

			// Each editable field is overwritten with the posted value, so the edit form must post
			// all seven fields to keep their current values. id, addtime and adduid keep their
			// stored values.
			info.schoolid=WebHelper.GetFormLong("schoolid");
			info.name=WebHelper.GetFormString("name");
			info.cover=WebHelper.GetFormString("cover");
			info.author=WebHelper.GetFormString("author");
			info.des=WebHelper.GetFormString("des");
			info.publishuid=WebHelper.GetFormLong("publishuid");
			info.sort=WebHelper.GetFormInt("sort");

			#region 后台验证

			// Limits are name 50, cover 200 and author 50 characters. A string's Length cannot
			// exceed int.MaxValue, so des has no effective limit here. Unlike the add actions, an
			// empty name passes.
			if (info.name.Length > 50 || info.cover.Length > 200 || info.author.Length > 50 || info.des.Length > int.MaxValue)
			{
				return Json(new { ret = (int)ReturnStatusCode.Failure, msg = "字符超出" });
			}
			#endregion
			// Validation failures above reply with JSON, while the update result is returned
			// through PromptView with a success or failure code.
			if (School_Studyline.Update(info))
			{
				return PromptView("编辑成功", (int)ReturnStatusCode.Success);
			}
			else
			{
				return PromptView("编辑失败", (int)ReturnStatusCode.Failure);
			}
		}
		
		/// <summary>
		/// Deleting requires a valid anti-forgery token. An id below 1, including the -1 default
		/// when none is bound, is rejected before DelById is called.
		/// </summary>
		[HttpPost, ValidateAntiForgeryToken]
		public ActionResult school_studylineDel(long id =-1)
		{
			if (id<1)
			{
				return PromptView("ID不存在", (int)ReturnStatusCode.Failure);
			}
			if (School_Studyline.DelById(id))
			{
				return PromptView("删除成功", (int)ReturnStatusCode.Success);
			}
			else
			{
				return PromptView("删除失败", (int)ReturnStatusCode.Failure);
			}
		}
		/// <summary>
		/// A GET renders the list page. A POST with pageAction "getpage" returns one page as JSON,
		/// and any other POST returns the UnKnow code. pageSource tags the query with this list's
		/// name before GetPageList runs.
		/// </summary>
		public ActionResult school_studylineList(string pageAction = "")
		{
            if (WebHelper.IsPost())
            {
                switch (pageAction)
                {
                    case "getpage":
                        #region 获取分页数据
                        PageListInfo getPageInfo = new PageListInfo();
                        getPageInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                        getPageInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
                        getPageInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                        getPageInfo.pageSource = "school_studylineList";
                        getPageInfo = School_Studyline.GetPageList(getPageInfo);
                        var res = new { ret = (int)ReturnStatusCode.Success, msg = "sucesss", count = getPageInfo.ret_AllCount, list = getPageInfo.ret_Table };
                        getPageInfo = null;
                        return Json(res);
                    #endregion
                    default:
                        return Json(new { ret = (int)ReturnStatusCode.UnKnow, msg = "未知错误" });
                }
            }
            return View();
		}
		#endregion

		#region Studylinecourse

		/// <summary>
		/// Shows one study-line course. An id below 1 and an unknown id each get their own prompt
		/// message instead of the view.
		/// </summary>
		public ActionResult school_studylinecourseInfo(long id =-1)
        {
            if (id < 1)
			{
				return PromptView("ID不存在");
			}
			var info = School_Studylinecourse.GetById(id);
			if (info == null)
			{
				return PromptView("信息不存在");
				
			}
			return View(info);
		}
		/// <summary>
		/// The fileImport view hosts the upload form, whose posted path arrives as
		/// fileimport_value. The plain form calls this.Load() before rendering.
		/// </summary>
		public ActionResult school_studylinecourseAdd(string viewAction = "formAdd")
		{
			if (viewAction == "fileImport")
			{
				return View("school_studylinecourseImport");
			}
			this.Load();
			return View();
		}
		/// <summary>
		/// Adds a study-line course from the posted form, or bulk-imports them when pageAction is
		/// "fileImport". The two "get...page" values serve the study-line and course pickers.
		/// </summary>
		[HttpPost]
		public ActionResult school_studylinecourseAdd(string pageAction = "add", string pageObj = "")
		{
			if (pageAction == "fileImport")
			{
				var filePath = WebHelper.GetFormString("fileimport_value");
				if (string.IsNullOrEmpty(filePath) || !FileHelper.FileExists(FileHelper.GetMapPath(filePath)))
				{
					return Json(new { ret = 101, msg = "文件不存在" });
				}
				var dt = FileOfficeHelper.ReadExcelToDataTable(FileHelper.GetMapPath(filePath), "Sheet1", true);
				if (dt == null)
				{
					return Json(new { ret = (int)ReturnStatusCode.Failure, msg = "无上传数据" });
				}
				if (dt.Rows.Count < 1)
				{
					return Json(new { ret = (int)ReturnStatusCode.Failure, msg = "无上传数据" });
				}
				List<School_StudylinecourseInfo> setList = new List<School_StudylinecourseInfo>();
				School_StudylinecourseInfo infoIn;
				int count = 0;
				foreach (DataRow row in dt.Rows)
				{
					count++;
					infoIn = new School_StudylinecourseInfo();
					infoIn.id = RandomHelper.GetId();
					// Column order for course imports: 0 studylineid, 1 courseid, 2 name, 3 cover,
					// 4 des, 5 publishuid, 6 sort. Both ids fall back to 0 for non-numeric cells,
					// and nothing here checks that the referenced study line or course exists.
					infoIn.studylineid = ObjectHelper.ObjectToLong(row[0], 0);
									infoIn.courseid = ObjectHelper.ObjectToLong(row[1], 0);
									infoIn.name = ObjectHelper.ObjectToString(row[2]);
									infoIn.cover = ObjectHelper.ObjectToString(row[3]);
									infoIn.des = ObjectHelper.ObjectToString(row[4]);
									infoIn.publishuid = ObjectHelper.ObjectToLong(row[5], 0);
									infoIn.sort = ObjectHelper.ObjectToInt(row[6], 0);
									infoIn.addtime = System.DateTime.Now;
					infoIn.adduid = WorkContext.Uid;
					setList.Add(infoIn);
				}
				if (setList.Count > 0 && School_Studylinecourse.InsertByList(setList))
				{
					return Json(new { ret = (int)ReturnStatusCode.Success, msg = "sucess" });
				}
				return Json(new { ret = ReturnStatusCode.Failure, msg = "fail" });
			}
			#region 外键表查询
			// Feeds the study-line picker from the study-line list without setting pageSource,
			// unlike school_studylineList.
			if (pageAction == "getstudylineidpage")
			{
				PageListInfo getPageInfo = new PageListInfo();
				getPageInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
				getPageInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
				getPageInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
				getPageInfo = School_Studyline.GetPageList(getPageInfo);
				var res = new { ret = ReturnStatusCode.Success, msg = "sucesss", count = getPageInfo.ret_AllCount, list = getPageInfo.ret_Table };
				getPageInfo = null;
				return Json(res);
			}

			// Feeds the course picker from the School_Course list, using the same paging defaults
			// of page 1 and 20 rows.
			if (pageAction == "getcourseidpage")
			{
				PageListInfo getPageInfo = new PageListInfo();
				getPageInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
				getPageInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
				getPageInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
				getPageInfo = School_Course.GetPageList(getPageInfo);
				var res = new { ret = ReturnStatusCode.Success, msg = "sucesss", count = getPageInfo.ret_AllCount, list = getPageInfo.ret_Table };
				getPageInfo = null;
				return Json(res);
			}

			#endregion
			School_StudylinecourseInfo info = new School_StudylinecourseInfo();
			// The id is generated on the server, and addtime and adduid are stamped here. A posted
			// id, addtime or adduid is never read.
			info.id=RandomHelper.GetId();

			info.studylineid=WebHelper.GetFormLong("studylineid");
			info.courseid=WebHelper.GetFormLong("courseid");
			info.name=WebHelper.GetFormString("name");
			info.cover=WebHelper.GetFormString("cover");
			info.des=WebHelper.GetFormString("des");
			info.publishuid=WebHelper.GetFormLong("publishuid");
			info.sort=WebHelper.GetFormInt("sort");
			info.addtime=System.DateTime.Now;
			info.adduid=WorkContext.Uid;

			#region 后台验证

            // name is the only required field and is checked before any length check. For example,
            // an empty name gets "不能为空", while a 51-character name passes this check and fails the
            // next one with "字符超出".
            if (string.IsNullOrEmpty(info.name))
            {
                return Json(new { ret = (int)ReturnStatusCode.Failure, msg = "不能为空" });
            }
            // Limits are name 50 and cover 200 characters. The des comparison against int.MaxValue
            // can never be true for a string.
            if (info.name.Length > 50 || info.cover.Length > 200 || info.des.Length > int.MaxValue)
			{
				return Json(new { ret = (int)ReturnStatusCode.Failure, msg = "字符超出" });
			}
			#endregion
			// Insert returns a number, and only a value above 0 counts as a successful add.
			if (School_Studylinecourse.Insert(info) >0)
			{
				return Json(new { ret = (int)ReturnStatusCode.Success, msg = "添加成功" });
			}
			else
			{
				return Json(new { ret = (int)ReturnStatusCode.Failure, msg = "添加失败" });
			}
		}
		
		/// <summary>
		/// Loads a study-line course for the edit form, with the same id and missing-record prompts
		/// as the info action.
		/// </summary>
		public ActionResult school_studylinecourseEdit(long id =-1)
        {
            if (id < 1)
			{
				return PromptView("ID不存在");
			}
			var info = School_Studylinecourse.GetById(id);
			if (info == null)
			{
				return PromptView("信息不存在");
				
			}
			return View(info);
		}
		/// <summary>
		/// Updates a study-line course. Its fileImport and picker branches are identical to those
		/// in the add action, so an import posted here also creates new records with fresh ids.
		/// </summary>
		[HttpPost]
		public ActionResult school_studylinecourseEdit(string pageAction = "")
		{
			if (pageAction == "fileImport")
			{
				var filePath = WebHelper.GetFormString("fileimport_value");
				if (string.IsNullOrEmpty(filePath) || !FileHelper.FileExists(FileHelper.GetMapPath(filePath)))
				{
					return Json(new { ret = 101, msg = "文件不存在" });
				}
				var dt = FileOfficeHelper.ReadExcelToDataTable(FileHelper.GetMapPath(filePath), "Sheet1", true);
				if (dt == null)
				{
					return Json(new { ret = (int)ReturnStatusCode.Failure, msg = "无上传数据" });
				}
				if (dt.Rows.Count < 1)
				{
					return Json(new { ret = (int)ReturnStatusCode.Failure, msg = "无上传数据" });
				}
				List<School_StudylinecourseInfo> setList = new List<School_StudylinecourseInfo>();
				School_StudylinecourseInfo infoIn;
				int count = 0;
				foreach (DataRow row in dt.Rows)
				{
					count++;
					infoIn = new School_StudylinecourseInfo();
					infoIn.id = RandomHelper.GetId();
					infoIn.studylineid = ObjectHelper.ObjectToLong(row[0], 0);
									infoIn.courseid = ObjectHelper.ObjectToLong(row[1], 0);
									infoIn.name = ObjectHelper.ObjectToString(row[2]);
									infoIn.cover = ObjectHelper.ObjectToString(row[3]);
									infoIn.des = ObjectHelper.ObjectToString(row[4]);
									infoIn.publishuid = ObjectHelper.ObjectToLong(row[5], 0);
									infoIn.sort = ObjectHelper.ObjectToInt(row[6], 0);
									infoIn.addtime = System.DateTime.Now;
					infoIn.adduid = WorkContext.Uid;
					setList.Add(infoIn);
				}
				if (setList.Count > 0 && School_Studylinecourse.InsertByList(setList))
				{
					return Json(new { ret = (int)ReturnStatusCode.Success, msg = "sucess" });
				}
				return Json(new { ret = ReturnStatusCode.Failure, msg = "fail" });
			}
			#region 外键表查询
			if (pageAction == "getstudylineidpage")
			{
				PageListInfo getPageInfo = new PageListInfo();
				getPageInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
				getPageInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
				getPageInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
				getPageInfo = School_Studyline.GetPageList(getPageInfo);
				var res = new { ret = ReturnStatusCode.Success, msg = "sucesss", count = getPageInfo.ret_AllCount, list = getPageInfo.ret_Table };
				getPageInfo = null;
				return Json(res);
			}

			if (pageAction == "getcourseidpage")
			{
				PageListInfo getPageInfo = new PageListInfo();
				getPageInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
				getPageInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
				getPageInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
				getPageInfo = School_Course.GetPageList(getPageInfo);
				var res = new { ret = ReturnStatusCode.Success, msg = "sucesss", count = getPageInfo.ret_AllCount, list = getPageInfo.ret_Table };
				getPageInfo = null;
				return Json(res);
			}

			#endregion
			School_StudylinecourseInfo info = new School_StudylinecourseInfo();
			info.id=WebHelper.GetFormLong("id");
			// The record is looked up by the posted id. If no record matches, the reply is JSON,
			// even though the update result below goes through PromptView.
			info = School_Studylinecourse.GetById(info.id);
			if (info == null)
			{
				return Json(new { ret = ReturnStatusCode.Failure, msg = "数据不存在"});
			}

			// All six editable fields are replaced from the form. addtime and adduid stay as
			// stored.
			info.studylineid=WebHelper.GetFormLong("studylineid");
			info.courseid=WebHelper.GetFormLong("courseid");
			info.name=WebHelper.GetFormString("name");
			info.cover=WebHelper.GetFormString("cover");
			info.des=WebHelper.GetFormString("des");
			info.publishuid=WebHelper.GetFormLong("publishuid");
			info.sort=WebHelper.GetFormInt("sort");

			#region 后台验证

			// The same limits as the add action apply, but without the empty-name check.
			if (info.name.Length > 50 || info.cover.Length > 200 || info.des.Length > int.MaxValue)
			{
				return Json(new { ret = (int)ReturnStatusCode.Failure, msg = "字符超出" });
			}
			#endregion
			if (School_Studylinecourse.Update(info))
			{
				return PromptView("编辑成功", (int)ReturnStatusCode.Success);
			}
			else
			{
				return PromptView("编辑失败", (int)ReturnStatusCode.Failure);
			}
		}
		
		/// <summary>
		/// Requires an anti-forgery token and rejects ids below 1 before deleting. The outcome of
		/// DelById chooses the prompt text and code.
		/// </summary>
		[HttpPost, ValidateAntiForgeryToken]
		public ActionResult school_studylinecourseDel(long id =-1)
		{
			if (id<1)
			{
				return PromptView("ID不存在", (int)ReturnStatusCode.Failure);
			}
			if (School_Studylinecourse.DelById(id))
			{
				return PromptView("删除成功", (int)ReturnStatusCode.Success);
			}
			else
			{
				return PromptView("删除失败", (int)ReturnStatusCode.Failure);
			}
		}
		/// <summary>
		/// A GET renders the page. A POST returns a JSON page tagged with pageSource
		/// "school_studylinecourseList" when pageAction is "getpage", and the UnKnow code
		/// otherwise.
		/// </summary>
		public ActionResult school_studylinecourseList(string pageAction = "")
		{
            if (WebHelper.IsPost())
            {
                switch (pageAction)
                {
                    case "getpage":
                        #region 获取分页数据
                        PageListInfo getPageInfo = new PageListInfo();
                        getPageInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                        getPageInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
                        getPageInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                        getPageInfo.pageSource = "school_studylinecourseList";
                        getPageInfo = School_Studylinecourse.GetPageList(getPageInfo);
                        var res = new { ret = (int)ReturnStatusCode.Success, msg = "sucesss", count = getPageInfo.ret_AllCount, list = getPageInfo.ret_Table };
                        getPageInfo = null;
                        return Json(res);
                    #endregion
                    default:
                        return Json(new { ret = (int)ReturnStatusCode.UnKnow, msg = "未知错误" });
                }
            }
            return View();
		}
		#endregion

		#region Teacher

		/// <summary>
		/// Shows one teacher. An id below 1 or an unknown id gets a prompt instead of the view.
		/// </summary>
		public ActionResult school_teacherInfo(long id =-1)
        {
            if (id < 1)
			{
				return PromptView("ID不存在");
			}
			var info = School_Teacher.GetById(id);
			if (info == null)
			{
				return PromptView("信息不存在");
				
			}
			return View(info);
		}
		/// <summary>
		/// Chooses between the import view and the normal add form. Only the normal form calls
		/// this.Load().
		/// </summary>
		public ActionResult school_teacherAdd(string viewAction = "formAdd")
		{
			if (viewAction == "fileImport")
			{
				return View("school_teacherImport");
			}
			this.Load();
			return View();
		}
		/// <summary>
		/// Adds a teacher from the posted form, or imports teachers from Sheet1 when pageAction is
		/// "fileImport". "getschoolidpage" feeds the school picker.
		/// </summary>
		[HttpPost]
		public ActionResult school_teacherAdd(string pageAction = "add", string pageObj = "")
		{
			if (pageAction == "fileImport")
			{
				var filePath = WebHelper.GetFormString("fileimport_value");
				if (string.IsNullOrEmpty(filePath) || !FileHelper.FileExists(FileHelper.GetMapPath(filePath)))
				{
					return Json(new { ret = 101, msg = "文件不存在" });
				}
				var dt = FileOfficeHelper.ReadExcelToDataTable(FileHelper.GetMapPath(filePath), "Sheet1", true);
				if (dt == null)
				{
					return Json(new { ret = (int)ReturnStatusCode.Failure, msg = "无上传数据" });
				}
				if (dt.Rows.Count < 1)
				{
					return Json(new { ret = (int)ReturnStatusCode.Failure, msg = "无上传数据" });
				}
				List<School_TeacherInfo> setList = new List<School_TeacherInfo>();
				School_TeacherInfo infoIn;
				int count = 0;
				foreach (DataRow row in dt.Rows)
				{
					count++;
					infoIn = new School_TeacherInfo();
					infoIn.id = RandomHelper.GetId();
					// Teacher columns by position: 0 schoolid, 1 sn, 2 name, 3 mobile, 4 cover, 5
					// des, 6 sort. Unlike the other imports there is no publishuid column, and sn
					// and mobile are stored as text exactly as read.
					infoIn.schoolid = ObjectHelper.ObjectToLong(row[0], 0);
									infoIn.sn = ObjectHelper.ObjectToString(row[1]);
									infoIn.name = ObjectHelper.ObjectToString(row[2]);
									infoIn.mobile = ObjectHelper.ObjectToString(row[3]);
									infoIn.cover = ObjectHelper.ObjectToString(row[4]);
									infoIn.des = ObjectHelper.ObjectToString(row[5]);
									infoIn.sort = ObjectHelper.ObjectToInt(row[6], 0);
									infoIn.addtime = System.DateTime.Now;
					infoIn.adduid = WorkContext.Uid;
					setList.Add(infoIn);
				}
				// Imported rows skip the sn-required and length checks that the form path applies,
				// so an empty sn or a long name reaches InsertByList unchanged.
				if (setList.Count > 0 && School_Teacher.InsertByList(setList))
				{
					return Json(new { ret = (int)ReturnStatusCode.Success, msg = "sucess" });
				}
				return Json(new { ret = ReturnStatusCode.Failure, msg = "fail" });
			}
			#region 外键表查询
			if (pageAction == "getschoolidpage")
			{
				PageListInfo getPageInfo = new PageListInfo();
				getPageInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
				getPageInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
				getPageInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
				// The school list is paged with the same defaults and keyword filter, and no
				// pageSource is set.
				getPageInfo = School.GetPageList(getPageInfo);
				var res = new { ret = ReturnStatusCode.Success, msg = "sucesss", count = getPageInfo.ret_AllCount, list = getPageInfo.ret_Table };
				getPageInfo = null;
				return Json(res);
			}

			#endregion
			School_TeacherInfo info = new School_TeacherInfo();
			info.id=RandomHelper.GetId();

			info.schoolid=WebHelper.GetFormLong("schoolid");
			info.sn=WebHelper.GetFormString("sn");
			info.name=WebHelper.GetFormString("name");
			info.mobile=WebHelper.GetFormString("mobile");
			info.cover=WebHelper.GetFormString("cover");
			info.des=WebHelper.GetFormString("des");
			info.sort=WebHelper.GetFormInt("sort");
			info.addtime=System.DateTime.Now;
			info.adduid=WorkContext.Uid;

			#region 后台验证

            // sn is the required field for teachers. It is checked first, so an empty sn is
            // rejected even when the other fields are valid.
            if (string.IsNullOrEmpty(info.sn))
            {
                return Json(new { ret = (int)ReturnStatusCode.Failure, msg = "不能为空" });
            }
            // Limits are sn 30, name 50, mobile 30 and cover 200 characters. des is effectively
            // unlimited, and an empty name or mobile passes.
            if (info.sn.Length > 30 || info.name.Length > 50 || info.mobile.Length > 30 || info.cover.Length > 200 || info.des.Length > int.MaxValue)
			{
				return Json(new { ret = (int)ReturnStatusCode.Failure, msg = "字符超出" });
			}
			#endregion
			// A positive return from Insert means the teacher was stored. Anything else, including
			// 0, gives "添加失败".
			if (School_Teacher.Insert(info) >0)
			{
				return Json(new { ret = (int)ReturnStatusCode.Success, msg = "添加成功" });
			}
			else
			{
				return Json(new { ret = (int)ReturnStatusCode.Failure, msg = "添加失败" });
			}
		}
		
		/// <summary>
		/// Loads a teacher for the edit form. An id below 1 or a missing record returns a prompt
		/// instead of the view.
		/// </summary>
		public ActionResult school_teacherEdit(long id =-1)
        {
            if (id < 1)
			{
				return PromptView("ID不存在");
			}
			var info = School_Teacher.GetById(id);
			if (info == null)
			{
				return PromptView("信息不存在");
				
			}
			return View(info);
		}
		#endregion
	}
}
