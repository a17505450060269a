/*
 * Serves the admin back office for system users and user ranks: paged lists, viewing, creating,
 * editing, deleting and bulk import from Excel. Import branches read the server file named in the
 * form field fileimport_value (sheet "Sheet1"), map each row to an entity by column position and
 * insert the whole batch in one InsertByList call. Form branches copy posted fields onto an
 * entity, check text lengths, then persist it through Sys_Users or Sys_Userranks. List actions
 * return the view on GET, and on a POST with pageAction "getpage" they fill a PageListInfo and
 * return its total count and row table as JSON. Callers must handle two response kinds: JSON
 * objects with code and msg, and PromptView pages.
 */
using Microsoft.AspNetCore.Mvc;
using Ralvovo.Core;
using Ralvovo.Model;
using Ralvovo.Services;
using System.Data;
using System.Linq.Expressions;
using Ralvovo.Web.Framework;
using static Ralvovo.Model.GlobalVariable;

namespace Ralvovo.Web.Areas.Admin.Controllers;

/// <summary>
/// 控制台权限
/// </summary>
public partial class AuthorityController : BaseAdminController
{
    #region 系统会员列表 - 编辑
    /// <summary>
    /// Has two modes chosen by pageAction: "fileImport" inserts users in bulk from an Excel sheet,
    /// and any other value updates one user from the posted form fields.
    /// </summary>
    [HttpPost]
    public ActionResult sys_usersEdit(string pageAction = "")
    {
        #region 操作
        if (pageAction == "fileImport")
        {
            // The value is mapped to a physical path before the existence check. Because ||
            // short-circuits, an empty value returns code 101 without touching the file system.
            string fileImport_value = WebHelper.GetFormString("fileimport_value");
            if (string.IsNullOrEmpty(fileImport_value) || FileHelper.FileExists(FileHelper.GetMapPath(fileImport_value)) == false)
            {
                return Json(new { code = 101, msg = "文件不存在" });
            }
            //读取Excel
            System.Data.DataTable excelDataTable = FileOfficeHelper.ReadExcelToDataTable(FileHelper.GetMapPath(fileImport_value), "Sheet1", true);
            // A null table and a table with no rows both give the same Fail response, so the loop
            // below always has at least one row.
            if (excelDataTable == null)
            {
                return Json(new { code = (int)ReturnStatusCode.Fail, msg = "无上传数据" });
            }
            if (excelDataTable.Rows.Count < 1)
            {
                return Json(new { code = (int)ReturnStatusCode.Fail, msg = "无上传数据" });
            }
            //定义列表
            List<Sys_UsersInfo> entitys = new List<Sys_UsersInfo>();
            Sys_UsersInfo entity;
            int iRow = 0;
            // Each row becomes one entity by column position: 0 uid, 1 username, 2 email, 3
            // mobile, 4 password, 5 userrid, 6 admingid, 7 nickname, 8 avatar, 9 paycredits, 10
            // rankcredits, 11 verifyemail, 12 verifymobile, 13 liftbantime, 14 salt, 15 actions,
            // 16 money, 17 virtualmoney, 18 role, 19 islogin, 20 identitys. Adding or moving a
            // sheet column shifts every later field.
            foreach (System.Data.DataRow dataRow in excelDataTable.Rows)
            {
                iRow++;
                #region 验证基本数据
                entity = new Sys_UsersInfo();
                // The uid comes from the sheet like every other column, so each imported row
                // carries the id written in column 0.
                entity.uid = ObjectHelper.ObjectToLong(dataRow[0]);
                entity.username = ObjectHelper.ObjectToString(dataRow[1]);
                entity.email = ObjectHelper.ObjectToString(dataRow[2]);
                entity.mobile = ObjectHelper.ObjectToString(dataRow[3]);
                entity.password = ObjectHelper.ObjectToString(dataRow[4]);
                entity.userrid = ObjectHelper.ObjectToInt(dataRow[5]);
                entity.admingid = ObjectHelper.ObjectToInt(dataRow[6]);
                entity.nickname = ObjectHelper.ObjectToString(dataRow[7]);
                entity.avatar = ObjectHelper.ObjectToString(dataRow[8]);
                entity.paycredits = ObjectHelper.ObjectToInt(dataRow[9]);
                entity.rankcredits = ObjectHelper.ObjectToInt(dataRow[10]);
                entity.verifyemail = ObjectHelper.ObjectToInt(dataRow[11]);
                entity.verifymobile = ObjectHelper.ObjectToInt(dataRow[12]);
                entity.liftbantime = ObjectHelper.ObjectToDateTime(dataRow[13]);
                entity.salt = ObjectHelper.ObjectToString(dataRow[14]);
                entity.actions = ObjectHelper.ObjectToString(dataRow[15]);
                entity.money = ObjectHelper.ObjectToDecimal(dataRow[16], 0);
                entity.virtualmoney = ObjectHelper.ObjectToDecimal(dataRow[17], 0);
                entity.role = ObjectHelper.ObjectToInt(dataRow[18]);
                entity.islogin = ObjectHelper.ObjectToInt(dataRow[19]);
                entity.identitys = ObjectHelper.ObjectToString(dataRow[20]);
                entitys.Add(entity);
                #endregion
            }
            // All rows go into one InsertByList call. The result is reported once for the whole
            // batch, with no result for each row. Count > 0 means InsertByList is never called
            // with an empty list.
            if (entitys.Count > 0 && Sys_Users.InsertByList(entitys))
            {
                return Json(new { code = (int)ReturnStatusCode.Success, msg = "sucess" });
            }
            else
            {
                return Json(new { code = ReturnStatusCode.ApiError, msg = "fail" });
            }
        }
        #endregion
        #region 编辑数据
        {
            // The stored row is loaded first, so the columns this form does not carry (company, department, position) keep their values.
            Sys_UsersInfo entity = Sys_Users.GetByUid(WebHelper.GetFormLong("uid")) ?? new Sys_UsersInfo();
            // The uid is set again from the same form value. When GetByUid finds no row, the new
            // entity gets this uid before Update runs.
            entity.uid = WebHelper.GetFormLong("uid");
            entity.username = WebHelper.GetFormString("username");
            entity.email = WebHelper.GetFormString("email");
            entity.mobile = WebHelper.GetFormString("mobile");
            // Password and salt are copied exactly as posted. This method does no hashing or salt
            // generation.
            entity.password = WebHelper.GetFormString("password");
            entity.userrid = WebHelper.GetFormInt("userrid");
            entity.admingid = WebHelper.GetFormInt("admingid");
            entity.nickname = WebHelper.GetFormString("nickname");
            entity.avatar = WebHelper.GetFormString("avatar");
            entity.paycredits = WebHelper.GetFormInt("paycredits");
            entity.rankcredits = WebHelper.GetFormInt("rankcredits");
            entity.verifyemail = WebHelper.GetFormInt("verifyemail");
            entity.verifymobile = WebHelper.GetFormInt("verifymobile");
            // liftbantime is read from the posted date field like every other value; nothing here
            // compares it with the current time.
            entity.liftbantime = WebHelper.GetFormDateTime("liftbantime");
            entity.salt = WebHelper.GetFormString("salt");
            entity.actions = WebHelper.GetFormString("actions");
            entity.money = WebHelper.GetFormDecimal("money");
            entity.virtualmoney = WebHelper.GetFormDecimal("virtualmoney");
            entity.role = WebHelper.GetFormInt("role");
            entity.islogin = WebHelper.GetFormInt("islogin");
            entity.identitys = WebHelper.GetFormString("identitys");
            #region 验证
            // Limits are 50 characters for most text fields and 150 for avatar. The check runs
            // only after every field is read, so one value over its limit rejects the whole edit
            // with a Fail JSON response, and nothing is saved.
            if (entity.username.Length > 50 || entity.email.Length > 50 || entity.mobile.Length > 50 || entity.password.Length > 50 || entity.nickname.Length > 50 || entity.avatar.Length > 150 || entity.salt.Length > 50 || entity.actions.Length > int.MaxValue || entity.identitys.Length > 50)
            {
                return Json(new { code = (int)ReturnStatusCode.Fail, msg = "字符超出" });
            }
            #endregion
            // Success and failure of the update are shown through PromptView, while a length error
            // above returns JSON. The calling page must handle both.
            if (Sys_Users.Update(entity))
            {
                return PromptView("编辑成功", (int)ReturnStatusCode.Success);
            }
            else
            {
                return PromptView("编辑失败", (int)ReturnStatusCode.Fail);
            }
        }
        #endregion
    }
    #endregion

