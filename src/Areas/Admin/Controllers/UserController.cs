/*
 * Serves the admin pages and AJAX endpoints for reviewing member verifications, recording
 * withdrawals, and keeping company and individual verification records. Actions read route, query
 * or form values and reject ids below 1 early. They then call static data classes such as
 * User_Authen, User_Withdraw, User_AuthCompany and User_Authself. They reply with a view, a
 * PromptView message, or a hand-built JSON string in which statusCode 100000 marks success. A
 * withdrawal saved in the Transfered state debits the member's balance through
 * Sys_Users.BalanceChange, but only after the row write succeeds. Uploaded images go through
 * FileUploadHelper into fixed folders, and IsUnderFolder gates each file delete.
 */
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Ralvovo.Model;
using Ralvovo.Services;
using Ralvovo.Web.Framework;
using Ralvovo.Core;
using Ralvovo.Web.Admin.Models;

namespace Ralvovo.Web.Areas.Admin.Controllers
{
    /// <summary>
    /// The Area attribute routes every action here under the Admin area. PromptView, WorkContext,
    /// AddAdminOperateLog and GetAdminRefererCookie are used unqualified throughout and are reached
    /// through the BaseAdminController base.
    /// </summary>
    [Area("Admin")]
    public class UserController : BaseAdminController
    {
        #region 认证管理
        /// <summary>
        /// 认证列表
        /// </summary>
        /// <returns></returns>
        public ActionResult user_authenList()
        {
            // The list page has two roles. A GET renders the empty view, and the view's script
            // then POSTs back to this same action to fetch rows as JSON.
            if (WebHelper.IsPost())
            {
                string pageAction = WebHelper.GetFormString("pageAction");

                // Only pageAction "getpage" returns data. Any other POST, including one with no
                // pageAction, gets a SystemError JSON reply instead of a view.
                if (pageAction == "getpage")
                {
                    PageListInfo pageListInfo = new PageListInfo();

                    // Paging falls back to page 1 with 20 rows when the form omits these fields.
                    pageListInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                    pageListInfo.pageSize = WebHelper.GetFormInt("pageSize", 20);

                    // State defaults to -1 and keyword to an empty string when absent. How these
                    // values narrow the query is decided inside User_Authen.GetPageList.
                    pageListInfo.whereKey["state"] = WebHelper.GetFormInt("state", -1);
                    pageListInfo.whereKey["keyword"] = WebHelper.GetFormString("keyword", "");

                    // GetPageList returns the same kind of object with ret_Table (the rows) and
                    // ret_AllCount (the total match count) filled in. Both values feed the JSON
                    // reply below.
                    pageListInfo = User_Authen.GetPageList(pageListInfo);

                    // An extra string column is added to the returned table so the client receives
                    // a readable type name beside the numeric authentype.
                    pageListInfo.ret_Table.Columns.Add(new System.Data.DataColumn("authentypeName", Type.GetType("System.String")));
                    for (int i = 0; i < pageListInfo.ret_Table.Rows.Count; i++)
                    {
                        // Enum.Parse accepts the numeric text of authentype and yields the member
                        // name. For example, the stored value of PersonalAuthen becomes
                        // "PersonalAuthen". A number with no matching member comes back as the
                        // same digits. An empty value makes Enum.Parse throw.
                        pageListInfo.ret_Table.Rows[i]["authentypeName"] = Enum.Parse(typeof(User_AuthenInfo.AuthenTypeMenu), pageListInfo.ret_Table.Rows[i]["authentype"].ToString()).ToString();
                    }

                    // The reply carries the success code, the total count used for paging, and the
                    // enriched table.
                    TableResult<int, string, int, System.Data.DataTable> resultObj = new TableResult<int, string, int, System.Data.DataTable>((int)ReturnStatusCode.Success, "sucesss", pageListInfo.ret_AllCount, pageListInfo.ret_Table);

                    pageListInfo = null;
                    return Json(resultObj);
                }
                else
                {
                    return Json(new JsonResult<int, string>((int)ReturnStatusCode.SystemError, "未知错误"));
                }
            }
            else
            {
                return View();
            }
        }

        /// <summary>
        /// 用户的某项认证信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public ActionResult user_authenInfo(long id = 0)
        {
            // Ids below 1, including the default 0 when no id is given, are refused before any
            // lookup.
            if (id < 1)
            {
                return PromptView("user_authenList", "审核不存在");
            }

            User_AuthenInfo authenInfo = User_Authen.GetById(id);
            if (authenInfo == null)
            {
                return PromptView("user_authenList", "审核不存在");
            }

            // The view always gets the review row. The detail row is added below only for the two
            // types that have one.
            ViewData["authenInfo"] = authenInfo;

            // Personal verification details are looked up by both the review id and the member id,
            // while company details are looked up by member id alone. For any other type, such as
            // CreditcardAuthen, authenUserInfo is never set, so the view must cope with that key
            // being absent.
            if (authenInfo.authentype == (int)User_AuthenInfo.AuthenTypeMenu.PersonalAuthen)
            {
                ViewData["authenUserInfo"] = User_Authself.GetByAuthidAndUid(authenInfo.id, authenInfo.user_id);
            }
            else if (authenInfo.authentype == (int)User_AuthenInfo.AuthenTypeMenu.CompanyAuthen)
            {
                ViewData["authenUserInfo"] = User_AuthCompany.GetByUid(authenInfo.user_id);
            }

            return View();
        }

