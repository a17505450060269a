/*
 * Handles admin-area posts for editing, deleting, listing and setting permissions on administrator
 * accounts, for changing their passwords, and for adding or editing links between users and
 * organizations. Each POST action branches on a pageAction form value. Picker branches fill a
 * PageListInfo from the form, pass it to a Sys_* paging service and return the total count and
 * table as JSON. The default branch loads a record, overwrites it from WebHelper form reads,
 * validates it and saves it. Saves that touch roles then rebuild the user's admin menu script, and
 * the super-admin uid and group id are guarded throughout.
 */
using Ralvovo.Core;
using Ralvovo.Model;
using static Ralvovo.Model.GlobalVariable;
using Ralvovo.Services;
using Ralvovo.Web.Framework;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Ralvovo.Web.Areas.Admin.Controllers
{
	public partial class AuthorityController : BaseAdminController
	{
		#region 管理
	    //编辑用户
        [HttpPost]
		public ActionResult sys_adminusersEdit(string pageAction = "")
        {
			//导入
			if (pageAction == "fileImport")
            {
				// This POST does three jobs. 'fileImport' bulk-inserts users from a spreadsheet,
				// four picker actions return paged JSON, and any other value saves an edit of an
				// existing user and their details. Replies mix JSON and PromptView, so callers
				// must handle both. For the import, the form carries a site-relative path that is
				// mapped to a physical path both for the existence check and for reading.
				string filePath = WebHelper.GetFormString("fileimport_value");
				if (string.IsNullOrEmpty(filePath) || !FileHelper.FileExists(FileHelper.GetMapPath(filePath)))
				{
					return Json(new { result = 101, message = "文件不存在" });
				}
				// A null table and a table with no rows both end with the same no-data reply.
				var dt = FileOfficeHelper.ReadExcelToDataTable(FileHelper.GetMapPath(filePath));
				if (dt == null)
				{
					return Json(new { result = ((int)ReturnStatusCode.参数错误), message = "无上传数据" });
				}
				if (dt.Rows.Count < 1)
				{
					return Json(new { result = ((int)ReturnStatusCode.参数错误), message = "无上传数据" });
				}
				List<Sys_UsersInfo> list = new List<Sys_UsersInfo>();
				Sys_UsersInfo rowInfo;
                int rowIndex = 0;
                // Columns are read strictly by position, 0 to 20, so the sheet's column order must
                // match these fields, and a table with fewer than 21 columns makes the DataRow
                // indexer throw. Values, including the password and salt columns, reach
                // InsertByList exactly as read, with no hashing here.
                foreach (DataRow dr in dt.Rows)
                {
					rowIndex++; rowInfo = new Sys_UsersInfo();
					rowInfo.uid = ObjectHelper.ObjectToLong(dr[0]);
					rowInfo.username = ObjectHelper.ObjectToString(dr[1]);
					rowInfo.email = ObjectHelper.ObjectToString(dr[2]);
					rowInfo.mobile = ObjectHelper.ObjectToString(dr[3]);
					rowInfo.password = ObjectHelper.ObjectToString(dr[4]);
					rowInfo.userrid = ObjectHelper.ObjectToInt(dr[5]);
					rowInfo.admingid = ObjectHelper.ObjectToInt(dr[6]);
					rowInfo.nickname = ObjectHelper.ObjectToString(dr[7]);
					rowInfo.avatar = ObjectHelper.ObjectToString(dr[8]);
					rowInfo.paycredits = ObjectHelper.ObjectToInt(dr[9]);
					rowInfo.rankcredits = ObjectHelper.ObjectToInt(dr[10]);
					rowInfo.verifyemail = ObjectHelper.ObjectToInt(dr[11]);
					rowInfo.verifymobile = ObjectHelper.ObjectToInt(dr[12]);
					rowInfo.liftbantime = ObjectHelper.ObjectToDateTime(dr[13]);
					rowInfo.salt = ObjectHelper.ObjectToString(dr[14]);
					rowInfo.actions = ObjectHelper.ObjectToString(dr[15]);
					rowInfo.money = ObjectHelper.ObjectToDecimal(dr[16]);
					rowInfo.virtualmoney = ObjectHelper.ObjectToDecimal(dr[17]);
					rowInfo.role = ObjectHelper.ObjectToInt(dr[18]);
					rowInfo.islogin = ObjectHelper.ObjectToInt(dr[19]);
					rowInfo.identitys = ObjectHelper.ObjectToString(dr[20]);
					list.Add(rowInfo);
				}
				// Success requires at least one row and a true result from InsertByList. Every
				// other outcome reports fail.
				if (list.Count > 0 && Sys_Users.InsertByList(list))
				{
					return Json(new { result = ((int)ReturnStatusCode.成功), message = "sucess" });
				}
				return Json(new { result = ReturnStatusCode.参数错误, message = "fail" });
			}
			//选择器
			else if (pageAction == "getcompanyidpage")
			{
				// Picker paging uses pageIndex 1 and pageSize 20 when the form omits them. The
				// anonymous result captures the count and table before Pinfo is set to null, so
				// clearing it does not change the response.
				PageListInfo Pinfo = new PageListInfo();
				Pinfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
				Pinfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
				Pinfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
				Pinfo = Sys_Company.GetSystemPageList(Pinfo);
				var obj = new { result = ReturnStatusCode.成功, message = "sucesss", totalCount = Pinfo.ret_AllCount, list = Pinfo.ret_Table };
				Pinfo = null;
				return Json(obj);
			}
			else if (pageAction == "getdepartmentidpage")
			{
				PageListInfo Pinfo = new PageListInfo();
				Pinfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
				Pinfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
				Pinfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
				// Departments are narrowed to the chosen company and positions to the chosen
				// department, so the three pickers chain from company to department to position.
				Pinfo.whereKey["companyid"] = WebHelper.GetFormLong("companyid");
				Pinfo = Sys_Companydepartment.GetPageList(Pinfo);
				var obj = new { result = ReturnStatusCode.成功, message = "sucesss", totalCount = Pinfo.ret_AllCount, list = Pinfo.ret_Table };
				Pinfo = null;
				return Json(obj);
			}
			else if (pageAction == "getpositionidpage")
			{
				PageListInfo Pinfo = new PageListInfo();
				Pinfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
				Pinfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
				Pinfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
				Pinfo.whereKey["departmentid"] = WebHelper.GetFormLong("departmentid");
				Pinfo = Sys_Companyposition.GetPageList(Pinfo);
				var obj = new { result = ReturnStatusCode.成功, message = "sucesss", totalCount = Pinfo.ret_AllCount, list = Pinfo.ret_Table };
				Pinfo = null;
				return Json(obj);
			}
			//角色
			else if (pageAction == "getrolespage")
			{
				PageListInfo Pinfo = new PageListInfo();
				Pinfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
				Pinfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
				Pinfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
				Pinfo = Sys_Adminrole.GetPageList(Pinfo);
				var obj = new { result = ReturnStatusCode.成功, message = "sucesss", totalCount = Pinfo.ret_AllCount, list = Pinfo.ret_Table };
				Pinfo = null;
				return Json(obj);
			}
			// Roles arrive as one string and are passed unparsed to InsertByUidAndRoleids once the
			// save succeeds.
			string roleids = WebHelper.GetFormString("roles");
			Sys_UsersInfo info = new Sys_UsersInfo();
			// The stored record is loaded first, so columns the form does not post, such as salt,
			// keep their stored values. A uid below 1 or an unknown uid stops here.
			info.uid = WebHelper.GetFormLong("uid"); if (info.uid < 1) { return PromptView("参数错误", 101); }
			info = Sys_Users.GetByUid(info.uid); if (info == null) { return PromptView("管理员不存在", (int)ReturnStatusCode.不存在); }
			// Only the super admin may edit the super-admin record. Anyone else targeting that uid
			// is turned away, while the super admin can still edit other users.
			if (WorkContext.Uid != Sys_Users.SuperAdminUid && info.uid == Sys_Users.SuperAdminUid) { return PromptView("超级管理员不能修改", (int)ReturnStatusCode.不存在); }
			// The stored hash is kept so it can be put back when the placeholder password is
			// posted.
			string oldpassword = info.password;
			info.username = WebHelper.GetFormString("username");
			info.email = WebHelper.GetFormString("email");
			info.mobile = WebHelper.GetFormString("mobile");
			info.password = WebHelper.GetFormString("password");
			info.userrid = WebHelper.GetFormInt("userrid");
			info.admingid = WebHelper.GetFormInt("admingid");
			info.nickname = WebHelper.GetFormString("nickname");
			info.avatar = WebHelper.GetFormString("avatar");
			info.paycredits = WebHelper.GetFormInt("paycredits");
			info.rankcredits = WebHelper.GetFormInt("rankcredits");
			info.verifyemail = WebHelper.GetFormInt("verifyemail");
			info.verifymobile = WebHelper.GetFormInt("verifymobile");
			info.liftbantime = WebHelper.GetFormDateTime("liftbantime");
			info.actions = WebHelper.GetFormString("actions");
			info.money = WebHelper.GetFormDecimal("money");
			info.virtualmoney = WebHelper.GetFormDecimal("virtualmoney");
			info.role = WebHelper.GetFormInt("role");
			info.islogin = WebHelper.GetFormInt("islogin");
			info.identitys = WebHelper.GetFormString("identitys");
			info.companyid = WebHelper.GetFormLong("companyid");
			info.departmentid = WebHelper.GetFormLong("departmentid");
			info.positionid = WebHelper.GetFormLong("positionid");
			string adminroleids = WebHelper.GetFormString("adminroleids");
			//detail
			Sys_UserdetailsInfo detailsInfo = Sys_Userdetails.GetById(info.uid) ?? new Sys_UserdetailsInfo { uid = info.uid };
			// The details row is loaded, or started fresh with this uid when none exists, and is
			// then overwritten from the form.
			detailsInfo.gender = WebHelper.GetFormInt("gender");
			detailsInfo.realname = WebHelper.GetFormString("realname");
			detailsInfo.bday = WebHelper.GetFormDateTime("bday");
			detailsInfo.idcard = WebHelper.GetFormString("idcard");
			detailsInfo.regionid = WebHelper.GetFormInt("regionid");
			detailsInfo.address = WebHelper.GetFormString("address");
			detailsInfo.bio = WebHelper.GetFormString("bio");
			// error
			if (info.username.Length > 50 || info.email.Length > 50 || info.mobile.Length > 50 || info.password.Length > 50 || info.nickname.Length > 50 || info.avatar.Length > 150 || info.salt.Length > 50 || info.actions.Length > Int32.MaxValue || info.identitys.Length > 50)
			{
				// The user fields allow 50 characters, except avatar at 150. The salt from the
				// stored record is checked as well. The details check below allows 50 for
				// realname, 18 for idcard, 150 for address and 300 for bio.
				return Json(new { result = ((int)ReturnStatusCode.参数错误), message = "字符超出" });
			}
			if (detailsInfo.realname.Length > 50 || detailsInfo.idcard.Length > 18 || detailsInfo.address.Length > 150 || detailsInfo.bio.Length > 300)
			{
				return Json(new { result = ((int)ReturnStatusCode.参数错误), message = "字符超出" });
			}
			// vertify phone and email#search
			if (string.IsNullOrWhiteSpace(info.password))
			{
				// A blank or whitespace-only password is refused outright.
				return Json(new { result = ((int)ReturnStatusCode.参数错误), message = "密码不能为空" });
			}
			// A posted password of exactly twelve zeros means "keep the current one", so the
			// stored hash in oldpassword is put back. Any other value is hashed with the existing
			// salt; for example, posting abc stores CreateUserPassword("abc", info.salt).
			if (!string.IsNullOrWhiteSpace(info.password) && info.password != "000000000000")
			{
				info.password = Sys_Users.CreateUserPassword(info.password, info.salt);
			}
			else
			{
				info.password = oldpassword;
			}
			// On edit, email and mobile may be empty. Only non-empty values are format-checked.
			if (!string.IsNullOrEmpty(info.email) && !ValidateHelper.IsEmail(info.email))
			{
				return Json(new { result = ((int)ReturnStatusCode.参数错误), message = "EMAIL格式不正确" });
			}
			if (!string.IsNullOrEmpty(info.mobile) && !ValidateHelper.IsMobile(info.mobile))
			{
				return Json(new { result = ((int)ReturnStatusCode.参数错误), message = "手机号格式不正确" });
			}
			// Each uniqueness lookup accepts a match on the user's own uid, so resaving an
			// unchanged name, email or mobile passes. A positive uid belonging to someone else
			// rejects the edit.
			long uid = Sys_Users.GetUidByUserName(info.username);
			if (uid > 0 && uid != info.uid)
			{
				return Json(new { result = ((int)ReturnStatusCode.参数错误), message = "名称已经存在" });
			}
			uid = Sys_Users.GetUidByEmail(info.email);
			if (uid > 0 && uid != info.uid)
			{
				return Json(new { result = ((int)ReturnStatusCode.参数错误), message = "邮箱地址已经存在" });
			}
			uid = Sys_Users.GetUidByMobile(info.mobile);
			if (uid > 0 && uid != info.uid)
			{
				return Json(new { result = ((int)ReturnStatusCode.参数错误), message = "手机号已经存在" });
			}
			// Details, role links and the menu script are written only after the user row updates,
			// and their own return values are not consulted.
			if (Sys_Users.Update(info))
			{
				Sys_Userdetails.Update(detailsInfo);
				List<Sys_AdminactionsInfo> list = new List<Sys_AdminactionsInfo>();
				Sys_Adminroleuser.InsertByUidAndRoleids(detailsInfo.uid, roleids, WorkContext.Uid);
				// Roles are inserted first because the non-super-admin branch resolves actions by
				// uid. The super-admin uid always gets every action.
				if (detailsInfo.uid == Sys_Users.SuperAdminUid)
				{
					list = Sys_Adminactions.GetListAction();
				}
				else
				{
					list = Sys_Adminactions.GetListByUid(detailsInfo.uid);
				}
				Sys_Menu.CreateAdminMenuJsFile(detailsInfo.uid, list);
				AddAdminOperateLog("编辑用户", "编辑用户,用户为:" + info.username);
				return PromptView("编辑成功", ((int)ReturnStatusCode.成功));
			}
			return PromptView("编辑失败", ((int)ReturnStatusCode.参数错误));
		}

		//删除用户
		[HttpPost, ValidateAntiForgeryToken]
		public ActionResult sys_adminusersDel(long uid = -1)
        {
            // Deletion is refused, in this order, for a uid below 1, the super-admin uid, an
            // unknown user, an admingid below 1 and the super-admin group. Only after all these
            // checks is DelByUid called.
            if (uid < 1) { return PromptView("ID不存在", ((int)ReturnStatusCode.参数错误)); }
			if (uid == Sys_Users.SuperAdminUid) { return PromptView("超级管理员不能删除", ((int)ReturnStatusCode.参数错误)); }
			Sys_UsersInfo info = Sys_Users.GetByUid(uid); if (info == null) { return PromptView("管理员不存在", ((int)ReturnStatusCode.参数错误)); }
			if (info.admingid < 1) { return PromptView("管理员不存在", ((int)ReturnStatusCode.参数错误)); }
			if (info.admingid == Sys_Users.SuperAdminGid) { return PromptView("超级管理员不能删除", ((int)ReturnStatusCode.参数错误)); }
			if (Sys_Users.DelByUid(uid))
			{
				return PromptView("删除成功", ((int)ReturnStatusCode.成功));
			}
			return PromptView("删除失败", ((int)ReturnStatusCode.参数错误));
		}

		//查看用户
		public ActionResult sys_adminusersList(string pageAction = "")
        {
            // A POST with pageAction getpage returns paged admins filtered by keyword and islogin.
            // Any other POST gets a system-error JSON reply, and a GET renders the list view.
            if (WebHelper.IsPost())
			{
				if (pageAction == "getpage")
				{
					PageListInfo Pinfo = new PageListInfo();
					Pinfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
					Pinfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
					Pinfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
					Pinfo.whereKey["islogin"] = WebHelper.GetFormInt("islogin");
					Pinfo = Sys_Users.GetAdminPageList(Pinfo);
					var obj = new { result = ((int)ReturnStatusCode.成功), message = "sucesss", totalCount = Pinfo.ret_AllCount, list = Pinfo.ret_Table };
					Pinfo = null;
					return Json(obj);
				}
				return Json(new { result = ((int)ReturnStatusCode.系统错误), message = "未知错误" });
			}
			List<SelectListItem> listAdmingid = new List<SelectListItem>();
			// Each admin-group entry becomes an option whose display text is the hashtable key and
			// whose value is the hashtable value.
			foreach (DictionaryEntry item in Sys_Users.GetAdmingidHashtable())
			{
				listAdmingid.Add(new SelectListItem(item.Key.ToString(), item.Value.ToString()));
			}
			ViewBag.listAdmingid = listAdmingid;
			//返回对象
			return View();
		}

		//管理权限
		public ActionResult sys_adminusersEditAction(long uid = -1)
		{
			// The permission page is refused for a missing user, for members of the super-admin
			// group and for the super-admin uid.
			if (uid < 1) { return PromptView("sys_adminusersList", "用户不存在"); }
			Sys_UsersInfo userInfo = Sys_Users.GetByUid(uid);
			if (userInfo == null) { return PromptView("sys_adminusersList", "用户不存在"); }
			if (userInfo.admingid == Sys_Users.SuperAdminGid) { return PromptView("sys_adminusersList", "无权编辑"); }
			if (userInfo.uid == Sys_Users.SuperAdminUid) { return PromptView("sys_adminusersList", "无权编辑"); }
			return View();
		}
		
		[HttpPost]
		public ActionResult sys_adminusersEditAction()
		{
			// uid is validated only after the empty-selection check, so an empty ActionList
			// returns to the edit page even when the uid is invalid.
			long uid = ObjectHelper.ObjectToLong(Request.Form["uid"]);
			string actionlist = WebHelper.GetFormString("ActionList");
			if (string.IsNullOrEmpty(actionlist)) { return PromptView("sys_adminusersEditAction?uid=" + uid.ToString(), "请选择"); }
			// Spaces are stripped so that items compare exactly with the admin group's entries.
			actionlist = actionlist.Replace(" ", "");
			if (uid < 1) { return PromptView("sys_adminusersList", "用户不存在"); }
			Sys_UsersInfo userInfo = Sys_Users.GetByUid(uid);
			if (userInfo == null) { return PromptView("sys_adminusersList", "用户不存在"); }
			Sys_AdmingroupsInfo admingroupInfo = Sys_Admingroups.GetAdminGroupById(userInfo.admingid);
			if (admingroupInfo == null || admingroupInfo.admingid == 0) { return PromptView("sys_adminusersEditAction?uid=" + uid.ToString(), "管理员组不存在"); }
			string actions = "";
			List<string> AG_ActionList = new List<string>();
			// Only actions that the user's admin group grants are kept. For example, group list
			// a,b,c and posted "b, d" become "b,d". Only b matches, giving ",b", and the leading
			// comma is then cut to leave "b". When nothing matches, an empty string is saved.
			foreach (string item in admingroupInfo.actionlist.Split(','))
			{
				AG_ActionList.Add(item);
			}
			foreach (string item in actionlist.Split(','))
			{
				if (AG_ActionList.Contains(item)) { actions += "," + item; }
			}
			if (!string.IsNullOrEmpty(actions)) { actions = actions.Substring(1, actions.Length - 1); }
			// The filtered list is stored through UserActionsCacheUpdateById. Unlike the user
			// edit, this path does not rebuild a menu script.
			if (Sys_Users.UserActionsCacheUpdateById(uid, actions))
			{
				return PromptView("sys_adminusersEditAction?uid=" + uid.ToString(), "更新完成");
			}
			return PromptView("sys_adminusersEditAction?uid=" + uid.ToString(), "更新失败");
		}

		//修改用户密码
		public ActionResult sys_adminusersEditPass()
		{
			// The GET only passes the query's returnUrl and uid on to the view.
			ViewData["returnUrl"] =Request.Query["returnUrl"];
			ViewData["uid"] =ObjectHelper.ObjectToLong(Request.Query["uid"]);
			return View();
		}

		[HttpPost]
		public ActionResult sys_adminusersEditPass(object obj)
		{
			ViewData["returnUrl"] = Request.Form["returnUrl"];
			long uid = ObjectHelper.ObjectToLong(WebHelper.GetFormString("uid"));
			// Null form values become empty strings, so the completeness check below catches them.
			string oldpass = WebHelper.GetFormString("oldpass") ?? "";
			string newpass = WebHelper.GetFormString("newpass") ?? "";
			string passconfirm = WebHelper.GetFormString("passconfirm") ?? "";
			if (uid < 1) { return PromptView("参数错误", ((int)ReturnStatusCode.参数错误)); }
			if (string.IsNullOrEmpty(oldpass) || string.IsNullOrEmpty(newpass) || string.IsNullOrEmpty(passconfirm))
			{
				return PromptView("请填写完整", ((int)ReturnStatusCode.参数错误));
			}
			if (newpass != passconfirm)
			{
				return PromptView("密码输入不一致", ((int)ReturnStatusCode.参数错误));
			}
			// The 4 to 32 character limit applies to the raw new password, before hashing.
			if (newpass.Length < 4 || newpass.Length > 32)
			{
				return PromptView("密码不能小于4且不大于32个字符", ((int)ReturnStatusCode.参数错误));
			}
			Sys_UsersInfo info = Sys_Users.GetByUid(uid); if (info == null) { return PromptView("用户不存在", ((int)ReturnStatusCode.参数错误)); }
			// The old password is trimmed before it is hashed and compared, but the new one is
			// not. Surrounding spaces are therefore ignored in the old password but kept in the
			// new one. The new hash reuses the existing salt, and the update's result is not
			// checked.
			oldpass = Sys_Users.CreateUserPassword(oldpass.Trim(), info.salt);
			if (oldpass != info.password) { return PromptView("旧密码不正确", ((int)ReturnStatusCode.参数错误)); }
			newpass = Sys_Users.CreateUserPassword(newpass, info.salt);
			Sys_Users.UpdateUserPasswordByUid(info.uid, newpass);
			return PromptView("修改成功", ((int)ReturnStatusCode.成功));
		}
		#endregion

		#region 用户部门管理
		//编辑
		public ActionResult sys_userorganizeInfo(long id = -1)
		{
            // The info view receives the plain record. A prompt is shown when id is below 1 or no
            // record is found.
            if (id < 1) { return PromptView("ID不存在"); }
			Sys_UserorganizeInfo info = Sys_Userorganize.GetById(id);
            if (info == null) { return PromptView("信息不存在"); }
			return View(info);
		}
		//添加
		public ActionResult sys_userorganizeAdd(string viewAction = "formAdd")
		{
			// 'fileImport' shows the import view. Any other value runs Load and shows the add
			// form.
			if (viewAction == "fileImport")
			{
				return View("sys_userorganizeImport");
			}
			Load();			
			return View();
		}

		[HttpPost]
		public ActionResult sys_userorganizeAdd(string pageAction = "add", string pageObj = "")
		{
			// The organization and admin-user pickers follow the same paging pattern as the user
			// editor.
			if (pageAction == "getorganizeidpage")
			{
				PageListInfo Pinfo = new PageListInfo();
				Pinfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
				Pinfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
				Pinfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
				Pinfo = Sys_Companyorganize.GetPageList(Pinfo);
				var obj = new { result = ReturnStatusCode.成功, message = "sucesss", totalCount = Pinfo.ret_AllCount, list = Pinfo.ret_Table };
				Pinfo = null;
				return Json(obj);
			}
			else if (pageAction == "getuidpage")
			{
				PageListInfo Pinfo = new PageListInfo();
				Pinfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
				Pinfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
				Pinfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
				Pinfo = Sys_Users.GetAdminPageList(Pinfo);
				var obj = new { result = ReturnStatusCode.成功, message = "sucesss", totalCount = Pinfo.ret_AllCount, list = Pinfo.ret_Table };
				Pinfo = null;
				return Json(obj);
			}
			Sys_UserorganizeInfo info = new Sys_UserorganizeInfo();
			// The new link gets a random id from RandomHelper and records the current admin and
			// time. organizeid and uid go to Insert as posted.
			info.id = RandomHelper.GetId();
			info.organizeid = WebHelper.GetFormLong("organizeid");
			info.uid = WebHelper.GetFormLong("uid");
			info.addtime = DateTime.Now;
			info.adduid = WorkContext.Uid;
			if (Sys_Userorganize.Insert(info) > 0)
			{
				return Json(new { result = ((int)ReturnStatusCode.成功), message = "添加成功" });
			}
			return Json(new { result = ((int)ReturnStatusCode.参数错误), message = "添加失败" });
		}

		//编辑
		public ActionResult sys_userorganizeEdit(long id = -1)
		{
			if (id < 1) { return PromptView("ID不存在"); }
			Sys_UserorganizeFullInfo info = Sys_Userorganize.GetFullById(id);
			if (info == null) { return PromptView("信息不存在"); }
			return View(info);
		}

		[HttpPost]
		public ActionResult sys_userorganizeEdit(string pageAction = "")
		{
			if (pageAction == "getorganizeidpage")
			{
				PageListInfo Pinfo = new PageListInfo();
				Pinfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
				Pinfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
				Pinfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
				Pinfo = Sys_Companyorganize.GetPageList(Pinfo);
				var obj = new { result = ReturnStatusCode.成功, message = "sucesss", totalCount = Pinfo.ret_AllCount, list = Pinfo.ret_Table };
				Pinfo = null;
				return Json(obj);
			}
			else if (pageAction == "getuidpage")
			{
				PageListInfo Pinfo = new PageListInfo();
				Pinfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
				Pinfo.pageSize = WebHelper.GetFormInt("pageSize", 20);
				Pinfo.whereKey["keyword"] = WebHelper.GetFormString("keyword");
				Pinfo = Sys_Users.GetAdminPageList(Pinfo);
				var obj = new { result = ReturnStatusCode.成功, message = "sucesss", totalCount = Pinfo.ret_AllCount, list = Pinfo.ret_Table };
				Pinfo = null;
				return Json(obj);
			}
			Sys_UserorganizeInfo info = new Sys_UserorganizeInfo();
            info.id=WebHelper.GetFormLong("id");
			info = Sys_Userorganize.GetById(info.id);
            // A missing record returns JSON, while the save below answers with PromptView.
            if (info == null) { return Json(new { result = ReturnStatusCode.参数错误, message = "数据不存在" }); }
			info.organizeid = WebHelper.GetFormLong("organizeid");
			info.uid = WebHelper.GetFormLong("uid");
			// Editing resets addtime and adduid to the current request, so they record the last
			// editor and edit time.
			info.addtime = DateTime.Now;
			info.adduid = WorkContext.Uid;
			if (Sys_Userorganize.Update(info))
            {
				return PromptView("编辑成功", ((int)ReturnStatusCode.成功));
			}
            return PromptView("编辑失败", ((int)ReturnStatusCode.参数错误));
		}
		#endregion
	}
}
