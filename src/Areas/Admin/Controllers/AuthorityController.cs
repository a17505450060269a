/*
 * Serves the admin area's pages and AJAX endpoints for companies and their departments: detail
 * views, adding by form or by spreadsheet import, editing, deleting and paged listing, plus the
 * logged-in admin's own profile and password pages. Each form handler reads posted fields through
 * WebHelper, checks required codes and per-field length caps, and then calls the static
 * Sys_Company or Sys_Companydepartment services. Import requests send a site-relative path. The
 * handler checks it with IsImportPathAllowed, confirms the mapped file exists, reads the sheet
 * named Sheet1 into a DataTable, maps each row's cells by column position and inserts the batch.
 * Replies are either JSON objects with ret and msg fields or PromptView pages carrying a status
 * code.
 */
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Mvc;
using Ralvovo.Core;
using Ralvovo.Model;
using Ralvovo.Services;
using Ralvovo.Web.Framework;
using static Ralvovo.Model.GlobalVariable;

namespace Ralvovo.Web.Areas.Admin.Controllers
{
    [Area("Admin")]
    public partial class AuthorityController : BaseAdminController
    {
        #region 后台管理员信息
        /// <summary>
        /// 个人信息
        /// </summary>
        /// <returns></returns>
        public ActionResult adminEditMyInfo()
        {
            //当前登录管理员的ID
            Sys_UsersFullInfo modelSys_Users = Sys_Users.GetFullByUid(WorkContext.Uid);
            // The record shown is looked up by the uid from WorkContext, not by anything in the
            // request, so this page displays only the signed-in admin's own details.
            return View(modelSys_Users);
        }
        /// <summary>
        /// 修改个人密码
        /// </summary>
        /// <returns></returns>
        public ActionResult adminEditMyPass()
        {
            // Only the empty password form is rendered here; no user data is loaded into the view.
            return View();
        }
        #endregion
        #region 单位信息
        /// <summary>
        /// 信息详情
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public ActionResult sys_companyInfo(long id = -1)
        {
            // The default of -1 means a missing id, like any id below 1, gets a prompt page before
            // any database lookup is made.
            if (id < 1)
            {
                return PromptView("ID不存在");
            }
            Sys_CompanyInfo modelSys_Company = Sys_Company.GetById(id);
            // GetById returning null covers an id that is well formed but matches no stored
            // company.
            if (modelSys_Company == null)
            {
                return PromptView("信息不存在");
            }
            return View(modelSys_Company);
        }
        /// <summary>
        /// 添加
        /// </summary>
        /// <returns></returns>
        public ActionResult sys_companyAdd(string viewAction = "formAdd")
        {
            // The GET overload selects the view only. With fileImport it shows the import page;
            // any other value, including the default formAdd, shows the normal add form.
            if (viewAction == "fileImport")//批量导入
            {
                return View("sys_companyImport");
            }
            else
            {
                // Load() is called before the add form is rendered; the import view is returned
                // without it.
                Load();
                return View();
            }
        }
        /// <summary>
        /// The POST overload takes pageAction instead of viewAction, so the same URL serves both
        /// the form display and the submission. The HttpPost attribute decides which overload runs.
        /// </summary>
        [HttpPost]
        public ActionResult sys_companyAdd(string pageAction = "add", string pageObj = "")
        {
            if (pageAction == "fileImport")//批量导入
            {
                // The form sends a path to an uploaded file rather than the file itself. That path
                // is then checked and mapped to a physical location below.
                string fileimport_value = WebHelper.GetFormString("fileimport_value");
                // The checks run left to right and stop at the first failure. An empty value is
                // rejected first, then a path with a drive colon, a leading // or a .. segment,
                // and only after that is the path mapped and tested on disk. For example,
                // "upload/../x.xlsx" never reaches GetMapPath.
                if (string.IsNullOrEmpty(fileimport_value) || !IsImportPathAllowed(fileimport_value) || !FileHelper.FileExists(FileHelper.GetMapPath(fileimport_value)))
                {
                    return Json(new { ret = (int)ReturnStatusCode.UploadFileNotExist, msg = "文件不存在" });
                }
                else
                {
                    // Only the worksheet named Sheet1 is read from the mapped file; other sheets
                    // in the workbook are not looked at.
                    System.Data.DataTable dt = FileOfficeHelper.ReadExcelToDataTable(FileHelper.GetMapPath(fileimport_value), "Sheet1", true);
                    // A null table and a table with no rows both give the same "无上传数据" reply, so
                    // the caller cannot tell them apart.
                    if (dt == null)
                    {
                        return Json(new { ret = (int)ReturnStatusCode.BusinessHandlingFailed, msg = "无上传数据" });
                    }
                    else if (dt.Rows.Count < 1)
                    {
                        return Json(new { ret = (int)ReturnStatusCode.BusinessHandlingFailed, msg = "无上传数据" });
                    }
                    ///数据列顺序：
                    ///单位编号	单位名称	单位简称	成立日期	Logo	联系电话	传真号码	单位地址	法人代表	法人代表联系电话	内容介绍	经度	纬度	省份	地区	邮箱	所属用户	单位营业执照编号	单位营业执照图片	税务号	单位负责性质	单位人数	系统选项	排序
                    else
                    {
                        List<Sys_CompanyInfo> modelList = new List<Sys_CompanyInfo>();
                        Sys_CompanyInfo modelTemp;
                        int idx = 0;
                        // Each data row becomes one company record, and its cells are taken by
                        // fixed index in the order listed in the comment above. A sheet with fewer
                        // than 24 columns makes the DataRow indexer throw at the first missing
                        // index, and nothing from the batch is inserted.
                        foreach (System.Data.DataRow dr in dt.Rows)
                        {
                            idx++;
                            modelTemp = new Sys_CompanyInfo();
                            // Every imported row gets a freshly generated id. Any id-like value in
                            // the sheet is not used as the key.
                            modelTemp.id = RandomHelper.GetId();
                            modelTemp.csn = ObjectHelper.ObjectToString(dr[0]);
                            modelTemp.name = ObjectHelper.ObjectToString(dr[1]);
                            modelTemp.shortname = ObjectHelper.ObjectToString(dr[2]);
                            // The founding date cell goes through ObjectToDateTime, so text or
                            // numeric cells depend on that helper's conversion rather than on
                            // Excel's own formatting.
                            modelTemp.regtime = ObjectHelper.ObjectToDateTime(dr[3]);
                            modelTemp.logo = ObjectHelper.ObjectToString(dr[4]);
                            modelTemp.tell = ObjectHelper.ObjectToString(dr[5]);
                            modelTemp.fax = ObjectHelper.ObjectToString(dr[6]);
                            modelTemp.adress = ObjectHelper.ObjectToString(dr[7]);
                            modelTemp.legalperson = ObjectHelper.ObjectToString(dr[8]);
                            modelTemp.legalpersonphone = ObjectHelper.ObjectToString(dr[9]);
                            modelTemp.introduce = ObjectHelper.ObjectToString(dr[10]);
                            modelTemp.pointx = ObjectHelper.ObjectToString(dr[11]);
                            modelTemp.pointy = ObjectHelper.ObjectToString(dr[12]);
                            // Numeric columns such as province, county, owner uid, nature,
                            // headcount, system flag and sort are converted with 0 passed as the
                            // second argument to the ObjectHelper call.
                            modelTemp.province_id = ObjectHelper.ObjectToInt(dr[13], 0);
                            modelTemp.county_id = ObjectHelper.ObjectToInt(dr[14], 0);
                            modelTemp.mail = ObjectHelper.ObjectToString(dr[15]);
                            modelTemp.uid = ObjectHelper.ObjectToLong(dr[16], 0);
                            modelTemp.licensecode = ObjectHelper.ObjectToString(dr[17]);
                            modelTemp.licenseimg = ObjectHelper.ObjectToString(dr[18]);
                            modelTemp.taxnumber = ObjectHelper.ObjectToString(dr[19]);
                            modelTemp.companynature = ObjectHelper.ObjectToInt(dr[20], 0);
                            modelTemp.peoplecount = ObjectHelper.ObjectToInt(dr[21], 0);
                            modelTemp.issystem = ObjectHelper.ObjectToInt(dr[22], 0);
                            modelTemp.sort = ObjectHelper.ObjectToInt(dr[23], 0);
                            // All rows in one import share the same creator, the current admin,
                            // and each row is stamped with the time of its own loop pass.
                            modelTemp.addtime = DateTime.Now;
                            modelTemp.adduid = WorkContext.Uid;
                            modelList.Add(modelTemp);
                        }
                        // The list holds one entry per sheet row, so once the empty-table checks
                        // pass, success depends on InsertByList inserting the whole batch.
                        if (modelList.Count > 0 && Sys_Company.InsertByList(modelList))
                        {
                            return Json(new { ret = (int)ReturnStatusCode.Success, msg = "sucess" });
                        }
                        else
                        {
                            return Json(new { ret = ReturnStatusCode.BusinessHandlingFailed, msg = "fail" });
                        }
                    }
                }
            }
            else
            {
                //接收参数
                Sys_CompanyInfo model = new Sys_CompanyInfo();
                // The key comes from RandomHelper rather than from the posted form, so a client
                // cannot choose the new record's id.
                model.id = RandomHelper.GetId();
                model.csn = WebHelper.GetFormString("csn");
                model.name = WebHelper.GetFormString("name");
                model.shortname = WebHelper.GetFormString("shortname");
                model.regtime = WebHelper.GetFormDateTime("regtime");
                model.logo = WebHelper.GetFormString("logo");
                model.tell = WebHelper.GetFormString("tell");
                model.fax = WebHelper.GetFormString("fax");
                model.adress = WebHelper.GetFormString("adress");
                model.legalperson = WebHelper.GetFormString("legalperson");
                model.legalpersonphone = WebHelper.GetFormString("legalpersonphone");
                model.introduce = WebHelper.GetFormString("introduce");
                model.pointx = WebHelper.GetFormString("pointx");
                model.pointy = WebHelper.GetFormString("pointy");
                model.province_id = WebHelper.GetFormInt("province_id");
                model.county_id = WebHelper.GetFormInt("county_id");
                model.mail = WebHelper.GetFormString("mail");
                // Unlike the edit handler, adding reads the owner uid and the issystem flag from
                // the form.
                model.uid = WebHelper.GetFormLong("uid");
                model.licensecode = WebHelper.GetFormString("licensecode");
                model.licenseimg = WebHelper.GetFormString("licenseimg");
                model.taxnumber = WebHelper.GetFormString("taxnumber");
                model.companynature = WebHelper.GetFormInt("companynature");
                model.peoplecount = WebHelper.GetFormInt("peoplecount");
                model.issystem = WebHelper.GetFormInt("issystem");
                model.sort = WebHelper.GetFormInt("sort");
                model.addtime = DateTime.Now;
                // The creator is taken from the session context, not from the form, so the stored
                // adduid always names the admin who submitted the request.
                model.adduid = WorkContext.Uid;
                //其他验证……
                if (string.IsNullOrEmpty(model.csn))
                {
                    // csn is the only field that must be non-empty. This check runs before the
                    // length checks, which dereference csn.
                    return Json(new { ret = (int)ReturnStatusCode.BusinessHandlingFailed, msg = "不能为空" });
                }
                // Each text field has its own maximum length, and the first one exceeded rejects
                // the whole request with a single "字符超出" reply. For example, a csn of 81
                // characters or an address of 201 characters fails here, while one of 80 or 200
                // passes.
                if (model.csn.Length > 80 || model.name.Length > 150 || model.shortname.Length > 100 || model.logo.Length > 150 || model.tell.Length > 50 || model.fax.Length > 50 || model.adress.Length > 200 || model.legalperson.Length > 50 || model.legalpersonphone.Length > 50 || model.introduce.Length > Int32.MaxValue || model.pointx.Length > 50 || model.pointy.Length > 50 || model.mail.Length > 150 || model.licensecode.Length > 150 || model.licenseimg.Length > 150 || model.taxnumber.Length > 80)
                {
                    return Json(new { ret = (int)ReturnStatusCode.BusinessHandlingFailed, msg = "字符超出" });
                }
                // Insert returns a count, and only a positive value is treated as success; zero or
                // a negative value gives the failure reply.
                if (Sys_Company.Insert(model) > 0)
                {
                    return Json(new { ret = (int)ReturnStatusCode.Success, msg = "添加成功" });
                }
                else
                {
                    return Json(new { ret = (int)ReturnStatusCode.BusinessHandlingFailed, msg = "添加失败" });
                }
            }
        }
        /// <summary>
        /// 编辑信息
        /// </summary>
        /// <returns></returns>
        public ActionResult sys_companyEdit(long id = -1)
        {
            // The edit page uses the same id guard and lookup as the detail page; the only
            // difference is which view receives the model.
            if (id < 1)
            {
                return PromptView("ID不存在");
            }
            Sys_CompanyInfo modelSys_Company = Sys_Company.GetById(id);
            if (modelSys_Company == null)
            {
                return PromptView("信息不存在");
            }
            return View(modelSys_Company);
        }
        [HttpPost]
        public ActionResult sys_companyEdit(string pageAction = "")
        {
            // The edit endpoint also accepts fileImport and runs the same steps as the add import:
            // new ids and InsertByList. Rows in the sheet are therefore added as new companies
            // rather than matched to existing ones.
            if (pageAction == "fileImport")//批量导入
            {
                string fileimport_value = WebHelper.GetFormString("fileimport_value");
                if (string.IsNullOrEmpty(fileimport_value) || !IsImportPathAllowed(fileimport_value) || !FileHelper.FileExists(FileHelper.GetMapPath(fileimport_value)))
                {
                    return Json(new { ret = (int)ReturnStatusCode.UploadFileNotExist, msg = "文件不存在" });
                }
                else
                {
                    // Same as the add import: only the sheet named Sheet1 is read, from the path
                    // already checked above.
                    System.Data.DataTable dt = FileOfficeHelper.ReadExcelToDataTable(FileHelper.GetMapPath(fileimport_value), "Sheet1", true);
                    if (dt == null)
                    {
                        return Json(new { ret = (int)ReturnStatusCode.BusinessHandlingFailed, msg = "无上传数据" });
                    }
                    else if (dt.Rows.Count < 1)
                    {
                        return Json(new { ret = (int)ReturnStatusCode.BusinessHandlingFailed, msg = "无上传数据" });
                    }
                    ///数据列顺序：
                    ///单位编号	单位名称	单位简称	成立日期	Logo	联系电话	传真号码	单位地址	法人代表	法人代表联系电话	内容介绍	经度	纬度	省份	地区	邮箱	所属用户	单位营业执照编号	单位营业执照图片	税务号	单位负责性质	单位人数	系统选项	排序
                    else
                    {
                        List<Sys_CompanyInfo> modelList = new List<Sys_CompanyInfo>();
                        Sys_CompanyInfo modelTemp;
                        int idx = 0;
                        // Rows are mapped by the same 24-column positions as in the add import, so
                        // both handlers expect one sheet layout.
                        foreach (System.Data.DataRow dr in dt.Rows)
                        {
                            idx++;
                            modelTemp = new Sys_CompanyInfo();
                            modelTemp.id = RandomHelper.GetId();
                            modelTemp.csn = ObjectHelper.ObjectToString(dr[0]);
                            modelTemp.name = ObjectHelper.ObjectToString(dr[1]);
                            modelTemp.shortname = ObjectHelper.ObjectToString(dr[2]);
                            modelTemp.regtime = ObjectHelper.ObjectToDateTime(dr[3]);
                            modelTemp.logo = ObjectHelper.ObjectToString(dr[4]);
                            modelTemp.tell = ObjectHelper.ObjectToString(dr[5]);
                            modelTemp.fax = ObjectHelper.ObjectToString(dr[6]);
                            modelTemp.adress = ObjectHelper.ObjectToString(dr[7]);
                            modelTemp.legalperson = ObjectHelper.ObjectToString(dr[8]);
                            modelTemp.legalpersonphone = ObjectHelper.ObjectToString(dr[9]);
                            modelTemp.introduce = ObjectHelper.ObjectToString(dr[10]);
                            modelTemp.pointx = ObjectHelper.ObjectToString(dr[11]);
                            modelTemp.pointy = ObjectHelper.ObjectToString(dr[12]);
                            modelTemp.province_id = ObjectHelper.ObjectToInt(dr[13], 0);
                            modelTemp.county_id = ObjectHelper.ObjectToInt(dr[14], 0);
                            modelTemp.mail = ObjectHelper.ObjectToString(dr[15]);
                            modelTemp.uid = ObjectHelper.ObjectToLong(dr[16], 0);
                            modelTemp.licensecode = ObjectHelper.ObjectToString(dr[17]);
                            modelTemp.licenseimg = ObjectHelper.ObjectToString(dr[18]);
                            modelTemp.taxnumber = ObjectHelper.ObjectToString(dr[19]);
                            modelTemp.companynature = ObjectHelper.ObjectToInt(dr[20], 0);
                            modelTemp.peoplecount = ObjectHelper.ObjectToInt(dr[21], 0);
                            modelTemp.issystem = ObjectHelper.ObjectToInt(dr[22], 0);
                            modelTemp.sort = ObjectHelper.ObjectToInt(dr[23], 0);
                            modelTemp.addtime = DateTime.Now;
                            modelTemp.adduid = WorkContext.Uid;
                            modelList.Add(modelTemp);
                        }
                        if (modelList.Count > 0 && Sys_Company.InsertByList(modelList))
                        {
                            return Json(new { ret = (int)ReturnStatusCode.Success, msg = "sucess" });
                        }
                        else
                        {
                            return Json(new { ret = ReturnStatusCode.BusinessHandlingFailed, msg = "fail" });
                        }
                    }
                }
            }
            else
            {
                Sys_CompanyInfo model = new Sys_CompanyInfo();
                // The posted id is used only to load the stored record. The empty instance created
                // just above is replaced by whatever GetById returns.
                model.id = WebHelper.GetFormLong("id");
                model = Sys_Company.GetById(model.id);
                // When no stored company has the posted id, the handler replies with JSON and
                // never writes anything.
                if (model == null)
                {
                    return Json(new { ret = ReturnStatusCode.BusinessHandlingFailed, msg = "数据不存在" });
                }
                //接收参数
                model.csn = WebHelper.GetFormString("csn");
                // Only these form fields overwrite the loaded record. uid, issystem, addtime and
                // adduid are not read from the form here, so they keep the values already stored.
                model.name = WebHelper.GetFormString("name");
                model.shortname = WebHelper.GetFormString("shortname");
                model.regtime = WebHelper.GetFormDateTime("regtime");
                model.logo = WebHelper.GetFormString("logo");
                model.tell = WebHelper.GetFormString("tell");
                model.fax = WebHelper.GetFormString("fax");
                model.adress = WebHelper.GetFormString("adress");
                model.legalperson = WebHelper.GetFormString("legalperson");
                model.legalpersonphone = WebHelper.GetFormString("legalpersonphone");
                model.introduce = WebHelper.GetFormString("introduce");
                model.pointx = WebHelper.GetFormString("pointx");
                model.pointy = WebHelper.GetFormString("pointy");
                model.province_id = WebHelper.GetFormInt("province_id");
                model.county_id = WebHelper.GetFormInt("county_id");
                model.mail = WebHelper.GetFormString("mail");
                model.licensecode = WebHelper.GetFormString("licensecode");
                model.licenseimg = WebHelper.GetFormString("licenseimg");
                model.taxnumber = WebHelper.GetFormString("taxnumber");
                model.companynature = WebHelper.GetFormInt("companynature");
                model.peoplecount = WebHelper.GetFormInt("peoplecount");
                model.sort = WebHelper.GetFormInt("sort");
                //其他验证……
                if (string.IsNullOrEmpty(model.csn))
                {
                    return Json(new { ret = (int)ReturnStatusCode.BusinessHandlingFailed, msg = "不能为空" });
                }
                // The same per-field length caps as in the add handler apply here, so a value
                // accepted on add is also accepted on edit.
                if (model.csn.Length > 80 || model.name.Length > 150 || model.shortname.Length > 100 || model.logo.Length > 150 || model.tell.Length > 50 || model.fax.Length > 50 || model.adress.Length > 200 || model.legalperson.Length > 50 || model.legalpersonphone.Length > 50 || model.introduce.Length > Int32.MaxValue || model.pointx.Length > 50 || model.pointy.Length > 50 || model.mail.Length > 150 || model.licensecode.Length > 150 || model.licenseimg.Length > 150 || model.taxnumber.Length > 80)
                {
                    return Json(new { ret = (int)ReturnStatusCode.BusinessHandlingFailed, msg = "字符超出" });
                }
                // Validation failures above come back as JSON, while the result of the update
                // itself is sent through PromptView with a status code.
                if (Sys_Company.Update(model))
                {
                    return PromptView("编辑成功", (int)ReturnStatusCode.Success);
                }
                else
                {
                    return PromptView("编辑失败", (int)ReturnStatusCode.BusinessHandlingFailed);
                }
            }
        }
        /// <summary>
        /// 删除信息
        /// </summary>
        /// <returns></returns>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult sys_companyDel(long id = -1)
        {
            // Both outcomes, the id guard and the delete result, are reported through PromptView
            // with an explicit status code. The anti-forgery attribute makes ASP.NET Core refuse
            // requests without a valid token before this body runs.
            if (id < 1)
            {
                return PromptView("ID不存在", (int)ReturnStatusCode.BusinessHandlingFailed);
            }
            // DelById is given only the id; whether related departments are affected is decided
            // inside that service.
            if (Sys_Company.DelById(id))
            {
                return PromptView("删除成功", (int)ReturnStatusCode.Success);
            }
            else
            {
                return PromptView("删除失败", (int)ReturnStatusCode.BusinessHandlingFailed);
            }
        }
        /// <summary>
        /// 列表
        /// </summary>
        /// <returns></returns>
        public ActionResult sys_companyList(string pageAction = "")
        {
            // This action has no HttpPost attribute, so it serves both the GET page and the POST
            // data request. WebHelper.IsPost tells the two apart.
            if (WebHelper.IsPost())
            {
                // getpage is the only POST action handled. Any other pageAction posted here gets
                // the SystemError reply.
                if (pageAction == "getpage")
                {
                    PageListInfo pageInfo = new PageListInfo();
                    // 1 and 20 are passed as the second argument when reading the page number and
                    // size. A request without those fields is expected to get the first 20 rows.
                    pageInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                    pageInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
                    pageInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                    // pageSource is set only for this list. The picker lookups further down leave
                    // it unset when they page through companies.
                    pageInfo.pageSource = "sys_companyList";
                    pageInfo = Sys_Company.GetPageList(pageInfo);
                    // The reply carries the total matching count for the pager along with the
                    // table of rows for the current page only.
                    var json = new { ret = (int)ReturnStatusCode.Success, msg = "sucesss", totalcount = pageInfo.ret_AllCount, curRows = pageInfo.ret_Table };
                    pageInfo = null;
                    return Json(json);
                }
                return Json(new { ret = (int)ReturnStatusCode.SystemError, msg = "未知错误" });
            }
            return View();
        }
        #endregion
        #region 部门信息
        /// <summary>
        /// 信息详情
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public ActionResult sys_companydepartmentInfo(long id = -1)
        {
            if (id < 1)
            {
                return PromptView("ID不存在");
            }
            //直接获取基本信息，而不用查找扩展信息表
            Sys_CompanydepartmentInfo modelSys_Companydepartment = Sys_Companydepartment.GetById(id);
            // A null result means no department has this id, and a prompt page is shown instead of
            // the view.
            if (modelSys_Companydepartment == null)
            {
                return PromptView("信息不存在");
            }
            return View(modelSys_Companydepartment);
        }
        /// <summary>
        /// 添加
        /// </summary>
        /// <returns></returns>
        public ActionResult sys_companydepartmentAdd(string viewAction = "formAdd")
        {
            // As with companies, fileImport selects the import view and any other value shows the
            // form after Load().
            if (viewAction == "fileImport")//批量导入
            {
                return View("sys_companydepartmentImport");
            }
            else
            {
                Load();
                return View();
            }
        }
        [HttpPost]
        public ActionResult sys_companydepartmentAdd(string pageAction = "add", string pageObj = "")
        {
            // The department import checks the path and reads the sheet in the same order as the
            // company import, but it maps only the eight columns listed below.
            if (pageAction == "fileImport")//批量导入
            {
                string fileimport_value = WebHelper.GetFormString("fileimport_value");
                if (string.IsNullOrEmpty(fileimport_value) || !IsImportPathAllowed(fileimport_value) || !FileHelper.FileExists(FileHelper.GetMapPath(fileimport_value)))
                {
                    return Json(new { ret = (int)ReturnStatusCode.UploadFileNotExist, msg = "文件不存在" });
                }
                else
                {
                    System.Data.DataTable dt = FileOfficeHelper.ReadExcelToDataTable(FileHelper.GetMapPath(fileimport_value), "Sheet1", true);
                    if (dt == null)
                    {
                        return Json(new { ret = (int)ReturnStatusCode.BusinessHandlingFailed, msg = "无上传数据" });
                    }
                    else if (dt.Rows.Count < 1)
                    {
                        return Json(new { ret = (int)ReturnStatusCode.BusinessHandlingFailed, msg = "无上传数据" });
                    }
                    ///数据列顺序：
                    ///单位	上级部门ID	编号	名称	简介	内容	头像	排序
                    else
                    {
                        List<Sys_CompanydepartmentInfo> modelList = new List<Sys_CompanydepartmentInfo>();
                        Sys_CompanydepartmentInfo modelTemp;
                        int idx = 0;
                        foreach (System.Data.DataRow dr in dt.Rows)
                        {
                            idx++;
                            modelTemp = new Sys_CompanydepartmentInfo();
                            modelTemp.id = RandomHelper.GetId();
                            // companyid comes from column 0 and sn from column 2. Column 1, the
                            // parent department, is not read, so imported departments carry no
                            // parent from the sheet.
                            modelTemp.companyid = ObjectHelper.ObjectToLong(dr[0], 0);
                            modelTemp.sn = ObjectHelper.ObjectToString(dr[2]);
                            modelTemp.name = ObjectHelper.ObjectToString(dr[3]);
                            modelTemp.shortintroduce = ObjectHelper.ObjectToString(dr[4]);
                            modelTemp.introduces = ObjectHelper.ObjectToString(dr[5]);
                            modelTemp.listimg = ObjectHelper.ObjectToString(dr[6]);
                            // Unlike the form path, the imported sn is not checked for emptiness,
                            // length or uniqueness before InsertByList.
                            modelTemp.sort = ObjectHelper.ObjectToInt(dr[7], 0);
                            modelTemp.addtime = DateTime.Now;
                            modelTemp.adduid = WorkContext.Uid;
                            modelList.Add(modelTemp);
                        }
                        // One entry is added per row, so with at least one row the result rests on
                        // InsertByList accepting the batch.
                        if (modelList.Count > 0 && Sys_Companydepartment.InsertByList(modelList))
                        {
                            return Json(new { ret = (int)ReturnStatusCode.Success, msg = "sucess" });
                        }
                        else
                        {
                            return Json(new { ret = ReturnStatusCode.BusinessHandlingFailed, msg = "fail" });
                        }
                    }
                }
            }
            // The import branch always returns, so control reaches here only for other actions.
            // getcompanyidpage pages companies through GetSystemPageList and getfatheridpage pages
            // departments. Any other value, including the default add, falls through to creating a
            // department.
            if (pageAction == "getcompanyidpage")
            {
                PageListInfo pageInfo = new PageListInfo();
                pageInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                pageInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
                pageInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                pageInfo = Sys_Company.GetSystemPageList(pageInfo);
                var json = new { ret = ReturnStatusCode.Success, msg = "sucesss", totalcount = pageInfo.ret_AllCount, curRows = pageInfo.ret_Table };
                pageInfo = null;
                return Json(json);
            }
            if (pageAction == "getfatheridpage")
            {
                PageListInfo pageInfo = new PageListInfo();
                pageInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                pageInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
                pageInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                pageInfo = Sys_Companydepartment.GetPageList(pageInfo);
                var json = new { ret = ReturnStatusCode.Success, msg = "sucesss", totalcount = pageInfo.ret_AllCount, curRows = pageInfo.ret_Table };
                pageInfo = null;
                return Json(json);
            }
            else
            {
                //接收参数
                Sys_CompanydepartmentInfo model = new Sys_CompanydepartmentInfo();
                model.id = RandomHelper.GetId();
                model.companyid = WebHelper.GetFormLong("companyid");
                // The department number is produced by GenerateNo and is never read from the form,
                // so the empty and uniqueness checks below apply to the generated value.
                model.sn = Sys_Companydepartment.GenerateNo();
                model.name = WebHelper.GetFormString("name");
                model.shortintroduce = WebHelper.GetFormString("shortintroduce");
                model.introduces = WebHelper.GetFormString("introduces");
                model.listimg = WebHelper.GetFormString("listimg");
                model.sort = WebHelper.GetFormInt("sort");
                model.addtime = DateTime.Now;
                model.adduid = WorkContext.Uid;
                //其他验证……

                if (string.IsNullOrEmpty(model.sn))
                {
                    return Json(new { ret = (int)ReturnStatusCode.BusinessHandlingFailed, msg = "不能为空" });
                }
                // Length caps for departments: sn 100, name 200, short introduction 500 and image
                // path 200. For example, a name of 201 characters is rejected.
                if (model.sn.Length > 100 || model.name.Length > 200 || model.shortintroduce.Length > 500 || model.introduces.Length > Int32.MaxValue || model.listimg.Length > 200)
                {
                    return Json(new { ret = (int)ReturnStatusCode.BusinessHandlingFailed, msg = "字符超出" });
                }

                // The uniqueness check is given only the number; the edit handler also passes the
                // record's own id.
                if (Sys_Companydepartment.IsHaveSn(model.sn))
                {
                    return Json(new { ret = (int)ReturnStatusCode.BusinessHandlingFailed, msg = "编号已经存在" });
                }

                // As with companies, Insert must return a positive count for the reply to report
                // success.
                if (Sys_Companydepartment.Insert(model) > 0)
                {
                    return Json(new { ret = (int)ReturnStatusCode.Success, msg = "添加成功" });
                }
                else
                {
                    return Json(new { ret = (int)ReturnStatusCode.BusinessHandlingFailed, msg = "添加失败" });
                }
            }
        }
        /// <summary>
        /// 编辑信息
        /// </summary>
        /// <returns></returns>
        public ActionResult sys_companydepartmentEdit(long id = -1)
        {
            if (id < 1)
            {
                return PromptView("ID不存在");
            }
            //获取完整信息
            Sys_CompanydepartmentFullInfo modelSys_Companydepartment = Sys_Companydepartment.GetFullById(id);
            // GetFullById loads the extended record for the edit view; a null result stops with a
            // prompt page.
            if (modelSys_Companydepartment == null)
            {
                return PromptView("信息不存在");
            }
            return View(modelSys_Companydepartment);
        }
        [HttpPost]
        public ActionResult sys_companydepartmentEdit(string pageAction = "")
        {
            // The edit endpoint has no import branch. Apart from the two picker lookups it always
            // treats the post as an update.
            if (pageAction == "getcompanyidpage")
            {
                PageListInfo pageInfo = new PageListInfo();
                pageInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                pageInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
                pageInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                pageInfo = Sys_Company.GetSystemPageList(pageInfo);
                var json = new { ret = ReturnStatusCode.Success, msg = "sucesss", totalcount = pageInfo.ret_AllCount, curRows = pageInfo.ret_Table };
                pageInfo = null;
                return Json(json);
            }
            else if (pageAction == "getfatheridpage")
            {
                PageListInfo pageInfo = new PageListInfo();
                pageInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                pageInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
                pageInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                pageInfo = Sys_Companydepartment.GetPageList(pageInfo);
                var json = new { ret = ReturnStatusCode.Success, msg = "sucesss", totalcount = pageInfo.ret_AllCount, curRows = pageInfo.ret_Table };
                pageInfo = null;
                return Json(json);

            }
            else
            {
                Sys_CompanydepartmentInfo model = new Sys_CompanydepartmentInfo();
                //接收参数
                model.id = WebHelper.GetFormLong("id");
                // The stored department is loaded by the posted id, and form values overwrite it;
                // addtime and adduid are not read from the form, so they stay as stored.
                model = Sys_Companydepartment.GetById(model.id);
                if (model == null)
                {
                    return Json(new { ret = ReturnStatusCode.BusinessHandlingFailed, msg = "数据不存在" });
                }
                model.companyid = WebHelper.GetFormLong("companyid");
                // On edit, sn comes from the form rather than from GenerateNo, so a posted number
                // can replace the stored one once it passes the checks below.
                model.sn = WebHelper.GetFormString("sn");
                model.name = WebHelper.GetFormString("name");
                model.shortintroduce = WebHelper.GetFormString("shortintroduce");
                model.introduces = WebHelper.GetFormString("introduces");
                model.listimg = WebHelper.GetFormString("listimg");
                model.sort = WebHelper.GetFormInt("sort");
                //其他验证……
                if (string.IsNullOrEmpty(model.sn))
                {
                    return Json(new { ret = (int)ReturnStatusCode.BusinessHandlingFailed, msg = "不能为空" });
                }
                if (model.sn.Length > 100 || model.name.Length > 200 || model.shortintroduce.Length > 500 || model.introduces.Length > Int32.MaxValue || model.listimg.Length > 200)
                {
                    return Json(new { ret = (int)ReturnStatusCode.BusinessHandlingFailed, msg = "字符超出" });
                }
                // The record's own id is passed along with the number here, unlike the add check,
                // which passes only the number.
                if (Sys_Companydepartment.IsHaveSn(model.sn, model.id))
                {
                    return Json(new { ret = (int)ReturnStatusCode.BusinessHandlingFailed, msg = "编号已经存在" });
                }
                // As in the company edit, the update result is reported through PromptView while
                // the earlier validation failures return JSON.
                if (Sys_Companydepartment.Update(model))
                {
                    return PromptView("编辑成功", (int)ReturnStatusCode.Success);
                }
                else
                {
                    return PromptView("编辑失败", (int)ReturnStatusCode.BusinessHandlingFailed);
                }
            }
        }
        /// <summary>
        /// 删除信息
        /// </summary>
        /// <returns></returns>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult sys_companydepartmentDel(long id = -1)
        {
            // Ids below 1, including the default -1, are refused before DelById is called.
            if (id < 1)
            {
                return PromptView("ID不存在", (int)ReturnStatusCode.BusinessHandlingFailed);
            }
            if (Sys_Companydepartment.DelById(id))
            {
                return PromptView("删除成功", (int)ReturnStatusCode.Success);
            }
            else
            {
                return PromptView("删除失败", (int)ReturnStatusCode.BusinessHandlingFailed);
            }
        }
        #endregion
        /// <summary>
        /// 导入文件路径须为站点内的相对路径
        /// </summary>
        private static bool IsImportPathAllowed(string path)
        {
            // Backslashes are turned into forward slashes first, so the checks below catch
            // Windows-style paths too. For example, "\\\\host\\share" becomes "//host/share".
            string normalized = path.Replace('\\', '/');
            // A colon anywhere rejects drive-letter paths such as "C:/x.xlsx" and scheme prefixes
            // such as "file:", and a leading // rejects network and protocol-relative paths.
            if (normalized.IndexOf(':') >= 0 || normalized.StartsWith("//"))
            {
                return false;
            }
            // Each slash-separated segment is checked after trimming, so " .. " counts as a
            // parent-directory step. For example, "upload/ ../a.xlsx" splits into "upload", " ..",
            // "a.xlsx" and is refused.
            foreach (string segment in normalized.Split('/'))
            {
                if (segment.Trim() == "..")
                {
                    return false;
                }
            }
            // Ordinary relative or rooted paths such as "/upload/a.xlsx" pass here. Whether the
            // file exists is left to the caller's FileExists check, which runs only after this
            // returns true.
            return true;
        }
    }
}