        /// <summary>
        /// 会员认证具体操作
        /// </summary>
        /// <returns></returns>
        public ContentResult user_authen()
        {
            string json = "{\"statusCode\":100001,\"msg\":\"system erro\"}";

            // id and state come straight from Request.Form through ObjectHelper, whereas the
            // explanation is read with WebHelper.GetFormString.
            long id = ObjectHelper.ObjectToLong(Request.Form["id"]);
            int state = ObjectHelper.ObjectToInt(Request.Form["state"]);
            string auditexplan = WebHelper.GetFormString("auditexplan");

            if (id < 1)
            {
                return Content("{\"statusCode\":100002,\"msg\":\"ID为空\"}");
            }
            // A state below 1 is refused, so every accepted review decision is a positive number.
            if (state < 1)
            {
                return Content("{\"statusCode\":100002,\"msg\":\"参数为空\"}");
            }
            // The review explanation is capped at 400 characters. For example, a 401-character
            // text is refused before any lookup or write.
            if (auditexplan.Length > 400)
            {
                return Content("{\"statusCode\":100002,\"msg\":\"审核说明过长\"}");
            }

            // The row is loaded first for two reasons: to confirm it exists, and to learn its
            // authentype and user_id for the follow-up update.
            User_AuthenInfo authenInfo = User_Authen.GetById(id);
            if (authenInfo == null)
            {
                return Content("{\"statusCode\":100002,\"msg\":\"认证项目不存在\"}");
            }

            // UpStateById records the explanation, the reviewing admin's uid and the new state.
            // Only when it reports success is the type-specific record updated to the same state.
            // The JSON reply depends only on this first call's result.
            if (User_Authen.UpStateById(id, auditexplan, WorkContext.Uid, state))
            {
                switch (authenInfo.authentype)
                {
                    case (int)User_AuthenInfo.AuthenTypeMenu.PersonalAuthen:
                        // The personal record is matched on review id and member id, mirroring the
                        // lookup in user_authenInfo.
                        User_Authself.UpdateState(authenInfo.id, authenInfo.user_id, state);
                        break;
                    case (int)User_AuthenInfo.AuthenTypeMenu.CompanyAuthen:
                        User_AuthCompany.UpdateState(authenInfo.id, authenInfo.user_id, state);
                        break;
                    // CreditcardAuthen has no second record to update. Any authentype not listed
                    // also skips this step, yet still reports success.
                    case (int)User_AuthenInfo.AuthenTypeMenu.CreditcardAuthen:
                        break;
                }
                json = "{\"statusCode\":100000,\"msg\":\"sucess\"}";
            }
            else
            {
                json = "{\"statusCode\":100002,\"msg\":\"set erro\"}";
            }

            return Content(json);
        }
        #endregion

        #region 提现管理

        /// <summary>
        /// 添加会员提现
        /// </summary>
        /// <returns></returns>
        public ActionResult user_withdrawAdd()
        {

            // Load puts the admin referer cookie into ViewData before the empty form is shown. The
            // invalid-model path below calls it again for the same reason.
            this.Load();
            return View();
        }

