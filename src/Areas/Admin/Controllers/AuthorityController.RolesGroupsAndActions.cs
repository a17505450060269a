/*
 * Serves the admin pages and JSON endpoints that manage administrator roles, administrator groups,
 * the tree of admin actions that permissions point to, and administrator user accounts. GET
 * handlers fill ViewData and return a view. POST handlers read form fields through WebHelper,
 * check lengths and duplicates, call the matching Services entry, and answer with a JSON object
 * carrying a ReturnStatusCode and message or with a PromptView. The list pages share one pattern:
 * a GET returns the shell view, and a POST naming getpage or getdata returns rows, with a count
 * where paged. Role editing ties these tables together by turning posted action ids into
 * role-action rows whose value joins area, controller and action.
 */
using Microsoft.AspNetCore.Mvc;
using Ralvovo.Core;
using Ralvovo.Model;
using Ralvovo.Web.Admin.Models;
using Ralvovo.Web.Framework;
using System.Data;
using static Ralvovo.Model.GlobalVariable;

namespace Ralvovo.Web.Areas.Admin.Controllers;

public partial class AuthorityController : BaseAdminController
{

    #region  sys_adminrole：系统管理员角色管理

    /// <summary>
    /// Handles two kinds of post. With pageAction getgroupidpage it returns a page of admin groups
    /// for choosing a role's group. Otherwise it saves the role's name, group and sort, then brings
    /// the role's action rows in line with the posted rolevalues list.
    /// </summary>
    [HttpPost]
    public ActionResult sys_adminroleEdit(string pageAction = "") {
        #region 根据用户组取用户组
        // Group lookup branch: page index defaults to 1 and page size to 20 when the form omits
        // them, and the keyword goes into whereKey as the filter for the group page query.
        if (pageAction == "getgroupidpage") {
            PageListInfo pageInfo = new();
            pageInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
            pageInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
            pageInfo.whereKey.Add("keyword", WebHelper.GetFormString("keyword"));
            // The same pageSource tag and GetAdminGroupPage call are used by sys_admingroupsList,
            // so this picker and the group list page run the same query.
            pageInfo.pageSource = "sys_admingroupsList";

            pageInfo = Services.Sys_Admingroups.GetAdminGroupPage(pageInfo);

            var resData = new {
                code = (int)ReturnStatusCode.HandledSuccessfully,
                msg = "sucesss",
                count = pageInfo.ret_AllCount,
                data = pageInfo.ret_Table,
            };
            pageInfo = null;
            return Json(resData);
        }
        #endregion
        // The posted id must name an existing role; an id with no matching role returns
        // RecordNotExist before any other field is read.
        var selEntity = new Sys_AdminroleInfo();
        selEntity.id = WebHelper.GetFormLong("id");
        selEntity = Services.Sys_Adminrole.GetById(selEntity.id);
        if (selEntity == null) {
            return Json(new { code = (int)ReturnStatusCode.RecordNotExist, msg = "角色信息不存在" });
        }

        // rolevalues is the comma-separated list of action ids the role should hold after the
        // save, for example 3,7,9; when it is empty the insert loop below is skipped entirely.
        string roleValues = WebHelper.GetFormString("rolevalues");

        var entity = Services.Sys_Adminrole.GetById(selEntity.id);
        if (entity == null) {
            return Json(new { code = ReturnStatusCode.ExecuteFailed, msg = "数据不存在" });
        }
        // The posted group, name and sort replace the stored values, and addtime and adduid are
        // set to the current time and user on every edit.
        entity.groupid = WebHelper.GetFormLong("groupid");
        entity.name = WebHelper.GetFormString("name");
        entity.sort = WebHelper.GetFormInt("sort");
        entity.addtime = DateTime.Now;
        entity.adduid = WorkContext.Uid;

        #region 验证
        // Only the name is length-checked here; a name of 51 characters or more is refused before
        // anything is written.
        if (entity.name.Length > 50) {
            return Json(new { code = (int)ReturnStatusCode.ExecuteFailed, msg = "字符超出" });
        }

        #endregion


        #region 事物操作： 数据插入到执行表 与 角色权限对应表
        // Both lists are loaded once so the loop can match ids in memory: the full action table
        // resolves new ids, and the role's current rows show which ids it already has.
        var sel_actionList = Services.Sys_Adminactions.GetAdminActionList();
        var old_roleactionList = Services.Sys_Adminroleaction.GetByRoleid(entity.id);
        var ins_roleactionList = new List<Sys_AdminroleactionInfo>();
        int curNum = 0;
        if (!string.IsNullOrEmpty(roleValues)) {
            Sys_AdminroleactionInfo roleAction;
            // Worked case: with rolevalues 3,7,9 and existing rows for actions 3 and 5, id 3 is
            // found and skipped, while 7 and 9 become new rows if the action table holds them; 5
            // is left for the delete step after the update.
            foreach (var id in roleValues.Split(',')) {
                long adminaid = ObjectHelper.ObjectToLong(id);
                roleAction = old_roleactionList.Find(m => m.actionid == adminaid);
                if (roleAction == null) {//roleAction为null：角色权限对应表差异项
                    // curNum rises for each id the role lacks, before the action lookup, so an id
                    // skipped as unknown still advances it; the counter is passed to
                    // RandomHelper.GetId for each new row's id.
                    curNum++;
                    Sys_AdminactionsInfo action = sel_actionList.Find(m => m.adminaid == adminaid);
                    // Ids not in the action list are skipped, as on add.
                    if (action == null) continue;
                    roleAction = new Sys_AdminroleactionInfo();
                    roleAction.id = RandomHelper.GetId(curNum);
                    roleAction.roleid = entity.id;
                    roleAction.actionid = action.adminaid;
                    // actionvalue joins the action's area, controller and action with @, so admin,
                    // authority and sys_adminrolelist give admin@authority@sys_adminrolelist; the
                    // row's sort copies the action's displayorder.
                    roleAction.actionvalue = action.area + "@" + action.controller + "@" + action.action;
                    roleAction.sort = action.displayorder;
                    roleAction.addtime = DateTime.Now;
                    roleAction.adduid = WorkContext.Uid;
                    ins_roleactionList.Add(roleAction);
                }
            }
        }

        // The role update runs first, and the delete and insert of role-action rows are reached
        // only when it succeeds, so a failed update leaves the permission rows as they were.
        if (Services.Sys_Adminrole.Update(entity)) {
            #region 删除现有权限中，在插入中无的
            /**
             * a. 当前权限 'aaa','bbb','ccc'
             * b. 插入权限 'ccc','fff','ddd','eee'
             * c. 实际    删除权限中 值为aaa和bbb的，添加权限中的 'fff','ddd','eee'
             */
            var roleActionIds = string.IsNullOrEmpty(roleValues) ? roleValues : string.Join(",", roleValues.Split(',').Select(m => ObjectHelper.ObjectToLong(m)));
            // roleActionIds is rebuilt from each posted piece converted to a long, so the text
            // handed to the delete holds only numbers joined by commas; in the 3,7,9 case the row
            // for action 5 goes. An empty rolevalues is passed on as the empty string.
            Services.Sys_Adminroleaction.DelByNoActionidsAndRoleid(entity.id, roleActionIds);
            #endregion
            // The insert is skipped when every posted id already had a row or was not in the
            // action table.
            if (ins_roleactionList.Count > 0) {
                Services.Sys_Adminroleaction.InsertByList(ins_roleactionList);
            }
            return PromptView("编辑成功", (int)ReturnStatusCode.HandledSuccessfully);
        }
        else {
            return PromptView("编辑失败", (int)ReturnStatusCode.ExecuteFailed);
        }
        #endregion
    }