    #region 系统会员列表 - 删除
    /// <summary>
    /// Deletion requires a POST with a valid anti-forgery token.
    /// </summary>
    [HttpPost, ValidateAntiForgeryToken]
    public ActionResult sys_usersDel(long uid = -1)
    {
        // The default -1 covers a request with no uid, and the < 1 test also rejects 0, so
        // DelByUid only receives positive ids.
        if (uid < 1)
        {
            return PromptView("ID不存在", (int)ReturnStatusCode.Fail);
        }
        if (Sys_Users.DelByUid(uid))
        {
            return PromptView("删除成功", (int)ReturnStatusCode.Success);
        }
        else
        {
            return PromptView("删除失败", (int)ReturnStatusCode.Fail);
        }
    }
    #endregion

    #region 系统会员列表
    /// <summary>
    /// A GET renders the list page. A POST returns rows only when pageAction is "getpage"; any
    /// other POST action gets an ApiError JSON response.
    /// </summary>
    public ActionResult sys_usersList(string pageAction = "")
    {
        if (WebHelper.IsPost())
        {
            if (pageAction == "getpage")
            {
                PageListInfo pageListInfo = new PageListInfo();
                // When the fields are absent, the query defaults to page 1 with 20 rows per page.
                pageListInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                pageListInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
                //查询语句where字段的集合
                pageListInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                // userrid defaults to 0 and islogin to -1. These values go unchanged into whereKey
                // for GetUserPageList to read.
                pageListInfo.whereKey["userrid"] = WebHelper.GetFormInt("userrid", 0);
                pageListInfo.whereKey["islogin"] = WebHelper.GetFormInt("islogin", -1);
                //查询数据
                pageListInfo = Sys_Users.GetUserPageList(pageListInfo);
                // GetUserPageList returns the PageListInfo that replaces the request object. count
                // is taken from its ret_AllCount and data from its ret_Table.
                return Json(new
                {
                    code = (int)ReturnStatusCode.Success,
                    msg = "sucesss",
                    count = pageListInfo.ret_AllCount,
                    data = pageListInfo.ret_Table
                });
            }
            else
            {
                return Json(new { code = (int)ReturnStatusCode.ApiError, msg = "未知错误" });
            }
        }
        else
        {
            return View();
        }
    }
    #endregion

