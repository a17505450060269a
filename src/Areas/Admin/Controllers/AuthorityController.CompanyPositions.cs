/*
 * Serves the admin pages for company departments, company positions and company organization
 * nodes. The Info and Edit GETs reject ids below 1 and records the service cannot find before
 * rendering a view. Most POSTs branch on a pageAction value. They either answer a paged picker
 * query as JSON carrying a status, a message, a total count and a DataTable, or build a model from
 * form fields and call the matching Sys_* service. The position add and edit actions can also
 * bulk-import rows from an uploaded Excel sheet, gated by IsUnderMapRoot. Organization nodes form
 * a tree in which only type 1 may sit at the top, and lower nodes take their companyid from their
 * parent.
 */
using Microsoft.AspNetCore.Mvc;
using Ralvovo.Core;
using Ralvovo.Model;
using Ralvovo.Web.Framework;
using System;
using System.Collections.Generic;

namespace Ralvovo.Web.Areas.Admin.Controllers
{
    /// <summary>
    /// 菜单权限
    /// </summary>
    public partial class AuthorityController : BaseAdminController
    {
        /// <summary>
        /// 公司部门
        /// </summary>
        /// <returns></returns>
        public ActionResult sys_companydepartmentList(string pageAction = "")
        {
            // The same action serves both the page and its data. A GET renders the list view, and
            // a POST is routed by pageAction to a JSON query. WebHelper.IsPost decides which path
            // runs, so the method carries no HttpPost attribute.
            if (WebHelper.IsPost())
            {
                if (pageAction == "getpage")
                {
                    // Builds the paging request for the department grid. Page 1 and 20 rows are
                    // passed as defaults for missing form values, and keyword and companyid go
                    // into whereKey for Sys_Companydepartment.GetPageList to filter by.
                    PageListInfo myPageInfo = new PageListInfo();
                    myPageInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                    myPageInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
                    myPageInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                    myPageInfo.whereKey["companyid"] = WebHelper.GetFormLong("companyid");
                    // pageSource tags the request with this action's name. It is set only on the
                    // grid query, not on the company picker query below.
                    myPageInfo.pageSource = "sys_companydepartmentList";

                    myPageInfo = Ralvovo.Services.Sys_Companydepartment.GetPageList(myPageInfo);
                    // The response carries the status as an int, the message, the total row count
                    // for the pager, and the rows of the current page as a DataTable.
                    var json = new Return_State<int, string, int, System.Data.DataTable>((int)GlobalVariable.ReturnStatusCode.SUCCESSS_REQ, "sucesss", myPageInfo.ret_AllCount, myPageInfo.ret_Table);
                    myPageInfo = null;
                    return Json(json);
                }
                else if (pageAction == "getcompanyidpage")
                {
                    // Company picker lookup for the department page. Only the keyword filter is
                    // applied, and Sys_Company.GetSystemPageList supplies the rows.
                    PageListInfo myPageInfo = new PageListInfo();
                    myPageInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                    myPageInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
                    myPageInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");

                    myPageInfo = Ralvovo.Services.Sys_Company.GetSystemPageList(myPageInfo);
                    var json = new Return_State<int, string, int, System.Data.DataTable>((int)GlobalVariable.ReturnStatusCode.SUCCESSS_REQ, "sucesss", myPageInfo.ret_AllCount, myPageInfo.ret_Table);
                    myPageInfo = null;
                    return Json(json);
                }
                else
                {
                    // Any other pageAction on a POST, including an empty one, gets an UNKNOW
                    // status JSON instead of the view.
                    var json = new Return_OnlyMsg<int, string>((int)GlobalVariable.ReturnStatusCode.UNKNOW, "未知错误");
                    return Json(json);
                }
            }
            else
            {
                return View();
            }
        }