        /// <summary>
        /// 添加会员提现
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public ActionResult user_withdrawAdd(User_WithdrawAddModel model)
        {
            // An invalid model falls through to redisplay the form with the posted values.
            if (ModelState.IsValid)
            {
                long uid = 0;
                // model.Uid holds an account name, not a number. It is resolved to the numeric uid
                // here. An empty value leaves uid at 0, which the next check refuses.
                if (!string.IsNullOrEmpty(model.Uid))
                {
                    uid = Sys_Users.GetUidByAccountName(model.Uid);
                }
                if (uid < 1)
                {
                    return PromptView("user_withdrawList", "用户不存在");
                }

                User_WithdrawInfo userWithdrawInfo = new User_WithdrawInfo();

                // The withdrawal id comes from RandomHelper.GetId rather than from the form.
                userWithdrawInfo.id = RandomHelper.GetId();
                userWithdrawInfo.uid = uid;
                userWithdrawInfo.type = model.Type;
                userWithdrawInfo.companyname = model.Companyname;
                userWithdrawInfo.outletsname = model.Outletsname;
                userWithdrawInfo.username = model.Username;
                userWithdrawInfo.mobile = model.Mobile;
                userWithdrawInfo.cardnumber = model.Cardnumber;
                userWithdrawInfo.applytime = model.Applytime;
                userWithdrawInfo.state = model.State;
                userWithdrawInfo.transfertype = model.Transfertype;
                userWithdrawInfo.transfercode = model.Transfercode;
                userWithdrawInfo.transfertime = model.Transfertime;
                // transferimg first takes whatever path the form posted. A successful upload below
                // overwrites it.
                userWithdrawInfo.transferimg = model.Transferimg;
                userWithdrawInfo.remark = model.Remark;
                userWithdrawInfo.sort = model.Sort;
                userWithdrawInfo.money = model.Money;

                //文件
                IFormFile transferimgFile = Request.Form.Files.GetFile("transferimg");
                // The optional transfer image is read from the file field "transferimg". Only jpg,
                // png, gif or jpeg files saved under /upload/user/withdraw/ replace the path. For
                // any other uploadState the form's path is kept.
                if (transferimgFile != null && !string.IsNullOrEmpty(transferimgFile.FileName))
                {
                    UploadFileInfo inFile = new UploadFileInfo();
                    inFile.inFormats = "jpg,png,gif,jpeg";
                    inFile.inHttpPostedFile = transferimgFile;
                    inFile.inFilePath = "/upload/user/withdraw/";
                    inFile.inFileName = "";

                    FileUploadHelper.UploadHttpPostedFile(inFile);
                    if (inFile.uploadState == 1)
                    {
                        userWithdrawInfo.transferimg = inFile.uploadFilePath;
                    }
                }

                // The member row is loaded for its current balance, which feeds both the check and
                // the balance note.
                Sys_UsersInfo usersInfo = Sys_Users.GetByUid(uid);
                if (usersInfo == null)
                {
                    return PromptView("user_withdrawList", "用户不存在");
                }
                // The balance check runs whatever the chosen state is. For example, a balance of
                // 50 with a withdrawal of 80 is refused even when the record is only being logged
                // as pending.
                if (usersInfo.money < userWithdrawInfo.money)
                {
                    return PromptView("user_withdrawList", "金额不够");
                }
                // A positive count from Insert means the row was stored. Only then can the balance
                // be debited.
                int ret = User_Withdraw.Insert(userWithdrawInfo);
                if (ret > 0)
                {
                    //余额变动
                    if (userWithdrawInfo.state == (int)User_WithdrawInfo.WithdrawStateMenu.Transfered)
                    {
                        // The amount is passed negated as an expense of type Withdraw. The
                        // resulting balance is computed from the value read earlier. For example,
                        // a balance of 500 and a withdrawal of 120 pass -120 and 380, and the note
                        // ends "￥380".
                        Sys_Users.BalanceChange(userWithdrawInfo.uid
                        , -userWithdrawInfo.money, WorkContext.IP
                        , (int)Sys_Users_BalanceLog.BalanceChangeTypeMenu.Withdraw
                        , (int)Sys_Users_BalanceLog.BalanceLogMenuMenu.Expenses
                        , usersInfo.money - userWithdrawInfo.money
                        , "提现转账。账户余额：￥" + (usersInfo.money - userWithdrawInfo.money).ToString()
                            , Convert.ToInt32(Sys_Config_ModuleCode.USERWITHDRAW)
                            , Convert.ToInt32(Sys_Config_PlatformCode.ADMIN)
           );
                    }
                }

                // This message is shown after any valid submission that gets past the checks
                // above, whatever count Insert returned.
                return PromptView("user_withdrawList", "添加成功");
            }

            this.Load();
            return View(model);
        }


        /// <summary>
        /// 编辑提现
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public ActionResult user_withdrawEdit(long id = -1)
        {
            // The default of -1 makes a missing id fail this check.
            if (id < 1)
            {
                return PromptView("user_withdrawList", "ID不存在");
            }

            User_WithdrawInfo userWithdrawInfo = User_Withdraw.GetById(id);
            if (userWithdrawInfo == null)
            {
                return PromptView("user_withdrawList", "信息不存在");
            }
            // The owning member is loaded only to build the descriptive text shown in place of the
            // account name.
            Sys_UsersInfo usersInfo = Sys_Users.GetByUid(userWithdrawInfo.uid);

            User_WithdrawEditModel model = new User_WithdrawEditModel();

            model.Id = userWithdrawInfo.id;
            // Uid carries a display string (username, mobile and email), not an account name. The
            // POST handler ignores this field and takes the uid from the stored record instead.
            model.Uid = "【用户名：" + usersInfo.username + "】【手机号：" + usersInfo.mobile + "】【邮箱：" + usersInfo.email + "】";
            model.Type = userWithdrawInfo.type;
            model.Companyname = userWithdrawInfo.companyname;
            model.Outletsname = userWithdrawInfo.outletsname;
            model.Username = userWithdrawInfo.username;
            model.Mobile = userWithdrawInfo.mobile;
            model.Cardnumber = userWithdrawInfo.cardnumber;
            model.Applytime = userWithdrawInfo.applytime;
            model.State = userWithdrawInfo.state;
            model.Transfertype = userWithdrawInfo.transfertype;
            model.Transfercode = userWithdrawInfo.transfercode;
            model.Transfertime = userWithdrawInfo.transfertime;
            model.Transferimg = userWithdrawInfo.transferimg;
            model.Remark = userWithdrawInfo.remark;
            model.Sort = userWithdrawInfo.sort;
            model.Money = userWithdrawInfo.money;
            // Isinvalid is shown on the form, but the POST handler does not copy it back into the
            // record it saves.
            model.Isinvalid = userWithdrawInfo.isinvalid;

            this.Load();
            return View(model);
        }