    #region 系统会员等级 - 信息
    /// <summary>
    /// A missing id (default -1), an id below 1 and an id with no record each stop with a prompt
    /// page before the view is rendered.
    /// </summary>
    public ActionResult sys_userranksInfo(long id = -1)
    {
        if (id < 1)
        {
            return PromptView("ID不存在");
        }
        Sys_UserranksInfo entity_userranks = Sys_Userranks.GetById(id);
        if (entity_userranks == null)
        {
            return PromptView("信息不存在");
        }
        return View(entity_userranks);
    }
    #endregion

    #region 系统会员等级 - 添加
    /// <summary>
    /// The GET add page picks its view by viewAction. "fileImport" shows the import view, and any
    /// other value calls base.Load() and then shows the add form.
    /// </summary>
    public ActionResult sys_userranksAdd(string viewAction = "formAdd")
    {
        if (viewAction == "fileImport")
        {
            return View("sys_userranksImport");
        }
        else
        {
            base.Load();
            return View();
        }
    }
    #endregion
    #region 系统会员等级 - 添加
    /// <summary>
    /// The POST add action has two modes: "fileImport" inserts ranks in bulk from Excel, and any
    /// other pageAction creates one rank from the form. pageObj is not read in this method.
    /// </summary>
    [HttpPost]
    public ActionResult sys_userranksAdd(string pageAction = "add", string pageObj = "")
    {
        #region 读取Excel操作
        if (pageAction == "fileImport")
        {
            string fileImport_value = WebHelper.GetFormString("fileimport_value");
            if (string.IsNullOrEmpty(fileImport_value) || FileHelper.FileExists(FileHelper.GetMapPath(fileImport_value)) == false)
            {
                return Json(new { code = 101, msg = "文件不存在" });
            }
            //读取Excel
            System.Data.DataTable excelDataTable = FileOfficeHelper.ReadExcelToDataTable(FileHelper.GetMapPath(fileImport_value), "Sheet1", true);
            if (excelDataTable == null)
            {
                return Json(new { code = (int)ReturnStatusCode.Fail, msg = "无上传数据" });
            }
            if (excelDataTable.Rows.Count < 1)
            {
                return Json(new { code = (int)ReturnStatusCode.Fail, msg = "无上传数据" });
            }
            //定义列表
            List<Sys_UserranksInfo> entitys = new List<Sys_UserranksInfo>();
            Sys_UserranksInfo entity;
            int iRow = 0;
            foreach (System.Data.DataRow dataRow in excelDataTable.Rows)
            {
                iRow++;
                #region 验证基本数据
                entity = new Sys_UserranksInfo();
                entity.id = 0; // rank ids are int (sys_users.userrid): the database assigns them
                // There are eleven columns by position: 0 system, 1 title, 2 subtitle, 3 avatar, 4
                // creditslower, 5 creditsupper, 6 limitdays, 7 moneylower, 8 moneysupper, 9
                // moneybuy, 10 creditsbuy.
                entity.system = ObjectHelper.ObjectToInt(dataRow[0]);
                entity.title = ObjectHelper.ObjectToString(dataRow[1]);
                entity.subtitle = ObjectHelper.ObjectToString(dataRow[2]);
                entity.avatar = ObjectHelper.ObjectToString(dataRow[3]);
                entity.creditslower = ObjectHelper.ObjectToInt(dataRow[4]);
                entity.creditsupper = ObjectHelper.ObjectToInt(dataRow[5]);
                entity.limitdays = ObjectHelper.ObjectToInt(dataRow[6]);
                entity.moneylower = ObjectHelper.ObjectToDecimal(dataRow[7], 0);
                entity.moneysupper = ObjectHelper.ObjectToDecimal(dataRow[8], 0);
                entity.moneybuy = ObjectHelper.ObjectToDecimal(dataRow[9], 0);
                entity.creditsbuy = ObjectHelper.ObjectToDecimal(dataRow[10], 0);
                entitys.Add(entity);
                #endregion
            }
            // As in the user import, the whole batch goes into a single InsertByList call and gets
            // one success or fail answer.
            if (entitys.Count > 0 && Sys_Userranks.InsertByList(entitys))
            {
                return Json(new { code = (int)ReturnStatusCode.Success, msg = "sucess" });
            }
            else
            {
                return Json(new { code = ReturnStatusCode.ApiError, msg = "fail" });
            }
        }
        #endregion
        #region 创建数据
        {
            Sys_UserranksInfo entity = new Sys_UserranksInfo();
            entity.id = 0; // rank ids are int (sys_users.userrid): the database assigns them
            entity.system = WebHelper.GetFormInt("system");
            entity.title = WebHelper.GetFormString("title");
            entity.subtitle = WebHelper.GetFormString("subtitle");
            entity.avatar = WebHelper.GetFormString("avatar");
            entity.creditslower = WebHelper.GetFormInt("creditslower");
            entity.creditsupper = WebHelper.GetFormInt("creditsupper");
            entity.limitdays = WebHelper.GetFormInt("limitdays");
            entity.moneylower = WebHelper.GetFormDecimal("moneylower");
            entity.moneysupper = WebHelper.GetFormDecimal("moneysupper");
            entity.moneybuy = WebHelper.GetFormDecimal("moneybuy");
            entity.creditsbuy = WebHelper.GetFormDecimal("creditsbuy");
            #region 验证
            // A title is required only when a rank is created. The edit path checks lengths only,
            // so there an empty title is accepted.
            if (string.IsNullOrEmpty(entity.title))
            {
                return Json(new { code = (int)ReturnStatusCode.Fail, msg = "不能为空" });
            }
            // title, subtitle and avatar are each limited to 200 characters. For example, a
            // 201-character subtitle returns "字符超出" and nothing is inserted.
            if (entity.title.Length > 200 || entity.subtitle.Length > 200 || entity.avatar.Length > 200)
            {
                return Json(new { code = (int)ReturnStatusCode.Fail, msg = "字符超出" });
            }
            #endregion
            // Any Insert result above 0 counts as success. A result of 0 or below returns "添加失败".
            if (Sys_Userranks.Insert(entity) > 0)
            {
                return Json(new { code = (int)ReturnStatusCode.Success, msg = "添加成功" });
            }
            else
            {
                return Json(new { code = (int)ReturnStatusCode.Fail, msg = "添加失败" });
            }
        }
        #endregion
    }
    #endregion

