/*
 * Serves the admin screens for organizations, role-user links, admin operation logs, the side menu
 * and admin roles. Most screens pair a GET action that renders a view with a POST handler on the
 * same name; list actions instead test WebHelper.IsPost inside one method. POST requests are
 * routed by a pageAction or action form value. Paged lookups all follow one path: a PageListInfo
 * is filled with page index, page size and filter keys, a service's paging method returns it with
 * ret_AllCount and ret_Table set, and those become the total and data of a JSON reply. Form saves
 * build a model from form fields, call the matching service's Insert or Update, and report the
 * result by JSON or PromptView.
 */
using Microsoft.AspNetCore.Mvc;
using Ralvovo.Core;
using Ralvovo.Factory.Tools;
using Ralvovo.Model;
using static Ralvovo.Model.GlobalVariable;
using Ralvovo.Services;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Ralvovo.Web.Areas.Admin.Controllers
{
    /// <summary>
    /// Desc：管理员接口
    /// </summary>
    public partial class AuthorityController : Ralvovo.Web.Framework.BaseAdminController
    {
        #region 组织管理
        /// <summary>
        /// 删除指定ID的组织（Del）
        /// </summary>
        /// <param name="id">要删除的组织ID</param>
        /// <returns></returns>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult sys_userorganizeDel(long id = -1)
        {
            // An id of 0 or less, including the -1 default used when the request carries no id, is
            // rejected before any delete is attempted.
            if (id < 1)
            {
                return PromptView("ID不存在", (int)ReturnStatusCode.fail);
            }
            // DelById reports success as a bool, and that bool alone picks the success or fail
            // prompt.
            if (Sys_Userorganize.DelById(id))
            {
                return PromptView("删除成功", (int)ReturnStatusCode.success);
            }
            else
            {
                return PromptView("删除失败", (int)ReturnStatusCode.fail);
            }
        }
        /// <summary>
        /// 组织管理列表（List）
        /// </summary>
        /// <param name="pageAction">页面行为</param>
        /// <returns></returns>
        public ActionResult sys_userorganizeList(string pageAction = "")
        {
            // One action serves both verbs: a GET renders the list page, and a POST returns data
            // for that page's grid.
            if (WebHelper.IsPost())
            {
                // Only "getpage" is handled; any other POST value falls through to the error JSON
                // below.
                if (pageAction == "getpage")
                {
                    #region  获取XML数据
                    PageListInfo pageSqlInfo = new PageListInfo();
                    // Paging defaults to page 1 with 20 rows when the form omits pageIndex or
                    // pageSize.
                    pageSqlInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                    pageSqlInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
                    pageSqlInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                    // pageSource is set before the call and passed into GetPageList with the
                    // paging and keyword values.
                    pageSqlInfo.pageSource = "sys_userorganizeList";
                    // GetPageList returns the PageListInfo with ret_AllCount (total matching rows)
                    // and ret_Table (the current page's rows) filled in, and these feed total and
                    // data in the reply.
                    pageSqlInfo = Sys_Userorganize.GetPageList(pageSqlInfo);
                    var retObj = new
                    {
                        state = (int)ReturnStatusCode.success,
                        message = "sucesss",
                        total = pageSqlInfo.ret_AllCount,
                        data = pageSqlInfo.ret_Table
                    };
                    pageSqlInfo = null;
                    return Json(retObj);
                    #endregion
                }
                return Json(new
                {
                    state = (int)ReturnStatusCode.error,
                    message = "未知错误"
                });
            }
            return View();
        }
        #endregion
        #region 权限角色用户关系
        /// <summary>
        /// 根据 ID 获取权限角色用户关系详情（Info）
        /// </summary>
        /// <param name="id">权限角色用户关系ID</param>
        /// <returns></returns>
        public ActionResult sys_adminroleuserInfo(long id = -1)
        {
            // Ids below 1 get a prompt instead of a lookup, so GetById is never called with the -1
            // default.
            if (id < 1)
            {
                return PromptView("ID不存在");
            }
            // GetById returns null for an unknown id, which is handled just below.
            Sys_AdminroleuserInfo model = Sys_Adminroleuser.GetById(id);
            if (model == null)
            {
                return PromptView("信息不存在");
            }
            return View(model);
        }
        /// <summary>
        /// 权限角色用户关系添加表单（FormAdd）
        /// </summary>
        /// <param name="viewAction"></param>
        /// <returns></returns>
        public ActionResult sys_adminroleuserAdd(string viewAction = "formAdd")
        {
            // viewAction "fileImport" switches to the import view and skips Load; every other
            // value, including the default "formAdd", runs Load and shows the normal add form.
            if (viewAction == "fileImport")
            {
                return View("sys_adminroleuserImport");
            }
            else
            {
            Load();
            return View();
            }
        }
        /// <summary>
        /// 权限角色用户关系添加表单（FormAdd）
        /// </summary>
        /// <param name="pageAction">页面行为</param>
        /// <param name="pageObj">页面表单JSON</param>
        /// <returns></returns>
        [HttpPost]
        public ActionResult sys_adminroleuserAdd(string pageAction = "add", string pageObj = "")
        {
            // The add form's picker dialogs post back to this same action; "getuidpage" returns a
            // page of users from Sys_Userdetails.GetAdminPageList and returns before any record is
            // built.
            if (pageAction == "getuidpage")
            {
                PageListInfo pageSqlInfo = new PageListInfo();
                pageSqlInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                pageSqlInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
                pageSqlInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                pageSqlInfo = Sys_Userdetails.GetAdminPageList(pageSqlInfo);
                var retObj = new
                {
                    state = (int)ReturnStatusCode.success,
                    message = "sucesss",
                    total = pageSqlInfo.ret_AllCount,
                    data = pageSqlInfo.ret_Table
                };
                pageSqlInfo = null;
                return Json(retObj);
        }
            // "getroleidpage" pages roles for the role picker, and unlike the list screens sets no
            // pageSource.
            if (pageAction == "getroleidpage")
        {
                PageListInfo pageSqlInfo = new PageListInfo();
                pageSqlInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                pageSqlInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
                pageSqlInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                pageSqlInfo = Sys_Adminrole.GetPageList(pageSqlInfo);
                var retObj = new
                {
                    state = (int)ReturnStatusCode.success,
                    message = "sucesss",
                    total = pageSqlInfo.ret_AllCount,
                    data = pageSqlInfo.ret_Table
                };
                pageSqlInfo = null;
                return Json(retObj);
            }

            // Any other pageAction value, including the default "add", falls through to create a
            // new link from the submitted uid, roleid and sort.
            Sys_AdminroleuserInfo model = new Sys_AdminroleuserInfo();
            // The new row's id is produced by RandomHelper.GetId, not taken from the form.
            model.id = RandomHelper.GetId();
            model.uid = WebHelper.GetFormLong("uid");
            model.roleid = WebHelper.GetFormLong("roleid");
            model.sort = WebHelper.GetFormInt("sort");
            // addtime and adduid record when and by which signed-in admin the link was made.
            model.addtime = DateTime.Now;
            model.adduid = WorkContext.Uid;
            //检查关系
            if( Sys_Adminroleuser.GetCountByUidAndRoleid(model.uid, model.roleid) > 0)
            {
                // When a row with the same uid and roleid already exists, the count check above
                // returns a tips state and no insert is attempted.
                return Json(new
                {
                    state = (int)ReturnStatusCode.tips,
                    message = "重复添加"
                });
            }
            // Insert returns a row count, and any value above 0 counts as success.
            if (Sys_Adminroleuser.Insert(model) > 0)
        {
                return Json(new
                {
                    state = (int)ReturnStatusCode.success,
                    message = "添加成功"
                });
            }
            else
            {
                return Json(new
                {
                    state = (int)ReturnStatusCode.fail,
                    message = "添加失败"
                });
            }
        }
        /// <summary>
        /// 权限角色用户关系编辑表单（FormEdit）
        /// </summary>
        /// <param name="id">权限角色用户关系ID</param>
        /// <returns></returns>
        public ActionResult sys_adminroleuserEdit(long id = -1)
        {
            if (id < 1)
            {
                return PromptView("ID不存在");
            }
            // The edit form loads the full record through GetFullById, a different model from the
            // one the info page reads through GetById.
            Sys_AdminroleuserFullInfo model = Sys_Adminroleuser.GetFullById(id);
            if (model == null)
            {
                return PromptView("信息不存在");
            }
            return View(model);
        }
        /// <summary>
        /// 权限角色用户关系编辑表单（FormEdit）
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public ActionResult sys_adminroleuserEdit(string pageAction = "")
        {

            // The edit form reuses the same picker lookups as the add form, with identical paging
            // defaults and data sources.
            if (pageAction == "getuidpage")
            {
                PageListInfo pageSqlInfo = new PageListInfo();
                pageSqlInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                pageSqlInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
                pageSqlInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                pageSqlInfo = Sys_Userdetails.GetAdminPageList(pageSqlInfo);
                var retObj = new
                {
                    state = (int)ReturnStatusCode.success,
                    message = "sucesss",
                    total = pageSqlInfo.ret_AllCount,
                    data = pageSqlInfo.ret_Table
                };
                pageSqlInfo = null;
                return Json(retObj);
            }
            if (pageAction == "getroleidpage")
            {
                PageListInfo pageSqlInfo = new PageListInfo();
                pageSqlInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                pageSqlInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
                pageSqlInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                pageSqlInfo = Sys_Adminrole.GetPageList(pageSqlInfo);
                var retObj = new
                {
                    state = (int)ReturnStatusCode.success,
                    message = "sucesss",
                    total = pageSqlInfo.ret_AllCount,
                    data = pageSqlInfo.ret_Table
                };
                pageSqlInfo = null;
                return Json(retObj);
            }

            Sys_AdminroleuserInfo model = new Sys_AdminroleuserInfo();
            // Only the id comes from the form here, because the object is replaced at once by the
            // stored record, so fields not set below keep their stored values.
            model.id = WebHelper.GetFormLong("id");
            model = Sys_Adminroleuser.GetById(model.id);
            // A missing or unknown id gives a fail JSON reply rather than a prompt page.
            if(model == null)
            {
                return Json(new
                {
                    state = (int)ReturnStatusCode.fail,
                    message = "数据不存在"
                });
            }
            model.uid = WebHelper.GetFormLong("uid");
            model.roleid = WebHelper.GetFormLong("roleid");
            model.sort = WebHelper.GetFormInt("sort");
            // addtime and adduid are overwritten on every edit, so after an update they show the
            // last edit and its editor, not the creation.
            model.addtime = DateTime.Now;
            model.adduid = WorkContext.Uid;
            //检查关系
            if (Sys_Adminroleuser.GetCountByUidAndRoleid(model.id,model.uid, model.roleid) > 0)
            {
                // The duplicate count here is also passed the edited row's id; when it finds a
                // match, a tips state stops the update.
                return Json(new
                {
                    state = (int)ReturnStatusCode.tips,
                    message = "重复添加"
                });
            }
            // Unlike the JSON replies above, the update's outcome is returned through PromptView,
            // so this handler can answer in either form.
            if (Sys_Adminroleuser.Update(model))
            {
                return PromptView("编辑成功", (int)ReturnStatusCode.success);
            }
            else
            {
                return PromptView("编辑失败", (int)ReturnStatusCode.fail);
            }
        }
        /// <summary>
        /// 删除指定ID的权限角色用户关系（Del）
        /// </summary>
        /// <param name="id">要删除的权限角色用户关系ID</param>
        /// <returns></returns>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult sys_adminroleuserDel(long id = -1)
        {
            // Same guard as the organization delete: ids below 1 never reach DelById.
            if (id < 1)
            {
                return PromptView("ID不存在", (int)ReturnStatusCode.fail);
            }
            if (Sys_Adminroleuser.DelById(id))
            {
                return PromptView("删除成功", (int)ReturnStatusCode.success);
            }
            else
            {
                return PromptView("删除失败", (int)ReturnStatusCode.fail);
            }
        }
        /// <summary>
        /// 权限角色用户关系列表（List）
        /// </summary>
        /// <param name="pageAction">页面行为</param>
        /// <returns></returns>
        public ActionResult sys_adminroleuserList(string pageAction = "")
        {
            if (WebHelper.IsPost())
            {
                // The grid's POST with "getpage" returns one page of role-user links filtered by
                // keyword.
                if (pageAction == "getpage")
                {
                    #region  获取XML数据
                    PageListInfo pageSqlInfo = new PageListInfo();
                    pageSqlInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                    pageSqlInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
                    pageSqlInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                    pageSqlInfo.pageSource = "sys_adminroleuserList";
                    // pageSource "sys_adminroleuserList" goes to GetPageList along with the paging
                    // and keyword values.
                    pageSqlInfo = Sys_Adminroleuser.GetPageList(pageSqlInfo);
                    var retObj = new
                    {
                        state = (int)ReturnStatusCode.success,
                        message = "sucesss",
                        total = pageSqlInfo.ret_AllCount,
                        data = pageSqlInfo.ret_Table
                    };
                    pageSqlInfo = null;
                    return Json(retObj);
                    #endregion
                }
                return Json(new
                {
                    state = (int)ReturnStatusCode.error,
                    message = "未知错误"
                });
            }
            return View();
        }
        #endregion
        #region 管理员操作日志

        /// <summary>
        /// 删除管理员操作日志
        /// </summary>
        /// <returns></returns>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult sys_adminoperatelogsDel(Int32[] logIdList)
        {
            //删除日志记录
            Sys_Adminoperatelogs.DeleteAdminOperateLogById(logIdList);
            //记录日志
            AddAdminOperateLog("删除管理员操作日志", "删除管理员操作日志,日志ID为:" + CommonHelper.IntArrayToString(logIdList));
            // After DeleteAdminOperateLogById, the deletion itself is written to the operation log
            // with the ids joined by CommonHelper.IntArrayToString, and the success prompt is
            // returned whatever the delete call did.
            return PromptView("管理员操作日志删除成功", (int)ReturnStatusCode.success);
        }
        /// <summary>
        /// 操作日志列表
        /// </summary>
        /// <param name="pageAction">页面行为</param>
        /// <returns></returns>
        public ActionResult sys_adminoperatelogsList(string pageAction = "")
        {
            if (WebHelper.IsPost())
            {
                // The log grid posts "getpage" with a keyword, a date range and an admin uid as
                // filters.
                if (pageAction == "getpage")
        {
                    #region  获取XML数据
                    PageListInfo pageSqlInfo = new PageListInfo();
                    pageSqlInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                    pageSqlInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
                    pageSqlInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                    // StartTime falls back to 1970-01-01 when it is empty or cannot be parsed, so
                    // whereKey always holds a DateTime and never a raw string.
                    pageSqlInfo.whereKey["startTime"] = ObjectHelper.ObjectToDateTime(WebHelper.GetFormString("StartTime", ""), Convert.ToDateTime("1970-01-01"));
                    // EndTime uses the same 1970-01-01 fallback, for example an empty EndTime
                    // field yields 1970-01-01 00:00:00.
                    pageSqlInfo.whereKey["endTime"] = ObjectHelper.ObjectToDateTime(WebHelper.GetFormString("EndTime", ""), Convert.ToDateTime("1970-01-01"));
                    // uid defaults to 0 when the form has no uid value.
                    pageSqlInfo.whereKey["uid"] = WebHelper.GetFormLong("uid", 0);
                    pageSqlInfo = Sys_Adminoperatelogs.GetPageList(pageSqlInfo);
                    var retObj = new
                    {
                        state = (int)ReturnStatusCode.success,
                        message = "sucesss",
                        total = pageSqlInfo.ret_AllCount,
                        data = pageSqlInfo.ret_Table
                    };
                    pageSqlInfo = null;
                    return Json(retObj);
                    #endregion
                }
                else if (pageAction == "getPageAdmin")
                {
                    #region  获取XML数据
                    // "getPageAdmin" feeds the admin picker on the log screen, filtering by
                    // searchKey instead of keyword.
                    PageListInfo pageSqlInfo = new PageListInfo();
                    pageSqlInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                    pageSqlInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
                    pageSqlInfo.pageSource = "getAdminSearchList";
                    pageSqlInfo.whereKey["searchKey"] = WebHelper.GetFormString("searchKey", "");
                    // Admins come from Sys_Users.GetAdminPageList with pageSource
                    // "getAdminSearchList"; unlike the branch above, the PageListInfo is not
                    // cleared before returning.
                    pageSqlInfo = Sys_Users.GetAdminPageList(pageSqlInfo);
                    var retObj = new
                    {
                        state = (int)ReturnStatusCode.success,
                        message = "sucesss",
                        total = pageSqlInfo.ret_AllCount,
                        data = pageSqlInfo.ret_Table
                    };
                    return Json(retObj);
                    #endregion
                }
            // Any other pageAction on a POST gets the error JSON.
            return Json(new
            {
                state = (int)ReturnStatusCode.error,
                message = "未知错误"
            });
            }
            return View();
                }
        #endregion 
        #region 后台侧边菜单管理
        /// <summary>
        /// 菜单添加表单（FormAdd）
        /// </summary>
        /// <returns></returns>
        public ActionResult sys_menuAdd()
        {
            // The add form gets every menu's id, name and fatherid, ordered by sort ascending and
            // then id descending, serialized as JSON in ViewData so the view can offer a parent
            // menu.
            ViewData["dtMenu"] = JsonTableHelper.ToJson(ServicesHelper.SelectToTable("sys_menu", "id,name,fatherid", " order by sort asc,id desc "));
            return View();
        }
        /// <summary>
        /// 菜单添加表单（FormAdd）
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        [HttpPost]
        public ActionResult sys_menuAdd(object model)
        {
            // The object parameter is never read; it gives this POST overload a signature distinct
            // from the parameterless GET one, and every value is read from the form.
            Sys_MenuInfo menu = new Sys_MenuInfo();
            menu.id = RandomHelper.GetId();
            menu.name = WebHelper.GetFormString("name");
            menu.adress = WebHelper.GetFormString("adress");
            menu.stylevalue = WebHelper.GetFormString("stylevalue");
            // A missing actionvalue becomes an empty string instead of null before lowercasing, so
            // the stored value is always lowercase.
            menu.actionvalue = (WebHelper.GetFormString("actionvalue") ?? "").ToLower();
            // fatherid 0 marks a top-level menu.
            menu.fatherid = ObjectHelper.ObjectToLong(WebHelper.GetFormString("fatherid"));
            // Depth is derived from the parent: a top-level item gets 0, otherwise the parent's
            // stored levelcount plus 1. For example, a parent at level 1 gives 2, and a parent id
            // with no row makes ObjectToInt fall back to 0, giving 1.
            menu.levelcount = menu.fatherid == 0 ? 0 : ObjectHelper.ObjectToInt(ServicesHelper.SelectObjFild("sys_menu", "levelcount", " and id=" + menu.fatherid.ToString()), 0) + 1;
            menu.sort = WebHelper.GetFormInt("sort");
            // type, islock, iscurrency and isshow default to 0 when the form omits them.
            menu.type = WebHelper.GetFormInt("type", 0);
            menu.islock = WebHelper.GetFormInt("islock", 0);
            menu.iscurrency = WebHelper.GetFormInt("iscurrency", 0);
            menu.isshow = WebHelper.GetFormInt("isshow", 0);
            // DelAdminMenuJsFile is called only after a successful insert; a failed insert leaves
            // the menu script file alone.
            if (Sys_Menu.Insert(menu) > 0)
            {
                Sys_Menu.DelAdminMenuJsFile();
                return PromptView("添加成功", (int)ReturnStatusCode.success);
            }
            else
            {
                return PromptView("添加失败", (int)ReturnStatusCode.fail);
            }
        }
        /// <summary>
        /// 菜单编辑表单（FormEdit）
        /// </summary>
        /// <param name="id">菜单ID</param>
        /// <returns></returns>
        public ActionResult sys_menuEdit(long id = -1)
        {
            if (id < 1)
            {
                // This PromptView overload takes "sys_menuList" as its first argument, ahead of
                // the message.
                return PromptView("sys_menuList", "ID不存在");
            }
            Sys_MenuInfo model = Sys_Menu.GetById(id);
            if (model == null)
            {
                return PromptView("sys_menuList", "信息不存在");
            }
            return View(model);
        }
        /// <summary>
        /// 菜单编辑表单（FormEdit）
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public ActionResult sys_menuEdit()
        {
            string action = WebHelper.GetFormString("action");
            // The list page's inline toggles post "editisshow" or "editislock" with just an id and
            // one flag, and these branches update that single field and return JSON without
            // touching the rest of the menu.
            if (action == "editisshow")
            {
                if (Sys_Menu.UpdateIsshow(WebHelper.GetFormLong("id"), WebHelper.GetFormInt("isshow")))
                {
                    return Json(new
                    {
                        state = (int)ReturnStatusCode.success,
                        message = "sucesss"
                    });
                }
                return Json(new
                {
                    state = (int)ReturnStatusCode.error,
                    message = "fail"
                });
            }
            if (action == "editislock")
            {
                // The islock toggle reports failure with the error state, not fail, the same as
                // the isshow branch.
                if (Sys_Menu.UpdateIslock(WebHelper.GetFormLong("id"), WebHelper.GetFormInt("islock")))
                {
                    return Json(new
                    {
                        state = (int)ReturnStatusCode.success,
                        message = "sucesss"
                    });
                }
                return Json(new
                {
                    state = (int)ReturnStatusCode.error,
                    message = "fail"
                });
            }
            // Without a toggle action, every field is rebuilt from the form, so a field left off
            // the form is saved as its default rather than kept.
            Sys_MenuInfo menu = new Sys_MenuInfo();
            menu.id = ObjectHelper.ObjectToLong(WebHelper.GetFormString("id"));
            menu.name = WebHelper.GetFormString("name");
            menu.adress = WebHelper.GetFormString("adress");
            menu.stylevalue = WebHelper.GetFormString("stylevalue");
            menu.actionvalue = (WebHelper.GetFormString("actionvalue") ?? "").ToLower();
            menu.fatherid = ObjectHelper.ObjectToLong(WebHelper.GetFormString("fatherid"));
            // levelcount is recomputed from the submitted parent, so moving a menu under another
            // parent changes its depth, for example to a parent at level 2 gives 3. The children's
            // stored levels are not touched here.
            menu.levelcount = menu.fatherid == 0 ? 0 : ObjectHelper.ObjectToInt(ServicesHelper.SelectObjFild("sys_menu", "levelcount", " and id=" + menu.fatherid.ToString()), 0) + 1;
            menu.sort = WebHelper.GetFormInt("sort");
            menu.type = WebHelper.GetFormInt("type", 0);
            menu.islock = WebHelper.GetFormInt("islock", 0);
            menu.iscurrency = WebHelper.GetFormInt("iscurrency", 0);
            menu.isshow = WebHelper.GetFormInt("isshow", 0);
            if (Sys_Menu.Update(menu))
            {
                // As with add, the menu script file is deleted only when the update succeeds.
                Sys_Menu.DelAdminMenuJsFile();
                return PromptView("编辑成功", (int)ReturnStatusCode.success);
            }
            else
            {
                return PromptView("编辑失败", (int)ReturnStatusCode.fail);
            }
        }
        /// <summary>
        /// 删除菜单（Del）
        /// </summary>
        /// <param name="listitem">要删除的菜单ID列表</param>
        /// <param name="id">要删除的菜单ID</param>
        /// <returns></returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public JsonResult sys_menuDel(string listitem = "", long id = -1)
        {
            // A non-empty listitem takes priority, so when both listitem and id are sent only the
            // list is deleted.
            if (!string.IsNullOrEmpty(listitem))
            {
                // Each comma-separated entry is trimmed and turned into a long, then the list is
                // joined again; for example " 3, 5" becomes "3,5". The result is used both for the
                // child check and for DelByIds.
                string idList = string.Join(",", listitem.Split(',').Select(item => ObjectHelper.ObjectToLong(item.Trim())));
                // If any menu has a parent among the listed ids, the whole batch is refused, even
                // when that child is also in the list. For example, deleting 3 and its child 5
                // together finds 5's fatherid 3 and deletes nothing.
                if (ServicesHelper.SelectRowCount("sys_menu", " and fatherid in(" + idList + ")") > 0)
                {
                    return Json(new
                    {
                        state = (int)ReturnStatusCode.fail,
                        message = "请先删除子项"
                    });
                }
                if (Sys_Menu.DelByIds(idList))
                {
                    return Json(new
                    {
                        state = (int)ReturnStatusCode.success,
                        message = "删除成功"
                    });
                }
                return Json(new
                {
                    state = (int)ReturnStatusCode.fail,
                    message = "删除失败"
                });
            }
            if (id > 0)
            {
                // A single delete is refused while any menu still has this id as its fatherid, so
                // a tree must be removed from the leaves upward.
                if (ServicesHelper.SelectRowCount("sys_menu", " and fatherid=" + id.ToString()) > 0)
                {
                    return Json(new
                    {
                        state = (int)ReturnStatusCode.fail,
                        message = "请先删除子项"
                    });
                }
                if (Sys_Menu.DelById(id))
                {
                    return Json(new
                    {
                        state = (int)ReturnStatusCode.success,
                        message = "删除成功"
                    });
                }
                return Json(new
                {
                    state = (int)ReturnStatusCode.fail,
                    message = "删除失败"
                });
            }
            // A request with neither a list nor a positive id is reported as a failed delete.
            return Json(new
            {
                state = (int)ReturnStatusCode.fail,
                message = "删除失败"
            });
        }
        /// <summary>
        /// 菜单列表（List）
        /// </summary>
        /// <param name="pageSize"></param>
        /// <param name="pageNumber"></param>
        /// <returns></returns>
        public ActionResult sys_menuList(int pageSize = 20, int pageNumber = 1)
        {
            if (WebHelper.IsPost())
            {
                string action = WebHelper.GetFormString("action");
                // "getdata" returns every menu from Sys_Menu.GetAll in one reply, without paging
                // and without a total.
                if (action == "getdata")
                {
                    return Json(new
                    {
                        state = (int)ReturnStatusCode.success,
                        message = "sucesss",
                        data = Sys_Menu.GetAll()
                    });
                }
                return Json(new
                {
                    state = (int)ReturnStatusCode.error,
                    message = "未知错误"
                });
            }
            return View();
        }
        #endregion
        #region 后台权限角色管理
        /// <summary>
        /// 根据 ID 获取权限角色详情（Info）
        /// </summary>
        /// <param name="id">权限角色ID</param>
        /// <returns></returns>
        public ActionResult sys_adminroleInfo(long id = -1)
        {
            if (id < 1)
            {
                return PromptView("ID不存在");
            }
            // The role info page reads the full role model through GetFullById.
            Sys_AdminroleFullInfo model = Sys_Adminrole.GetFullById(id);
            if (model == null)
            {
                return PromptView("信息不存在");
            }
            return View(model);
        }
        /// <summary>
        /// 权限角色添加表单（FormAdd）
        /// </summary>
        /// <param name="viewAction"></param>
        /// <returns></returns>
        public ActionResult sys_adminroleAdd(string viewAction = "formAdd")
        {
            // As with the role-user add form, "fileImport" shows the import view and every other
            // value runs Load first.
            if (viewAction == "fileImport")
            {
                return View("sys_adminroleImport");
            }
            Load();
            return View();
        }
        /// <summary>
        /// 权限角色添加表单（FormAdd）
        /// </summary>
        /// <param name="pageAction">页面行为</param>
        /// <param name="pageObj">页面表单JSON</param>
        /// <returns></returns>
        [HttpPost]
        public ActionResult sys_adminroleAdd(string pageAction = "add", string pageObj = "")
        {
            // "getgroupidpage" feeds the group picker, paging groups through
            // Sys_Admingroups.GetAdminGroupPage with pageSource "sys_admingroupsList".
            if (pageAction == "getgroupidpage")
            {
                PageListInfo pageSqlInfo = new PageListInfo();
                pageSqlInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                pageSqlInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
                pageSqlInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                pageSqlInfo.pageSource = "sys_admingroupsList";
                pageSqlInfo = Sys_Admingroups.GetAdminGroupPage(pageSqlInfo);
                var retObj = new
                {
                    state = (int)ReturnStatusCode.success,
                    message = "sucesss",
                    total = pageSqlInfo.ret_AllCount,
                    data = pageSqlInfo.ret_Table
                };
                pageSqlInfo = null;
                return Json(retObj);
            }

            // index is passed to RandomHelper.GetId: the role gets GetId(0), and each role-action
            // row gets the value after incrementing, so 1, 2, 3 and so on within this request.
            int index = 0;
            // rolevalues is a comma-separated list of admin action ids selected on the form, read
            // here before the role is saved.
            string rolevalues = WebHelper.GetFormString("rolevalues");
            Sys_AdminroleInfo model = new Sys_AdminroleInfo();
            model.id = RandomHelper.GetId(index);
            model.groupid = WebHelper.GetFormLong("groupid");
            model.name = WebHelper.GetFormString("name");
            model.sort = WebHelper.GetFormInt("sort");
            model.addtime = DateTime.Now;
            model.adduid = WorkContext.Uid;
            // The name is validated after the model is built but before anything is written: it
            // must be non-empty and no longer than 50 characters, so a 51-character name returns
            // the overflow message.
            if (string.IsNullOrEmpty(model.name))
            {
                return Json(new
                {
                    state = (int)ReturnStatusCode.fail,
                    message = "不能为空"
                });
            }
            if (model.name.Length > 50)
            {
                return Json(new
                {
                    state = (int)ReturnStatusCode.fail,
                    message = "字符超出"
                });
            }
            // Role actions are written only after the role row is inserted, because each one
            // stores the new role's id.
            if (Sys_Adminrole.Insert(model) > 0)
            {
                if (!string.IsNullOrEmpty(rolevalues))
                {
                    List<Sys_AdminactionsInfo> actionList = Sys_Adminactions.GetAdminActionList();
                    List<Sys_AdminroleactionInfo> roleActionList = new List<Sys_AdminroleactionInfo>();
                    // Every id in rolevalues is looked up in the full action list from
                    // GetAdminActionList. Ids with no matching action are skipped, and index still
                    // increments for them, so the id sequence can have gaps.
                    foreach (string item in rolevalues.Split(','))
                    {
                        index++;
                        long adminaid = ObjectHelper.ObjectToLong(item);
                        Sys_AdminactionsInfo action = actionList.Find(m => m.adminaid == adminaid);
                        if (action == null)
                        {
                            continue;
                        }
                        Sys_AdminroleactionInfo roleAction = new Sys_AdminroleactionInfo();
                        roleAction.id = RandomHelper.GetId(index);
                        roleAction.roleid = model.id;
                        roleAction.actionid = action.adminaid;
                        // actionvalue joins the action's area, controller and action with "@"; for
                        // example "Admin", "Authority" and "sys_menuList" give
                        // "Admin@Authority@sys_menuList".
                        roleAction.actionvalue = action.area + "@" + action.controller + "@" + action.action;
                        // The link's sort copies the action's displayorder.
                        roleAction.sort = action.displayorder;
                        roleAction.addtime = DateTime.Now;
                        roleAction.adduid = WorkContext.Uid;
                        roleActionList.Add(roleAction);
                    }
                    // InsertByList runs only when at least one id matched, and its result does not
                    // change the reply.
                    if (roleActionList.Count > 0)
                    {
                        Sys_Adminroleaction.InsertByList(roleActionList);
                    }
                }
                // Once the role insert succeeds, success is returned even if no actions were
                // linked.
                return Json(new
                {
                    state = (int)ReturnStatusCode.success,
                    message = "添加成功"
                });
            }
            else
            {
                return Json(new
                {
                    state = (int)ReturnStatusCode.fail,
                    message = "添加失败"
                });
            }
        }
        /// <summary>
        /// 权限角色编辑表单（FormEdit）
        /// </summary>
        /// <param name="id">权限角色ID</param>
        /// <returns></returns>
        public ActionResult sys_adminroleEdit(long id = -1)
        {
            // Like the info page, edit rejects ids below 1 and then loads the full role model,
            // prompting when none exists.
            if (id < 1)
            {
                return PromptView("ID不存在");
            }
            Sys_AdminroleFullInfo model = Sys_Adminrole.GetFullById(id);
            if (model == null)
            {
                return PromptView("信息不存在");
            }
            return View(model);
        }
        #endregion
    }
}