    /// <summary>
    /// Deletes one role by id; ids below 1, including the -1 default when none is posted, are
    /// refused before the service is called, and the antiforgery attribute requires a valid token
    /// on the request.
    /// </summary>
    [HttpPost, ValidateAntiForgeryToken]
    public ActionResult sys_adminroleDel(long id = -1)
    {
        if (id < 1)
        {
            return PromptView("ID不存在", (int)ReturnStatusCode.ExecuteFailed);
        }
        if (Services.Sys_Adminrole.DelById(id))
        {
            return PromptView("删除成功", (int)ReturnStatusCode.HandledSuccessfully);
        }
        else
        {
            return PromptView("删除失败", (int)ReturnStatusCode.ExecuteFailed);
        }
    }

    /// <summary>
    /// GET returns the list shell. A POST with pageAction getpage returns one page of roles
    /// filtered by keyword, with the same paging defaults as the group picker, and any other POST
    /// gets UnknownException.
    /// </summary>
    public ActionResult sys_adminroleList(string pageAction = "") {
        if (WebHelper.IsPost()) {
            if (pageAction == "getpage") {
                PageListInfo pageInfo = new();
                pageInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                pageInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
                pageInfo.whereKey.Add("keyword", WebHelper.GetFormString("keyword"));
                pageInfo.pageSource = "sys_adminroleList";
                pageInfo = Services.Sys_Adminrole.GetPageList(pageInfo);

                var resData = new {
                    code = (int)ReturnStatusCode.HandledSuccessfully,
                    msg = "sucesss",
                    count = pageInfo.ret_AllCount,
                    data = pageInfo.ret_Table,
                };
                pageInfo = null;
                return Json(resData);
            }
            #region json提示
            return Json(new { code = (int)ReturnStatusCode.UnknownException, msg = "未知错误" });
            #endregion
        }
        else {
            return View();
        }
    }
    #endregion