    #region 系统会员等级 - 编辑
    /// <summary>
    /// Loads the rank in the same way as sys_userranksInfo, and passes it to the edit view instead
    /// of the info view.
    /// </summary>
    public ActionResult sys_userranksEdit(long id = -1)
    {
        if (id < 1)
        {
            return PromptView("ID不存在");
        }
        Sys_UserranksInfo entity_userranks = Sys_Userranks.GetById(id);
        if (entity_userranks == null)
        {
            return PromptView("信息不存在");
        }
        return View(entity_userranks);
    }
    #endregion
    #region 系统会员等级 - 编辑
    /// <summary>
    /// The "fileImport" branch matches the one in the add action. It inserts new ranks with id 0
    /// and does not update existing ones. Any other pageAction edits one rank.
    /// </summary>
    [HttpPost]
    public ActionResult sys_userranksEdit(string pageAction = "")
    {
        #region 操作
        if (pageAction == "fileImport")
        {
            string fileImport_value = WebHelper.GetFormString("fileimport_value");
            if (string.IsNullOrEmpty(fileImport_value) || FileHelper.FileExists(FileHelper.GetMapPath(fileImport_value)) == false)
            {
                return Json(new { code = 101, msg = "文件不存在" });
            }
            //读取Excel
            System.Data.DataTable excelDataTable = FileOfficeHelper.ReadExcelToDataTable(FileHelper.GetMapPath(fileImport_value), "Sheet1", true);
            if (excelDataTable == null)
            {
                return Json(new { code = (int)ReturnStatusCode.Fail, msg = "无上传数据" });
            }
            if (excelDataTable.Rows.Count < 1)
            {
                return Json(new { code = (int)ReturnStatusCode.Fail, msg = "无上传数据" });
            }
            //定义列表
            List<Sys_UserranksInfo> entitys = new List<Sys_UserranksInfo>();
            Sys_UserranksInfo entity;
            int iRow = 0;
            foreach (System.Data.DataRow dataRow in excelDataTable.Rows)
            {
                iRow++;
                #region 验证基本数据
                entity = new Sys_UserranksInfo();
                entity.id = 0; // rank ids are int (sys_users.userrid): the database assigns them
                entity.system = ObjectHelper.ObjectToInt(dataRow[0]);
                entity.title = ObjectHelper.ObjectToString(dataRow[1]);
                entity.subtitle = ObjectHelper.ObjectToString(dataRow[2]);
                entity.avatar = ObjectHelper.ObjectToString(dataRow[3]);
                entity.creditslower = ObjectHelper.ObjectToInt(dataRow[4]);
                entity.creditsupper = ObjectHelper.ObjectToInt(dataRow[5]);
                entity.limitdays = ObjectHelper.ObjectToInt(dataRow[6]);
                entity.moneylower = ObjectHelper.ObjectToDecimal(dataRow[7], 0);
                entity.moneysupper = ObjectHelper.ObjectToDecimal(dataRow[8], 0);
                entity.moneybuy = ObjectHelper.ObjectToDecimal(dataRow[9], 0);
                entity.creditsbuy = ObjectHelper.ObjectToDecimal(dataRow[10], 0);
                entitys.Add(entity);
                #endregion
            }
            if (entitys.Count > 0 && Sys_Userranks.InsertByList(entitys))
            {
                return Json(new { code = (int)ReturnStatusCode.Success, msg = "sucess" });
            }
            else
            {
                return Json(new { code = ReturnStatusCode.ApiError, msg = "fail" });
            }
        }
        #endregion
        #region 编辑数据
        {
            Sys_UserranksInfo entity = new Sys_UserranksInfo();
            // The id is read from the form as an int and is only used to load the stored rank.
            entity.id = WebHelper.GetFormInt("id");
            // The empty entity built above is replaced by the stored row. Only the eleven fields
            // assigned below change, and all other columns keep their stored values. If no row is
            // found, the method returns ApiError JSON and does not update anything.
            entity = Sys_Userranks.GetById(entity.id);
            if (entity == null)
            {
                return Json(new { code = ReturnStatusCode.ApiError, msg = "数据不存在" });
            }
            entity.system = WebHelper.GetFormInt("system");
            entity.title = WebHelper.GetFormString("title");
            entity.subtitle = WebHelper.GetFormString("subtitle");
            entity.avatar = WebHelper.GetFormString("avatar");
            entity.creditslower = WebHelper.GetFormInt("creditslower");
            entity.creditsupper = WebHelper.GetFormInt("creditsupper");
            entity.limitdays = WebHelper.GetFormInt("limitdays");
            entity.moneylower = WebHelper.GetFormDecimal("moneylower");
            entity.moneysupper = WebHelper.GetFormDecimal("moneysupper");
            entity.moneybuy = WebHelper.GetFormDecimal("moneybuy");
            entity.creditsbuy = WebHelper.GetFormDecimal("creditsbuy");
            #region 验证
            // This uses the same 200-character limits as creation, without the empty-title check.
            if (entity.title.Length > 200 || entity.subtitle.Length > 200 || entity.avatar.Length > 200)
            {
                return Json(new { code = (int)ReturnStatusCode.Fail, msg = "字符超出" });
            }
            #endregion
            // As in the user edit, the result of Update is shown through PromptView, while errors
            // earlier in this method return JSON.
            if (Sys_Userranks.Update(entity))
            {
                return PromptView("编辑成功", (int)ReturnStatusCode.Success);
            }
            else
            {
                return PromptView("编辑失败", (int)ReturnStatusCode.Fail);
            }
        }
        #endregion
    }
    #endregion

