/*
 * Serves the admin pages and AJAX endpoints for schools, classes and training courses, and every
 * entity follows the same pattern of detail, add, edit, delete and list actions. GET actions check
 * the id, load the record through the matching Services property, and render either a view or a
 * prompt page. POST actions read form fields through WebHelper, apply length limits, and call the
 * service's Insert, Update or DelById, answering with a code and a message. The fileImport
 * branches read Sheet1 of a file already on the server, map each row by column position into a new
 * record, and insert the whole batch with a single InsertByList call. List actions fill a
 * PageListInfo, pass it to GetPageList and return its count and table as JSON.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.AspNetCore.Mvc;
using Ralvovo.Model;
using Ralvovo.Core;
using Ralvovo.Services;
using Ralvovo.Web.Framework;

namespace Ralvovo.Web.Areas.Admin.Controllers;

[Area("Admin")]
public partial class SchoolController : BaseAdminController
{
    #region schoolInfo 学校详情
    /// <summary>
    /// schoolInfo
    /// </summary>
    public ActionResult schoolInfo(long id = -1)
    {
        // Ids below 1 include the default -1 used when the request carries no id, so such a
        // request gets the prompt page without any service call.
        if (id < 1)
        {
            return PromptView("ID不存在");
        }
        // A null from GetById means no matching record, and it is shown as a prompt instead of a
        // view with a null model.
        var info = Services.School.GetById(id);
        if (info == null)
        {
            return PromptView("信息不存在");
        }

        return View(info);
    }
    #endregion

    #region schoolAdd 添加学校
    /// <summary>
    ///  schoolAdd
    /// </summary>
    public ActionResult schoolAdd(string viewAction = "formAdd")
    {
        // One GET action serves two forms. The value fileImport renders the spreadsheet upload
        // view, and any other value, including the default formAdd, renders the single-record
        // form.
        if (viewAction == "fileImport")
        {
            return View("schoolImport");
        }
        // Load runs only on the form path, before the view is rendered; the import view is
        // returned without it.
        Load();
        return View();
    }
    /// <summary>
    /// schoolAdd
    /// </summary>
    [HttpPost]
    public ActionResult schoolAdd(string pageAction = "add", string pageObj = "")
    {
        // pageAction chooses between a bulk import from an uploaded file and a single insert from
        // form fields; any value other than fileImport, including the default add, takes the form
        // path.
        if (pageAction == "fileImport")
        {
            // The form carries only the path of a file already on the server. GetMapPath turns it
            // into a physical path, and an empty path or a missing file ends with DataNotFound
            // before anything is read.
            string filepath = WebHelper.GetFormString("fileimport_value");
            if (string.IsNullOrEmpty(filepath) || !FileHelper.FileExists(FileHelper.GetMapPath(filepath)))
            {
                return Json(new
                {
                    code = (int)GlobalVariable.ReturnStatusCode.DataNotFound,
                    msg = "文件不存在"
                });
            }
            // Only the sheet named Sheet1 is read, so data on any other sheet of the workbook is
            // not imported.
            var dt = FileOfficeHelper.ReadExcelToDataTable(FileHelper.GetMapPath(filepath), "Sheet1", true);
            // A null table and a table with zero rows get the same DataInsertFail answer, so the
            // client cannot tell an unreadable sheet from an empty one.
            if (dt == null)
            {
                return Json(new
                {
                    code = (int)GlobalVariable.ReturnStatusCode.DataInsertFail,
                    msg = "无上传数据"
                });
            }
            if (dt.Rows.Count < 1)
            {
                return Json(new
                {
                    code = (int)GlobalVariable.ReturnStatusCode.DataInsertFail,
                    msg = "无上传数据"
                });
            }
            // All rows are mapped first and then inserted in one call, so nothing is written while
            // the sheet is still being read.
            var list=new List<SchoolInfo>();
            var model = new SchoolInfo();
            int i = 0;
            foreach (DataRow row in dt.Rows)
            {
                i++;
                // Each row needs a fresh object. Reusing one instance would add the same reference
                // to the list again and again, leaving every entry with the last row's values.
                model = new ();
                // The id comes from RandomHelper.GetId, not from the sheet, so importing the same
                // file twice creates two sets of records.
                model.id = RandomHelper.GetId();
                // Columns are taken by position: 0 to 9 in the order sn, name, simplename, type,
                // adress, contactperson, tell, des, uid, sort. The header text is not checked, so
                // reordered columns land in the wrong fields, and a row with fewer than ten
                // columns makes row[9] throw.
                model.sn = ObjectHelper.ObjectToString(row[0]);
                model.name = ObjectHelper.ObjectToString(row[1]);
                model.simplename = ObjectHelper.ObjectToString(row[2]);
                // Numeric cells that don't convert fall back to the second argument; for example,
                // a type cell holding text gives type 0.
                model.type = ObjectHelper.ObjectToInt(row[3],0);
                model.adress = ObjectHelper.ObjectToString(row[4]);
                model.contactperson = ObjectHelper.ObjectToString(row[5]);
                model.tell = ObjectHelper.ObjectToString(row[6]);
                model.des = ObjectHelper.ObjectToString(row[7]);
                // uid is read as a long here, as the form path reads it.
                model.uid = ObjectHelper.ObjectToLong(row[8],0);
                model.sort = ObjectHelper.ObjectToInt(row[9],0);
                // addtime and adduid always come from the server clock and the logged-in admin,
                // never from the sheet.
                model.addtime = DateTime.Now;
                model.adduid = WorkContext.Uid;
                list.Add(model);
            }
            // The row-count check above already ensures one list entry per row, so the list is
            // never empty here; InsertByList's boolean alone decides the answer.
            if (list.Count>0 && Services.School.InsertByList(list))
            {
                return Json(new
                {
                    code = (int)GlobalVariable.ReturnStatusCode.DataInsertSuccess,
                    msg = "sucess"
                });
            }
            else
            {
                // This code is the enum member itself, not cast to int as in the other answers, so
                // its JSON form follows the serializer's enum handling.
                return Json(new
                {
                    code = GlobalVariable.ReturnStatusCode.DataInsertFail,
                    msg = "fail"
                });
            }
        }
        else
        {
            // On the form path the id is generated here, not taken from the form.
            var model = new SchoolInfo();
            model.id = RandomHelper.GetId();
            model.sn = WebHelper.GetFormString("sn");
            model.name = WebHelper.GetFormString("name");
            model.simplename = WebHelper.GetFormString("simplename");
            model.type = WebHelper.GetFormInt("type");
            model.adress = WebHelper.GetFormString("adress");
            model.contactperson = WebHelper.GetFormString("contactperson");
            model.tell = WebHelper.GetFormString("tell");
            model.des = WebHelper.GetFormString("des");
            model.uid = WebHelper.GetFormLong("uid");
            model.sort = WebHelper.GetFormInt("sort");
            model.addtime = DateTime.Now;
            model.adduid = WorkContext.Uid;
            // sn is the only required field. An empty sn stops the insert before the length checks
            // run.
            if (string.IsNullOrEmpty(model.sn))
            {
                return Json(new
                {
                    code = (int)GlobalVariable.ReturnStatusCode.DataParametersIllegal,
                    msg = "不能为空"
                });
            }
            // Each limit is a maximum length in characters, and exceeding any one rejects the
            // whole record; for example, a 31-character sn or a 201-character adress gets 字符超出.
            // type, uid and sort have no range check.
            if (model.sn.Length > 30 ||
                model.name.Length > 50 ||
                model.simplename.Length > 50 ||
                model.adress.Length > 200 ||
                model.contactperson.Length > 50 ||
                model.tell.Length > 50 ||
                model.des.Length > int.MaxValue
)
            {
                return Json(new
                {
                    code = (int)GlobalVariable.ReturnStatusCode.DataParametersIllegal,
                    msg = "字符超出"
                });
            }
            // Insert returns a number, and only a value above 0 counts as success.
            var retId = Services.School.Insert(model);
            if (retId > 0)
            {
                return Json(new
                {
                    code = (int)GlobalVariable.ReturnStatusCode.DataInsertSuccess,
                    msg = "添加成功"
                });
            }
            return Json(new
            {
                code = (int)GlobalVariable.ReturnStatusCode.DataInsertFail,
                msg = "添加失败"
            });
        }
    }
    #endregion

    #region schoolEdit 编辑学校
    /// <summary>
    ///  schoolEdit
    /// </summary>
    public ActionResult schoolEdit(long id = -1)
    {
        // The same id and not-found checks as schoolInfo apply, and the loaded record becomes the
        // edit form's model.
        if (id < 1)
        {
            return PromptView("ID不存在");
        }
        var info = Services.School.GetById(id);

        if (info == null)
        {
            return PromptView("信息不存在");
        }


        return View(info);
    }

    /// <summary>
    /// schoolEdit
    /// </summary>
    [HttpPost]
    public ActionResult schoolEdit(string pageAction = "")
    {
        // This import branch behaves exactly like the one in schoolAdd: each row becomes a new
        // record with a fresh random id and the current admin as adduid, and no row is matched to
        // an existing record.
        if (pageAction == "fileImport")
        {
            string filepath = WebHelper.GetFormString("fileimport_value");
            if (string.IsNullOrEmpty(filepath) || !FileHelper.FileExists(FileHelper.GetMapPath(filepath)))
            {
                return Json(new
                {
                    code = (int)GlobalVariable.ReturnStatusCode.DataNotFound,
                    msg = "文件不存在"
                });
            }
            // Sheet name, null check and empty check follow the add import, with the same codes
            // and messages.
            var dt = FileOfficeHelper.ReadExcelToDataTable(FileHelper.GetMapPath(filepath), "Sheet1", true);
            if (dt == null)
            {
                return Json(new
                {
                    code = (int)GlobalVariable.ReturnStatusCode.DataInsertFail,
                    msg = "无上传数据"
                });
            }
            if (dt.Rows.Count < 1)
            {
                return Json(new
                {
                    code = (int)GlobalVariable.ReturnStatusCode.DataInsertFail,
                    msg = "无上传数据"
                });
            }
            var list = new List<SchoolInfo>();
            var model = new SchoolInfo();
            int i = 0;
            foreach (DataRow row in dt.Rows)
            {
                i++;
                model = new();
                // Ids are random here as well, so each imported row is inserted as a new record
                // instead of updating one.
                model.id = RandomHelper.GetId();
                model.sn = ObjectHelper.ObjectToString(row[0]);
                model.name = ObjectHelper.ObjectToString(row[1]);
                model.simplename = ObjectHelper.ObjectToString(row[2]);
                model.type = ObjectHelper.ObjectToInt(row[3], 0);
                model.adress = ObjectHelper.ObjectToString(row[4]);
                model.contactperson = ObjectHelper.ObjectToString(row[5]);
                model.tell = ObjectHelper.ObjectToString(row[6]);
                model.des = ObjectHelper.ObjectToString(row[7]);
                model.uid = ObjectHelper.ObjectToLong(row[8], 0);
                model.sort = ObjectHelper.ObjectToInt(row[9], 0);
                model.addtime = DateTime.Now;
                model.adduid = WorkContext.Uid;
                list.Add(model);
            }
            // One InsertByList call decides the result for the whole batch.
            if (list.Count > 0 && Services.School.InsertByList(list))
            {
                return Json(new
                {
                    code = (int)GlobalVariable.ReturnStatusCode.DataInsertSuccess,
                    msg = "sucess"
                });
            }
            else
            {
                return Json(new
                {
                    code = GlobalVariable.ReturnStatusCode.DataInsertFail,
                    msg = "fail"
                });
            }
        }
        else
        {
            // The form id is used only to load the stored record. The loaded object replaces the
            // new instance, so fields not set below, such as addtime and adduid, keep their stored
            // values.
            var model = new SchoolInfo();
            model.id = WebHelper.GetFormLong("id");
            model = Services.School.GetById(model.id);
            // A missing record ends here with a JSON answer, before any other form field is read.
            if (model == null)
            {
                return Json(new
                {
                    code = GlobalVariable.ReturnStatusCode.DataInsertFail,
                    msg = "数据不存在"
                });
            }

            // Every editable field is overwritten from the form, so a field missing from the post
            // gets whatever GetFormString, GetFormInt or GetFormLong gives for an absent key.
            model.sn = WebHelper.GetFormString("sn");
            model.name = WebHelper.GetFormString("name");
            model.simplename = WebHelper.GetFormString("simplename");
            model.type = WebHelper.GetFormInt("type");
            model.adress = WebHelper.GetFormString("adress");
            model.contactperson = WebHelper.GetFormString("contactperson");
            model.tell = WebHelper.GetFormString("tell");
            model.des = WebHelper.GetFormString("des");
            model.uid = WebHelper.GetFormLong("uid");
            model.sort = WebHelper.GetFormInt("sort");
            // The limits are the same as on insert, but here sn has no empty check like the one in
            // schoolAdd.
            if (model.sn.Length > 30 ||
                model.name.Length > 50 ||
                model.simplename.Length > 50 ||
                model.adress.Length > 200 ||
                model.contactperson.Length > 50 ||
                model.tell.Length > 50 ||
                model.des.Length > int.MaxValue
)
            {
                return Json(new
                {
                    code = (int)GlobalVariable.ReturnStatusCode.DataParametersIllegal,
                    msg = "字符超出"
                });
            }
            // The outcome of Update is reported through PromptView with an update status code,
            // while the earlier exits on this path answer with JSON.
            if (Services.School.Update(model))
            {
                return PromptView("编辑成功", (int)GlobalVariable.ReturnStatusCode.DataUpdateSuccess);
            }

            return PromptView("编辑失败", (int)GlobalVariable.ReturnStatusCode.DataUpdateFail);
        }
    }
    #endregion

    #region schoolDel 删除学校
    /// <summary>
    ///  schoolDel
    /// </summary>
    [HttpPost, ValidateAntiForgeryToken]
    public ActionResult schoolDel(long id = -1)
    {
        // Only POST requests with a valid antiforgery token reach this action. Ids below 1 are
        // refused without a service call, and every outcome is a prompt carrying an update status
        // code.
        if (id < 1)
        {
            return PromptView("ID不存在", (int)GlobalVariable.ReturnStatusCode.DataUpdateFail);
        }

        // DelById's boolean alone picks the message; the controller checks nothing else before
        // deleting, such as classes that reference this school through schoolid.
        if (Services.School.DelById(id))
        {
            return PromptView("删除成功", (int)GlobalVariable.ReturnStatusCode.DataUpdateSuccess);
        }

        return PromptView("删除失败", (int)GlobalVariable.ReturnStatusCode.DataUpdateFail);
    }
    #endregion

    #region schoolList 学校列表
    /// <summary>
    ///  schoolList
    /// </summary>
    public ActionResult schoolList(string pageAction = "")
    {
        // One action serves both the page and its data: a GET renders the list view, and a POST
        // returns one page of rows as JSON.
        if (WebHelper.IsPost())
        {

            // getpage is the only POST action handled; any other value gets UnknownException.
            if (pageAction == "getpage")
            {
                var pageModel = new PageListInfo();
                // Missing paging fields default to page 1 and 20 rows per page, so a post carrying
                // only keyword asks for the first 20 rows.
                pageModel.pageIndex = WebHelper.GetFormInt("pageIndex"
                    , 1);
                pageModel.pageSize = WebHelper.GetFormInt("pageSize"
                    , 20);

                // The keyword goes into whereKey for GetPageList to use, and pageSource is set to
                // this action's name.
                pageModel.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                pageModel.pageSource = "schoolList";

                // GetPageList returns the model filled with ret_AllCount and ret_Table, which
                // become the count and data fields of the answer.
                pageModel = Services.School.GetPageList(pageModel);

                var dataResult = new
                {
                    code = (int)GlobalVariable.ReturnStatusCode.DataSelectSuccess,
                    msg = "sucesss",
                    count = pageModel.ret_AllCount,
                    data = pageModel.ret_Table,
                };
                // Clearing the local reference does not affect the answer, which already holds the
                // count and the table.
                pageModel = null;

                return Json(dataResult);
            }
            return Json(new
            {
                code = (int)GlobalVariable.ReturnStatusCode.UnknownException,
                msg = "未知错误"
            });
        }

        return View();
    }
    #endregion


    #region school_classInfo 班级详情
    /// <summary>
    /// school_classInfo
    /// </summary>
    public ActionResult school_classInfo(long id = -1)
    {
        if (id < 1)
        {
            return PromptView("ID不存在");
        }
        // Classes are loaded through School_Class, with the same id and null checks as schoolInfo.
        var info = Services.School_Class.GetById(id);
        if (info == null)
        {
            return PromptView("信息不存在");
        }

        return View(info);
    }
    #endregion
    #region school_classAdd 添加班级
    /// <summary>
    ///  school_classAdd
    /// </summary>
    public ActionResult school_classAdd(string viewAction = "formAdd")
    {
        // As in schoolAdd, fileImport picks the class import view; every other value runs Load and
        // renders the form.
        if (viewAction == "fileImport")
        {
            return View("school_classImport");
        }
        Load();
        return View();
    }
    /// <summary>
    /// school_classAdd
    /// </summary>
    [HttpPost]
    public ActionResult school_classAdd(string pageAction = "add", string pageObj = "")
    {
        // As in schoolAdd, the import reads Sheet1 of a file already on the server, but this sheet
        // has eleven columns.
        if (pageAction == "fileImport")
        {
            string filepath = WebHelper.GetFormString("fileimport_value");
            if (string.IsNullOrEmpty(filepath) || !FileHelper.FileExists(FileHelper.GetMapPath(filepath)))
            {
                return Json(new
                {
                    code = (int)GlobalVariable.ReturnStatusCode.DataNotFound,
                    msg = "文件不存在"
                });
            }
            var dt = FileOfficeHelper.ReadExcelToDataTable(FileHelper.GetMapPath(filepath), "Sheet1", true);
            if (dt == null)
            {
                return Json(new
                {
                    code = (int)GlobalVariable.ReturnStatusCode.DataInsertFail,
                    msg = "无上传数据"
                });
            }
            if (dt.Rows.Count < 1)
            {
                return Json(new
                {
                    code = (int)GlobalVariable.ReturnStatusCode.DataInsertFail,
                    msg = "无上传数据"
                });
            }
            var list=new List<School_ClassInfo>();
            var model = new School_ClassInfo();
            int i = 0;
            foreach (DataRow row in dt.Rows)
            {
                i++;
                model = new ();
                model.id = RandomHelper.GetId();
                // schoolid is read as a long here, as in the form path; a cell that
                // doesn't convert becomes 0, which links the class to no school id.
                model.schoolid = ObjectHelper.ObjectToLong(row[0],0);
                // The columns after schoolid, 1 to 10, are sn, name, introduce, cover, des, type,
                // limitcount, betime, endtime, sort. A row with fewer than eleven columns makes
                // row[10] throw.
                model.sn = ObjectHelper.ObjectToString(row[1]);
                model.name = ObjectHelper.ObjectToString(row[2]);
                model.introduce = ObjectHelper.ObjectToString(row[3]);
                model.cover = ObjectHelper.ObjectToString(row[4]);
                model.des = ObjectHelper.ObjectToString(row[5]);
                model.type = ObjectHelper.ObjectToInt(row[6],0);
                model.limitcount = ObjectHelper.ObjectToInt(row[7],0);
                // betime and endtime are read independently, and nothing checks that endtime is
                // later than betime.
                model.betime = ObjectHelper.ObjectToDateTime(row[8]);
                model.endtime = ObjectHelper.ObjectToDateTime(row[9]);
                model.sort = ObjectHelper.ObjectToInt(row[10],0);
                model.addtime = DateTime.Now;
                model.adduid = WorkContext.Uid;
                list.Add(model);
            }
            // Imported rows skip the sn and length checks that the form path applies, so their
            // values go to InsertByList as read.
            if (list.Count>0 && Services.School_Class.InsertByList(list))
            {
                return Json(new
                {
                    code = (int)GlobalVariable.ReturnStatusCode.DataInsertSuccess,
                    msg = "sucess"
                });
            }
            else
            {
                return Json(new
                {
                    code = GlobalVariable.ReturnStatusCode.DataInsertFail,
                    msg = "fail"
                });
            }
        }
        else if (pageAction == "getschoolidpage")
        {
            // getschoolidpage queries Services.School, not School_Class, so the JSON rows are
            // schools. Unlike schoolList, it sets no pageSource.
            var pageModel = new PageListInfo();
            pageModel.pageIndex = WebHelper.GetFormInt("pageIndex"
                , 1);
            pageModel.pageSize = WebHelper.GetFormInt("pageSize"
                , 20);

            pageModel.whereKey["keyword"] = WebHelper.GetFormString("keyword");
            pageModel = Services.School.GetPageList(pageModel);

            // code here is the enum member, not cast to int as in school_classList.
            var dataResult = new
            {
                code = GlobalVariable.ReturnStatusCode.DataSelectSuccess,
                msg = "sucesss",
                count = pageModel.ret_AllCount,
                data = pageModel.ret_Table,
            };
            pageModel = null;

            return Json(dataResult);
        }
        else
        {
            var model = new School_ClassInfo();
            model.id = RandomHelper.GetId();
            // schoolid is stored as sent; nothing here checks that a school with that id exists.
            model.schoolid = WebHelper.GetFormLong("schoolid");
            model.sn = WebHelper.GetFormString("sn");
            model.name = WebHelper.GetFormString("name");
            model.introduce = WebHelper.GetFormString("introduce");
            model.cover = WebHelper.GetFormString("cover");
            model.des = WebHelper.GetFormString("des");
            model.type = WebHelper.GetFormInt("type");
            model.limitcount = WebHelper.GetFormInt("limitcount");
            // Date fields come from GetFormDateTime, and their order is not checked.
            model.betime = WebHelper.GetFormDateTime("betime");
            model.endtime = WebHelper.GetFormDateTime("endtime");
            model.sort = WebHelper.GetFormInt("sort");
            model.addtime = DateTime.Now;
            model.adduid = WorkContext.Uid;
            // As in schoolAdd, only sn is required.
            if (string.IsNullOrEmpty(model.sn))
            {
                return Json(new
                {
                    code = (int)GlobalVariable.ReturnStatusCode.DataParametersIllegal,
                    msg = "不能为空"
                });
            }
            // The class limits are sn 30, name 50, introduce 8000 and cover 200 characters. type,
            // limitcount and the dates have no range check, so a limitcount of 0 is stored as
            // sent.
            if (model.sn.Length > 30 ||
                model.name.Length > 50 ||
                model.introduce.Length > 8000 ||
                model.cover.Length > 200 ||
                model.des.Length > int.MaxValue
)
            {
                return Json(new
                {
                    code = (int)GlobalVariable.ReturnStatusCode.DataParametersIllegal,
                    msg = "字符超出"
                });
            }
            // Only a returned value above 0 counts as a successful insert.
            var retId = Services.School_Class.Insert(model);
            if (retId > 0)
            {
                return Json(new
                {
                    code = (int)GlobalVariable.ReturnStatusCode.DataInsertSuccess,
                    msg = "添加成功"
                });
            }
            return Json(new
            {
                code = (int)GlobalVariable.ReturnStatusCode.DataInsertFail,
                msg = "添加失败"
            });
        }
    }
    #endregion
    #region school_classEdit 编辑班级
    /// <summary>
    ///  school_classEdit
    /// </summary>
    public ActionResult school_classEdit(long id = -1)
    {
        if (id < 1)
        {
            return PromptView("ID不存在");
        }
        var info = Services.School_Class.GetById(id);

        if (info == null)
        {
            return PromptView("信息不存在");
        }


        return View(info);
    }

    /// <summary>
    /// school_classEdit
    /// </summary>
    [HttpPost]
    public ActionResult school_classEdit(string pageAction = "")
    {
        // The import here matches school_classAdd's: every row is inserted as a new class with a
        // random id, and no existing record is updated.
        if (pageAction == "fileImport")
        {
            string filepath = WebHelper.GetFormString("fileimport_value");
            if (string.IsNullOrEmpty(filepath) || !FileHelper.FileExists(FileHelper.GetMapPath(filepath)))
            {
                return Json(new
                {
                    code = (int)GlobalVariable.ReturnStatusCode.DataNotFound,
                    msg = "文件不存在"
                });
            }
            var dt = FileOfficeHelper.ReadExcelToDataTable(FileHelper.GetMapPath(filepath), "Sheet1", true);
            if (dt == null)
            {
                return Json(new
                {
                    code = (int)GlobalVariable.ReturnStatusCode.DataInsertFail,
                    msg = "无上传数据"
                });
            }
            if (dt.Rows.Count < 1)
            {
                return Json(new
                {
                    code = (int)GlobalVariable.ReturnStatusCode.DataInsertFail,
                    msg = "无上传数据"
                });
            }
            var list = new List<School_ClassInfo>();
            var model = new School_ClassInfo();
            int i = 0;
            foreach (DataRow row in dt.Rows)
            {
                i++;
                model = new();
                model.id = RandomHelper.GetId();
                model.schoolid = ObjectHelper.ObjectToLong(row[0], 0);
                model.sn = ObjectHelper.ObjectToString(row[1]);
                model.name = ObjectHelper.ObjectToString(row[2]);
                model.introduce = ObjectHelper.ObjectToString(row[3]);
                model.cover = ObjectHelper.ObjectToString(row[4]);
                model.des = ObjectHelper.ObjectToString(row[5]);
                model.type = ObjectHelper.ObjectToInt(row[6], 0);
                model.limitcount = ObjectHelper.ObjectToInt(row[7], 0);
                model.betime = ObjectHelper.ObjectToDateTime(row[8]);
                model.endtime = ObjectHelper.ObjectToDateTime(row[9]);
                model.sort = ObjectHelper.ObjectToInt(row[10], 0);
                model.addtime = DateTime.Now;
                model.adduid = WorkContext.Uid;
                list.Add(model);
            }
            if (list.Count > 0 && Services.School_Class.InsertByList(list))
            {
                return Json(new
                {
                    code = (int)GlobalVariable.ReturnStatusCode.DataInsertSuccess,
                    msg = "sucess"
                });
            }
            else
            {
                return Json(new
                {
                    code = GlobalVariable.ReturnStatusCode.DataInsertFail,
                    msg = "fail"
                });
            }
        }
        else if (pageAction == "getschoolidpage")
        {
            // This is the same school lookup as in school_classAdd, so the edit form receives
            // school rows too.
            var pageModel = new PageListInfo();
            pageModel.pageIndex = WebHelper.GetFormInt("pageIndex"
                , 1);
            pageModel.pageSize = WebHelper.GetFormInt("pageSize"
                , 20);

            pageModel.whereKey["keyword"] = WebHelper.GetFormString("keyword");
            pageModel = Services.School.GetPageList(pageModel);

            var dataResult = new
            {
                code = GlobalVariable.ReturnStatusCode.DataSelectSuccess,
                msg = "sucesss",
                count = pageModel.ret_AllCount,
                data = pageModel.ret_Table,
            };
            pageModel = null;

            return Json(dataResult);
        }
        else
        {
            // The stored class is loaded by the form id, and addtime and adduid keep their stored
            // values because they are not set below.
            var model = new School_ClassInfo();
            model.id = WebHelper.GetFormLong("id");
            model = Services.School_Class.GetById(model.id);
            if (model == null)
            {
                return Json(new
                {
                    code = GlobalVariable.ReturnStatusCode.DataInsertFail,
                    msg = "数据不存在"
                });
            }

            // schoolid can be changed on edit, which moves the class to another school id without
            // any existence check.
            model.schoolid = WebHelper.GetFormLong("schoolid");
            model.sn = WebHelper.GetFormString("sn");
            model.name = WebHelper.GetFormString("name");
            model.introduce = WebHelper.GetFormString("introduce");
            model.cover = WebHelper.GetFormString("cover");
            model.des = WebHelper.GetFormString("des");
            model.type = WebHelper.GetFormInt("type");
            model.limitcount = WebHelper.GetFormInt("limitcount");
            model.betime = WebHelper.GetFormDateTime("betime");
            model.endtime = WebHelper.GetFormDateTime("endtime");
            model.sort = WebHelper.GetFormInt("sort");
            // The length limits match school_classAdd, and here too sn has no empty check.
            if (model.sn.Length > 30 ||
                model.name.Length > 50 ||
                model.introduce.Length > 8000 ||
                model.cover.Length > 200 ||
                model.des.Length > int.MaxValue
)
            {
                return Json(new
                {
                    code = (int)GlobalVariable.ReturnStatusCode.DataParametersIllegal,
                    msg = "字符超出"
                });
            }
            // As in schoolEdit, the result of Update is shown through PromptView, not JSON.
            if (Services.School_Class.Update(model))
            {
                return PromptView("编辑成功", (int)GlobalVariable.ReturnStatusCode.DataUpdateSuccess);
            }

            return PromptView("编辑失败", (int)GlobalVariable.ReturnStatusCode.DataUpdateFail);
        }
    }
    #endregion
    #region school_classDel 删除班级
    /// <summary>
    ///  school_classDel
    /// </summary>
    [HttpPost, ValidateAntiForgeryToken]
    public ActionResult school_classDel(long id = -1)
    {
        // Class deletion follows schoolDel: POST with an antiforgery token, and a refusal for ids
        // below 1.
        if (id < 1)
        {
            return PromptView("ID不存在", (int)GlobalVariable.ReturnStatusCode.DataUpdateFail);
        }

        if (Services.School_Class.DelById(id))
        {
            return PromptView("删除成功", (int)GlobalVariable.ReturnStatusCode.DataUpdateSuccess);
        }

        return PromptView("删除失败", (int)GlobalVariable.ReturnStatusCode.DataUpdateFail);
    }
    #endregion
    #region school_classList 班级列表
    /// <summary>
    ///  school_classList
    /// </summary>
    public ActionResult school_classList(string pageAction = "")
    {
        // As in schoolList, a GET renders the view and a POST with getpage returns a page of
        // classes as JSON.
        if (WebHelper.IsPost())
        {

            if (pageAction == "getpage")
            {
                var pageModel = new PageListInfo();
                pageModel.pageIndex = WebHelper.GetFormInt("pageIndex"
                    , 1);
                pageModel.pageSize = WebHelper.GetFormInt("pageSize"
                    , 20);

                pageModel.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                // pageSource is set to this action's name before the query.
                pageModel.pageSource = "school_classList";

                pageModel = Services.School_Class.GetPageList(pageModel);

                var dataResult = new
                {
                    code = (int)GlobalVariable.ReturnStatusCode.DataSelectSuccess,
                    msg = "sucesss",
                    count = pageModel.ret_AllCount,
                    data = pageModel.ret_Table,
                };
                pageModel = null;

                return Json(dataResult);
            }
            return Json(new
            {
                code = (int)GlobalVariable.ReturnStatusCode.UnknownException,
                msg = "未知错误"
            });
        }

        return View();
    }
    #endregion


    #region school_courseInfo 培训课程详情
    /// <summary>
    /// school_courseInfo
    /// </summary>
    public ActionResult school_courseInfo(long id = -1)
    {
        if (id < 1)
        {
            return PromptView("ID不存在");
        }
        // Courses are loaded with GetFullById, not GetById, and a null result is still shown as
        // not found.
        var info = Services.School_Course.GetFullById(id);
        if (info == null)
        {
            return PromptView("信息不存在");
        }

        return View(info);
    }
    #endregion
    #region school_courseAdd 添加培训课程
    /// <summary>
    ///  school_courseAdd
    /// </summary>
    public ActionResult school_courseAdd(string viewAction = "formAdd")
    {
        // The course add page uses the same split: fileImport gives the import view, and every
        // other value runs Load and renders the form.
        if (viewAction == "fileImport")
        {
            return View("school_courseImport");
        }
        Load();
        return View();
    }
    #endregion
}