    #region  sys_admingroups：系统管理员组管理

    /// <summary>
    /// 列表页面
    /// </summary>
    public ActionResult sys_admingroupsList()
    {
        // Here the page action is taken from the posted action field, and only paging fields are
        // sent, with no keyword filter.
        if (WebHelper.IsPost()) {
            var pageAction = WebHelper.GetFormString("action");
            if (pageAction == "getpage") {
                PageListInfo pageInfo = new();
                pageInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                pageInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
                pageInfo.pageSource = "sys_admingroupsList";
                pageInfo = Services.Sys_Admingroups.GetAdminGroupPage(pageInfo);
                return Json(new { code = (int)ReturnStatusCode.HandledSuccessfully, msg = "sucesss", count = pageInfo.ret_AllCount, data = pageInfo.ret_Table });
            }
            #region json提示
            return Json(new { code = (int)ReturnStatusCode.UnknownException, msg = "未知错误" });
            #endregion

        }
        else{
            return View();
        }
    }

    /// <summary>
    /// 新增管理员组
    /// </summary>
    [HttpGet]
    public ActionResult sys_admingroupsAdd()
    {
        // The action tree and the referer cookie reach the view through ViewData, and an empty
        // model backs the new-group form.
        ViewData["adminActionTree"] = Services.Sys_Adminactions.GetTreeNotAction();
        ViewData["referer"] = GetAdminRefererCookie();
        AdminGroupModel model = new AdminGroupModel();

        Load();

        return View(model);
    }

    [HttpPost]
    public ActionResult sys_admingroupsAdd(AdminGroupModel model)
    {
        // A title already used by a group adds an error to ModelState, so IsValid fails and the
        // form is shown again with the posted values; a match is any returned id above 0.
        var selGroupId = Services.Sys_Admingroups.GetAdminGroupIdByTitle(model.AdminGroupTitle);
        if (selGroupId > 0)
        {
            ModelState.AddModelError("AdminGroupTitle", "名称已经存在");
        }

        if (ModelState.IsValid)
        {
            // The selected action names are joined into one string and lowercased before saving;
            // the edit GET splits this string back with StringHelper.SplitString to fill
            // ActionList.
            var add = new Sys_AdmingroupsInfo { title = model.AdminGroupTitle, actionlist = CommonHelper.StringArrayToString(model.ActionList).ToLower() };
            Services.Sys_Admingroups.CreateAdminGroup(add);
            AddAdminOperateLog("添加管理员组", "添加管理员组,管理员组为:" + model.AdminGroupTitle);

            return PromptView("sys_admingroupsList", "管理员组添加成功");
        }
        // On the failure path Load is called again, as in the GET handler, before the posted model
        // is redisplayed.
        Load();

        return View(model);
    }
    /// <summary>
    /// 编辑管理员组
    /// </summary>
    [HttpGet]
    public ActionResult sys_admingroupsEdit(int adminGid = -1)
    {
        ViewData["adminActionTree"] = Services.Sys_Adminactions.GetTreeNotAction();
        ViewData["referer"] = GetAdminRefererCookie();

        // Group ids below 3, which covers 1, 2 and the -1 default, are refused with the built-in
        // group message before any lookup.
        if (adminGid < 3)
        {
            return PromptView("内置管理员组不能修改");
        }
        Sys_AdmingroupsInfo entity = Services.Sys_Admingroups.GetAdminGroupById(adminGid);
        if (entity == null)
        {
            return PromptView("管理员组不存在");
        }
        // The stored actionlist string is split back into the array the model's ActionList holds,
        // so the form opens with the group's current actions selected.
        AdminGroupModel model = new() {
            AdminGroupTitle = entity.title, ActionList = StringHelper.SplitString(entity.actionlist) 
        };
        ViewData["adminGid"] = entity.admingid;

        Load();
        return View(model);
    }