    #region 系统会员等级 - 删除
    /// <summary>
    /// Like the user delete, this requires a POST with an anti-forgery token and rejects ids below
    /// 1 before DelById runs.
    /// </summary>
    [HttpPost, ValidateAntiForgeryToken]
    public ActionResult sys_userranksDel(long id = -1)
    {
        if (id < 1)
        {
            return PromptView("ID不存在", (int)ReturnStatusCode.Fail);
        }
        if (Sys_Userranks.DelById(id))
        {
            return PromptView("删除成功", (int)ReturnStatusCode.Success);
        }
        else
        {
            return PromptView("删除失败", (int)ReturnStatusCode.Fail);
        }
    }
    #endregion

    #region 系统会员等级列表
    /// <summary>
    /// This follows the same GET view and POST "getpage" JSON pattern as the user list.
    /// </summary>
    public ActionResult sys_userranksList(string pageAction = "")
    {
        if (WebHelper.IsPost())
        {
            if (pageAction == "getpage")
            {
                PageListInfo pageListInfo = new PageListInfo();
                pageListInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                pageListInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
                //查询语句where字段的集合
                pageListInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                // Unlike the user list, this query filters only by keyword and also sets
                // pageSource before calling GetPageList.
                pageListInfo.pageSource = "sys_userranksList";
                //查询数据
                pageListInfo = Sys_Userranks.GetPageList(pageListInfo);
                // count is the ret_AllCount and data the ret_Table of the PageListInfo returned by
                // GetPageList.
                return Json(new
                {
                    code = (int)ReturnStatusCode.Success,
                    msg = "sucesss",
                    count = pageListInfo.ret_AllCount,
                    data = pageListInfo.ret_Table
                });
            }
            else
            {
                return Json(new { code = (int)ReturnStatusCode.ApiError, msg = "未知错误" });
            }
        }
        else
        {
            return View();
        }
    }
    #endregion


    #region 数据加载
    private void Load(int regionId)
    {
    }
    #endregion
}