        /// <summary>
        /// 岗位
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public ActionResult sys_companypositionInfo(long id = -1)
        {
            // The id defaults to -1 when absent, so the id < 1 test catches both a missing and a
            // non-positive id before any lookup. A lookup that returns null gets its own prompt.
            if (id < 1) return PromptView("ID不存在");
            var myModel = Ralvovo.Services.Sys_Companyposition.GetFullById(id);
            if (myModel == null) return PromptView("信息不存在");
            return View(myModel);
        }
        /// <summary>
        /// GET side of the add page. A viewAction of fileImport swaps in the import view. Any other
        /// value, including the default formAdd, calls Load before rendering the entry form.
        /// </summary>
        public ActionResult sys_companypositionAdd(string viewAction = "formAdd")
        {
            if (viewAction == "fileImport")
            {
                return View("sys_companypositionImport");
            }
            else
            {
                Load();
                return View();
            }
        }
        /// <summary>
        /// POST side of add, routed by pageAction. fileImport bulk-inserts rows from an Excel
        /// sheet, three picker queries return JSON pages, and any other value, including the
        /// default add, inserts one position built from the form.
        /// </summary>
        [HttpPost]
        public ActionResult sys_companypositionAdd(string pageAction = "add", string pageObj = "")
        {
            if (pageAction == "fileImport")
            {
                string filepath = WebHelper.GetFormString("fileimport_value");
                // Rejects the upload before reading it when the form value is empty, when the
                // mapped path falls outside the site root per IsUnderMapRoot, or when no file
                // exists there. The || chain runs the root check before the existence check.
                if (string.IsNullOrEmpty(filepath) || !IsUnderMapRoot(FileHelper.GetMapPath(filepath)) || !FileHelper.FileExists(FileHelper.GetMapPath(filepath)))
                    return Json(new Return_OnlyMsg<int, string>(101, "文件不存在"));
                // Reads only the sheet named Sheet1. A null table and a table with no rows both
                // end with the same no-data response.
                var mytable = FileOfficeHelper.ReadExcelToDataTable(FileHelper.GetMapPath(filepath), "Sheet1", true);
                if (mytable == null)
                    return Json(new Return_OnlyMsg<int, string>((int)GlobalVariable.ReturnStatusCode.Fail, "无上传数据"));
                if (mytable.Rows.Count < 1)
                    return Json(new Return_OnlyMsg<int, string>((int)GlobalVariable.ReturnStatusCode.Fail, "无上传数据"));

                var myList = new List<Sys_CompanypositionInfo>();
                Sys_CompanypositionInfo myModelTmp;
                int i = 0;
                // Each sheet row becomes a new position with a fresh id from RandomHelper.GetId,
                // the current admin as adduid and the current time as addtime. Cells are read by
                // zero-based index, so columns 2, 3, 4 and 6 feed sn, name, subtitle and sort, and
                // columns 0, 1 and 5 are not read.
                foreach (System.Data.DataRow myDataRow in mytable.Rows)
                {
                    i++;
                    myModelTmp = new Sys_CompanypositionInfo();
                    myModelTmp.id = RandomHelper.GetId();
                    myModelTmp.sn = ObjectHelper.ObjectToString(myDataRow[2]);
                    myModelTmp.name = ObjectHelper.ObjectToString(myDataRow[3]);
                    myModelTmp.subtitle = ObjectHelper.ObjectToString(myDataRow[4]);
                    myModelTmp.adduid = WorkContext.Uid;
                    myModelTmp.addtime = DateTime.Now;
                    // sort is converted through ObjectToInt with 0 passed as the default value.
                    myModelTmp.sort = ObjectHelper.ObjectToInt(myDataRow[6], 0);
                    myList.Add(myModelTmp);
                }
                // The whole list goes to InsertByList in one call. Because an empty table has
                // already returned, myList.Count > 0 holds here, and a false result from the
                // service yields ERROR_PARAMETERS with fail.
                if (myList.Count > 0 && Ralvovo.Services.Sys_Companyposition.InsertByList(myList))
                {
                    return Json(new Return_OnlyMsg<int, string>((int)GlobalVariable.ReturnStatusCode.SUCCESSS_REQ, "sucess"));
                }
                else
                {
                    return Json(new Return_OnlyMsg<GlobalVariable.ReturnStatusCode, string>(GlobalVariable.ReturnStatusCode.ERROR_PARAMETERS, "fail"));
                }
            }
            else if (pageAction == "getcompanyidpage")
            {
                // Company picker for the position form, filtered only by keyword. It is the same
                // query that sys_companydepartmentList answers for getcompanyidpage.
                PageListInfo myPageInfo = new PageListInfo();
                myPageInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                myPageInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
                myPageInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");

                myPageInfo = Ralvovo.Services.Sys_Company.GetSystemPageList(myPageInfo);
                var json = new Return_State<GlobalVariable.ReturnStatusCode, string, int, System.Data.DataTable>(GlobalVariable.ReturnStatusCode.SUCCESSS_REQ, "sucesss", myPageInfo.ret_AllCount, myPageInfo.ret_Table);
                myPageInfo = null;
                return Json(json);
            }
            else if (pageAction == "getdepartmentidpage")
            {
                // Department picker. companyid narrows the departments to the company chosen in
                // the company picker, so the client sends that selection along with the keyword.
                PageListInfo myPageInfo = new PageListInfo();
                myPageInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                myPageInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
                myPageInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                myPageInfo.whereKey["companyid"] = WebHelper.GetFormLong("companyid");

                myPageInfo = Ralvovo.Services.Sys_Companydepartment.GetPageList(myPageInfo);
                var json = new Return_State<GlobalVariable.ReturnStatusCode, string, int, System.Data.DataTable>(GlobalVariable.ReturnStatusCode.SUCCESSS_REQ, "sucesss", myPageInfo.ret_AllCount, myPageInfo.ret_Table);
                myPageInfo = null;
                return Json(json);
            }
            else if (pageAction == "getfatheridpage")
            {
                // Position picker filtered by departmentid. It queries Sys_Companyposition, the
                // same service the position list uses.
                PageListInfo myPageInfo = new PageListInfo();
                myPageInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                myPageInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
                myPageInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                myPageInfo.whereKey["departmentid"] = WebHelper.GetFormLong("departmentid");

                myPageInfo = Ralvovo.Services.Sys_Companyposition.GetPageList(myPageInfo);
                var json = new Return_State<GlobalVariable.ReturnStatusCode, string, int, System.Data.DataTable>(GlobalVariable.ReturnStatusCode.SUCCESSS_REQ, "sucesss", myPageInfo.ret_AllCount, myPageInfo.ret_Table);
                myPageInfo = null;
                return Json(json);
            }
            else
            {
                // Default branch. It builds a new position from form fields with a fresh id, the
                // current admin as adduid and the current time as addtime, then validates the
                // model before inserting it.
                var myModel = new Sys_CompanypositionInfo();
                myModel.id = RandomHelper.GetId();
                myModel.sn = WebHelper.GetFormString("sn");
                myModel.name = WebHelper.GetFormString("name");
                myModel.subtitle = WebHelper.GetFormString("subtitle");
                myModel.adduid = WorkContext.Uid;
                myModel.addtime = DateTime.Now;
                myModel.sort = WebHelper.GetFormInt("sort");

                // sn is the only required field, and an empty sn fails before the length checks
                // run.
                if (string.IsNullOrEmpty(myModel.sn))
                {
                    return Json(new Return_OnlyMsg<int, string>((int)GlobalVariable.ReturnStatusCode.Fail, "不能为空"));
                }
                // The caps are 50 characters for sn, 100 for name and 200 for subtitle. For
                // example, a 51-character sn fails here even when name and subtitle are short.
                if (myModel.sn.Length > 50 || myModel.name.Length > 100 || myModel.subtitle.Length > 200)
                {
                    return Json(new Return_OnlyMsg<int, string>((int)GlobalVariable.ReturnStatusCode.Fail, "字符超出"));
                }
                // Insert reports success by returning a value above 0, and zero or less produces
                // the failure message.
                if (Ralvovo.Services.Sys_Companyposition.Insert(myModel) > 0)
                {
                    return Json(new Return_OnlyMsg<int, string>((int)GlobalVariable.ReturnStatusCode.SUCCESSS_REQ, "添加成功"));
                }
                else
                {
                    return Json(new Return_OnlyMsg<int, string>((int)GlobalVariable.ReturnStatusCode.Fail, "添加失败"));
                }
            }
        }