        /// <summary>
        /// 编辑提现
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public ActionResult user_withdrawEdit(User_WithdrawEditModel model)
        {
            if (ModelState.IsValid)
            {
                // The record to save is rebuilt from the form. uid is not taken from the form; the
                // owner comes from the stored row below.
                User_WithdrawInfo userWithdrawInfo = new User_WithdrawInfo();

                userWithdrawInfo.id = model.Id;
                userWithdrawInfo.type = model.Type;
                userWithdrawInfo.companyname = model.Companyname;
                userWithdrawInfo.outletsname = model.Outletsname;
                userWithdrawInfo.username = model.Username;
                userWithdrawInfo.mobile = model.Mobile;
                userWithdrawInfo.cardnumber = model.Cardnumber;
                userWithdrawInfo.applytime = model.Applytime;
                userWithdrawInfo.state = model.State;
                userWithdrawInfo.transfertype = model.Transfertype;
                userWithdrawInfo.transfercode = model.Transfercode;
                userWithdrawInfo.transfertime = model.Transfertime;
                // Without a new upload, the path the form posts back is saved as is. The old image
                // is neither checked nor deleted.
                userWithdrawInfo.transferimg = model.Transferimg;
                userWithdrawInfo.remark = model.Remark;
                userWithdrawInfo.sort = model.Sort;
                userWithdrawInfo.money = model.Money;

                // The stored row supplies the previous state and the owner's uid. The posted model
                // cannot change either of these.
                User_WithdrawInfo oldWithdrawInfo = User_Withdraw.GetById(userWithdrawInfo.id);
                if (oldWithdrawInfo == null)
                {
                    return PromptView("user_withdrawList", "信息不存在");
                }

                // A record already in the Transfered state cannot be edited again. Saving into
                // Transfered is what triggers the debit, so this check means each record debits
                // the balance at most once.
                if (oldWithdrawInfo.state == (int)User_WithdrawInfo.WithdrawStateMenu.Transfered)
                {
                    return PromptView("user_withdrawList", "不能重复操作");
                }

                //文件
                IFormFile transferimgFile = Request.Form.Files.GetFile("transferimgFile");
                if (transferimgFile != null && !string.IsNullOrEmpty(transferimgFile.FileName))
                {
                    UploadFileInfo inFile = new UploadFileInfo();
                    inFile.inFormats = "jpg,png,gif,jpeg";
                    inFile.inHttpPostedFile = transferimgFile;
                    inFile.inFilePath = "/upload/user/withdraw/";
                    inFile.inFileName = "";

                    FileUploadHelper.UploadHttpPostedFile(inFile);
                    if (inFile.uploadState == 1)
                    {
                        userWithdrawInfo.transferimg = inFile.uploadFilePath;
                    }
                }

                //过滤
                Sys_UsersInfo usersInfo = Sys_Users.GetByUid(oldWithdrawInfo.uid);
                if (usersInfo == null)
                {
                    return PromptView("user_withdrawList", "用户不存在");
                }
                // Same rule as when adding: the member's current balance must cover the amount,
                // whatever the new state is.
                if (usersInfo.money < userWithdrawInfo.money)
                {
                    return PromptView("user_withdrawList", "金额不够");
                }

                // UpdateByAd writes the rebuilt record. A positive count is required before any
                // balance change.
                int ret = User_Withdraw.UpdateByAd(userWithdrawInfo);
                if (ret > 0)
                {
                    //余额变动
                    if (userWithdrawInfo.state == (int)User_WithdrawInfo.WithdrawStateMenu.Transfered)
                    {
                        Sys_Users.BalanceChange(oldWithdrawInfo.uid
                                    , -userWithdrawInfo.money
                                    , WorkContext.IP
                                    , (int)Sys_Users_BalanceLog.BalanceChangeTypeMenu.Withdraw
                                    , (int)Sys_Users_BalanceLog.BalanceLogMenuMenu.Expenses
                                    , (usersInfo.money - userWithdrawInfo.money)
                                    , "提现转账。账户余额：￥" + (usersInfo.money - userWithdrawInfo.money).ToString()
                                    , Convert.ToInt32(Sys_Config_ModuleCode.USERWITHDRAW)
                                   , Convert.ToInt32(Sys_Config_PlatformCode.ADMIN)
               );
                    }
                }

                // The success message follows any valid submission that passed the checks,
                // whatever UpdateByAd returned.
                return PromptView("user_withdrawList", "编辑成功");
            }
            else
            {
                // An invalid model here redirects to the list with a failure message, rather than
                // redisplaying the form as the add action does.
                return PromptView("user_withdrawList", "编辑失败");
            }
        }

