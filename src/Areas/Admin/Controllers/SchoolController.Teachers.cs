/*
 * Admin endpoints for school teacher records. They bulk-import teachers from an uploaded
 * spreadsheet, edit or delete a single teacher, and page through teachers, and they also page
 * through schools for a search selector. Import and lookup results come back as JSON objects with
 * a status code and errormsg. Edit and delete results go through PromptView. The list action
 * renders its view on GET and answers with JSON page data on POST.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.AspNetCore.Mvc;
using Ralvovo.Core;
using Ralvovo.Model;
using static Ralvovo.Model.GlobalVariable;
using Ralvovo.Web.Framework;
using Ralvovo.Services;

namespace Ralvovo.Web.Areas.Admin.Controllers;

#region ------  学校管理  ------
public partial class SchoolController : BaseAdminController
{
	/// <summary>
	/// Dispatches on pageAction: "fileImport" bulk-inserts spreadsheet rows, "getschoolidpage"
	/// returns a page of schools, and any other value updates an existing teacher from the posted
	/// form.
	/// </summary>
	[HttpPost]
	public ActionResult school_teacherEdit(string pageAction = "")
	{
		if (pageAction == "fileImport")//导入
		{
			// The posted value is a site path, so it is mapped to a physical path both for the
			// existence check and for reading the sheet.
			var fileImportValue = WebHelper.GetFormString("fileimport_value");
			if (string.IsNullOrEmpty(fileImportValue) || FileHelper.FileExists(FileHelper.GetMapPath(fileImportValue)) == false)
			{
				return Json(new
				{
					status = 101,
					errormsg = "文件不存在"
				});
			}

			DataTable myDt = FileOfficeHelper.ReadExcelToDataTable(FileHelper.GetMapPath(fileImportValue), "Sheet1", true);
			if (myDt == null)
			{
				return Json(new
				{
					status = (int)ReturnStatusCode.定义操作失败,
					errormsg = "无上传数据"
				});
			}
			if (myDt.Rows.Count < 1)
			{
				return Json(new
				{
					status = (int)ReturnStatusCode.定义操作失败,
					errormsg = "无上传数据"
				});
			}
			List<School_TeacherInfo> myList = new();
			School_TeacherInfo modTeacher;
			int myCount = 0;//行号
			// Columns are read by position: 0 school id, 1 sn, 2 name, 3 mobile, 4 cover, 5 des, 6
			// sort. Number cells that do not convert become 0. Each row gets a fresh id, the
			// current time and the current admin uid.
			foreach (DataRow myRow in myDt.Rows)
			{
				myCount++;
				modTeacher = new()
				{
					id = RandomHelper.GetId(),
					schoolid = ObjectHelper.ObjectToLong(myRow[0], 0),
					sn = ObjectHelper.ObjectToString(myRow[1]),
					name = ObjectHelper.ObjectToString(myRow[2]),
					mobile = ObjectHelper.ObjectToString(myRow[3]),
					cover = ObjectHelper.ObjectToString(myRow[4]),
					des = ObjectHelper.ObjectToString(myRow[5]),
					sort = ObjectHelper.ObjectToInt(myRow[6], 0),
					addtime = DateTime.Now,
					adduid = WorkContext.Uid
				};
				myList.Add(modTeacher);
			}
			// The whole list goes to a single InsertByList call, and its boolean alone decides
			// between the success and database-error replies.
			if (myList.Count > 0 && School_Teacher.InsertByList(myList))
			{
				return Json(new
				{
					status = (int)ReturnStatusCode.操作成功,
					errormsg = "sucess"
				});
			}
			else
			{
				return Json(new
				{
					status = ReturnStatusCode.数据库错误,
					errormsg = "fail"
				});
			}
		}
		else if (pageAction == "getschoolidpage")//搜索选择器调用
		{
			PageListInfo myPageInfo = new();
			// When the form leaves paging out, pageIndex defaults to 1 and pageSize to 20, so the
			// first 20 matches for the keyword are requested.
			myPageInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
			myPageInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
			myPageInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
			myPageInfo = School.GetPageList(myPageInfo);
			var myData = new
			{
				status = ReturnStatusCode.操作成功,
				errormsg = "sucesss",
				count = myPageInfo.ret_AllCount,
				data = myPageInfo.ret_Table
			};
			myPageInfo = null;
			return Json(myData);
		}
		else
		{
			School_TeacherInfo mod = new();
			mod.id = WebHelper.GetFormLong("id");
			// The record is loaded first, so an unknown id returns an error before any field is
			// overwritten.
			mod = School_Teacher.GetById(mod.id);
			if (mod == null)
			{
				return Json(new
				{
					status = ReturnStatusCode.数据库错误,
					errormsg = "数据不存在"
				});
			}

			mod.schoolid = WebHelper.GetFormLong("schoolid");
			mod.sn = WebHelper.GetFormString("sn");
			mod.name = WebHelper.GetFormString("name");
			mod.mobile = WebHelper.GetFormString("mobile");
			mod.cover = WebHelper.GetFormString("cover");
			mod.des = WebHelper.GetFormString("des");
			mod.sort = WebHelper.GetFormInt("sort");
			// The length limits of 30, 50, 30 and 200 are checked before Update, so oversized form
			// input is rejected without reaching storage.
			if (mod.sn.Length > 30 ||
				mod.name.Length > 50 ||
				mod.mobile.Length > 30 ||
				mod.cover.Length > 200 ||
				mod.des.Length > int.MaxValue)
			{
				return Json(new
				{
					status = (int)ReturnStatusCode.定义操作失败,
					errormsg = "字符超出"
				});
			}

			if (School_Teacher.Update(mod))
			{
				return PromptView("编辑成功", (int)ReturnStatusCode.操作成功);
			}
			else
			{
				return PromptView("编辑失败", (int)ReturnStatusCode.定义操作失败);
			}
		}
	}

	[HttpPost, ValidateAntiForgeryToken]
	public ActionResult school_teacherDel(long id = -1)
	{
		// Ids below 1 are rejected before DelById is called, including the default -1 used when no
		// id is bound.
		if (id < 1)
		{
			return PromptView("ID不存在", (int)ReturnStatusCode.定义操作失败);
		}
		if (School_Teacher.DelById(id))
		{
			return PromptView("删除成功", (int)ReturnStatusCode.操作成功);
		}
		else
		{
			return PromptView("删除失败", (int)ReturnStatusCode.定义操作失败);
		}
	}

	public ActionResult school_teacherList(string pageAction = "")
	{
		if (WebHelper.IsPost())
		{
			if (pageAction == "getpage")
			{
				PageListInfo myPageInfo = new();
				myPageInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
				myPageInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
				myPageInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");

				myPageInfo.pageSource = "school_teacherList";
				// The count and data in the reply come from ret_AllCount and ret_Table on the
				// object that GetPageList returns.
				myPageInfo = School_Teacher.GetPageList(myPageInfo);
				var myData = new
				{
					status = (int)ReturnStatusCode.操作成功,
					errormsg = "sucesss",
					count = myPageInfo.ret_AllCount,
					data = myPageInfo.ret_Table
				};
				myPageInfo = null;
				return Json(myData);
			}
			else
			{
				// Any other POST action gets the database-error status with a generic message.
				return Json(new
				{
					status = (int)ReturnStatusCode.数据库错误,
					errormsg = "未知错误"
				});
			}
		}
		else
		{
			return View();
		}
	}
}
#endregion