    [HttpPost]
    public ActionResult sys_admingroupsEdit(AdminGroupModel model, int adminGid = -1)
    {
        // The POST repeats the GET's id and existence checks, since a post can arrive without
        // passing through the GET form.
        if (adminGid < 3)
        {
            return PromptView("内置管理员组不能修改");
        }
        Sys_AdmingroupsInfo entity = Services.Sys_Admingroups.GetAdminGroupById(adminGid);
        if (entity == null)
        {
            return PromptView("管理员组不存在");
        }
        var selGroupId = Services.Sys_Admingroups.GetAdminGroupIdByTitle(model.AdminGroupTitle);
        // A title match is a conflict only when it belongs to another group, so saving a group
        // under its own title passes: editing group 5 titled Editors finds id 5 and continues.
        if (selGroupId > 0 && selGroupId != adminGid)
        {
            ModelState.AddModelError("AdminGroupTitle", "名称已经存在");
            // The error is put into ModelState, but the method returns a prompt at once instead of
            // redisplaying the form.
            return PromptView("名称已经存在");
        }

        entity.title = model.AdminGroupTitle;
        // The action list is joined and lowercased the same way as on add, so both handlers store
        // one format.
        entity.actionlist = CommonHelper.StringArrayToString(model.ActionList).ToLower();
        Services.Sys_Admingroups.UpdateAdminGroup(entity);
        AddAdminOperateLog("修改管理员组", "修改管理员组,管理员组ID为:" + adminGid.ToString());

        return PromptView("管理员组修改成功");
    }

    /// <summary>
    /// 删除管理员组
    /// </summary>
    [HttpPost, ValidateAntiForgeryToken]
    public ActionResult sys_admingroupsDel(int adminGid = -1)
    {
        // DeleteAdminGroupById answers with a code: -1 when, per its message, the group still has
        // users, and -2 for a built-in group. Any other value is treated as success and logged.
        var resultCode = Services.Sys_Admingroups.DeleteAdminGroupById(adminGid);
        if (resultCode == -1)
        {
            return PromptView("删除失败请先转移或删除此管理员组下的用户", (int)ReturnStatusCode.ExecuteFailed);
        }
        if (resultCode == -2)
        {
            return PromptView("内置管理员组不能删除", (int)ReturnStatusCode.ExecuteFailed);
        }
        AddAdminOperateLog("删除管理员组", "删除管理员组,管理员组ID为:" + adminGid.ToString());
        return PromptView("管理员组删除成功", (int)ReturnStatusCode.HandledSuccessfully);
    }

    #region 更新组菜单
    /// <summary>
    /// 更新组菜单
    /// </summary>
    /// <returns></returns>
    public ActionResult sys_admingroupsUpdateMenu(int adminGid = -1)
    {
        // Only the -1 default is caught here; any other id goes on to the lookup.
        if (adminGid == -1)
        {
            return PromptView("参数错误", (int)ReturnStatusCode.ExecuteFailed);
        }
        Sys_AdmingroupsInfo model = Services.Sys_Admingroups.GetAdminGroupById(adminGid);
        if (model == null)
        {
            return PromptView("分组不存在", (int)ReturnStatusCode.ExecuteFailed);
        }
        // Group 1 returns success at once, without generating a menu file.
        if (model.admingid == 1)
        {
            return PromptView("更新成功", (int)ReturnStatusCode.HandledSuccessfully);
        }
        // A group other than the super admin group must have a non-empty actionlist; otherwise the
        // not-found message is returned.
        if (model.admingid != Services.Sys_Users.SuperAdminGid && string.IsNullOrEmpty(model.actionlist))
        {
            return PromptView("分组不存在", (int)ReturnStatusCode.ExecuteFailed);
        }
        // The menu file is generated from the group id and its stored actionlist string.
        Services.Sys_Menu.CreateUserGroupMenuJsFile(adminGid, model.actionlist);
        AddAdminOperateLog("更新菜单", "更新菜单,管理员组ID为:" + adminGid.ToString());

        return PromptView("更新成功", (int)ReturnStatusCode.HandledSuccessfully);

    }
    #endregion

    #endregion

    #region  sys_adminactions：系统管理员动作管理

    /// <summary>
    /// 列表页面
    /// </summary>
    public ActionResult sys_adminactionsList(){
        if (WebHelper.IsPost()) {
            string pageAction = WebHelper.GetFormString("action");
            if (pageAction == "getdata") {
                #region json提示
                // getdata returns the whole action list in one response, with no paging and no
                // count.
                return Json(new { code = (int)ReturnStatusCode.HandledSuccessfully, msg = "sucesss", data = Services.Sys_Adminactions.GetAdminActionList() });
                #endregion
            }
            else {
                #region json提示
                return Json(new { code = (int)ReturnStatusCode.UnknownException, msg = "未知错误" });
                #endregion
            }

        }
        else {
            return View();
        }

    }