        /// <summary>
        /// 删除提现
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult user_withdrawDel(long id = -1)
        {
            // Replies here are JSON text, since the list page calls this action by AJAX with an
            // anti-forgery token.
            if (id < 1)
            {
                return Content("{\"statusCode\":100002,\"msg\":\"参数错误\"}");
            }

            User_WithdrawInfo userWithdrawInfo = User_Withdraw.GetById(id);
            if (userWithdrawInfo == null)
            {
                return Content("{\"statusCode\":100002,\"msg\":\"信息不存在\"}");
            }
            // Records in the Transfered state can never be deleted, so a balance debit always
            // keeps its withdrawal row.
            if (userWithdrawInfo.state == (int)User_WithdrawInfo.WithdrawStateMenu.Transfered)
            {
                return Content("{\"statusCode\":100002,\"msg\":\"成功记录不能删除\"}");
            }
            // A record is deletable only when the DAY-unit DateDiff from applytime to now is at
            // least 100. Anything below that is refused.
            if (DateHelper.DateDiff(userWithdrawInfo.applytime, DateTime.Now, DateTimeType.DAY) < 100)
            {
                return Content("{\"statusCode\":100002,\"msg\":\"管理不能删除小时间范围小于100天的无效单\"}");
            }

            // The row is removed before the image file. If the row delete fails, the file is kept
            // and the response carries status 100002 with a failure message.
            if (User_Withdraw.DelById(id))
            {
                //删除图片
                if (!string.IsNullOrEmpty(userWithdrawInfo.transferimg) && IsUnderFolder(userWithdrawInfo.transferimg, "/upload/user/withdraw/"))
                {
                    // The stored virtual path is mapped to a physical file. The IsUnderFolder
                    // check above limits deletion to files inside the withdrawal upload folder.
                    FileHelper.DeleteFile(FileHelper.GetMapPath(userWithdrawInfo.transferimg));
                }

                return Content("{\"statusCode\":100000,\"msg\":\"删除成功\"}");
            }
            return Content("{\"statusCode\":100002,\"msg\":\"删除失败\"}");
        }

        /// <summary>
        /// 设置提现无效
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns> 
        public ActionResult user_withdrawInvalid(long id = -1)
        {
            // The id arrives through routing or the query string. UserWithdrawToVoid below reads
            // it from the posted form instead.
            if (id < 1)
            {
                return Content("{\"statusCode\":100002,\"msg\":\"参数错误\"}");
            }

            // SetInvalid with flag 1 marks the record void. No balance change is made. The admin
            // operation log is written only when the call succeeds.
            if (User_Withdraw.SetInvalid(id, 1))
            {
                AddAdminOperateLog("用户提现-作废", "用户提现-作废ID为:" + id.ToString());
                return Content("{\"statusCode\":100000,\"msg\":\"设置成功\"}");
            }
            else
            {
                return Content("{\"statusCode\":100002,\"msg\":\"设置失败\"}");
            }
        }

        /// <summary>
        /// 会员提现订单列表
        /// </summary>
        /// <returns></returns>
        public ActionResult user_withdrawList(int pageSize = 20, int pageNumber = 1)
        {
            // Paging values come straight from the query string with defaults of 20 rows and page
            // 1. No filter keys are set.
            PageListInfo param = new PageListInfo();
            param.pageIndex = pageNumber;
            param.pageSize = pageSize;

            param = User_Withdraw.GetPageList(param);

            ViewData["pageListInfo"] = param;
            // The pager model is built from the values GetPageList returns, with ret_AllCount as
            // the total row count.
            PageModel pageModel = new PageModel(param.pageSize, param.pageIndex, param.ret_AllCount);
            ViewData["pageModel"] = pageModel;

            return View();
        }

        /// <summary>
        /// 后台会员提现作废
        /// </summary>
        /// <returns></returns>
        public ActionResult UserWithdrawToVoid()
        {
            // The id is taken from the form body. A missing or unparsable value is refused by the
            // check below.
            long id = ObjectHelper.ObjectToLong(Request.Form["id"]);

            //数据验证
            if (id < 1)
            {
                return Content("{\"statusCode\":100001,\"msg\":\"系统错误\"}");
            }

            //关闭状态
            if (User_Withdraw.SetInvalid(id, 1))
            {
                // The log text records when the void happened and which id was affected. As in
                // user_withdrawInvalid, state and balance are left untouched.
                AddAdminOperateLog("会员提现-作废订单", "管理员于" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "作废订单:" + id);
                return Content("{\"statusCode\":100000,\"msg\":\"操作成功\"}");
            }
            return Content("{\"statusCode\":100002,\"msg\":\"操作失败\"}");
        }
        #endregion

        #region 认证 企业
        /// <summary>
        /// 添加会员企业认证
        /// </summary>
        /// <returns></returns>
        public ActionResult user_authcompanyAdd()
        {
            this.Load();
            return View();
        }

