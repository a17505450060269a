/*
 * Serves a signed-in user's own data as API actions: short messages, bank accounts, password,
 * profile and mobile, identity and company verification, money logs, shipping addresses and
 * withdrawal requests. Nearly every action first requires WorkContext.Uid to be at least 1, then
 * passes that uid into the service call, so reads, updates and deletes are tied to the caller
 * rather than to an owner taken from the request. Replies are either anonymous objects serialized
 * through Json or PromptView, or hand-written JSON strings returned through Content. Several of
 * the string-based actions stage their reply in WorkContext.ResponseJsonStr, which starts as the
 * system-error text and is overwritten once the outcome is known. Paged lists fill a PageListInfo
 * with paging values and whereKey filters, hand it to a service, and copy the returned
 * ret_AllCount and ret_Table into the reply.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Ralvovo.Core;
using Ralvovo.Services;
using Ralvovo.Model;
using System;
using System.IO;
using static Ralvovo.Model.GlobalVariable;

namespace Ralvovo.Web.Api.Controllers
{
    /// <summary>
    /// Actions live in the Api area; the base class supplies WorkContext, which carries the
    /// signed-in uid, the user record, the client IP and the shared reply string used by the
    /// string-based actions.
    /// </summary>
    [Area("Api")]
    public class UserController : Ralvovo.Web.Framework.BaseApiController
    {
        /// <summary>
        /// Sends a short message from the caller to receiveuid. The whole record is built before
        /// validation, so the checks below read the model fields rather than the raw parameters,
        /// and nothing is written unless all of them pass.
        /// </summary>
        [HttpPost]
        public JsonResult UserMsgSendMsg(string title, string contents,long receiveuid)
        {
            // An anonymous caller is turned away before any record is built or read.
            if (WorkContext.Uid < 1)
                return Json(new { statusCode = (int)ReturnStatusCode.LoginErrorApi, msg = "用户未登陆" });
            // The message gets a fresh id from RandomHelper, and its create and receive times are
            // both set to the moment of sending.
            User_MsgInfo model = new User_MsgInfo();
            model.id = RandomHelper.GetId();
            model.createtime = DateTime.Now;
            model.title = title;
            model.contents = contents;
            model.sendtype = (int)MsgSendType.用户;
            model.sendstate = (int)MsgSendState.发送成功;
            model.senduid=WorkContext.Uid;
            model.sendisdel=(int)MsgSendisdel.未删除;
            model.replyid=0;
            model.receivetype=(int)MsgReceiveType.短信息;
            model.receiveadress="";
            model.receiveuid=receiveuid;
            model.receivetime=DateTime.Now;
            model.receiveisread = (int)MsgReceiveisread.未读;
            // The read time holds a fixed placeholder date while receiveisread is 未读.
            model.receivereadtime = Convert.ToDateTime("1970-01-01");
            model.receiveisdel = (int)MsgReceiveisread.未读;
            //参数验证
            if (string.IsNullOrEmpty(model.title))
                return Json(new { statusCode = (int)ReturnStatusCode.Fail, msg = "标题不能为空" });
            if (string.IsNullOrEmpty(model.contents))
                return Json(new { statusCode = (int)ReturnStatusCode.Fail, msg = "内容不能为空" });
            // Contents of exactly 1000 characters pass; 1001 characters are rejected with 长度过长.
            // The title has no length limit here.
            if (model.contents.Length>1000)
                return Json(new { statusCode = (int)ReturnStatusCode.Fail, msg = "长度过长" });
            
            // An Insert result above zero counts as success, and the new id is returned so the
            // client can refer to the message in the read, detail and delete actions.
            if (User_Msg.Insert(model) > 0)
                return Json(new { statusCode = (int)ReturnStatusCode.Success, msg = "发送成功",id= model.id });
            return Json(new { statusCode = (int)ReturnStatusCode.Fail, msg = "发送失败" });
        }

        /// <summary>
        /// 删除我的消息
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public JsonResult UserMsgDelMyInfo(long id)
        {
            if (WorkContext.Uid < 1)
                return Json(new { statusCode = (int)ReturnStatusCode.LoginErrorApi, msg = "用户未登陆" });
            // Ids below 1 are rejected before any database call.
            if (id<1)
                return Json(new { statusCode = (int)ReturnStatusCode.Fail, msg = "参数错误" });
            // DelById receives both the message id and the caller's uid; any false result yields
            // the same 删除失败 reply.
            if (User_Msg.DelById(id, WorkContext.Uid))
                return Json(new { statusCode = (int)ReturnStatusCode.Success, msg = "删除成功" });
            return Json(new { statusCode = (int)ReturnStatusCode.Fail, msg = "删除失败" });
        }

        /// <summary>
        /// 设置我的消息已读
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpPost]
        public JsonResult UserMsgSetMyInfoRead(long id)
        {
            if (WorkContext.Uid < 1)
                return Json(new { statusCode = (int)ReturnStatusCode.LoginErrorApi, msg = "请先登陆" });
            if (id<1)
                return Json(new { statusCode = (int)ReturnStatusCode.Fail, msg = "参数错误" });

            // UpdateReadByReceive is given the caller's uid alongside the id, so the caller is
            // passed as the receiver of the message being marked read.
            if (User_Msg.UpdateReadByReceive(id, WorkContext.Uid))
                return Json(new { statusCode = (int)ReturnStatusCode.Success, msg = "更新成功" });
            return Json(new { statusCode = (int)ReturnStatusCode.Fail, msg = "更新失败" });
        }

        /// <summary>
        /// 获取我的消息详情
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public JsonResult UserMsgGetMyInfo(long id)
        {
            if (WorkContext.Uid < 1)
                return Json(new { statusCode = (int)ReturnStatusCode.LoginErrorApi, msg = "请先登陆" });
            if (id<1)
                return Json(new { statusCode = (int)ReturnStatusCode.Fail, msg = "参数错误" });

            // The lookup pairs the id with the caller as receiver; a null result is reported as
            // 不存在或已删除.
            User_MsgInfo model = User_Msg.GetByIdAndReceiveuid(id,WorkContext.Uid);
            if (model == null)
                return Json(new { statusCode = (int)ReturnStatusCode.Fail, msg = "不存在或已删除" });

            // Only id, title, contents and createtime are copied into the reply; sender and
            // read-state fields are not sent.
            return Json(new { statusCode = (int)ReturnStatusCode.Success, msg = "sucess",id=model.id,title=model.title,contents=model.contents,createtime= model.createtime});
        }

        /// <summary>
        /// 获取我的消息列表
        /// </summary>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        [HttpPost]
        public JsonResult UserMsgGetMyNumberPage(int pageIndex = 1, int pageSize = 20, int receiveisread=0,int receiveisdel = -1)
        {
            // Numbered paging: pageIndex and pageSize go into PageListInfo without range checks,
            // and filters travel as whereKey entries. With the defaults the service is asked for
            // page 1 of 20 rows with receiveisread 0 and receiveisdel -1.
            PageListInfo pageinfo = new PageListInfo();
            pageinfo.pageIndex = pageIndex;
            pageinfo.pageSize = pageSize;
            pageinfo.whereKey["receiveisread"] = receiveisread;
            pageinfo.whereKey["receiveisdel"] = receiveisdel;
            // The uid filter comes from WorkContext, not from the request, so no posted value can
            // select another user's list.
            pageinfo.whereKey["uid"] = WorkContext.Uid;
            // The service returns the PageListInfo whose ret_AllCount and ret_Table become
            // pageCount and item in the reply.
            pageinfo = User_Msg.ApiGetMyNumberPage(pageinfo);

            var ret = new
            {
                statusCode = (int)ReturnStatusCode.Success,
                msg = "sucesss",
                pageCount = pageinfo.ret_AllCount,
                item = pageinfo.ret_Table,
            };

            // Clearing the local after the reply object has captured both values has no effect on
            // the response.
            pageinfo = null;
            return Json(ret);
        }

        /// <summary>
        /// 获取我的消息列表
        /// </summary>
        /// <param name="pageType"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        [HttpPost]
        public JsonResult UserMsgGetMySolidPage(int pageType=0,int pageSize = 20, long pageObj = 0,int type=-1)
        {
            if (WorkContext.Uid < 1)
                return Json(new { statusCode = ReturnStatusCode.LoginErrorApi, msg = "请先登陆" });

            // Unlike the numbered variant, this list is positioned by pageType and pageObj rather
            // than by a page index; both are forwarded unchanged to ApiGetMySolidPage together
            // with the type filter, which defaults to -1, and the caller's uid.
            PageListInfo pageinfo = new PageListInfo();
            pageinfo.pageSize = pageSize;
            pageinfo.pageType = pageType;
            pageinfo.pageObj = pageObj;
            pageinfo.whereKey["type"] = type;
            pageinfo.whereKey["uid"] = WorkContext.Uid;
            pageinfo = User_Msg.ApiGetMySolidPage(pageinfo);
            var ret = new
            {
                statusCode = (int)ReturnStatusCode.Success,
                msg = "sucesss",
                pageCount = pageinfo.ret_AllCount,
                item = pageinfo.ret_Table,
            };

            pageinfo = null;
            return Json(ret);
        }

        #region 银行管理
        /// <summary>
        /// 用户添加一个银行账号
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public ContentResult BankCreate()
        {
            // Bank actions read their fields from the posted form through WebHelper rather than
            // from action parameters, and build their JSON replies as literal strings.
            if (WorkContext.Uid < 1)
                return Content("{\"statusCode\":100004,\"msg\":\"not login\"}");

            // The reply buffer starts as the system-error text; if the request is not a POST the
            // block below is skipped and this text is returned unchanged.
            WorkContext.ResponseJsonStr = "{\"statusCode\":100001,\"msg\":\"system erro\"}";
            if (WebHelper.IsPost())
            {
                User_BankInfo bank = new User_BankInfo();
                // A new account id is generated here, and uid always comes from the session, never
                // from the form.
                bank.id= RandomHelper.GetId();
                bank.bankid = WebHelper.GetFormInt("bankid");
                bank.uid = WorkContext.Uid;
                bank.username = WebHelper.GetFormString("username");
                bank.bankname = WebHelper.GetFormString("bankname");
                bank.bankdotname = WebHelper.GetFormString("bankdotname");
                bank.bankcode = WebHelper.GetFormString("bankcode");
                bank.countyid = WebHelper.GetFormInt("countyid");
                bank.isdefault = WebHelper.GetFormInt("isdefault");
                bank.description = WebHelper.GetFormString("description");
                bank.sort = WebHelper.GetFormInt("sort");
                bank.createtime = DateTime.Now;
                bank.mobile = WebHelper.GetFormString("mobile");
                //参数验证
                if (string.IsNullOrEmpty(bank.username) || string.IsNullOrEmpty(bank.bankname) || string.IsNullOrEmpty(bank.bankcode) || string.IsNullOrEmpty(bank.mobile))
                    return Content("{\"statusCode\":100002,\"msg\":\"请填写完整\"}");
                //长度控制
                if (bank.username.Length > 30 || bank.bankname.Length > 30 || bank.bankdotname.Length > 50 || bank.bankcode.Length > 50 || bank.description.Length > 200)
                    return Content("{\"statusCode\":100002,\"msg\":\"字符超出\"}");
                //如果设置默认 清空默认设置
                if (bank.isdefault > 0)
                    User_Bank.UpdateAllDefault(WorkContext.Uid, 0);
                // UpdateAllDefault runs before this insert whenever isdefault is above 0, so if it
                // reaches every account of the user, the new row is not yet among them and keeps
                // its own isdefault value; swapping the two calls would clear the new row along
                // with the rest.
                if (User_Bank.Insert(bank) > 0)
                { WorkContext.ResponseJsonStr = "{\"statusCode\":100000,\"msg\":\"添加成功\"}"; }
                else
                { WorkContext.ResponseJsonStr = "{\"statusCode\":100002,\"msg\":\"添加失败\"}"; }
            }
            // Whichever message was last written into ResponseJsonStr is the reply.
            return Content(WorkContext.ResponseJsonStr);
        }

        /// <summary>
        /// Mirrors BankCreate field for field, but has no HttpPost attribute, so other verbs reach
        /// the method and get the preset system-error reply through the IsPost check.
        /// </summary>
        public ContentResult BankUpdate()
        {
            if (WorkContext.Uid < 1)
                return Content("{\"statusCode\":100004,\"msg\":\"not login\"}");

            WorkContext.ResponseJsonStr = "{\"statusCode\":100001,\"msg\":\"system erro\"}";
            if (WebHelper.IsPost())
            {
                User_BankInfo bank = new User_BankInfo();
                // The account to change is named by the bank_id form field converted with
                // ObjectToLong; uid again comes from the session, and createtime is reset to the
                // current time on every update.
                bank.id = ObjectHelper.ObjectToLong(WebHelper.GetFormString("bank_id"));
                bank.bankid = WebHelper.GetFormInt("bankid");
                bank.uid = WorkContext.Uid;
                bank.username = WebHelper.GetFormString("username");
                bank.bankname = WebHelper.GetFormString("bankname");
                bank.bankdotname = WebHelper.GetFormString("bankdotname");
                bank.bankcode = WebHelper.GetFormString("bankcode");
                bank.countyid = WebHelper.GetFormInt("countyid");
                bank.isdefault = WebHelper.GetFormInt("isdefault");
                bank.description = WebHelper.GetFormString("description");
                bank.sort = WebHelper.GetFormInt("sort");
                bank.createtime = DateTime.Now;
                bank.mobile = WebHelper.GetFormString("mobile");
                //参数验证
                if (string.IsNullOrEmpty(bank.username) || string.IsNullOrEmpty(bank.bankname) || string.IsNullOrEmpty(bank.bankcode) || string.IsNullOrEmpty(bank.mobile))
                    return Content("{\"statusCode\":100002,\"msg\":\"请填写完整\"}");
                //长度控制
                if (bank.username.Length > 30 || bank.bankname.Length > 30 || bank.bankdotname.Length > 50 || bank.bankcode.Length > 50 || bank.description.Length > 200)
                    return Content("{\"statusCode\":100002,\"msg\":\"字符超出\"}");
                //如果设置默认 清空默认设置
                if (bank.isdefault>0)
                    User_Bank.UpdateAllDefault(WorkContext.Uid, 0);
                // Update reports a bool rather than a row count; true selects the 更新成功 reply.
                if (User_Bank.Update(bank))
                    WorkContext.ResponseJsonStr = "{\"statusCode\":100000,\"msg\":\"更新成功\"}";
                else
                    WorkContext.ResponseJsonStr = "{\"statusCode\":100002,\"msg\":\"更新失败\"}";
            }
            return Content(WorkContext.ResponseJsonStr);
        }

        /// <summary>
        /// 删除一个银行账号
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public ContentResult BankDelById()
        {
            if (WorkContext.Uid < 1)
                return Content("{\"statusCode\":100004,\"msg\":\"not login\"}");

            WorkContext.ResponseJsonStr = "{\"statusCode\":100001,\"msg\":\"system erro\"}";
            // The account id comes from the id form field; values below 1 stop before the service
            // call.
            long bankid = ObjectHelper.ObjectToLong(WebHelper.GetFormString("id"));
            if (bankid < 1)
                return Content("{\"statusCode\":100002,\"msg\":\"参数错误\"}");
            // DelByUidAndId takes the caller's uid first and the account id second, the reverse of
            // the argument order used by the message and address deletes.
            if (User_Bank.DelByUidAndId(WorkContext.Uid, bankid))
                WorkContext.ResponseJsonStr = "{\"statusCode\":100000,\"msg\":\"删除成功\"}";
            else
                WorkContext.ResponseJsonStr = "{\"statusCode\":100002,\"msg\":\"删除失败\"}";
            return Content(WorkContext.ResponseJsonStr);
        }


        #endregion

        #region 用户账号管理
        /// <summary>
        /// 修改我的登录密码
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public JsonResult UsersEditMyPass(string oldpass,string newpass,string passconfirm)
        {
            // The account actions reply through PromptView, which takes a numeric code and a
            // message and yields the JsonResult.
            if (WorkContext.Uid < 1)
                return PromptView((int)ReturnStatusCode.LoginErrorApi, "请先登录");
            // Checks run in order and the first failure decides the code: any empty field gives
            // 101, a mismatch between newpass and passconfirm gives 102, then length. Four
            // characters is the shortest accepted and 32 the longest, so "abc" gets 103 and "abcd"
            // passes.
            if (string.IsNullOrEmpty(oldpass) || string.IsNullOrEmpty(newpass) || string.IsNullOrEmpty(passconfirm))
                return PromptView(101, "请填写完整");
            else if (newpass != passconfirm)
                return PromptView(102, "密码输入不一致");
            else if (newpass.Length < 4 || newpass.Length > 32)
                return PromptView(103, "密码不能小于3且不大于32个字符");

            // The user row is read to confirm the account exists and to supply the uid for the
            // final update.
            Sys_UsersInfo sys_User = Sys_Users.GetByUid(WorkContext.Uid);
            if (sys_User == null)
                return PromptView(104, "用户不存在");

            // The old password is hashed with the salt held in WorkContext.Sys_UsersInfo and
            // compared with the hash stored there, so the comparison is always between hashed
            // forms.
            oldpass = Sys_Users.CreateUserPassword(oldpass, WorkContext.Sys_UsersInfo.salt);
            if (oldpass != WorkContext.Sys_UsersInfo.password)
                return PromptView(105, "旧密码不正确");

            // The new password is hashed with the same salt, so only the stored hash changes; the
            // success reply follows the update call directly.
            newpass = Sys_Users.CreateUserPassword(newpass, WorkContext.Sys_UsersInfo.salt);
            Sys_Users.UpdateUserPasswordByUid(sys_User.uid, newpass);

            return PromptView((int)ReturnStatusCode.Success, "修改成功"); 
        }

        /// <summary>
        /// 注销我的账号
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public JsonResult UsersUnsubscribeMyAccount()
        {
            if (WorkContext.Uid < 1)
                return PromptView((int)ReturnStatusCode.LoginErrorApi, "请先登录");

            // The bool from UpdateUnsubscribe maps straight to the success or failure reply.
            if (Sys_Users.UpdateUnsubscribe(WorkContext.Uid))
                return PromptView((int)ReturnStatusCode.Success, "操作成功");
            else
                return PromptView((int)ReturnStatusCode.Fail, "操作失败");
        }

        /// <summary>
        /// 获取我的用户个人信息
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public JsonResult UsersGetMyInfo()
        {
            if (WorkContext.Uid < 1)
                return PromptView((int)ReturnStatusCode.LoginErrorApi, "请先登录");

            // The full record is serialized whole as item, so every field that must not leave the
            // server has to be blanked before the Json call.
            Sys_UsersFullInfo sys_User = Sys_Users.GetFullByUid(WorkContext.Uid);
            if (sys_User == null)
                return PromptView(101, "用户不存在");
            // Salt and password become null, and userrid, admingid, actions, role and islogin are
            // reset to zero or empty, so the JSON carries those keys with blank values rather than
            // the stored ones. Any new sensitive field on Sys_UsersFullInfo must be blanked here
            // as well or it will be sent.
            sys_User.salt = null;
            sys_User.password = null;
            sys_User.userrid = 0;
            sys_User.admingid = 0;
            sys_User.actions = "";
            sys_User.role = 0;
            sys_User.islogin = 0;

            return Json(new { statusCode = (int)ReturnStatusCode.Success, msg = "sucesss", item = sys_User });
        }

        /// <summary>
        /// 修改我的用户个人信息
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public JsonResult UsersUpMyInfo()
        {
            if (WorkContext.Uid < 1)
                return PromptView((int)ReturnStatusCode.LoginErrorApi, "请先登录");

            // The full record is loaded first so that fields missing from the form can keep their
            // stored values on the write-back.
            Sys_UsersFullInfo sys_User = Sys_Users.GetFullByUid(WorkContext.Uid);
            if (sys_User == null)
                return PromptView(101, "用户不存在");

            // Visit time and client IP are refreshed on every profile save, whatever was posted.
            sys_User.lastvisittime = DateTime.Now;
            sys_User.lastvisitip = WorkContext.IP;
            // Each form read passes the stored value as its default argument; a form carrying only
            // nickname therefore writes every other field back as it was.
            sys_User.gender = WebHelper.GetFormInt("gender", sys_User.gender);
            sys_User.realname = WebHelper.GetFormString("realname", sys_User.realname);
            sys_User.bday = WebHelper.GetFormDateTime("bday", sys_User.bday);
            sys_User.idcard = WebHelper.GetFormString("idcard", sys_User.idcard);
            sys_User.regionid = WebHelper.GetFormInt("regionid", sys_User.regionid);
            sys_User.address = WebHelper.GetFormString("address", sys_User.address);
            sys_User.bio = WebHelper.GetFormString("bio", sys_User.bio);
            sys_User.nickname = WebHelper.GetFormString("nickname", sys_User.nickname);
            sys_User.avatar = WebHelper.GetFormString("avatar", sys_User.avatar);
            // UpdateFull writes the merged record back in one call before the success reply.
            Sys_Users.UpdateFull(sys_User);
            return Json(new { statusCode = (int)ReturnStatusCode.Success, msg = "sucesss"});
        }

        /// <summary>
        /// 修改我的手机号
        /// </summary>
        /// <param name="mobile"></param>
        /// <param name="smscode"></param>
        /// <returns></returns>
        [HttpPost]
        public JsonResult UsersBindMyMobile(string mobile, string smscode)
        {
            if (WorkContext.Uid < 1)
                return PromptView((int)ReturnStatusCode.LoginErrorApi, "请先登录");
            if (string.IsNullOrEmpty(mobile))
                return PromptView(101, "手机号不能为空");
            if (string.IsNullOrEmpty(smscode))
                return PromptView(101, "短信验证码不能为空");

            // The format check comes before the database lookup, so a malformed number never
            // reaches GetByMobile.
            if (ValidateHelper.IsMobile(mobile) == false)
                return PromptView(102, "手机号格式不正确");

            // A number bound to another uid is refused; a number already bound to the caller
            // passes, so re-binding one's own mobile is allowed.
            Sys_UsersInfo sys_User = Sys_Users.GetByMobile(mobile);
            if (sys_User != null && sys_User.uid != WorkContext.Uid)
                return PromptView(103, "手机号被占用");
            // Clearing sys_User only drops the local reference; the record is not needed past the
            // ownership check.
            sys_User = null;


            // The SMS code is verified only after the number is known to be free, with 1001 passed
            // through as the third argument; a failure gives code 100007.
            if (Sys_Verificode.IsVerificodeEffective(mobile, smscode, 1001) == false)
                return PromptView(100007, "手机验证码错误");
            
            // The mobile is written only after format, ownership and SMS code have all passed.
            Sys_Users.UpdateUserMobileByUid(WorkContext.Uid, mobile);
            return PromptView((int)ReturnStatusCode.Success, "sucesss");
        }


        /// <summary>
        /// 检查用户账号是否被占用
        /// </summary>
        /// <param name="loginname"></param>
        /// <returns></returns>
        [HttpPost]
        public JsonResult UsersCheckNameExist(string loginname)
        {
            // An empty loginname gets code 101; any other value gets the success reply.
            if (string.IsNullOrEmpty(loginname))
                return PromptView(101, "参数错误");
            return PromptView((int)ReturnStatusCode.Success, "sucesss");
        }
        #endregion

        #region 实名认证 auth

        /// <summary>
        /// 认证个人信息
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public ContentResult UserAuthself()
        {
            if (WorkContext.Uid < 1)
                return Content("{\"statusCode\":100004,\"msg\":\"用户未登陆\"}");
            WorkContext.ResponseJsonStr = "{\"statusCode\":100001,\"msg\":\"system erro\"}";
            // The submission is built from raw Request.Form values; ischeck starts at 0 on every
            // submission, and int fields pass through ObjectToInt with 0 as the fallback.
            User_AuthselfInfo auth = new User_AuthselfInfo();
            auth.user_id = WorkContext.Uid;
            auth.ischeck = 0;
            auth.avatar = Request.Form["avatar"];
            auth.realname = Request.Form["realname"];
            auth.sex = ObjectHelper.ObjectToInt(Request.Form["sex"], 0);
            auth.nation = Request.Form["nation"];
            auth.culturename = ObjectHelper.ObjectToInt(Request.Form["culturename"], 0);
            auth.birthday = ObjectHelper.ObjectToDateTime(Request.Form["birthday"]);
            auth.idcard = Request.Form["idcard"];
            auth.idcardpath = Request.Form["idcardpath"];
            auth.idcardbyhand = Request.Form["idcardbyhand"];
            auth.homecounty_id = ObjectHelper.ObjectToInt(Request.Form["homecounty_id"], 0);
            auth.homeaddress = Request.Form["homeaddress"];
            auth.nowcounty_id = ObjectHelper.ObjectToInt(Request.Form["nowcounty_id"], 0);
            auth.nowaddress = Request.Form["nowaddress"];
            auth.bio = Request.Form["bio"];

            // Only realname is required; every other field may arrive empty.
            if (string.IsNullOrEmpty(auth.realname))
                return Content("{\"statusCode\":100002,\"msg\":\"参数错误\"}");

            //实名照片处理
            User_AuthselfInfo saved = User_Authself.GetByUid(WorkContext.Uid) ?? new User_AuthselfInfo();
            // Each photo arrives as two fields, the current path (avatar) and an optional newly
            // uploaded one (avatar_new). The stored record, or an empty one when the user has
            // none, supplies the paths compared against below.
            string avatar_new = Request.Form["avatar_new"];
            if (string.IsNullOrEmpty(avatar_new) == false)
            {
                // The old file is deleted only when the submitted current path equals the stored
                // path, so a form can trigger deletion only of the file already recorded for this
                // user. With saved.avatar "/upload/a.jpg", posting avatar "/upload/a.jpg" and
                // avatar_new "/upload/b.jpg" deletes a.jpg and stores b.jpg.
                if (string.IsNullOrEmpty(auth.avatar) == false && auth.avatar == saved.avatar)
                    DeleteMappedFile(auth.avatar);
                // When avatar_new is empty the block is skipped and the submitted avatar path is
                // kept as posted.
                auth.avatar = avatar_new;
            }
            //身份证正面
            string idcardpath_new = Request.Form["idcardpath_new"];
            if (string.IsNullOrEmpty(idcardpath_new) == false)
            {
                // Same replace-and-delete rule for the ID card front image.
                if (string.IsNullOrEmpty(auth.idcardpath) == false && auth.idcardpath == saved.idcardpath)
                    DeleteMappedFile(auth.idcardpath);
                auth.idcardpath = idcardpath_new;
            }
            //手持身份证
            string idcardbyhand_new = Request.Form["idcardbyhand_new"];
            if (string.IsNullOrEmpty(idcardbyhand_new) == false)
            {
                // Same rule for the handheld ID card image.
                if (string.IsNullOrEmpty(auth.idcardbyhand) == false && auth.idcardbyhand == saved.idcardbyhand)
                    DeleteMappedFile(auth.idcardbyhand);
                auth.idcardbyhand = idcardbyhand_new;
            }



            // This flow keeps its application under authentype 0; the company flow uses 1 in the
            // same table, so a user can hold one of each.
            User_AuthenInfo authen = User_Authen.GetByUidAndAuthentype(WorkContext.Uid, 0);
            if (authen == null)
            {
                // On a first submission the application starts in state 0 with requesttimes 0 and
                // blank audit fields; it is inserted before the detail record so its id can be
                // stored in auth.authen_id.
                authen = new User_AuthenInfo();
                authen.id = RandomHelper.GetId();
                authen.user_id = WorkContext.Uid;
                authen.authentype = 0;
                authen.requesttime = DateTime.Now;
                authen.state = 0;
                authen.requesttimes = 0;
                authen.audittime = Convert.ToDateTime("1970-01-01");
                authen.audituid = 0;
                authen.auditexplan = "";
                User_Authen.Insert(authen);
                auth.authen_id = authen.id;
                User_Authself.UserInsert(auth);
            }
            else
            {
                //提交申请
                authen.user_id = WorkContext.Uid;
                // A resubmission returns the application to state 0, clears audit time, auditor
                // and explanation, and adds one to requesttimes, so 2 becomes 3; the detail record
                // is then updated under the same authen_id.
                authen.authentype = 0;
                authen.requesttime = DateTime.Now;
                authen.state = 0;
                authen.requesttimes = authen.requesttimes + 1;
                authen.audittime = Convert.ToDateTime("1970-01-01");
                authen.audituid = 0;
                authen.auditexplan = "";
                User_Authen.Update(authen);
                auth.authen_id = authen.id;
                User_Authself.UserUpdate(auth);
            }
            // The success reply is set once either branch has run; the results of the insert and
            // update calls do not change it.
            WorkContext.ResponseJsonStr = "{\"statusCode\":100000,\"msg\":\"sucess\"}";
            return Content(WorkContext.ResponseJsonStr);
        }

        /// <summary>
        /// 认证企业信息
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public ContentResult UserAuthcompany()
        {
            if (WorkContext.Uid < 1)
                return Content("{\"statusCode\":100004,\"msg\":\"用户未登陆\"}");
            WorkContext.ResponseJsonStr = "{\"statusCode\":100001,\"msg\":\"system erro\"}";
            // Same flow as UserAuthself for a company: form fields become a User_AuthCompanyInfo,
            // only name is required, and the application is kept under authentype 1.
            User_AuthCompanyInfo auth = new User_AuthCompanyInfo();
            auth.name = Request.Form["name"];
            auth.enterprisename = Request.Form["enterprisename"];
            auth.user_id = WorkContext.Uid;
            // regtime is converted with a fixed placeholder date passed as its fallback.
            auth.regtime = ObjectHelper.ObjectToDateTime(Request.Form["regtime"], Convert.ToDateTime("1970-01-01"));
            auth.ischeck = 0;
            auth.logo = Request.Form["logo"];
            auth.tell = Request.Form["tell"];
            auth.adress = Request.Form["adress"];
            auth.licensenumber = Request.Form["licensenumber"];
            auth.licensephoto = Request.Form["licensephoto"];
            auth.fax = Request.Form["fax"];
            auth.legalperson = Request.Form["legalperson"];
            auth.legalpersonphone = Request.Form["legalpersonphone"];
            auth.introduce = Request.Form["introduce"];
            // pointx and pointy go through ObjectToDecimal; county_id through ObjectToInt.
            auth.pointx = ObjectHelper.ObjectToDecimal(Request.Form["pointx"]);
            auth.pointy = ObjectHelper.ObjectToDecimal(Request.Form["pointy"]);
            auth.sort = 0;
            auth.county_id = ObjectHelper.ObjectToInt(Request.Form["county_id"]);
            auth.mail = Request.Form["mail"];
            auth.service = Request.Form["service"];
            auth.contacttxt = Request.Form["contacttxt"];
            if (string.IsNullOrEmpty(auth.name))
                return Content("{\"statusCode\":100002,\"msg\":\"参数错误\"}");

            //公司logo处理
            User_AuthCompanyInfo saved = User_AuthCompany.GetByUid(WorkContext.Uid) ?? new User_AuthCompanyInfo();
            // Logo and license photo follow the identity-photo rule: the previous file is deleted
            // only if its submitted path equals the stored one, then the new path replaces it.
            string logo_new = Request.Form["logo_new"];
            if (string.IsNullOrEmpty(logo_new) == false)
            {
                if (string.IsNullOrEmpty(auth.logo) == false && auth.logo == saved.logo)
                    DeleteMappedFile(auth.logo);
                auth.logo = logo_new;
            }
            //工商执照
            string licensephoto_new = Request.Form["licensephoto_new"];
            if (string.IsNullOrEmpty(licensephoto_new) == false)
            {
                if (string.IsNullOrEmpty(auth.licensephoto) == false && auth.licensephoto == saved.licensephoto)
                    DeleteMappedFile(auth.licensephoto);
                auth.licensephoto = licensephoto_new;
            }

            // The company application is looked up under authentype 1 for the caller.
            User_AuthenInfo authen = User_Authen.GetByUidAndAuthentype(WorkContext.Uid, 1);
            if (authen == null)
            {
                // As in the personal flow, the application is inserted first so its id can link
                // the company record.
                authen = new User_AuthenInfo();
                authen.id = RandomHelper.GetId();
                authen.user_id = WorkContext.Uid;
                authen.authentype = 1;
                authen.requesttime = DateTime.Now;
                authen.state = 0;
                authen.requesttimes = 0;
                authen.audittime = Convert.ToDateTime("1970-01-01");
                authen.audituid = 0;
                authen.auditexplan = "";
                User_Authen.Insert(authen);
                auth.authen_id = authen.id;
                User_AuthCompany.InsertByUser(auth);
            }
            else
            {
                //提交申请
                authen.user_id = WorkContext.Uid;
                // A resubmission resets state and audit fields and adds one to requesttimes before
                // the company record is updated.
                authen.authentype = 1;
                authen.requesttime = DateTime.Now;
                authen.state = 0;
                authen.requesttimes = authen.requesttimes + 1;
                authen.audittime = Convert.ToDateTime("1970-01-01");
                authen.audituid = 0;
                authen.auditexplan = "";
                User_Authen.Update(authen);
                auth.authen_id = authen.id;
                User_AuthCompany.Update(auth);
            }
            // Success is reported once either branch has run.
            WorkContext.ResponseJsonStr = "{\"statusCode\":100000,\"msg\":\"sucess\"}";
            return Content(WorkContext.ResponseJsonStr);
        }

        /// <summary>
        /// Deletes an uploaded file only when its mapped path, once resolved, lies inside the
        /// upload folder.
        /// </summary>
        private static void DeleteMappedFile(string path)
        {
            // Both paths are normalized with Path.GetFullPath so that segments such as ".." are
            // resolved before the comparison.
            string root = Path.GetFullPath(FileHelper.GetMapPath("/upload/"));
            // The trailing separator makes the prefix test match whole folder names only; without
            // it a sibling folder named upload2 would also start with the root.
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
                root += Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(FileHelper.GetMapPath(path));
            // The prefix test ignores case. A path such as "/upload/../x.config" resolves to the
            // folder above upload, fails the test, and nothing is deleted.
            if (full.StartsWith(root, StringComparison.OrdinalIgnoreCase))
                FileHelper.DeleteFile(full);
        }
        #endregion


        #region 财务
        /// <summary>
        /// 获取我的金币日志列表
        /// </summary>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        [HttpPost]
        public JsonResult UserMoneyGetMyLogNumberPage(int type,int action = -1,int pageIndex = 1, int pageSize = 20)
        {
            if (WorkContext.Uid < 1)
                return Json(new { statusCode = (int)ReturnStatusCode.LoginErrorApi, msg = "请先登陆" });

            // Money log paging: type has no default and must be posted, action defaults to -1, and
            // uid comes from the session.
            PageListInfo pageinfo = new PageListInfo();
            pageinfo.pageIndex = pageIndex;
            pageinfo.pageSize = pageSize;
            pageinfo.whereKey["type"] =  type;
            pageinfo.whereKey["action"] = action;
            pageinfo.whereKey["uid"] = WorkContext.Uid;
            pageinfo = User_Moneylog.ApiGetMyNumberPage(pageinfo);

            var ret = new
            {
                statusCode = (int)ReturnStatusCode.Success,
                msg = "sucesss",
                pageCount = pageinfo.ret_AllCount,
                item = pageinfo.ret_Table,
            };

            pageinfo = null;
            return Json(ret);
        }

        /// <summary>
        /// 获取我的金币日志列表
        /// </summary>
        /// <param name="pageType"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        [HttpPost]
        public JsonResult UserMoneyGetMyLogSolidPage(int type, int action = -1, int pageType = 0, int pageSize = 20, long pageObj = 0)
        {
            if (WorkContext.Uid < 1)
                return Json(new { statusCode = (int)ReturnStatusCode.LoginErrorApi, msg = "请先登陆" });

            // Same filters as the numbered variant, but positioned by pageType and pageObj and
            // served by ApiGetMySolidPage.
            PageListInfo pageinfo = new PageListInfo();
            pageinfo.pageSize = pageSize;
            pageinfo.pageType = pageType;
            pageinfo.pageObj = pageObj;
            pageinfo.whereKey["type"] = type;
            pageinfo.whereKey["action"] = action;
            pageinfo.whereKey["uid"] = WorkContext.Uid;
            pageinfo = User_Moneylog.ApiGetMySolidPage(pageinfo);
            var ret = new
            {
                statusCode = (int)ReturnStatusCode.Success,
                msg = "sucesss",
                pageCount = pageinfo.ret_AllCount,
                item = pageinfo.ret_Table,
            };

            pageinfo = null;
            return Json(ret);
        }


        #endregion

        #region 收货地址管理
        /// <summary>
        /// 获取我的地址列表
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public JsonResult UserShipaddressesGetMyAll()
        {
            if (WorkContext.Uid < 1)
                return PromptView((int)ReturnStatusCode.LoginErrorApi, "用户未登录");
            // The address list is whatever GetByUid returns for the caller's uid, placed in item
            // unchanged.
            return Json(new { statusCode = (int)ReturnStatusCode.Success, msg = "sucesss", item = User_Shipaddresses.GetByUid(WorkContext.Uid) });
        }

        /// <summary>
        /// 编辑我的地址
        /// </summary>
        /// <param name="id"></param>
        /// <param name="regionid"></param>
        /// <param name="isdefault"></param>
        /// <param name="alias"></param>
        /// <param name="consignee"></param>
        /// <param name="mobile"></param>
        /// <param name="phone"></param>
        /// <param name="email"></param>
        /// <param name="zipcode"></param>
        /// <param name="address"></param>
        /// <returns></returns>
        [HttpPost]
        public JsonResult UserShipaddressesUpMy(long id, int regionid = 0,int isdefault = 0, string alias = "", string consignee = "", string mobile = "", string phone = "", string email = "", string zipcode = "", string address = "")
        {
            // Checks run in order: login, id, regionid, mobile present, mobile format, address;
            // the first failure decides the code, so a post with regionid 0 and no mobile gets
            // 101.
            if (WorkContext.Uid < 1)
                return PromptView((int)ReturnStatusCode.LoginErrorApi,"用户未登录");
            if (id<1)
                return PromptView(100, "参数错误");
            if (regionid < 1)
                return PromptView(101, "请填写区域信息");
            if (string.IsNullOrEmpty(mobile))
                return PromptView(102, "手机号码不能为空");
            if (ValidateHelper.IsMobile(mobile)==false)
                return PromptView(103, "手机号码格式不正确");
            if (string.IsNullOrEmpty(address))
                return PromptView(104, "地址不能为空");

            // The address is loaded by id and caller uid together; a null result stops the update,
            // so only an address owned by the caller is changed.
            User_ShipaddressesInfo model=User_Shipaddresses.GetShipAddressByIdAndUid(id,WorkContext.Uid);
            if (model == null)
                return PromptView(105, "收货地址不存在");
            model.regionid = regionid;
            model.isdefault = isdefault;
            // Optional strings pass through IsNullStrToDefault; mobile is stored as posted, having
            // already passed IsMobile.
            model.alias = ObjectHelper.IsNullStrToDefault(alias);
            model.consignee = ObjectHelper.IsNullStrToDefault(consignee);
            model.mobile = mobile;
            model.phone = ObjectHelper.IsNullStrToDefault(phone);
            model.email = ObjectHelper.IsNullStrToDefault(email);
            model.zipcode = ObjectHelper.IsNullStrToDefault(zipcode);
            model.address = ObjectHelper.IsNullStrToDefault(address);
            //修改
            if (User_Shipaddresses.Update(model) > 0)
            {
                // Only isdefault exactly 1 triggers UpdateShipAddressIsDefault, and only after the
                // row is saved; it receives the address id and its owner's uid. Other values are
                // stored as given.
                if (model.isdefault == 1)
                    User_Shipaddresses.UpdateShipAddressIsDefault(model.id, model.uid);
                return Json(new { statusCode = (int)ReturnStatusCode.Success, msg = "sucesss" });
            }
            else
                return Json(new { statusCode = (int)ReturnStatusCode.Fail, msg = "失败" });
        }

        /// <summary>
        /// 添加我的地址
        /// </summary>
        /// <param name="regionid"></param>
        /// <param name="isdefault"></param>
        /// <param name="alias"></param>
        /// <param name="consignee"></param>
        /// <param name="mobile"></param>
        /// <param name="phone"></param>
        /// <param name="email"></param>
        /// <param name="zipcode"></param>
        /// <param name="address"></param>
        /// <returns></returns>
        [HttpPost]
        public JsonResult UserShipaddressesAddMy(int regionid = 0, int isdefault = 0, string alias = "", string consignee = "", string mobile = "", string phone = "", string email = "", string zipcode = "", string address = "")
        {
            if (WorkContext.Uid < 1)
                return PromptView((int)ReturnStatusCode.LoginErrorApi, "用户未登录");
            if (regionid < 1)
                return PromptView(101, "请填写区域信息");
            if (string.IsNullOrEmpty(mobile))
                return PromptView(102, "手机号码不能为空");
            if (ValidateHelper.IsMobile(mobile) == false)
                return PromptView(103, "手机号码格式不正确");
            if (string.IsNullOrEmpty(address))
                return PromptView(104, "地址不能为空");

            // A new address gets a fresh id and the caller's uid; the other fields map as in the
            // edit action.
            User_ShipaddressesInfo model = new User_ShipaddressesInfo();
            model.id = RandomHelper.GetId();
            model.uid = WorkContext.Uid;
            model.regionid = regionid;
            model.isdefault = isdefault;
            model.alias = ObjectHelper.IsNullStrToDefault(alias);
            model.consignee = ObjectHelper.IsNullStrToDefault(consignee);
            model.mobile = mobile;
            model.phone = ObjectHelper.IsNullStrToDefault(phone);
            model.email = ObjectHelper.IsNullStrToDefault(email);
            model.zipcode = ObjectHelper.IsNullStrToDefault(zipcode);
            model.address = ObjectHelper.IsNullStrToDefault(address);
            //添加
            if (User_Shipaddresses.Insert(model) > 0)
            {
                // As in the edit action, the default switch runs only after the insert succeeds
                // and only for isdefault 1.
                if (model.isdefault == 1)
                    User_Shipaddresses.UpdateShipAddressIsDefault(model.id, model.uid);
                return Json(new { statusCode = (int)ReturnStatusCode.Success, msg = "sucesss" });
            }
            else
                return Json(new { statusCode = (int)ReturnStatusCode.Fail, msg = "失败" });
        }

        /// <summary>
        /// 删除我的地址
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpPost]
        public JsonResult UserShipaddressesDelMyById(long id)
        {
            if (WorkContext.Uid < 1)
                return PromptView((int)ReturnStatusCode.LoginErrorApi, "用户未登录");
            if (id<1)
                return PromptView(101, "参数错误");
            
            // DeleteShipAddress takes the id with the caller's uid, and its bool selects the
            // reply.
            if (User_Shipaddresses.DeleteShipAddress(id, WorkContext.Uid))
                return Json(new { statusCode = (int)ReturnStatusCode.Success, msg = "sucesss" });
            else
                return Json(new { statusCode = (int)ReturnStatusCode.Fail, msg = "失败" });
        }
        #endregion


        #region 提现相关

        /// <summary>
        /// 用户申请提现
        /// </summary>
        /// <returns></returns>
        public ContentResult UserWithdraw()
        {
            // ret starts as the system-error text and is replaced once the insert or update
            // outcome is known.
            string ret = "{\"statusCode\":100001,\"msg\":\"系统错误\"}";
            if (WorkContext.Uid < 1)
                return Content("{\"statusCode\":100004,\"msg\":\"用户未登陆\"}");

            // Checks run in order: account chosen, amount at least 1, amount within
            // WorkContext.Sys_UsersInfo.money. With a balance of 30, an amount of 0.5 gets
            // 请填写提现金额, 50 gets 账户余额不足, and 30 passes.
            decimal money = ObjectHelper.ObjectToDecimal(Request.Form["money"]);
            long userbankid = ObjectHelper.ObjectToLong(Request.Form["userbankid"]);
            if (userbankid < 1)
                return Content("{\"statusCode\":100002,\"msg\":\"请选择收款账户\"}");
            if (money < 1)
                return Content("{\"statusCode\":100002,\"msg\":\"请填写提现金额\"}");
            if (money > WorkContext.Sys_UsersInfo.money)
                return Content("{\"statusCode\":100002,\"msg\":\"账户余额不足\"}");

            // The bank account must be found for this caller; all payout details below are copied
            // from it, not from the form.
            User_BankInfo ub = User_Bank.GetById(userbankid, WorkContext.Uid);
            if (ub == null)
                return Content("{\"statusCode\":100002,\"msg\":\"收款账户错误\"}");

            User_WithdrawInfo model = new User_WithdrawInfo();
            // A posted id above 0 means an existing request is being edited; otherwise a new id is
            // generated just before the insert.
            model.id = ObjectHelper.ObjectToLong(Request.Form["id"]);
            model.uid = WorkContext.Uid;
            model.type = ub.type;
            model.companyname = ub.bankname;
            model.outletsname = ub.bankdotname;
            model.username = ub.username;
            model.mobile = ub.mobile;
            model.cardnumber = ub.bankcode;
            model.applytime = DateTime.Now;
            // Every submission, new or edited, is set to 待審核 with the 线下 transfer type and blank
            // transfer details.
            model.state = (int)WithdrawState.待審核;
            model.transfertype = (int)WithdrawTransfertype.线下;
            model.transfercode = "";
            model.transfertime = Convert.ToDateTime("1970-01-01");
            model.transferimg = "";
            model.remark = "";
            model.sort = 0;
            model.money = money;
            model.userbankid = userbankid;

            if (model.id > 0)
            {
                // The affected row count is appended to the failure message, so an update touching
                // no rows replies 更新失败0.
                int updatedRows = User_Withdraw.UpdateByUser(model);
                if (updatedRows > 0)
                    ret = "{\"statusCode\":100000,\"msg\":\"更新成功\"}";
                else
                    ret = "{\"statusCode\":100002,\"msg\":\"更新失败" + updatedRows.ToString() + "\"}";
            }
            else
            {
                // The id is assigned only on this branch, so a posted id of 0 never reaches
                // Insert.
                model.id = RandomHelper.GetId();
                if (User_Withdraw.Insert(model) > 0)
                    ret = "{\"statusCode\":100000,\"msg\":\"新增成功\"}";
                else
                    ret = "{\"statusCode\":100002,\"msg\":\"新增失败\"}";
            }
            return Content(ret);
        }

        public ContentResult UserWithdrawDel()
        {
            string ret = "{\"statusCode\":100001,\"msg\":\"系统错误\"}";
            if (WorkContext.Uid < 1)
                return Content("{\"statusCode\":100004,\"msg\":\"用户未登陆\"}");

            // The request id comes from the id form field; values below 1 stop before the service
            // call.
            long id = ObjectHelper.ObjectToLong(Request.Form["id"]);
            if (id < 1)
                return Content("{\"statusCode\":100002,\"msg\":\"参数错误\"}");
            // DelByUser receives the request id with the caller's uid, and its bool selects the
            // reply.
            if (User_Withdraw.DelByUser(id,WorkContext.Uid))
                ret = "{\"statusCode\":100000,\"msg\":\"删除成功\"}";
            else
                ret = "{\"statusCode\":100002,\"msg\":\"删除失败\"}";
            return Content(ret);
        }

        #endregion
    }
}