    public ActionResult sys_adminactionsAdd(){
        ViewData["adminActionTree"] = Services.Sys_Adminactions.GetTreeNotAction();
        ViewData["referer"] = GetAdminRefererCookie();
        // The add page gets the action tree, the referer and the full action list through
        // ViewData.
        ViewData["actionslist"] = Services.Sys_Adminactions.GetAdminActionList();
        Load();
        return View();
    }

    [HttpPost]
    public ActionResult sys_adminactionsAdd(string pageAction = "add", string pageObj = "")
    {
        #region 公共属性
        // Area, controller and action are lowercased on add, and these are the values joined into
        // role actionvalue strings and checked for repeats below.
        var saveEntity = new Sys_AdminactionsInfo();
        saveEntity.adminaid = WebHelper.GetFormLong("adminaid");
        saveEntity.title = WebHelper.GetFormString("title");
        saveEntity.area = WebHelper.GetFormString("area").ToLower();
        saveEntity.controller = WebHelper.GetFormString("controller").ToLower();
        saveEntity.action = WebHelper.GetFormString("action").ToLower();
        saveEntity.parentid = WebHelper.GetFormLong("parentid");
        saveEntity.displayorder = WebHelper.GetFormInt("displayorder");
        // grade is the parent's grade plus one, or 0 when there is no parent or it is not found; a
        // parent at grade 1 gives grade 2.
        saveEntity.grade = 0;
        if (saveEntity.parentid > 0){
            var parentEntity = Services.Sys_Adminactions.GetByAdminaid(saveEntity.parentid);
            if (parentEntity != null){
                saveEntity.grade = parentEntity.grade + 1;
            }
        }
        saveEntity.type = WebHelper.GetFormInt("type");
        #endregion

        #region 验证
        // The title is required, and title, action, area and controller are each limited to 100
        // characters.
        if (string.IsNullOrEmpty(saveEntity.title)){
            return Json(new { code = (int)ReturnStatusCode.ExecuteFailed, msg = "不能为空" });
        }
        if (saveEntity.title.Length > 100 || saveEntity.action.Length > 100 || saveEntity.area.Length > 100 || saveEntity.controller.Length > 100){
            return Json(new { code = (int)ReturnStatusCode.ExecuteFailed, msg = "字符超出" });
        }

        // Only type 2 actions must have a unique area, controller and action triple; other types
        // may repeat one.
        if (saveEntity.type == 2)
        {
            int selResult = Services.Sys_Adminactions.GetCountByAreaControllerAction(saveEntity.area, saveEntity.controller, saveEntity.action);
            if (selResult > 0){
                return Json(new { code = (int)ReturnStatusCode.DataRepetition, msg = "添加重复" });
            }
        }
        #endregion

        var result = Services.Sys_Adminactions.Insert(saveEntity);
        if (result){
            // The operation log records the action as area@controller@action.
            AddAdminOperateLog("添加管理员动作", "添加管理员动作,动作为:" + saveEntity.area + "@" + saveEntity.controller + "@" + saveEntity.action);

            return Json(new { code = (int)ReturnStatusCode.HandledSuccessfully, msg = "添加成功" });
        }
        else{
            return Json(new { code = (int)ReturnStatusCode.ExecuteFailed, msg = "添加失败" });
        }
    }

    public ActionResult sys_adminactionsEdit(int Adminaid = -1)
    {
        ViewData["adminActionTree"] = Services.Sys_Adminactions.GetTreeNotAction();
        ViewData["referer"] = GetAdminRefererCookie();

        #region 验证
        // A bad id or a missing action adds a ModelState error, but the view is still returned,
        // with a null model when the lookup finds nothing.
        if (Adminaid < 1)
        {
            ModelState.AddModelError("AdminactionsList", "ID不存在");
        }
        Sys_AdminactionsInfo model = Services.Sys_Adminactions.GetByAdminaid(Adminaid);
        if (model == null || model.adminaid < 1)
        {
            ModelState.AddModelError("AdminactionsList", "不存在");
        }
        #endregion

        ViewData["actionslist"] = Services.Sys_Adminactions.GetAdminActionList();
        return View(model);
    }