        /// <summary>
        /// 添加会员企业认证
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public ActionResult user_authcompanyAdd(User_AuthCompanyAddModel model)
        {
            if (ModelState.IsValid)
            {
                // The registration time is stamped on the server, and ischeck starts at 0 for
                // every admin-created record.
                User_AuthCompanyInfo userAuthCompanyInfo = new User_AuthCompanyInfo();

                userAuthCompanyInfo.name = model.Name;
                userAuthCompanyInfo.user_id = model.User_id;
                userAuthCompanyInfo.regtime = DateTime.Now;
                userAuthCompanyInfo.ischeck = 0;

                // Logo and licence photo start as empty strings. They are set only by a successful
                // upload, so a failed or missing file leaves them empty.
                userAuthCompanyInfo.logo = "";
                userAuthCompanyInfo.enterprisename = model.Enterprisename;
                userAuthCompanyInfo.tell = model.Tell;
                userAuthCompanyInfo.adress = model.Adress;
                userAuthCompanyInfo.licensenumber = model.Licensenumber;
                userAuthCompanyInfo.licensephoto = "";
                userAuthCompanyInfo.fax = model.Fax;
                userAuthCompanyInfo.legalperson = model.Legalperson;
                userAuthCompanyInfo.legalpersonphone = model.Legalpersonphone;
                userAuthCompanyInfo.introduce = model.Introduce;
                userAuthCompanyInfo.pointx = model.Pointx;
                userAuthCompanyInfo.pointy = model.Pointy;
                userAuthCompanyInfo.sort = model.Sort;
                userAuthCompanyInfo.county_id = model.County_Id;
                userAuthCompanyInfo.mail = model.Mail;
                userAuthCompanyInfo.service = model.Service;
                userAuthCompanyInfo.contacttxt = model.Contacttxt;


                //文件
                IFormFile logofile = Request.Form.Files.GetFile("logofile");
                // The logo is saved under /upload/user/company/ and accepts only jpg, png, gif or
                // jpeg.
                if (logofile != null && !string.IsNullOrEmpty(logofile.FileName))
                {
                    UploadFileInfo inFile = new UploadFileInfo();
                    inFile.inFormats = "jpg,png,gif,jpeg";
                    inFile.inHttpPostedFile = logofile;
                    inFile.inFilePath = "/upload/user/company/";
                    inFile.inFileName = "";

                    FileUploadHelper.UploadHttpPostedFile(inFile);
                    if (inFile.uploadState == 1)
                    {
                        userAuthCompanyInfo.logo = inFile.uploadFilePath;
                    }
                }

                // On add, the licence photo is saved under /upload/stores/company/, while the edit
                // action saves it under /upload/user/company/. This is why edit checks both
                // folders before deleting.
                IFormFile Licensephotofile = Request.Form.Files.GetFile("Licensephotofile");
                if (Licensephotofile != null && !string.IsNullOrEmpty(Licensephotofile.FileName))
                {
                    UploadFileInfo inFile = new UploadFileInfo();
                    inFile.inFormats = "jpg,png,gif,jpeg";
                    inFile.inHttpPostedFile = Licensephotofile;
                    inFile.inFilePath = "/upload/stores/company/";
                    inFile.inFileName = "";

                    FileUploadHelper.UploadHttpPostedFile(inFile);
                    if (inFile.uploadState == 1)
                    {
                        userAuthCompanyInfo.licensephoto = inFile.uploadFilePath;
                    }
                }



                // InsertByAdmin's result is not inspected. The success message follows any valid
                // model.
                User_AuthCompany.InsertByAdmin(userAuthCompanyInfo);

                return PromptView("User_AuthCompanyList", "添加成功");
            }

            this.Load();
            return View(model);
        }