        /// <summary>
        /// Loads the full position record for the edit form, with the same id and null checks as
        /// the info page.
        /// </summary>
        public ActionResult sys_companypositionEdit(long id = -1)
        {
            if (id < 1) return PromptView("ID不存在");
            var myModel = Ralvovo.Services.Sys_Companyposition.GetFullById(id);
            if (myModel == null) return PromptView("信息不存在");
            return View(myModel);
        }
        /// <summary>
        /// POST side of edit. The fileImport and picker branches repeat the add action's logic,
        /// while the default branch changes an existing position identified by the posted id.
        /// </summary>
        [HttpPost]
        public ActionResult sys_companypositionEdit(string pageAction = "")
        {
            // Import here follows the add action step for step: rows from Sheet1 become new
            // positions with fresh ids through InsertByList.
            if (pageAction == "fileImport")
            {
                string filepath = WebHelper.GetFormString("fileimport_value");
                if (string.IsNullOrEmpty(filepath) || !IsUnderMapRoot(FileHelper.GetMapPath(filepath)) || !FileHelper.FileExists(FileHelper.GetMapPath(filepath)))
                    return Json(new Return_OnlyMsg<int, string>(101, "文件不存在"));
                var mytable = FileOfficeHelper.ReadExcelToDataTable(FileHelper.GetMapPath(filepath), "Sheet1", true);
                if (mytable == null)
                    return Json(new Return_OnlyMsg<int, string>((int)GlobalVariable.ReturnStatusCode.Fail, "无上传数据"));
                if (mytable.Rows.Count < 1)
                    return Json(new Return_OnlyMsg<int, string>((int)GlobalVariable.ReturnStatusCode.Fail, "无上传数据"));

                var myList = new List<Sys_CompanypositionInfo>();
                Sys_CompanypositionInfo myModelTmp;
                int i = 0;
                foreach (System.Data.DataRow myDataRow in mytable.Rows)
                {
                    i++;
                    myModelTmp = new Sys_CompanypositionInfo();
                    myModelTmp.id = RandomHelper.GetId();
                    myModelTmp.sn = ObjectHelper.ObjectToString(myDataRow[2]);
                    myModelTmp.name = ObjectHelper.ObjectToString(myDataRow[3]);
                    myModelTmp.subtitle = ObjectHelper.ObjectToString(myDataRow[4]);
                    myModelTmp.adduid = WorkContext.Uid;
                    myModelTmp.addtime = DateTime.Now;
                    myModelTmp.sort = ObjectHelper.ObjectToInt(myDataRow[6], 0);
                    myList.Add(myModelTmp);
                }
                if (myList.Count > 0 && Ralvovo.Services.Sys_Companyposition.InsertByList(myList))
                {
                    return Json(new Return_OnlyMsg<int, string>((int)GlobalVariable.ReturnStatusCode.SUCCESSS_REQ, "sucess"));
                }
                else
                {
                    return Json(new Return_OnlyMsg<GlobalVariable.ReturnStatusCode, string>(GlobalVariable.ReturnStatusCode.ERROR_PARAMETERS, "fail"));
                }
            }
            else if (pageAction == "getcompanyidpage")
            {
                PageListInfo myPageInfo = new PageListInfo();
                myPageInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                myPageInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
                myPageInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");

                myPageInfo = Ralvovo.Services.Sys_Company.GetSystemPageList(myPageInfo);
                var json = new Return_State<GlobalVariable.ReturnStatusCode, string, int, System.Data.DataTable>(GlobalVariable.ReturnStatusCode.SUCCESSS_REQ, "sucesss", myPageInfo.ret_AllCount, myPageInfo.ret_Table);
                myPageInfo = null;
                return Json(json);
            }
            else if (pageAction == "getdepartmentidpage")
            {
                PageListInfo myPageInfo = new PageListInfo();
                myPageInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                myPageInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
                myPageInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                myPageInfo.whereKey["companyid"] = WebHelper.GetFormLong("companyid");

                myPageInfo = Ralvovo.Services.Sys_Companydepartment.GetPageList(myPageInfo);
                var json = new Return_State<GlobalVariable.ReturnStatusCode, string, int, System.Data.DataTable>(GlobalVariable.ReturnStatusCode.SUCCESSS_REQ, "sucesss", myPageInfo.ret_AllCount, myPageInfo.ret_Table);
                myPageInfo = null;
                return Json(json);
            }
            else if (pageAction == "getfatheridpage")
            {
                PageListInfo myPageInfo = new PageListInfo();
                myPageInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                myPageInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
                myPageInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                myPageInfo.whereKey["departmentid"] = WebHelper.GetFormLong("departmentid");

                myPageInfo = Ralvovo.Services.Sys_Companyposition.GetPageList(myPageInfo);
                var json = new Return_State<GlobalVariable.ReturnStatusCode, string, int, System.Data.DataTable>(GlobalVariable.ReturnStatusCode.SUCCESSS_REQ, "sucesss", myPageInfo.ret_AllCount, myPageInfo.ret_Table);
                myPageInfo = null;
                return Json(json);
            }
            else
            {
                // This first model only carries the posted id into GetById. The variable is then
                // replaced by the stored record, or by null.
                var myModel = new Sys_CompanypositionInfo();
                myModel.id = WebHelper.GetFormLong("id");
                myModel = Ralvovo.Services.Sys_Companyposition.GetById(myModel.id);
                // A missing record is answered with ERROR_PARAMETERS JSON before any form field is
                // read.
                if (myModel == null)
                {
                    return Json(new Return_OnlyMsg<GlobalVariable.ReturnStatusCode, string>(GlobalVariable.ReturnStatusCode.ERROR_PARAMETERS, "数据不存在"));
                }
                else
                {
                    long companydepartmentid = WebHelper.GetFormLong("departmentid");

                    // Form fields overwrite the loaded record in place, so any field not assigned
                    // here keeps the value GetById returned.
                    myModel.sn = WebHelper.GetFormString("sn");
                    myModel.name = WebHelper.GetFormString("name");
                    myModel.subtitle = WebHelper.GetFormString("subtitle");
                    myModel.adduid = WorkContext.Uid;
                    myModel.addtime = DateTime.Now;
                    myModel.sort = WebHelper.GetFormInt("sort");

                    // The same checks as on add apply: sn is required and the same length limits hold.
                    if (string.IsNullOrEmpty(myModel.sn))
                    {
                        return Json(new Return_OnlyMsg<int, string>((int)GlobalVariable.ReturnStatusCode.Fail, "不能为空"));
                    }
                    if (myModel.sn.Length > 50 || myModel.name.Length > 100 || myModel.subtitle.Length > 200)
                    {
                        return Json(new Return_OnlyMsg<int, string>((int)GlobalVariable.ReturnStatusCode.Fail, "字符超出"));
                    }
                    // The validation failures above answer with JSON, whereas the outcome of
                    // Update is reported through PromptView with a status code. Callers of this
                    // branch therefore receive two kinds of response.
                    if (Ralvovo.Services.Sys_Companyposition.Update(myModel))
                    {
                        return PromptView("编辑成功", (int)GlobalVariable.ReturnStatusCode.SUCCESSS_REQ);
                    }
                    else
                    {
                        return PromptView("编辑失败", (int)GlobalVariable.ReturnStatusCode.Fail);
                    }
                }
            }
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult sys_companypositionDel(long id = -1)
        {
            // Deleting needs a POST that carries an anti-forgery token. A bad id and a missing
            // record each get their own prompt before DelById runs, and DelById's bool then
            // chooses between the success and failure prompts.
            if (id < 1)
                return PromptView("ID不存在", (int)GlobalVariable.ReturnStatusCode.Fail);
            var myModel = Ralvovo.Services.Sys_Companyposition.GetById(id);
            if (myModel == null)
                return PromptView("信息不存在", (int)GlobalVariable.ReturnStatusCode.Fail);
            if (Ralvovo.Services.Sys_Companyposition.DelById(id))
                return PromptView("删除成功", (int)GlobalVariable.ReturnStatusCode.SUCCESSS_REQ);
            else
                return PromptView("删除失败", (int)GlobalVariable.ReturnStatusCode.Fail);
        }

        /// <summary>
        /// Works like sys_companydepartmentList: a GET renders the list view and a POST is
        /// dispatched on pageAction.
        /// </summary>
        public ActionResult sys_companypositionList(string pageAction = "")
        {
            if (WebHelper.IsPost())
            {
                if (pageAction == "getpage")
                {
                    PageListInfo myPageInfo = new PageListInfo();
                    myPageInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                    myPageInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
                    myPageInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                    // The grid query filters by keyword and fatherid and tags pageSource. The
                    // getfatheridpage query below sets only the keyword.
                    myPageInfo.whereKey["fatherid"] = WebHelper.GetFormLong("fatherid");
                    myPageInfo.pageSource = "sys_companypositionList";

                    myPageInfo = Ralvovo.Services.Sys_Companyposition.GetPageList(myPageInfo);
                    var json = new Return_State<int, string, int, System.Data.DataTable>((int)GlobalVariable.ReturnStatusCode.SUCCESSS_REQ, "sucesss", myPageInfo.ret_AllCount, myPageInfo.ret_Table);
                    myPageInfo = null;
                    return Json(json);

                }
                else if (pageAction == "getfatheridpage")
                {

                    // Lookup for choosing a parent position. It uses the same service as the grid,
                    // but fatherid stays out of whereKey, so only the keyword narrows the rows.
                    PageListInfo myPageInfo = new PageListInfo();
                    myPageInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                    myPageInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
                    myPageInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");

                    myPageInfo = Ralvovo.Services.Sys_Companyposition.GetPageList(myPageInfo);
                    var json = new Return_State<GlobalVariable.ReturnStatusCode, string, int, System.Data.DataTable>(GlobalVariable.ReturnStatusCode.SUCCESSS_REQ, "sucesss", myPageInfo.ret_AllCount, myPageInfo.ret_Table);
                    myPageInfo = null;
                    return Json(json);

                }
                else
                {
                    var json = new Return_OnlyMsg<int, string>((int)GlobalVariable.ReturnStatusCode.UNKNOW, "未知错误");
                    return Json(json);
                }
            }
            else
            {
                return View();
            }
        }

        /// <summary>
        /// 企业组织
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public ActionResult sys_companyorganizeInfo(long id = -1)
        {
            // The info page for organization nodes loads through GetById, while the edit page uses
            // GetFullById.
            if (id < 1) return PromptView("ID不存在");
            var myModel = Ralvovo.Services.Sys_Companyorganize.GetById(id);
            if (myModel == null) return PromptView("信息不存在");
            return View(myModel);
        }
        /// <summary>
        /// Mirrors the position add GET. fileImport returns the organize import view, and any other
        /// value calls Load and shows the form.
        /// </summary>
        public ActionResult sys_companyorganizeAdd(string viewAction = "formAdd")
        {
            if (viewAction == "fileImport")
            {
                return View("sys_companyorganizeImport");
            }
            else
            {
                Load();
                return View();
            }
        }

        /// <summary>
        /// POST side of adding an organization node. Two lookups feed the form's pickers, and the
        /// default branch checks the node's place in the tree before inserting it.
        /// </summary>
        [HttpPost]
        public ActionResult sys_companyorganizeAdd(string pageAction = "add", string pageObj = "")
        {
            // A single picker that lists whichever entity the posted type selects. Type 1 lists
            // companies, 2 departments, 3 positions and 4 admin users. Each branch adds selecttype
            // and remark columns, so every branch that runs returns rows carrying those two
            // columns.
            if (pageAction == "getorganizationidpage")
            {
                int type = WebHelper.GetFormInt("type");

                PageListInfo myPageInfo = new PageListInfo();
                myPageInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                myPageInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
                myPageInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                // A type other than 1 to 4 matches no branch, so the response carries the count
                // and table of the PageListInfo built above, with no service call made.
                if (type == 1)
                {
                    myPageInfo = Ralvovo.Services.Sys_Company.GetPageList(myPageInfo);
                    myPageInfo.ret_Table.Columns.Add("selecttype", Type.GetType("System.String"));
                    myPageInfo.ret_Table.Columns.Add("remark", Type.GetType("System.String"));
                    for (int i = 0; i < myPageInfo.ret_Table.Rows.Count; i++)
                    {
                        myPageInfo.ret_Table.Rows[i]["selecttype"] = "公司";
                        // For companies, the remark copies the shortname column.
                        myPageInfo.ret_Table.Rows[i]["remark"] = myPageInfo.ret_Table.Rows[i]["shortname"];
                    }
                }
                else if (type == 2)
                {
                    myPageInfo = Ralvovo.Services.Sys_Companydepartment.GetPageList(myPageInfo);
                    myPageInfo.ret_Table.Columns.Add("selecttype", Type.GetType("System.String"));
                    myPageInfo.ret_Table.Columns.Add("remark", Type.GetType("System.String"));
                    for (int i = 0; i < myPageInfo.ret_Table.Rows.Count; i++)
                    {
                        myPageInfo.ret_Table.Rows[i]["selecttype"] = "部门";
                        // For departments, the remark copies the row's companyname column.
                        myPageInfo.ret_Table.Rows[i]["remark"] = myPageInfo.ret_Table.Rows[i]["companyname"];
                    }
                }
                else if (type == 3)
                {
                    myPageInfo = Ralvovo.Services.Sys_Companyposition.GetPageList(myPageInfo);
                    myPageInfo.ret_Table.Columns.Add("selecttype", Type.GetType("System.String"));
                    myPageInfo.ret_Table.Columns.Add("remark", Type.GetType("System.String"));
                    for (int i = 0; i < myPageInfo.ret_Table.Rows.Count; i++)
                    {
                        myPageInfo.ret_Table.Rows[i]["id"] = myPageInfo.ret_Table.Rows[i]["id"];
                        myPageInfo.ret_Table.Rows[i]["selecttype"] = "岗位";
                        myPageInfo.ret_Table.Rows[i]["name"] = myPageInfo.ret_Table.Rows[i]["name"];
                        // The position remark joins subtitle and sn. For example, subtitle Lead
                        // and sn P01 give Lead[P01]. A DBNull subtitle turns into an empty string
                        // through ToString, giving [P01].
                        myPageInfo.ret_Table.Rows[i]["remark"] = myPageInfo.ret_Table.Rows[i]["subtitle"]?.ToString() + "[" + myPageInfo.ret_Table.Rows[i]["sn"]?.ToString() + "]";
                    }
                }
                else if (type == 4)
                {
                    // User rows from GetAdminPageList are given new id and name columns alongside
                    // selecttype and remark. id is typed Int64 and filled from uid, and name is
                    // filled from nickname.
                    myPageInfo = Ralvovo.Services.Sys_Users.GetAdminPageList(myPageInfo);
                    myPageInfo.ret_Table.Columns.Add("id", Type.GetType("System.Int64"));
                    myPageInfo.ret_Table.Columns.Add("selecttype", Type.GetType("System.String"));
                    myPageInfo.ret_Table.Columns.Add("name", Type.GetType("System.String"));
                    myPageInfo.ret_Table.Columns.Add("remark", Type.GetType("System.String"));
                    for (int i = 0; i < myPageInfo.ret_Table.Rows.Count; i++)
                    {
                        myPageInfo.ret_Table.Rows[i]["id"] = myPageInfo.ret_Table.Rows[i]["uid"];
                        myPageInfo.ret_Table.Rows[i]["selecttype"] = "人员";
                        myPageInfo.ret_Table.Rows[i]["name"] = myPageInfo.ret_Table.Rows[i]["nickname"];
                        // The user remark is mobile and email joined by a slash, for example A/B.
                        // A DBNull part contributes an empty string, leaving /B or A/.
                        myPageInfo.ret_Table.Rows[i]["remark"] = myPageInfo.ret_Table.Rows[i]["mobile"]?.ToString() + "/" + myPageInfo.ret_Table.Rows[i]["email"]?.ToString();
                    }
                }

                var json = new Return_State<GlobalVariable.ReturnStatusCode, string, int, System.Data.DataTable>(GlobalVariable.ReturnStatusCode.SUCCESSS_REQ, "sucesss", myPageInfo.ret_AllCount, myPageInfo.ret_Table);
                myPageInfo = null;
                return Json(json);
            }
            else if (pageAction == "getfatheridpage")
            {
                int type = WebHelper.GetFormInt("type");
                PageListInfo myPageInfo = new PageListInfo();
                myPageInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                myPageInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
                myPageInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                myPageInfo = Ralvovo.Services.Sys_Companyorganize.GetPageList(myPageInfo);
                var json = new Return_State<GlobalVariable.ReturnStatusCode, string, int, System.Data.DataTable>(GlobalVariable.ReturnStatusCode.SUCCESSS_REQ, "sucesss", myPageInfo.ret_AllCount, myPageInfo.ret_Table);
                myPageInfo = null;
                return Json(json);
            }
            else
            {
                // Default branch. It builds the node from form fields with a fresh id, the current
                // admin and the current time. companyid starts at 0 and is settled by the
                // placement rules below.
                var myModel = new Sys_CompanyorganizeInfo();
                myModel.id = RandomHelper.GetId();
                myModel.type = WebHelper.GetFormInt("type");
                myModel.organizationid = WebHelper.GetFormLong("organizationid");
                myModel.fatherid = WebHelper.GetFormLong("fatherid");
                myModel.companyid = 0;

                myModel.title = WebHelper.GetFormString("title");
                myModel.cover = WebHelper.GetFormString("cover");
                myModel.introduce = WebHelper.GetFormString("introduce");
                myModel.addtime = DateTime.Now;
                myModel.sort = WebHelper.GetFormInt("sort");
                myModel.adduid = WorkContext.Uid;

                // title is required. The caps are 200 characters for title and cover and 500 for
                // introduce.
                if (string.IsNullOrEmpty(myModel.title))
                {
                    return Json(new Return_OnlyMsg<int, string>((int)GlobalVariable.ReturnStatusCode.Fail, "不能为空"));
                }
                if (myModel.title.Length > 200 || myModel.cover.Length > 200 || myModel.introduce.Length > 500)
                {
                    return Json(new Return_OnlyMsg<int, string>((int)GlobalVariable.ReturnStatusCode.Fail, "字符超出"));
                }
                // Placement rules: a node without a parent (fatherid 0) must be type 1, and a type
                // 1 node must have no parent. For example, fatherid 0 with type 2 fails here and
                // fatherid 7 with type 1 fails next. Fatherid 0 with type 1 reaches the companyid
                // assignment.
                if (myModel.fatherid == 0 && myModel.type != 1)
                {
                    return Json(new Return_OnlyMsg<int, string>(102, "顶级只能是企业"));
                }
                else if (myModel.fatherid > 0 && myModel.type == 1)
                {
                    return Json(new Return_OnlyMsg<int, string>(102, "非顶级不能是企业"));
                }
                else if (myModel.fatherid == 0 && myModel.type == 1)
                {
                    // A top-level type 1 node uses its own organizationid as companyid. For
                    // example, organizationid 5001 gives companyid 5001.
                    myModel.companyid = myModel.organizationid;
                }
                else
                {
                    // Every other node inherits companyid from its parent node. A fatherid that
                    // matches no node stops the insert with a not-found message.
                    var ParentModel = Ralvovo.Services.Sys_Companyorganize.GetById(myModel.fatherid);
                    if (ParentModel == null)
                    {
                        return Json(new Return_OnlyMsg<int, string>((int)GlobalVariable.ReturnStatusCode.Fail, "数据不存在"));
                    }
                    myModel.companyid = ParentModel.companyid;
                }
                if (Ralvovo.Services.Sys_Companyorganize.GetCountByCompanyidAndFatherid(myModel.fatherid, myModel.companyid) > 0)
                {
                    return Json(new Return_OnlyMsg<int, string>(102, "顶级只能是企业"));
                }

                myModel.introduce = Ralvovo.Services.Sys_Companyorganize.GetAllFatherNamesById(myModel.fatherid);

                // Insert signals success with a value above 0.
                if (Ralvovo.Services.Sys_Companyorganize.Insert(myModel) > 0)
                {
                    return Json(new Return_OnlyMsg<int, string>((int)GlobalVariable.ReturnStatusCode.SUCCESSS_REQ, "添加成功"));
                }
                else
                {
                    return Json(new Return_OnlyMsg<int, string>((int)GlobalVariable.ReturnStatusCode.Fail, "添加失败"));
                }
            }
        }

        /// <summary>
        /// Edit form for an organization node, loaded with GetFullById after the usual id and null
        /// checks.
        /// </summary>
        public ActionResult sys_companyorganizeEdit(long id = -1)
        {
            if (id < 1) return PromptView("ID不存在");
            var myModel = Ralvovo.Services.Sys_Companyorganize.GetFullById(id);
            if (myModel == null) return PromptView("信息不存在");
            return View(myModel);
        }

        /// <summary>
        /// Decides whether a mapped path lies inside the folder that FileHelper.GetMapPath maps "/"
        /// to. Both import branches check this before reading an uploaded file.
        /// </summary>
        private static bool IsUnderMapRoot(string mappedPath)
        {
            // A null or empty mapped path counts as outside.
            if (string.IsNullOrEmpty(mappedPath)) return false;
            // Both paths pass through Path.GetFullPath, which resolves . and .. segments. A path
            // that climbs out of the root with .. is therefore compared by where it actually
            // lands.
            string root = System.IO.Path.GetFullPath(FileHelper.GetMapPath("/"));
            string sep = System.IO.Path.DirectorySeparatorChar.ToString();
            // A trailing separator is appended to the root so that a sibling folder sharing its
            // prefix does not match. With root C:\site\, the path C:\site2\a.xlsx fails, and
            // C:\site\..\a.xlsx resolves to C:\a.xlsx and fails as well.
            if (!root.EndsWith(sep)) root += sep;
            string full = System.IO.Path.GetFullPath(mappedPath);
            // The prefix test uses ordinal comparison and ignores case, so C:\SITE\a.xlsx matches
            // root C:\site\.
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
    }
}