    [HttpPost]
    public ActionResult sys_adminactionsEdit(string pageAction = "")
    {
        #region 编辑
        Sys_AdminactionsInfo saveEntity = new Sys_AdminactionsInfo();
        saveEntity.adminaid = WebHelper.GetFormLong("adminaid");
        // An id below 1 is refused before lookup, and an id with no stored action also returns
        // RecordNotExist.
        if (saveEntity.adminaid < 1)
        {
            return Json(new { code = (int)ReturnStatusCode.RecordNotExist, msg = "参数错误" });
        }
        saveEntity = Services.Sys_Adminactions.GetByAdminaid(saveEntity.adminaid);
        if (saveEntity == null)
        {
            return Json(new { code = (int)ReturnStatusCode.RecordNotExist, msg = "信息不存在" });
        }
        saveEntity.title = WebHelper.GetFormString("title");
        saveEntity.area = WebHelper.GetFormString("area");
        saveEntity.controller = WebHelper.GetFormString("controller");
        saveEntity.action = WebHelper.GetFormString("action");
        saveEntity.parentid = WebHelper.GetFormLong("parentid");
        saveEntity.displayorder = WebHelper.GetFormInt("displayorder");
        // grade is recomputed from the chosen parent, so moving an action from a grade 0 parent to
        // a grade 2 parent takes it from grade 1 to grade 3.
        saveEntity.grade = 0;
        if (saveEntity.parentid > 0)
        {
            Sys_AdminactionsInfo parentEntity = Services.Sys_Adminactions.GetByAdminaid(saveEntity.parentid);
            if (parentEntity != null)
            {
                saveEntity.grade = parentEntity.grade + 1;
            }
        }
        saveEntity.type = WebHelper.GetFormInt("type");
        #endregion

        #region 验证

        if (saveEntity.title.Length > 100 || saveEntity.area.Length > 100 || saveEntity.controller.Length > 100 || saveEntity.action.Length > 100)
        {
            return Json(new { code = (int)ReturnStatusCode.ExecuteFailed, msg = "字符超出" });
        }
        if (saveEntity.type == 2)
        {
            // The duplicate check leaves out this action's own id, so saving an unchanged type 2
            // action does not count itself as a repeat.
            int selResult = Services.Sys_Adminactions.GetCountByAreaControllerActionNotid(saveEntity.area, saveEntity.controller, saveEntity.action, saveEntity.adminaid);
            if (selResult > 0)
            {
                return Json(new { code = (int)ReturnStatusCode.DataRepetition, msg = "添加重复" });
            }
        }

        #endregion

        var result = Services.Sys_Adminactions.Update(saveEntity);
        if (result)
        {
            AddAdminOperateLog("编辑管理员动作", "编辑管理员动作,动作为:" + saveEntity.area + "@" + saveEntity.controller + "@" + saveEntity.action);

            return PromptView("编辑成功", (int)ReturnStatusCode.HandledSuccessfully);
        }
        else
        {
            return PromptView("编辑失败", (int)ReturnStatusCode.ExecuteFailed);
        }
    }

    [HttpPost, ValidateAntiForgeryToken]
    public JsonResult sys_adminactionsDel(string listitem = "", int Adminaid = -1)
    {
        // A non-empty listitem switches to batch delete and Adminaid is ignored; otherwise the
        // single Adminaid is deleted.
        if (!String.IsNullOrEmpty(listitem))
        {//批量

            #region 验证
            if (String.IsNullOrEmpty(listitem))
            {//批量
                return Json(new { code = (int)ReturnStatusCode.ExecuteFailed, msg = "请选择后再操作" });
            }
            else
            {
                // Each listed piece is converted to a long and rejoined, and that text goes into
                // the in clause: listitem 4,9 gives parentid in(4,9).
                var safeIds = string.Join(",", listitem.Split(',').Select(m => ObjectHelper.ObjectToLong(m)));
                // Any action whose parentid is in the set blocks the whole batch, even a child
                // listed in the same batch, so children must be deleted first.
                if (Factory.Tools.ServicesHelper.SelectRowCount("Sys_Adminactions", " and parentid in(" + safeIds + ")") > 0)
                {
                    return Json(new { code = (int)ReturnStatusCode.ExecuteFailed, msg = "请先删除子项" });
                }
                else
                {
                    #region 执行
                    if (Services.Sys_Adminactions.DelByIds(safeIds))
                    {
                        return Json(new { code = (int)ReturnStatusCode.HandledSuccessfully, msg = "删除成功" });
                    }
                    else
                    {
                        return Json(new { code = (int)ReturnStatusCode.ExecuteFailed, msg = "删除失败" });
                    }
                    #endregion
                }
            }
            #endregion
        }
        else
        {

            #region 验证
            if (Adminaid < 1)
            {
                return Json(new { code = (int)ReturnStatusCode.ExecuteFailed, msg = "ID不存在" });
            }
            else
            {
                // A single delete is blocked while any action has this id as its parentid.
                if (Factory.Tools.ServicesHelper.SelectRowCount("Sys_Adminactions", " and parentid=" + Adminaid) > 0)
                {
                    return Json(new { code = (int)ReturnStatusCode.ExecuteFailed, msg = "请先删除子项" });
                }
                else
                {
                    #region 执行
                    if (Services.Sys_Adminactions.AdminActionDelByAdminAid(Adminaid))
                    {
                        return Json(new { code = (int)ReturnStatusCode.HandledSuccessfully, msg = "删除成功" });
                    }
                    else
                    {
                        return Json(new { code = (int)ReturnStatusCode.ExecuteFailed, msg = "删除失败" });
                    }
                    #endregion
                }
            }
            #endregion
        }
    }