        /// <summary>
        /// 编辑会员企业认证
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public ActionResult user_authcompanyEdit(decimal id = -1)
        {
            // The id parameter is decimal here, while the delete action for the same records takes
            // a long.
            if (id < 1)
            {
                return PromptView("User_AuthCompanyList", "ID不存在");
            }

            User_AuthCompanyInfo userAuthCompanyInfo = User_AuthCompany.GetById(id);
            if (userAuthCompanyInfo == null)
            {
                return PromptView("User_AuthCompanyList", "信息不存在");
            }

            User_AuthCompanyEditModel model = new User_AuthCompanyEditModel();
            model.Authen_id = userAuthCompanyInfo.authen_id;
            model.Name = userAuthCompanyInfo.name;
            model.User_Id = userAuthCompanyInfo.user_id;
            model.Ischeck = userAuthCompanyInfo.ischeck;
            model.Logo = userAuthCompanyInfo.logo;
            model.Enterprisename = userAuthCompanyInfo.enterprisename;
            model.Tell = userAuthCompanyInfo.tell;
            model.Adress = userAuthCompanyInfo.adress;
            model.Licensenumber = userAuthCompanyInfo.licensenumber;
            model.Licensephoto = userAuthCompanyInfo.licensephoto;
            model.Fax = userAuthCompanyInfo.fax;
            model.Legalperson = userAuthCompanyInfo.legalperson;
            model.Legalpersonphone = userAuthCompanyInfo.legalpersonphone;
            model.Introduce = userAuthCompanyInfo.introduce;
            model.Pointx = userAuthCompanyInfo.pointx;
            model.Pointy = userAuthCompanyInfo.pointy;
            model.Sort = userAuthCompanyInfo.sort;
            model.County_Id = userAuthCompanyInfo.county_id;
            model.Mail = userAuthCompanyInfo.mail;
            model.Service = userAuthCompanyInfo.service;
            model.Contacttxt = userAuthCompanyInfo.contacttxt;

            // The county id is looked up to recover its province and city so the view's region
            // selectors can be preselected. If no region is found, all three are set to 0.
            Sys_RegionsInfo regionsInfo = Sys_Regions.GetRegionById(userAuthCompanyInfo.county_id);
            if (regionsInfo == null)
            {
                ViewData["provinceId"] = 0;
                ViewData["cityId"] = 0;
                ViewData["countyId"] = 0;
            }
            else
            {
                ViewData["provinceId"] = regionsInfo.provinceid;
                ViewData["cityId"] = regionsInfo.cityid;
                // countyId is taken from the company record itself, while province and city come
                // from the region row.
                ViewData["countyId"] = userAuthCompanyInfo.county_id;
            }
            regionsInfo = null;

            this.Load();
            return View(model);
        }

        /// <summary>
        /// 编辑会员企业认证
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public ActionResult user_authcompanyEdit(User_AuthCompanyEditModel model)
        {
            if (ModelState.IsValid)
            {
                // The record is rebuilt entirely from the form, including the logo and licence
                // photo paths the form posts back. Without a new upload those paths are saved
                // unchanged.
                User_AuthCompanyInfo userAuthCompanyInfo = new User_AuthCompanyInfo();

                userAuthCompanyInfo.authen_id = model.Authen_id;
                userAuthCompanyInfo.name = model.Name;
                userAuthCompanyInfo.user_id = model.User_Id;
                userAuthCompanyInfo.ischeck = model.Ischeck;
                userAuthCompanyInfo.logo = model.Logo;
                userAuthCompanyInfo.enterprisename = model.Enterprisename;
                userAuthCompanyInfo.tell = model.Tell;
                userAuthCompanyInfo.adress = model.Adress;
                userAuthCompanyInfo.licensenumber = model.Licensenumber;
                userAuthCompanyInfo.licensephoto = model.Licensephoto;
                userAuthCompanyInfo.fax = model.Fax;
                userAuthCompanyInfo.legalperson = model.Legalperson;
                userAuthCompanyInfo.legalpersonphone = model.Legalpersonphone;
                userAuthCompanyInfo.introduce = model.Introduce;
                userAuthCompanyInfo.pointx = model.Pointx;
                userAuthCompanyInfo.pointy = model.Pointy;
                userAuthCompanyInfo.sort = model.Sort;
                userAuthCompanyInfo.county_id = model.County_Id;
                userAuthCompanyInfo.mail = model.Mail;
                userAuthCompanyInfo.service = model.Service;
                userAuthCompanyInfo.contacttxt = model.Contacttxt;

                //文件
                IFormFile logofile = Request.Form.Files.GetFile("logofile");
                if (logofile != null && !string.IsNullOrEmpty(logofile.FileName))
                {
                    UploadFileInfo inFile = new UploadFileInfo();
                    inFile.inFormats = "jpg,png,gif,jpeg";
                    inFile.inHttpPostedFile = logofile;
                    inFile.inFilePath = "/upload/user/company/";
                    inFile.inFileName = "";

                    FileUploadHelper.UploadHttpPostedFile(inFile);
                    if (inFile.uploadState == 1)
                    {
                        // The old logo is deleted only once the new one is saved; a refused upload
                        // keeps the old logo and its path.
                        if (!string.IsNullOrEmpty(userAuthCompanyInfo.logo) && IsUnderFolder(userAuthCompanyInfo.logo, "/upload/user/company/"))
                        {
                            // The path deleted here is the one posted by the form, not one reread
                            // from storage. IsUnderFolder confines the delete to the company logo
                            // folder.
                            Ralvovo.Core.FileHelper.DeleteFile(Ralvovo.Core.FileHelper.GetMapPath(userAuthCompanyInfo.logo));
                        }
                        userAuthCompanyInfo.logo = inFile.uploadFilePath;
                    }
                }

                IFormFile Licensephotofile = Request.Form.Files.GetFile("Licensephotofile");
                if (Licensephotofile != null && !string.IsNullOrEmpty(Licensephotofile.FileName))
                {
                    UploadFileInfo inFile = new UploadFileInfo();
                    inFile.inFormats = "jpg,png,gif,jpeg";
                    inFile.inHttpPostedFile = Licensephotofile;
                    inFile.inFilePath = "/upload/user/company/";
                    inFile.inFileName = "";

                    FileUploadHelper.UploadHttpPostedFile(inFile);
                    if (inFile.uploadState == 1)
                    {
                        // The old licence photo may sit in either company folder, depending on whether
                        // it was saved by add or by edit; it is deleted only once the new one is saved.
                        if (!string.IsNullOrEmpty(userAuthCompanyInfo.licensephoto)
                            && (IsUnderFolder(userAuthCompanyInfo.licensephoto, "/upload/user/company/") || IsUnderFolder(userAuthCompanyInfo.licensephoto, "/upload/stores/company/")))
                        {
                            Ralvovo.Core.FileHelper.DeleteFile(Ralvovo.Core.FileHelper.GetMapPath(userAuthCompanyInfo.licensephoto));
                        }
                        userAuthCompanyInfo.licensephoto = inFile.uploadFilePath;
                    }
                }


                // Update writes the rebuilt record with whatever paths it now holds.
                User_AuthCompany.Update(userAuthCompanyInfo);

                return PromptView("User_AuthCompanyList", "编辑成功");
            }
            else
            {
                return PromptView("User_AuthCompanyList", "编辑失败");
            }
        }

