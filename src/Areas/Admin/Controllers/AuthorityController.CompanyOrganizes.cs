/*
 * Continues the admin authority controller with editing, deleting and listing company organization
 * nodes, view and edit pages for admin users, and the full add-user flow, including spreadsheet
 * import. POST actions branch on pageAction. Picker branches fill a PageListInfo from the form,
 * call a Sys_* paging service and wrap the count and table in JsonResultInfo. Organization edits
 * allow company nodes only at the top level and derive companyid from the node itself or from its
 * parent. Adding a user writes the user row, then the details row, the role links and a rebuilt
 * admin menu script, in that order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using Ralvovo.Core;
using Ralvovo.Model;
using Ralvovo.Services;
using Ralvovo.Web.Framework;

namespace Ralvovo.Web.Areas.Admin.Controllers
{
    /// <summary>
    /// 权限菜单操作
    /// </summary>
    public partial class AuthorityController : BaseAdminController
    {
        /// <summary>
        /// POST for the organization editor. 'getorganizationidpage' returns one picker table for
        /// companies, departments, positions or people, chosen by the type field. 'getfatheridpage'
        /// pages organization nodes, and any other value saves the node named by the posted id.
        /// </summary>
        [HttpPost]
        public ActionResult sys_companyorganizeEdit(string pageAction = "")
        {
            if (pageAction == "getorganizationidpage")
            {
                int type = WebHelper.GetFormInt("type");
                //分页
                PageListInfo whereInfo = new PageListInfo();
                whereInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                whereInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
                whereInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                // Each type adds selecttype and remark columns so the client can show every kind
                // of target in one list. Type 1 copies shortname into remark, and type 2 copies
                // companyname. A type outside 1 to 4 runs no query and returns whereInfo as
                // constructed.
                if (type == 1)
                {
                    whereInfo = Sys_Company.GetPageList(whereInfo);
                    // DataColumnCollection.Add throws when a column of that name already exists,
                    // so the service's table must not already contain these names.
                    whereInfo.ret_Table.Columns.Add("selecttype", Type.GetType("System.String"));
                    whereInfo.ret_Table.Columns.Add("remark", Type.GetType("System.String"));
                    for (int i = 0; i < whereInfo.ret_Table.Rows.Count; i++)
                    {
                        whereInfo.ret_Table.Rows[i]["selecttype"] = "公司";
                        whereInfo.ret_Table.Rows[i]["remark"] = whereInfo.ret_Table.Rows[i]["shortname"];
                    }
                }
                else if (type == 2)
                {
                    whereInfo = Sys_Companydepartment.GetPageList(whereInfo);
                    whereInfo.ret_Table.Columns.Add("selecttype", Type.GetType("System.String"));
                    whereInfo.ret_Table.Columns.Add("remark", Type.GetType("System.String"));
                    for (int i = 0; i < whereInfo.ret_Table.Rows.Count; i++)
                    {
                        whereInfo.ret_Table.Rows[i]["selecttype"] = "部门";
                        whereInfo.ret_Table.Rows[i]["remark"] = whereInfo.ret_Table.Rows[i]["companyname"];
                    }
                }
                else if (type == 3)
                {
                    // Positions already have id and name columns, so only selecttype and remark
                    // are added.
                    whereInfo = Sys_Companyposition.GetPageList(whereInfo);
                    whereInfo.ret_Table.Columns.Add("selecttype", Type.GetType("System.String"));
                    whereInfo.ret_Table.Columns.Add("remark", Type.GetType("System.String"));
                    for (int i = 0; i < whereInfo.ret_Table.Rows.Count; i++)
                    {
                        // Assigning id and name to themselves leaves them as they are. remark is
                        // subtitle followed by sn in brackets; for example, subtitle Sales and sn
                        // P01 give "Sales[P01]".
                        whereInfo.ret_Table.Rows[i]["id"] = whereInfo.ret_Table.Rows[i]["id"];
                        whereInfo.ret_Table.Rows[i]["selecttype"] = "岗位";
                        whereInfo.ret_Table.Rows[i]["name"] = whereInfo.ret_Table.Rows[i]["name"];
                        whereInfo.ret_Table.Rows[i]["remark"] =
                            whereInfo.ret_Table.Rows[i]["subtitle"] + "[" + whereInfo.ret_Table.Rows[i]["sn"] + "]";
                    }
                }
                else if (type == 4)
                {
                    // User rows have no id or name columns, so both are added and filled from uid
                    // and nickname, matching the shape of the other types. remark joins mobile and
                    // email with a slash, as in "mobile/email".
                    whereInfo = Sys_Users.GetAdminPageList(whereInfo);
                    whereInfo.ret_Table.Columns.Add("id", Type.GetType("System.Int64"));
                    whereInfo.ret_Table.Columns.Add("selecttype", Type.GetType("System.String"));
                    whereInfo.ret_Table.Columns.Add("name", Type.GetType("System.String"));
                    whereInfo.ret_Table.Columns.Add("remark", Type.GetType("System.String"));
                    for (int i = 0; i < whereInfo.ret_Table.Rows.Count; i++)
                    {
                        whereInfo.ret_Table.Rows[i]["id"] = whereInfo.ret_Table.Rows[i]["uid"];
                        whereInfo.ret_Table.Rows[i]["selecttype"] = "人员";
                        whereInfo.ret_Table.Rows[i]["name"] = whereInfo.ret_Table.Rows[i]["nickname"];
                        whereInfo.ret_Table.Rows[i]["remark"] =
                            whereInfo.ret_Table.Rows[i]["mobile"] + "/" + whereInfo.ret_Table.Rows[i]["email"];
                    }
                }

                // JsonResultInfo takes status, message, total count and table, in that order.
                // Setting whereInfo to null afterwards does not affect the result that was already
                // built.
                var retjson = new JsonResultInfo<GlobalVariable.ReturnStatusCode, string, int, DataTable>(
                    GlobalVariable.ReturnStatusCode.Success, "sucesss", whereInfo.ret_AllCount, whereInfo.ret_Table);

                whereInfo = null;
                return Json(retjson);
            }
            else if (pageAction == "getfatheridpage")
            {
                int type = WebHelper.GetFormInt("type");
                //分页
                PageListInfo whereInfo = new PageListInfo();
                whereInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                whereInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
                whereInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");

                // The parent picker pages all organization nodes, filtered only by keyword.
                whereInfo = Sys_Companyorganize.GetPageList(whereInfo);

                var retjson = new JsonResultInfo<GlobalVariable.ReturnStatusCode, string, int, DataTable>(
                    GlobalVariable.ReturnStatusCode.Success, "sucesss", whereInfo.ret_AllCount, whereInfo.ret_Table);

                whereInfo = null;
                return Json(retjson);
            }

            // The node is reloaded by id so that columns the form does not post keep their stored
            // values. An unknown id returns a ParamsError JSON reply.
            var model = new Sys_CompanyorganizeInfo();
            model.id = WebHelper.GetFormLong("id");
            model = Sys_Companyorganize.GetById(model.id);
            if (model == null)
            {
                return Json(new ReturnResultInfo<GlobalVariable.ReturnStatusCode, string>(
                    GlobalVariable.ReturnStatusCode.ParamsError, "数据不存在"));
            }

            model.type = WebHelper.GetFormInt("type");
            model.organizationid = WebHelper.GetFormLong("organizationid");
            model.fatherid = WebHelper.GetFormLong("fatherid");
            model.title = WebHelper.GetFormString("title");
            model.cover = WebHelper.GetFormString("cover");
            model.introduce = WebHelper.GetFormString("introduce");
            model.sort = WebHelper.GetFormInt("sort");

            // title, cover and introduce are each limited to 200 characters. The introduce checked
            // here is the posted value, which is replaced further down.
            if (model.title.Length > 200 || model.cover.Length > 200 || model.introduce.Length > 200)
            {
                return Json(new ReturnResultInfo<int, string>((int)GlobalVariable.ReturnStatusCode.ParamsError,
                    "字符超出"));
            }

            // A fatherid of 0 marks a top-level node, which must be type 1, and type 1 is allowed
            // only at the top level. Either violation returns code 102.
            if (model.fatherid == 0 && model.type != 1)
            {
                return Json(new ReturnResultInfo<int, string>(102, "顶级只能是企业"));
            }

            if (model.fatherid > 0 && model.type == 1)
            {
                return Json(new ReturnResultInfo<int, string>(102, "非顶级不能是企业"));
            }

            // A top-level company takes companyid from its own organizationid. Every other node
            // inherits its parent's companyid; for example, a department under a node with
            // companyid 5 also gets 5. A missing parent stops the save.
            if (model.fatherid == 0 && model.type == 1)
            {
                model.companyid = model.organizationid;
            }
            else
            {
                var fatherInfo = Sys_Companyorganize.GetById(model.fatherid);
                if (fatherInfo == null)
                {
                    return Json(new ReturnResultInfo<GlobalVariable.ReturnStatusCode, string>(
                        GlobalVariable.ReturnStatusCode.ParamsError, "数据不存在"));
                }
                model.companyid = fatherInfo.companyid;
            }

            // The stored introduce is rebuilt from the ancestor names of fatherid, so it comes
            // from the tree rather than from the form.
            model.introduce = Sys_Companyorganize.GetAllFatherNamesById(model.fatherid);


            // The save answers with PromptView, while the validation failures above answer with
            // JSON.
            if (Sys_Companyorganize.Update(model))
            {
                return PromptView("编辑成功", (int)GlobalVariable.ReturnStatusCode.Success);
            }
            else
            {
                return PromptView("编辑失败", (int)GlobalVariable.ReturnStatusCode.ParamsError);
            }
        }

        /// <summary>
        /// Deletion checks only that id is positive. DelById decides success or failure.
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult sys_companyorganizeDel(long id = -1)
        {
            if (id < 1)
            {
                return PromptView("ID不存在", (int)GlobalVariable.ReturnStatusCode.ParamsError);
            }

            if (Sys_Companyorganize.DelById(id))
            {
                return PromptView("删除成功", (int)GlobalVariable.ReturnStatusCode.Success);
            }
            else
            {
                return PromptView("删除失败", (int)GlobalVariable.ReturnStatusCode.ParamsError);
            }
        }

        public ActionResult sys_companyorganizeList(string pageAction = "")
        {
            if (WebHelper.IsPost())
            {
                // The list POST filters by keyword and by type, which is read as a string here,
                // and tags the request with pageSource sys_companyorganizeList. Other POST actions
                // get a Non status reply, and a GET renders the list view.
                if (pageAction == "getpage")
                {
                    //分页
                    PageListInfo whereInfo = new PageListInfo();
                    whereInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                    whereInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
                    whereInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                    whereInfo.whereKey["type"] = WebHelper.GetFormString("type");
                    whereInfo.pageSource = "sys_companyorganizeList";

                    whereInfo = Sys_Companyorganize.GetPageList(whereInfo);

                    var retjson = new JsonResultInfo<int, string, int, DataTable>(
                        (int)GlobalVariable.ReturnStatusCode.Success, "sucesss", whereInfo.ret_AllCount,
                        whereInfo.ret_Table);

                    whereInfo = null;
                    return Json(retjson);
                }
                else
                {
                    return Json(new ReturnResultInfo<int, string>((int)GlobalVariable.ReturnStatusCode.Non, "未知错误"));
                }
            }

            return View();
        }

        /// <summary>
        /// Shows the full user record from GetFullByUid, or a prompt when uid is below 1 or the
        /// user is unknown.
        /// </summary>
        public ActionResult sys_adminusersInfo(long uid = -1)
        {
            if (uid < 1)
            {
                return PromptView("ID不存在");
            }

            var userInfo = Sys_Users.GetFullByUid(uid);
            if (userInfo == null)
            {
                return PromptView("信息不存在");
            }

            return View(userInfo);
        }


        /// <summary>
        /// 'fileImport' shows the user import view. Otherwise base.Load runs before the add form is
        /// shown.
        /// </summary>
        public ActionResult sys_adminusersAdd(string viewAction = "formAdd")
        {
            if (viewAction == "fileImport")
            {
                return View("sys_usersImport");
            }

            base.Load();
            return View();
        }

        /// <summary>
        /// POST for adding users. 'fileImport' bulk-inserts users from a spreadsheet, four picker
        /// actions return paged JSON, and any other value creates a single user from the form.
        /// </summary>
        [HttpPost]
        public ActionResult sys_adminusersAdd(string pageAction = "add", string pageObj = "")
        {
            if (pageAction == "fileImport")
            {
                ////获取附件ID
                var source_value = WebHelper.GetFormString("fileimport_value");
                // The site-relative path from the form is mapped to a physical path. An empty
                // value or a missing file ends the import with code 101.
                if (string.IsNullOrEmpty(source_value) || !FileHelper.FileExists(FileHelper.GetMapPath(source_value)))
                {
                    return Json(new ReturnResultInfo<int, string>(101,
                        "文件不存在"));
                }

                //读取excel 文件
                DataTable dt = FileOfficeHelper.ReadExcelToDataTable(FileHelper.GetMapPath(source_value), "Sheet1",
                    true);
                if (dt == null)
                {
                    return Json(new ReturnResultInfo<int, string>((int)GlobalVariable.ReturnStatusCode.ParamsError, "无上传数据"));
                }

                if (dt.Rows.Count < 1)
                {
                    return Json(new ReturnResultInfo<int, string>((int)GlobalVariable.ReturnStatusCode.ParamsError, "无上传数据"));
                }

                List<Sys_UsersInfo> addmodelarr = new List<Sys_UsersInfo>();
                Sys_UsersInfo addmodel;
                int i = 0;
                // Columns are read by position, 0 to 20, from the sheet named Sheet1, so the order
                // must match these fields, and a table with fewer than 21 columns makes the
                // indexer throw. Passwords and salts reach InsertByList exactly as read, without
                // hashing.
                foreach (DataRow itemrow in dt.Rows)
                {
                    i = i + 1;
                    //进入excel 模型读取模块
                    addmodel = new Sys_UsersInfo();
                    addmodel.uid = ObjectHelper.ObjectToLong(itemrow[0]);
                    addmodel.username = ObjectHelper.ObjectToString(itemrow[1]);
                    addmodel.email = ObjectHelper.ObjectToString(itemrow[2]);
                    addmodel.mobile = ObjectHelper.ObjectToString(itemrow[3]);
                    addmodel.password = ObjectHelper.ObjectToString(itemrow[4]);
                    addmodel.userrid = ObjectHelper.ObjectToInt(itemrow[5]);
                    addmodel.admingid = ObjectHelper.ObjectToInt(itemrow[6]);
                    addmodel.nickname = ObjectHelper.ObjectToString(itemrow[7]);
                    addmodel.avatar = ObjectHelper.ObjectToString(itemrow[8]);
                    addmodel.paycredits = ObjectHelper.ObjectToInt(itemrow[9]);
                    addmodel.rankcredits = ObjectHelper.ObjectToInt(itemrow[10]);
                    addmodel.verifyemail = ObjectHelper.ObjectToInt(itemrow[11]);
                    addmodel.verifymobile = ObjectHelper.ObjectToInt(itemrow[12]);
                    addmodel.liftbantime = ObjectHelper.ObjectToDateTime(itemrow[13]);
                    addmodel.salt = ObjectHelper.ObjectToString(itemrow[14]);
                    addmodel.actions = ObjectHelper.ObjectToString(itemrow[15]);
                    addmodel.money = ObjectHelper.ObjectToDecimal(itemrow[16]);
                    addmodel.virtualmoney = ObjectHelper.ObjectToDecimal(itemrow[17]);
                    addmodel.role = ObjectHelper.ObjectToInt(itemrow[18]);
                    addmodel.islogin = ObjectHelper.ObjectToInt(itemrow[19]);
                    addmodel.identitys = ObjectHelper.ObjectToString(itemrow[20]);
                    addmodelarr.Add(addmodel);
                }

                // Only a non-empty list that InsertByList accepts reports success. Every other
                // path falls through to fail.
                if (addmodelarr.Count > 0)
                {
                    if (Sys_Users.InsertByList(addmodelarr))
                    {
                        return Json(new ReturnResultInfo<int, string>((int)GlobalVariable.ReturnStatusCode.Success,
                            "sucess"));
                    }
                }

                return Json(new ReturnResultInfo<GlobalVariable.ReturnStatusCode, string>(
                    GlobalVariable.ReturnStatusCode.ParamsError, "fail"));
            }
            else if (pageAction == "getcompanyidpage")
            {
                //分页
                PageListInfo whereInfo = new PageListInfo();
                whereInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                whereInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
                whereInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");

                // The company picker here uses GetSystemPageList, unlike the organization picker
                // above, which uses GetPageList.
                whereInfo = Sys_Company.GetSystemPageList(whereInfo);

                var retjson = new JsonResultInfo<GlobalVariable.ReturnStatusCode, string, int, DataTable>(
                    GlobalVariable.ReturnStatusCode.Success, "sucesss", whereInfo.ret_AllCount, whereInfo.ret_Table);

                whereInfo = null;
                return Json(retjson);
            }
            else if (pageAction == "getdepartmentidpage")
            {
                //分页
                PageListInfo whereInfo = new PageListInfo();
                whereInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                whereInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
                whereInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                // The department picker is narrowed by the chosen companyid, and the position
                // picker below by the chosen departmentid.
                whereInfo.whereKey["companyid"] = WebHelper.GetFormLong("companyid");

                whereInfo = Sys_Companydepartment.GetPageList(whereInfo);

                var retjson = new JsonResultInfo<GlobalVariable.ReturnStatusCode, string, int, DataTable>(
                    GlobalVariable.ReturnStatusCode.Success, "sucesss", whereInfo.ret_AllCount, whereInfo.ret_Table);

                whereInfo = null;
                return Json(retjson);
            }
            else if (pageAction == "getpositionidpage")
            {
                //分页
                PageListInfo whereInfo = new PageListInfo();
                whereInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                whereInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
                whereInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                whereInfo.whereKey["departmentid"] = WebHelper.GetFormLong("departmentid");

                whereInfo = Sys_Companyposition.GetPageList(whereInfo);

                var retjson = new JsonResultInfo<GlobalVariable.ReturnStatusCode, string, int, DataTable>(
                    GlobalVariable.ReturnStatusCode.Success, "sucesss", whereInfo.ret_AllCount, whereInfo.ret_Table);

                whereInfo = null;
                return Json(retjson);
            }
            else if (pageAction == "getrolespage")
            {
                //分页
                PageListInfo whereInfo = new PageListInfo();
                whereInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                whereInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
                whereInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");

                whereInfo = Sys_Adminrole.GetPageList(whereInfo);

                var retjson = new JsonResultInfo<GlobalVariable.ReturnStatusCode, string, int, DataTable>(
                    GlobalVariable.ReturnStatusCode.Success, "sucesss", whereInfo.ret_AllCount, whereInfo.ret_Table);

                whereInfo = null;
                return Json(retjson);
            }
            else
            {
                // Creates a new admin user. The uid from RandomHelper.GetId is shared with the
                // details row. admingid is fixed to 1, nickname comes from the realname field, and
                // the verification flags, money, role, actions and identitys start at zero or
                // empty.
                Sys_UsersInfo model = new Sys_UsersInfo();
                model.uid = RandomHelper.GetId();
                model.username = WebHelper.GetFormString("username");
                model.email = WebHelper.GetFormString("email");
                model.mobile = WebHelper.GetFormString("mobile");
                model.password = WebHelper.GetFormString("password");
                model.userrid = 0;
                model.admingid = 1; //管理员状态
                model.nickname = WebHelper.GetFormString("realname");
                model.avatar = WebHelper.GetFormString("avatar");
                model.paycredits = WebHelper.GetFormInt("paycredits");
                model.rankcredits = WebHelper.GetFormInt("rankcredits");
                model.verifyemail = 0;
                model.verifymobile = 0;
                // liftbantime, and lastvisittime further down, are set to a fixed early date
                // rather than the current time.
                model.liftbantime = Convert.ToDateTime("1970-01-01");
                // A fresh salt is generated before any check runs, because the length check reads
                // it and the password is hashed with it once validation passes.
                model.salt = Sys_Users.GenerateUserSalt();
                model.actions = "";
                model.money = decimal.Zero;
                model.virtualmoney = decimal.Zero;
                model.role = 0;
                model.islogin = WebHelper.GetFormInt("islogin");
                model.identitys = "";
                model.companyid = WebHelper.GetFormLong("companyid");
                model.departmentid = WebHelper.GetFormLong("departmentid");
                model.positionid = WebHelper.GetFormLong("positionid");
                //角色列表
                string modelroles = WebHelper.GetFormString("roles");

                //管理员权限菜单，关联表
                string adminroleids = WebHelper.GetFormString("adminroleids");

                Sys_UserdetailsInfo userdetailsInfo = new Sys_UserdetailsInfo();
                userdetailsInfo.uid = model.uid;
                userdetailsInfo.lastvisittime = Convert.ToDateTime("1970-01-01");
                // The last-visit and registration IP are both taken from the current request,
                // which is the admin's own request.
                userdetailsInfo.lastvisitip = WorkContext.IP;
                userdetailsInfo.lastvisitrgid = 0;
                userdetailsInfo.registertime = DateTime.Now;
                userdetailsInfo.registerip = WorkContext.IP;
                userdetailsInfo.registerrgid = 0;
                userdetailsInfo.gender = WebHelper.GetFormInt("gender");
                userdetailsInfo.realname = WebHelper.GetFormString("realname");
                userdetailsInfo.bday = WebHelper.GetFormDateTime("bday");
                userdetailsInfo.idcard = WebHelper.GetFormString("idcard");
                userdetailsInfo.regionid = WebHelper.GetFormInt("regionid");
                userdetailsInfo.address = WebHelper.GetFormString("address");
                userdetailsInfo.bio = WebHelper.GetFormString("bio");
                // The checks run in order: realname, username and password must be present,
                // lengths must fit, email and mobile must be well-formed, and then name, email and
                // mobile must be unused. The first failure returns.
                if (string.IsNullOrEmpty(userdetailsInfo.realname))
                {
                    return Json(new ReturnResultInfo<int, string>((int)GlobalVariable.ReturnStatusCode.ParamsError,
                        "真实姓名不能为空"));
                }

                if (string.IsNullOrEmpty(model.username))
                {
                    return Json(new ReturnResultInfo<int, string>((int)GlobalVariable.ReturnStatusCode.ParamsError,
                        "登录名称不能为空"));
                }

                if (string.IsNullOrEmpty(model.password))
                {
                    return Json(new ReturnResultInfo<int, string>((int)GlobalVariable.ReturnStatusCode.ParamsError,
                        "登录密码不能为空"));
                }

                // A password made only of spaces passes the IsNullOrEmpty check above; this check
                // rejects it.
                if (string.IsNullOrWhiteSpace(model.password))
                {
                    return Json(new ReturnResultInfo<int, string>((int)GlobalVariable.ReturnStatusCode.ParamsError,
                        "密码不能为空"));
                }


                if (model.username.Length > 50 || model.email.Length > 50 || model.mobile.Length > 50 ||
                    model.password.Length > 50 || model.nickname.Length > 50 || model.avatar.Length > 150 ||
                    model.salt.Length > 50 || model.actions.Length > int.MaxValue || model.identitys.Length > 50)
                {
                    return Json(new ReturnResultInfo<int, string>((int)GlobalVariable.ReturnStatusCode.ParamsError,
                        "字符超出"));
                }

                if (userdetailsInfo.realname.Length > 50 || userdetailsInfo.idcard.Length > 18 ||
                    userdetailsInfo.address.Length > 150 || userdetailsInfo.bio.Length > 300)
                {
                    return Json(new ReturnResultInfo<int, string>((int)GlobalVariable.ReturnStatusCode.ParamsError,
                        "字符超出"));
                }

                // Unlike editing, the format checks here run even when email or mobile is empty.
                if (!ValidateHelper.IsEmail(model.email))
                {
                    return Json(new ReturnResultInfo<int, string>((int)GlobalVariable.ReturnStatusCode.ParamsError,
                        "EMAIL格式不正确"));
                }

                if (!ValidateHelper.IsMobile(model.mobile))
                {
                    return Json(new ReturnResultInfo<int, string>((int)GlobalVariable.ReturnStatusCode.ParamsError,
                        "手机号格式不正确"));
                }

                // The user does not exist yet, so these existence checks need no self-exclusion,
                // unlike the uid comparisons in the edit path.
                if (Sys_Users.IsExistUserName(model.username))
                {
                    return Json(new ReturnResultInfo<int, string>((int)GlobalVariable.ReturnStatusCode.ParamsError,
                        "名称已经存在"));
                }

                if (Sys_Users.IsExistEmail(model.email))
                {
                    return Json(new ReturnResultInfo<int, string>((int)GlobalVariable.ReturnStatusCode.ParamsError,
                        "EMAIL已经存在"));
                }

                if(Sys_Users.IsExistMobile(model.mobile))
                {
                    return Json(new ReturnResultInfo<int, string>((int)GlobalVariable.ReturnStatusCode.ParamsError,
                        "手机号已经存在"));
                }
                // Hashing happens only after every check has passed, so the 50-character limit
                // above applied to the plain-text password.
                model.password = Sys_Users.CreateUserPassword(model.password, model.salt);
                // Details, role links and the menu script are written only when Insert returns a
                // positive count, and their own results are not consulted.
                if (Sys_Users.Insert(model) > 0)
                {
                    Sys_Userdetails.Insert(userdetailsInfo);

                    //添加菜单
                    List<Sys_AdminactionsInfo> menulist = new List<Sys_AdminactionsInfo>();
                    Sys_Adminroleuser.InsertByUidAndRoleids(userdetailsInfo.uid, modelroles, WorkContext.Uid);


                    // The super-admin uid gets every action. Any other uid gets the actions
                    // resolved from the roles inserted just above, so role insertion must come
                    // before this lookup.
                    if (userdetailsInfo.uid == Sys_Users.SuperAdminUid) //超级管理员权限
                    {
                        menulist = Sys_Adminactions.GetListAction();
                    }
                    else
                    {
                        menulist = Sys_Adminactions.GetListByUid(userdetailsInfo.uid);
                    }

                    //生成管理员js权限信息
                    Sys_Menu.CreateAdminMenuJsFile(userdetailsInfo.uid, menulist);

                    //操作日志
                    base.AddAdminOperateLog("添加用户", "添加用户,用户为:" + model.username);

                    return Json(new ReturnResultInfo<int, string>((int)GlobalVariable.ReturnStatusCode.Success, "添加成功"));
                }
                else
                {
                    return Json(new ReturnResultInfo<int, string>((int)GlobalVariable.ReturnStatusCode.ParamsError,
                        "添加失败"));
                }
            }
        }

        /// <summary>
        /// GET for the edit form. Loads the user with GetWithFullByUid, or shows a prompt when uid
        /// is below 1 or the user is unknown. The POST of the same name handles the save.
        /// </summary>
        public ActionResult sys_adminusersEdit(long uid = -1)
        {
            if (uid < 1)
            {
                return PromptView("ID不存在");
            }

            var userInfo = Sys_Users.GetWithFullByUid(uid);
            if (userInfo == null)
            {
                return PromptView("信息不存在");
            }

            return View(userInfo);
        }
    }
}