    #endregion

    #region  sys_users：管理员管理

    public ActionResult sys_usersInfo(long uid = -1)
    {
        #region 验证
        // An id below 1 or a uid with no user returns a prompt instead of the details view.
        if (uid < 1)
        {
            return PromptView("ID不存在");
        }
        Sys_UsersInfo model = Services.Sys_Users.GetByUid(uid);
        if (model == null)
        {
            return PromptView("信息不存在");
        }
        #endregion

        return View(model);
    }

    public ActionResult sys_usersAdd(string viewAction = "formAdd"){
        // viewAction fileImport switches to the import view; any other value shows the add form
        // after Load.
        if (viewAction == "fileImport"){
            return View("sys_usersImport");
        }
        else{
            Load();
            return View();
        }
    }

    [HttpPost]
    public ActionResult sys_usersAdd(string pageAction = "add", string pageObj = "")
    {
        // pageAction fileImport imports users from a spreadsheet whose path comes in
        // fileimport_value; any other value inserts one user from form fields.
        if (pageAction == "fileImport")
        {
            #region  文件导入操作
            var fileImportValue = WebHelper.GetFormString("fileimport_value");
            // The posted value is mapped to a server path and must name an existing file before
            // the workbook is read.
            if (string.IsNullOrEmpty(fileImportValue) || !FileHelper.FileExists(FileHelper.GetMapPath(fileImportValue)))
            {
                return Json(new { code = (int)ReturnStatusCode.RecordNotExist, msg = "文件不存在" });
            }
            // Only the sheet named Sheet1 is read; a null table or one with no rows gives the same
            // no-data reply.
            var fileImportData = FileOfficeHelper.ReadExcelToDataTable(FileHelper.GetMapPath(fileImportValue), "Sheet1", true);
            if (fileImportData == null)
            {
                return Json(new { code = (int)ReturnStatusCode.ExecuteFailed, msg = "无上传数据" });
            }
            if (fileImportData.Rows.Count < 1)
            {
                return Json(new { code = (int)ReturnStatusCode.ExecuteFailed, msg = "无上传数据" });
            }
            var entityList = new List<Sys_UsersInfo>();
            Sys_UsersInfo entity;
            int curNum = 0;
            // Columns are read by position, 0 to 20, in the order of the assignments below, so the
            // sheet's columns must follow that order; the DataRow indexer throws when a column
            // index is missing.
            foreach (DataRow curRow in fileImportData.Rows)
            {
                curNum++;
                entity = new Sys_UsersInfo();
                entity.uid = ObjectHelper.ObjectToLong(curRow[0]);
                entity.username = ObjectHelper.ObjectToString(curRow[1]);
                entity.email = ObjectHelper.ObjectToString(curRow[2]);
                entity.mobile = ObjectHelper.ObjectToString(curRow[3]);
                entity.password = ObjectHelper.ObjectToString(curRow[4]);
                entity.userrid = ObjectHelper.ObjectToInt(curRow[5]);
                entity.admingid = ObjectHelper.ObjectToInt(curRow[6]);
                entity.nickname = ObjectHelper.ObjectToString(curRow[7]);
                entity.avatar = ObjectHelper.ObjectToString(curRow[8]);
                entity.paycredits = ObjectHelper.ObjectToInt(curRow[9]);
                entity.rankcredits = ObjectHelper.ObjectToInt(curRow[10]);
                entity.verifyemail = ObjectHelper.ObjectToInt(curRow[11]);
                entity.verifymobile = ObjectHelper.ObjectToInt(curRow[12]);
                entity.liftbantime = ObjectHelper.ObjectToDateTime(curRow[13]);
                entity.salt = ObjectHelper.ObjectToString(curRow[14]);
                entity.actions = ObjectHelper.ObjectToString(curRow[15]);
                entity.money = ObjectHelper.ObjectToDecimal(curRow[16]);
                entity.virtualmoney = ObjectHelper.ObjectToDecimal(curRow[17]);
                entity.role = ObjectHelper.ObjectToInt(curRow[18]);
                entity.islogin = ObjectHelper.ObjectToInt(curRow[19]);
                entity.identitys = ObjectHelper.ObjectToString(curRow[20]);
                entityList.Add(entity);
            }
            // The count check comes first, so InsertByList is not called with an empty list; all
            // rows go in one call, and its single result decides the reply.
            if (entityList.Count > 0 && Services.Sys_Users.InsertByList(entityList))
            {
                return Json(new { code = (int)ReturnStatusCode.HandledSuccessfully, msg = "sucess" });
            }
            else
            {
                return Json(new { code = ReturnStatusCode.ExecuteFailed, msg = "fail" });
            }
            #endregion
        }
        else
        {
            #region 插入
            // Each form field maps straight onto the entity, and numeric and date fields go
            // through WebHelper's typed readers.
            var saveEntity = new Sys_UsersInfo();
            saveEntity.uid = WebHelper.GetFormLong("uid");
            saveEntity.username = WebHelper.GetFormString("username");
            saveEntity.email = WebHelper.GetFormString("email");
            saveEntity.mobile = WebHelper.GetFormString("mobile");
            saveEntity.password = WebHelper.GetFormString("password");
            saveEntity.userrid = WebHelper.GetFormInt("userrid");
            saveEntity.admingid = WebHelper.GetFormInt("admingid");
            saveEntity.nickname = WebHelper.GetFormString("nickname");
            saveEntity.avatar = WebHelper.GetFormString("avatar");
            saveEntity.paycredits = WebHelper.GetFormInt("paycredits");
            saveEntity.rankcredits = WebHelper.GetFormInt("rankcredits");
            saveEntity.verifyemail = WebHelper.GetFormInt("verifyemail");
            saveEntity.verifymobile = WebHelper.GetFormInt("verifymobile");
            saveEntity.liftbantime = WebHelper.GetFormDateTime("liftbantime");
            saveEntity.salt = WebHelper.GetFormString("salt");
            saveEntity.actions = WebHelper.GetFormString("actions");
            saveEntity.money = WebHelper.GetFormDecimal("money"); ;
            saveEntity.virtualmoney = WebHelper.GetFormDecimal("virtualmoney"); ;
            saveEntity.role = WebHelper.GetFormInt("role");
            saveEntity.islogin = WebHelper.GetFormInt("islogin");
            saveEntity.identitys = WebHelper.GetFormString("identitys");

            #region 验证
            // The username is required, most text fields are limited to 50 characters, and avatar
            // to 150.
            if (string.IsNullOrEmpty(saveEntity.username))
            {
                return Json(new { code = (int)ReturnStatusCode.ExecuteFailed, msg = "不能为空" });
            }
            if (saveEntity.username.Length > 50 || saveEntity.email.Length > 50 || saveEntity.mobile.Length > 50 || saveEntity.password.Length > 50 || saveEntity.nickname.Length > 50 || saveEntity.avatar.Length > 150 || saveEntity.salt.Length > 50 || saveEntity.actions.Length > int.MaxValue || saveEntity.identitys.Length > 50)
            {
                return Json(new { code = (int)ReturnStatusCode.ExecuteFailed, msg = "字符超出" });
            }

            #endregion

            var result = Services.Sys_Users.Insert(saveEntity);
            // Insert must return a value above 0 for the add to count as done.
            if (result > 0)
            {
                return Json(new { code = (int)ReturnStatusCode.HandledSuccessfully, msg = "添加成功" });
            }
            else
            {
                return Json(new { code = (int)ReturnStatusCode.ExecuteFailed, msg = "添加失败" });
            }
            #endregion
        }
    }

    public ActionResult sys_usersEdit(long uid = -1)
    {
        #region 验证
        // The edit page uses the same checks as the details page: an id below 1 or a missing user
        // returns a prompt.
        if (uid < 1)
        {
            return PromptView("ID不存在");
        }
        Sys_UsersInfo model = Services.Sys_Users.GetByUid(uid);
        if (model == null)
        {
            return PromptView("信息不存在");
        }
        #endregion

        return View(model);
    }
    #endregion    

}