        /// <summary>
        /// 删除会员企业认证
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpPost, ValidateAntiForgeryToken]
        public ContentResult user_authcompanyDel(long id = -1)
        {
            if (id < 1)
            {
                return Content("{\"statusCode\":100002,\"msg\":\"参数为空\"}");
            }

            // Only the database row is removed. Any logo or licence photo files it referenced stay
            // on disk.
            if (User_AuthCompany.DelById(id))
            {
                return Content("{\"statusCode\":100000,\"msg\":\"删除成功\"}");
            }
            else
            {
                return Content("{\"statusCode\":100002,\"msg\":\"删除失败\"}");
            }
        }

        /// <summary>
        /// 会员企业认证列表
        /// </summary>
        /// <returns></returns>
        public ActionResult user_authcompanyList(int pageSize = 20, int pageNumber = 1)
        {
            PageListInfo param = new PageListInfo();
            param.pageIndex = pageNumber;
            param.pageSize = pageSize;

            param = User_AuthCompany.GetPageList(param);

            ViewData["pageListInfo"] = param;
            PageModel pageModel = new PageModel(param.pageSize, param.pageIndex, param.ret_AllCount);
            ViewData["pageModel"] = pageModel;

            return View();
        }
        #endregion

        #region 认证 个人
        /// <summary>
        /// 编辑会员个体工商户认证
        /// </summary>
        /// <returns></returns>
        public ActionResult user_authselfEdit()
        {
            // The GET branch loads the record belonging to WorkContext.Uid, the signed-in admin's
            // own uid, rather than one chosen by an id parameter.
            if (WebHelper.IsGet())
            {
                User_AuthselfInfo authselfInfo = User_Authself.GetByUid(WorkContext.Uid);
                if (authselfInfo == null)
                {
                    return PromptView("user_authselfList", "用户认证信息不存在");
                }

                return View(authselfInfo);
            }

            if (WebHelper.IsPost())
            {
                User_AuthselfInfo model = new User_AuthselfInfo();
            }

            // Requests that are neither GET nor a handled POST render the view with no model.
            return View();

        }

        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult user_authselfDel(int id = -1)
        {
            // The default of -1 makes a missing id fail here. Replies use the single-argument
            // PromptView rather than JSON.
            if (id < 1)
            {
                return PromptView("ID不存在");
            }

            if (User_Authself.DelById(id))
            {
                return PromptView("删除成功");
            }
            else
            {
                return PromptView("删除失败");
            }
        }

        /// <summary>
        /// 会员个体工商户认证列表
        /// </summary>
        /// <returns></returns>
        public ActionResult user_authselfList(int pageSize = 20, int pageNumber = 1)
        {
            // Paging works the same way as the other list actions: the query string supplies the
            // values, and GetPageList returns the rows and total count.
            PageListInfo param = new PageListInfo();
            param.pageIndex = pageNumber;
            param.pageSize = pageSize;

            param = User_Authself.GetPageList(param);

            ViewData["pageListInfo"] = param;
            PageModel pageModel = new PageModel(param.pageSize, param.pageIndex, param.ret_AllCount);
            ViewData["pageModel"] = pageModel;

            return View();
        }
        #endregion

        private static bool IsUnderFolder(string virtualPath, string folder)
        {
            string basePath = System.IO.Path.TrimEndingDirectorySeparator(System.IO.Path.GetFullPath(FileHelper.GetMapPath(folder))) + System.IO.Path.DirectorySeparatorChar;
            string fullPath = System.IO.Path.GetFullPath(FileHelper.GetMapPath(virtualPath));
            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Every form-rendering action calls this before returning its view.
        /// </summary>
        private void Load()
        {
            List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem> needRegions = new List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem>();

            // The admin referer cookie value is handed to the view through ViewData["referer"].
            ViewData["referer"] = GetAdminRefererCookie();
        }
    }
}
