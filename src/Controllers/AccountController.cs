/*
 * Handles sign-in, three registration actions, sign-out and password recovery for the shop's web
 * front. Each action reads query or form values through WebHelper and its switches through
 * WorkContext.ShopConfig, and checks fields in a fixed order, returning at the first failure as
 * ModelMsg JSON, a raw JSON string through Content, AjaxResult or PromptView. The actions share
 * per-request state in WorkContext (Uid, IP, Sid, PageKey), the session value "verifyImageValue"
 * that holds the image captcha, and a failed-login log keyed by IP. Password recovery is a chain
 * of requests: FindPwd resolves the account, then SelectFindPwdType leads to SendFindPwdEmail, or
 * to SendFindPwdMobile followed by VerifyFindPwdMobile. Both routes hand out a link built by
 * FindPwdUrl, and ResetPwd decrypts and checks that link before it changes the password.
 */
using System;
using System.Text;
using Microsoft.AspNetCore.Mvc;
using Ralvovo.Core;
using Ralvovo.Model;
using Ralvovo.Services;
using Ralvovo.Web.Models;
using Ralvovo.Web.Framework;

namespace Ralvovo.Web.Controllers
{
    /// <summary>
    /// Controller for account actions. The members it uses but does not declare (WorkContext,
    /// PromptView and AjaxResult) come from BaseWebController, and every action reads the current
    /// visitor through WorkContext rather than through its own fields.
    /// </summary>
    public class AccountController : Ralvovo.Web.Framework.BaseWebController
    {
        #region 用户登陆
        /// <summary>
        /// A GET request returns the login form. Any other request is treated as a submitted login
        /// and answered with ModelMsg JSON: Success after the user cookie is set, Fail with a
        /// message otherwise. Before either branch the action checks that login is enabled, that
        /// the visitor is not already signed in, and that this IP has not reached the failed-login
        /// limit.
        /// </summary>
        public ActionResult Login()
        {
            // Response.Redirect only sets the redirect on the response and does not end the
            // action, so the checks below still run; the second Uid test further down returns the
            // result the visitor actually gets.
            if (this.WorkContext.Uid > 0)
            {
                Response.Redirect("/ucenter");
            }

            // The return address comes only from the query string. An empty value falls back to
            // the site root, and the address is used solely as the target of the prompt pages
            // below.
            string returnUrl = WebHelper.GetQueryString("returnUrl");
            if (returnUrl.Length == 0)
            {
                returnUrl = "/";
            }
            // An empty LoginType switches login off entirely. Otherwise it is read as a set of
            // digit flags that select the lookup branches further down.
            if (WorkContext.ShopConfig.LoginType == "")
            {
                return PromptView(returnUrl, "系统目前已经关闭登陆功能!");
            }
            if (this.WorkContext.Uid > 0)
            {
                return PromptView(returnUrl, "您已经登录，无须重复登录!");
            }

            // A LoginFailTimes of 0 disables the lockout. Otherwise the failures logged for this
            // IP are counted, and the form is refused once the count reaches the limit. With a
            // limit of 5, the fifth wrong password from an address blocks both the form and any
            // further attempts until GetLoginFailTimesByIp stops counting those entries.
            if (WorkContext.ShopConfig.LoginFailTimes != 0
                && Ralvovo.Services.User_Loginfaillogs.GetLoginFailTimesByIp(this.WorkContext.IP) >= WorkContext.ShopConfig.LoginFailTimes)
            {
                return PromptView(returnUrl, "您已经输入错误" + this.WorkContext.ShopConfig.LoginFailTimes + "次密码，请15分钟后再登陆!");
            }

            // The view model carries what the form needs to render: the name of the account field,
            // whether a remember-me option is offered, whether a captcha is shown and which OAuth
            // plugins to list. The captcha test here is the same one used to validate the POST
            // below, so the form and the check stay in step.
            if (WebHelper.IsGet())
            {
                AccountLoginModel model = new AccountLoginModel();
                model.ReturnUrl = returnUrl;
                model.ShadowName = WorkContext.ShopConfig.ShadowName;
                model.IsRemember = WorkContext.ShopConfig.IsRemember == 1;
                model.IsVerifyCode = CommonHelper.IsInArray(WorkContext.PageKey, WorkContext.ShopConfig.VerifyPages);
                model.OAuthPluginList = Plugins.GetOAuthPluginList();
                return View(model);
            }

            // The account is read from a form field whose name is configurable (ShadowName), so
            // the login form must post the account under that exact name.
            string account = WebHelper.GetFormString(WorkContext.ShopConfig.ShadowName);
            string password = WebHelper.GetFormString("password");
            string verifyCode = WebHelper.GetFormString("verifyCode");
            int isRemember = WebHelper.GetFormInt("isRemember");
            if (string.IsNullOrWhiteSpace(account))
            {
                return Json(new ModelMsg<int, string>((int)ReturnStatusCode.Fail, "账户名不能为空"));
            }
            // Accepted account lengths are 4 to 50 characters inclusive. "abc" is rejected, "abcd"
            // passes.
            if (account.Length < 4 || account.Length > 50)
            {
                return Json(new ModelMsg<int, string>((int)ReturnStatusCode.Fail, "账户名必须大于3且不大于50个字符"));
            }
            // An account that fails IsSafeSqlString is answered as if it did not exist, so the
            // message does not say which characters were refused.
            if (!SecureHelper.IsSafeSqlString(account, false))
            {
                return Json(new ModelMsg<int, string>((int)ReturnStatusCode.Fail, "账户名不存在"));
            }
            if (string.IsNullOrWhiteSpace(password))
            {
                return Json(new ModelMsg<int, string>((int)ReturnStatusCode.Fail, "密码不能为空"));
            }
            if (password.Length < 4 || password.Length > 32)
            {
                return Json(new ModelMsg<int, string>((int)ReturnStatusCode.Fail, "密码必须大于3且不大于32个字符"));
            }
            // The typed captcha is lowercased and compared with the session value, so a match
            // requires the stored value to be lowercase too. The check is skipped entirely when
            // the current PageKey is not listed in VerifyPages.
            if (CommonHelper.IsInArray(WorkContext.PageKey, WorkContext.ShopConfig.VerifyPages))
            {
                if (string.IsNullOrWhiteSpace(verifyCode))
                {
                    return Json(new ModelMsg<int, string>((int)ReturnStatusCode.Fail, "验证码不能为空"));
                }
                if (verifyCode.ToLower() != Core.Sessions.GetValueString(this.WorkContext.Sid, "verifyImageValue"))
                {
                    return Json(new ModelMsg<int, string>((int)ReturnStatusCode.Fail, "验证码不正确"));
                }
            }
            Sys_UsersInfo user = null;
            if (ConfigHelper.GetSystemConfigInfo().LoginType.Contains("2") && ValidateHelper.IsEmail(account))
            {
                user = Ralvovo.Services.Sys_Users.GetByEmail(account);
                if (user == null)
                {
                    return Json(new ModelMsg<int, string>((int)ReturnStatusCode.Fail, "邮箱不存在"));
                }
            }
            else if (ConfigHelper.GetSystemConfigInfo().LoginType.Contains("3") && ValidateHelper.IsMobile(account))
            {
                user = Ralvovo.Services.Sys_Users.GetByMobile(account);
                if (user == null)
                {
                    return Json(new ModelMsg<int, string>((int)ReturnStatusCode.Fail, "手机不存在"));
                }
            }
            else if (ConfigHelper.GetSystemConfigInfo().LoginType.Contains("1"))
            {
                user = Ralvovo.Services.Sys_Users.GetByName(account);
                if (user == null)
                {
                    return Json(new ModelMsg<int, string>((int)ReturnStatusCode.Fail, "用户名不存在"));
                }
            }

            // When no branch applies, user stays null and the test after this block returns
            // "account does not exist". That path does not add a failed-login entry, because only
            // a wrong password reaches AddLoginFailTimes.
            if (user != null)
            {
                // The typed password is hashed with the stored salt and compared with the stored
                // hash. Registration and ResetPwd build the stored value with the same
                // CreateUserPassword call, so all three places must use the same scheme. A
                // mismatch logs a failure for this IP at the current time, which feeds the count
                // checked at the top of the action.
                if (Services.Sys_Users.CreateUserPassword(password, user.salt) != user.password)
                {
                    Ralvovo.Services.User_Loginfaillogs.AddLoginFailTimes(WorkContext.IP, System.DateTime.Now);
                    return Json(new ModelMsg<int, string>((int)ReturnStatusCode.Fail, "密码不正确"));
                }
                // Users in rank 1 are checked against liftbantime. Once that time has passed, the
                // rank is worked out again from paycredits and saved, and the local copy is
                // updated so the cookie set below carries the new rank. While the time is still in
                // the future, login is refused.
                if (user.userrid == 1)
                {
                    if (user.liftbantime < DateTime.Now)
                    {
                        Sys_UserranksInfo userrank = Ralvovo.Services.Sys_Userranks.GetUserRankByCredits(user.paycredits);
                        Ralvovo.Services.Sys_Users.UpdateUserRankByUid(user.uid, userrank.id);
                        user.userrid = userrank.id;
                    }
                    else
                    {
                        return Json(new ModelMsg<int, string>((int)ReturnStatusCode.Fail, "您的账号当前被锁定,不能访问"));
                    }
                }
            }
            if (user == null)
            {
                return Json(new ModelMsg<int, string>((int)ReturnStatusCode.Fail, "账户名不存在"));
            }
            // After a successful login, this IP's failure log is cleared, the last-visit data is
            // stored and the cookie is set. The cookie lifetime is 30 only when the shop allows
            // remember-me and the user ticked it; otherwise -1 is passed. For example,
            // IsRemember=1 with isRemember=0 gives -1.
            Ralvovo.Services.User_Loginfaillogs.DeleteLoginFailLogByIP(this.WorkContext.IP);
            Ralvovo.Services.Sys_Users.UpdateUserLastVisit(user.uid, DateTime.Now, this.WorkContext.IP, this.WorkContext.RegionId);
            Ralvovo.Services.Sys_Users.SetUserCookie(user, WorkContext.ShopConfig.IsRemember == 1 && isRemember == 1 ? 30 : -1, WorkContext.ShopConfig.CookieDomain, WorkContext.ShopConfig.SecretKey);

            return Json(new ModelMsg<int, string>((int)ReturnStatusCode.Success, "登录成功"));

        }
        #endregion

        #region 用户注册
        /// <summary>
        /// Registration driven by the shop's RegType flags. A GET request returns the form; a POST
        /// is validated field by field and answered with a raw JSON string carrying statusCode and
        /// msg. Request methods that are neither GET nor POST get the default error JSON. The same
        /// checks run before either branch: registration is enabled, the visitor is not signed in,
        /// and the per-IP registration interval has passed.
        /// </summary>
        public ActionResult Register()
        {
            string returnUrl = WebHelper.GetQueryString("returnUrl");
            if (returnUrl.Length == 0)
            {
                returnUrl = "/ucenter/index";
            }
            if (WorkContext.ShopConfig.RegType.Length == 0)
            {
                return PromptView(returnUrl, "系统已经关闭注册功能!");
            }
            if (WorkContext.Uid > 0)
            {
                return PromptView(returnUrl, "你已经是本系统的注册用户，无需再注册!");
            }
            // RegTimeSpan is in minutes and 0 turns the throttle off. The time since the last
            // registration from this IP is compared inclusively: with a span of 10, a registration
            // 8 minutes ago or exactly 10 minutes ago is refused, and one 11 minutes ago is
            // allowed.
            if (WorkContext.ShopConfig.RegTimeSpan > 0)
            {
                DateTime regTime = Ralvovo.Services.Sys_Users.GetRegisterTimeByRegisterIP(this.WorkContext.IP);
                if ((DateTime.Now - regTime).TotalMinutes <= WorkContext.ShopConfig.RegTimeSpan)
                {
                    return PromptView(returnUrl, "你注册太频繁，请间隔一定时间后再注册!");
                }
            }

            if (WebHelper.IsGet())
            {
                AccountRegisterModel model = new AccountRegisterModel();
                model.ReturnUrl = returnUrl;
                model.ShadowName = WorkContext.ShopConfig.ShadowName;
                model.IsVerifyCode = CommonHelper.IsInArray(WorkContext.PageKey, WorkContext.ShopConfig.VerifyPages);
                return View(model);
            }


            // Sent unchanged only when the request is neither GET nor POST; a successful POST
            // replaces it with the success string below.
            string returnInfo = "{\"statusCode\":100001,\"msg\":\"system erro\"}";

            if (WebHelper.IsPost())
            {
                string confirmPwd = WebHelper.GetFormString("confirmPwd");
                string verifyCode = WebHelper.GetFormString("verifyCode");

                Sys_UsersFullInfo uinfo = new Sys_UsersFullInfo();
                // The uid is drawn before validation, and the user name is trimmed and lowercased.
                // The uniqueness checks and the stored row therefore both use the normalised form,
                // so "Alice " and "alice" count as the same name.
                uinfo.uid = RandomHelper.GetId();
                uinfo.username = WebHelper.GetFormString(WorkContext.ShopConfig.ShadowName).Trim().ToLower();
                uinfo.email = WebHelper.GetFormString("email");
                uinfo.mobile = WebHelper.GetFormString("mobile");
                uinfo.password = WebHelper.GetFormString("password");
                uinfo.nickname = WebHelper.GetFormString("nickName");
                uinfo.bio = WebHelper.GetFormString("bio");
                uinfo.gender = WebHelper.GetFormInt("gender");
                uinfo.realname = WebHelper.GetFormString("realName");
                uinfo.bday = ObjectHelper.ObjectToDateTime(WebHelper.GetFormString("bday"));
                uinfo.idcard = WebHelper.GetFormString("idCard");
                uinfo.regionid = WebHelper.GetFormInt("regionId");
                // Only one branch runs, chosen by the first flag found in the order 3, 2, 1, 0.
                // RegType "123" takes the mobile branch alone and ignores the user-name rules.
                // Branches 3, 2 and 1 each blank the identifiers they did not check, so just one
                // of mobile, email and user name is stored. Branch 0 keeps all three.
                if (WorkContext.ShopConfig.RegType.Contains("3"))
                {
                    if (string.IsNullOrWhiteSpace(uinfo.mobile))
                    {
                        return Content("{\"statusCode\":100002011,\"msg\":\"手机号不能为空\"}");
                    }
                    if (!ValidateHelper.IsMobile(uinfo.mobile))
                    {
                        return Content("{\"statusCode\":100002012,\"msg\":\"手机号码错误\"}");
                    }
                    if (Services.Sys_Users.IsExistMobile(uinfo.mobile))
                    {
                        return Content("{\"statusCode\":100002013,\"msg\":\"手机已被注册\"}");
                    }
                    // The SMS code must be 4 to 20 characters. It is then checked, together with
                    // the mobile number, both lowercased, against the codes issued for the
                    // REGISTER scene.
                    string smsCode = WebHelper.GetFormString("smsCode");
                    if (string.IsNullOrEmpty(smsCode))
                    {
                        return Content("{\"statusCode\":100002014,\"msg\":\"验证码不能为空\"}");
                    }
                    if (smsCode.Length > 20 || smsCode.Length < 4)
                    {
                        return Content("{\"statusCode\":100002015,\"msg\":\"验证码输入错误\"}");
                    }
                    if (!Services.Sys_Verificode.IsVerificodeEffective(uinfo.mobile.ToLower(), smsCode.ToLower(), (int)ProductScenesType.REGISTER))
                    {
                        return Content("{\"statusCode\":100002015,\"msg\":\"验证码过期\"}");
                    }
                    uinfo.username = string.Empty;
                    uinfo.email = string.Empty;
                    uinfo.mobile = uinfo.mobile;

                }
                else if (WorkContext.ShopConfig.RegType.Contains("2"))
                {
                    // The provider is derived before the email is checked for emptiness. The allow
                    // list applies only when it is non-empty, while the ban list is always
                    // consulted. Both lists hold one entry per line, which is why "\n" is passed
                    // as the separator.
                    string emailProvider = CommonHelper.GetEmailProvider(uinfo.email);
                    if (string.IsNullOrWhiteSpace(uinfo.email))
                    {
                        return Content("{\"statusCode\":100002021,\"msg\":\"邮箱不能为空\"}");
                    }
                    if (!ValidateHelper.IsEmail(uinfo.email))
                    {
                        return Content("{\"statusCode\":100002022,\"msg\":\"邮箱格式错误\"}");
                    }
                    if (Sys_Users.IsExistEmail(uinfo.email))
                    {
                        return Content("{\"statusCode\":100002023,\"msg\":\"邮箱已被注册\"}");
                    }

                    if (WorkContext.ShopConfig.AllowEmailProvider.Length > 0 && !CommonHelper.IsInArray(emailProvider, WorkContext.ShopConfig.AllowEmailProvider, "\n"))
                    {
                        return Content("{\"statusCode\":100002024,\"msg\":\"类型的邮箱错误\"}");
                    }
                    if (CommonHelper.IsInArray(emailProvider, WorkContext.ShopConfig.BanEmailProvider, "\n"))
                    {
                        return Content("{\"statusCode\":100002025,\"msg\":\"类型的邮箱错误\"}");
                    }
                    uinfo.username = string.Empty;
                    uinfo.email = uinfo.email;
                    uinfo.mobile = string.Empty;
                }
                else if (WorkContext.ShopConfig.RegType.Contains("1"))
                {
                    // User-name rules: 4 to 50 characters, no space, colon, '<' or '>', it must
                    // pass IsSafeSqlString, it must not be in the newline-separated ReservedName
                    // list, it must contain no filtered word, and it must not be registered
                    // already. Each rule has its own status code, so the client can tell them
                    // apart.
                    if (string.IsNullOrWhiteSpace(uinfo.username))
                    {
                        return Content("{\"statusCode\":100002031,\"msg\":\"用户名称不能为空\"}");
                    }
                    if (uinfo.username.Length > 50 || uinfo.username.Length < 4)
                    {
                        return Content("{\"statusCode\":100002032,\"msg\":\"账户名必须大于3且不大于50个字符\"}");
                    }
                    if (uinfo.username.Contains(" ") || uinfo.username.Contains(":"))
                    {
                        return Content("{\"statusCode\":100002033,\"msg\":\"账户名中不允许包含空格,冒号\"}");
                    }
                    if (uinfo.username.Contains("<") || uinfo.username.Contains(">"))
                    {
                        return Content("{\"statusCode\":100002034,\"msg\":\"账户名中不允许包含'<','>'符号\"}");
                    }
                    if (!SecureHelper.IsSafeSqlString(uinfo.username, false))
                    {
                        return Content("{\"statusCode\":100002035,\"msg\":\"账户名不符合系统要求" + uinfo.username + "\"}");
                    }
                    if (CommonHelper.IsInArray(uinfo.username, WorkContext.ShopConfig.ReservedName, "\n"))
                    {
                        return Content("{\"statusCode\":100002036,\"msg\":\"此账户名不允许被注册\"}");
                    }
                    if (Services.Sys_Filterwords.IsContainWords(uinfo.username))
                    {
                        return Content("{\"statusCode\":100002037,\"msg\":\"账户名包含禁止单词\"}");
                    }
                    if (Services.Sys_Users.IsExistUserName(uinfo.username))
                    {
                        return Content("{\"statusCode\":100002038,\"msg\":\"用户名已被注册\"}");
                    }
                    uinfo.username = uinfo.username;
                    uinfo.email = string.Empty;
                    uinfo.mobile = string.Empty;

                }
                else if (WorkContext.ShopConfig.RegType.Contains("0"))
                {
                    // Branch 0 checks all three identifiers in turn (mobile, then email, then user
                    // name) but asks for no SMS code. Existence is tested through GetUidByMobile
                    // and GetUidByUserName returning a positive uid rather than through the
                    // IsExist methods.
                    if (string.IsNullOrWhiteSpace(uinfo.mobile))
                    {
                        return Content("{\"statusCode\":100002041,\"msg\":\"手机号不能为空\"}");
                    }
                    if (!ValidateHelper.IsMobile(uinfo.mobile))
                    {
                        return Content("{\"statusCode\":100002042,\"msg\":\"手机号码错误\"}");
                    }
                    if (Sys_Users.GetUidByMobile(uinfo.mobile) > 0)
                    {
                        return Content("{\"statusCode\":100002043,\"msg\":\"手机已被注册\"}");
                    }

                    if (string.IsNullOrWhiteSpace(uinfo.email))
                    {
                        return Content("{\"statusCode\":100002044,\"msg\":\"邮箱不能为空\"}");
                    }
                    if (!ValidateHelper.IsEmail(uinfo.email))
                    {
                        return Content("{\"statusCode\":100002045,\"msg\":\"邮箱格式错误\"}");
                    }
                    if (Sys_Users.IsExistEmail(uinfo.email))
                    {
                        return Content("{\"statusCode\":100002046,\"msg\":\"邮箱已被注册\"}");
                    }

                    if (string.IsNullOrWhiteSpace(uinfo.username))
                    {
                        return Content("{\"statusCode\":100002047,\"msg\":\"用户名称不能为空\"}");
                    }
                    if (uinfo.username.Length > 50 || uinfo.username.Length < 4)
                    {
                        return Content("{\"statusCode\":100002048,\"msg\":\"账户名必须大于3且不大于50个字符\"}");
                    }
                    if (uinfo.username.Contains(" ") || uinfo.username.Contains(":"))
                    {
                        return Content("{\"statusCode\":100002049,\"msg\":\"账户名中不允许包含空格,冒号\"}");
                    }
                    if (uinfo.username.Contains("<") || uinfo.username.Contains(">"))
                    {
                        return Content("{\"statusCode\":100002050,\"msg\":\"账户名中不允许包含'<','>'符号\"}");
                    }
                    if (!SecureHelper.IsSafeSqlString(uinfo.username, false))
                    {
                        return Content("{\"statusCode\":100002051,\"msg\":\"账户名不符合系统要求\"}");
                    }
                    if (CommonHelper.IsInArray(uinfo.username, WorkContext.ShopConfig.ReservedName, "\n"))
                    {
                        return Content("{\"statusCode\":100002052,\"msg\":\"此账户名不允许被注册\"}");
                    }
                    if (Services.Sys_Filterwords.IsContainWords(uinfo.username))
                    {
                        return Content("{\"statusCode\":100002053,\"msg\":\"账户名包含禁止单词\"}");
                    }
                    if (Sys_Users.GetUidByUserName(uinfo.username) > 0)
                    {
                        return Content("{\"statusCode\":100002054,\"msg\":\"用户名已被注册\"}");
                    }
                }

                // The password rules apply to every branch: 4 to 32 characters, equal to
                // confirmPwd. The comparison is made on the plain text before the value is
                // replaced by its hash below.
                if (string.IsNullOrWhiteSpace(uinfo.password))
                {
                    return Content("{\"statusCode\":100002041,\"msg\":\"密码不能为空\"}");
                }
                if (uinfo.password.Length < 4 || uinfo.password.Length > 32)
                {
                    return Content("{\"statusCode\":100002042,\"msg\":\"密码必须大于3且不大于32个字符\"}");
                }
                if (uinfo.password != confirmPwd)
                {
                    return Content("{\"statusCode\":100002043,\"msg\":\"两次输入的密码不一样\"}");
                }

                // The image captcha is required only when RegType contains 1 or 0, and only if
                // this page is listed in VerifyPages. Shops with only the mobile or email flag
                // skip it; the mobile branch has already checked an SMS code.
                if (WorkContext.ShopConfig.RegType.Contains("1") || WorkContext.ShopConfig.RegType.Contains("0"))
                {
                    if (CommonHelper.IsInArray(WorkContext.PageKey, WorkContext.ShopConfig.VerifyPages))
                    {
                        if (string.IsNullOrWhiteSpace(verifyCode))
                        {
                            return Content("{\"statusCode\":100002051,\"msg\":\"验证码不能为空\"}");
                        }
                        if (verifyCode.ToLower() != Core.Sessions.GetValueString(this.WorkContext.Sid, "verifyImageValue"))
                        {
                            return Content("{\"statusCode\":100002052,\"msg\":\"验证码不正确\"}");
                        }
                    }
                }


                // The nickname rules (at most 10 characters, no filtered words) are enforced only
                // when RegType contains 3 or 2.
                if (WorkContext.ShopConfig.RegType.Contains("3") || WorkContext.ShopConfig.RegType.Contains("2"))
                {
                    if (uinfo.nickname.Length > 10)
                    {
                        return Content("{\"statusCode\":100002061,\"msg\":\"昵称的长度不能大于10\"}");
                    }
                    if (Services.Sys_Filterwords.IsContainWords(uinfo.nickname))
                    {
                        return Content("{\"statusCode\":100002062,\"msg\":\"昵称中包含禁止单词\"}");
                    }
                }

                // These limits measure the raw form text. The realname and bio stored later are
                // HTML-encoded, so the saved values can be longer than the checked ones.
                if (uinfo.bio.Length > 150)
                {
                    return Content("{\"statusCode\":100002071,\"msg\":\"简介的长度不能大于150\"}");
                }
                if (uinfo.gender > 2 || uinfo.gender < 0)
                {
                    return Content("{\"statusCode\":100002081,\"msg\":\"请选择正确的性别\"}");
                }
                if (uinfo.realname.Length > 5)
                {
                    return Content("{\"statusCode\":100002091,\"msg\":\"真实姓名的长度不能大于5\"}");
                }
                // A birthday can arrive as one "bday" field or as three parts. Parts 1990, 5 and
                // 20 become "1990-5-20" and are checked with IsDate. Three empty parts give "--",
                // which is let through without the date check.
                string bday = WebHelper.GetFormString("bday");
                if (bday.Length == 0)
                {
                    string bdayY = WebHelper.GetFormString("bdayY");
                    string bdayM = WebHelper.GetFormString("bdayM");
                    string bdayD = WebHelper.GetFormString("bdayD");
                    bday = string.Format("{0}-{1}-{2}", bdayY, bdayM, bdayD);
                }
                // Only non-empty strings other than "--" are checked. When the birthday is stored
                // later, an empty string becomes 1900-01-01, and any other value, including "--",
                // goes through TypeHelper.StringToDateTime.
                if (bday.Length > 0 && bday != "--" && !ValidateHelper.IsDate(bday))
                {
                    return Content("{\"statusCode\":100002101,\"msg\":\"请选择正确的日期\"}");
                }
                // The ID card is optional and is only checked when something was entered.
                if (uinfo.idcard.Length > 0 && !ValidateHelper.IsIdCard(uinfo.idcard))
                {
                    return Content("{\"statusCode\":100002111,\"msg\":\"请输入正确的身份证号\"}");
                }
                // A region id above 0 must exist, and only then is the address limited to 75
                // characters. The address is still read and saved below even when no region was
                // chosen.
                if (uinfo.regionid > 0)
                {
                    if (Services.Sys_Regions.GetRegionById(uinfo.regionid) == null)
                    {
                        return Content("{\"statusCode\":100002121,\"msg\":\"请选择正确的地址\"}");
                    }
                    if (WebHelper.GetFormString("address").Length > 75)
                    {
                        return Content("{\"statusCode\":100002122,\"msg\":\"详细地址的长度不能大于75\"}");
                    }
                }
                // A fresh 6-character salt is stored beside the hash. Login and ResetPwd both
                // rehash with user.salt, so the salt must never change on its own without the hash
                // being rebuilt.
                uinfo.salt = Randoms.CreateRandomValue(6);
                uinfo.password = Sys_Users.CreateUserPassword(uinfo.password, uinfo.salt);
                //取注册会员设置会员组
                uinfo.userrid = Sys_Userranks.GetLowestUserRank().id;
                // New accounts start with the lowest user rank and admin group 0.
                uinfo.admingid = 0;

                //昵称为空时生成一个随机的昵称
                if (uinfo.nickname.Length > 0)
                {
                    // A nickname that was entered is stored HTML-encoded; an empty one becomes "u"
                    // followed by seven random characters.
                    uinfo.nickname = WebHelper.HtmlEncode(uinfo.nickname);
                }
                else
                {
                    uinfo.nickname = "u" + Ralvovo.Core.Randoms.CreateRandomValue(7);
                }

                // A new account starts with no avatar, zero credits and neither email nor mobile
                // marked as verified. The registration channel, such as a checked SMS code, does
                // not set these flags.
                uinfo.avatar = "";
                uinfo.paycredits = 0;
                uinfo.rankcredits = 0;
                uinfo.verifyemail = 0;
                uinfo.verifymobile = 0;

                // The IP and time are recorded as both the last visit and the registration. The
                // throttle at the top of this action looks up registrations by register IP.
                uinfo.lastvisitip = this.WorkContext.IP;
                uinfo.lastvisitrgid = this.WorkContext.RegionId;
                uinfo.lastvisittime = DateTime.Now;
                uinfo.registerip = this.WorkContext.IP;
                uinfo.registerrgid = this.WorkContext.RegionId;
                uinfo.registertime = DateTime.Now;

                // The profile fields are read from the form again at this point. The text fields
                // realname, address and bio are stored HTML-encoded.
                uinfo.gender = WebHelper.GetFormInt("gender");
                uinfo.realname = WebHelper.HtmlEncode(WebHelper.GetFormString("realName"));
                uinfo.bday = bday.Length > 0 ? TypeHelper.StringToDateTime(bday) : new DateTime(1900, 1, 1);
                uinfo.idcard = WebHelper.GetFormString("idCard");
                uinfo.regionid = WebHelper.GetFormInt("regionId");
                uinfo.address = WebHelper.HtmlEncode(WebHelper.GetFormString("address"));
                uinfo.bio = WebHelper.HtmlEncode(WebHelper.GetFormString("bio"));
                // Insert returns false on failure, which is reported with its own status code; no
                // partial user is kept in WorkContext in that case.
                bool blres = Sys_Users.Insert(uinfo);

                if (!blres)
                {
                    return Content("{\"statusCode\":100002,\"msg\":\"创建用户失败,请联系管理员\"}");
                }
                // Only this request's WorkContext is filled with the new user. Unlike Login, no
                // user cookie is set here.
                WorkContext.Uid = uinfo.uid;
                WorkContext.UserName = uinfo.username;
                WorkContext.UserEmail = uinfo.email;
                WorkContext.UserMobile = uinfo.mobile;
                WorkContext.NickName = uinfo.nickname;
                returnInfo = "{\"statusCode\":100000,\"msg\":\"注册成功\"}";

            }

            return Content(returnInfo);
        }

        /// <summary>
        /// 邮箱注册
        /// </summary>
        /// <returns></returns>
        public ActionResult RegisterByMail()
        {
            // Registration for AJAX requests. The type comes from the posted regtype and must be
            // allowed by ShopConfig.RegType. The same opening checks as Register decide between a
            // prompt page and processing. Non-AJAX requests get the default error JSON; AJAX
            // requests get statusCode/msg JSON, except when Insert fails.
            string returnUrl = WebHelper.GetQueryString("returnUrl");
            if (returnUrl.Length == 0)
            {
                returnUrl = "/";
            }
            if (WorkContext.ShopConfig.RegType.Length == 0)
            {
                return PromptView(returnUrl, "系统目前已经关闭注册功能!");
            }
            if (WorkContext.Uid > 0)
            {
                return PromptView(returnUrl, "你已经是本系统的注册用户，无需再注册!");
            }
            if (WorkContext.ShopConfig.RegTimeSpan > 0)
            {
                DateTime regTime = Ralvovo.Services.Sys_Users.GetRegisterTimeByRegisterIP(this.WorkContext.IP);
                if ((DateTime.Now - regTime).TotalMinutes <= WorkContext.ShopConfig.RegTimeSpan)
                {
                    return PromptView(returnUrl, "你注册太频繁，请间隔一定时间后再注册!");
                }
            }

            string resultInfo = "{\"statusCode\":100001,\"msg\":\"system erro\"}";
            if (WebHelper.IsAjax())
            {
                // GetFormInt with default 0 turns a missing or non-numeric regtype into "0", which
                // maps to user-name registration when the shop allows it.
                string regType = WebHelper.GetFormInt("regtype", 0).ToString();//h5中无法取WorkContext中的验证功能
                string confirmPwd = WebHelper.GetFormString("confirmPwd");
                string verifyCode = WebHelper.GetFormString("verifyCode");
                string smsCode = WebHelper.GetFormString("smsCode");

                Sys_UsersFullInfo uinfo = new Sys_UsersFullInfo();
                uinfo.username = WebHelper.GetFormString(WorkContext.ShopConfig.ShadowName).Trim().ToLower();
                uinfo.email = WebHelper.GetFormString("email");
                uinfo.mobile = WebHelper.GetFormString("mobile");
                uinfo.password = WebHelper.GetFormString("password");
                uinfo.nickname = WebHelper.GetFormString("nickName");
                uinfo.bio = WebHelper.GetFormString("bio");
                uinfo.gender = WebHelper.GetFormInt("gender");
                uinfo.realname = WebHelper.GetFormString("realName");
                uinfo.bday = ObjectHelper.ObjectToDateTime(WebHelper.GetFormString("bday"));
                uinfo.idcard = WebHelper.GetFormString("idCard");
                uinfo.regionid = WebHelper.GetFormInt("regionId");
                //regtype 1 is email, 2 mobile, 3 and 0 user name; the shop's RegType calls these 2, 3 and 1
                string shopRegType = regType switch { "1" => "2", "2" => "3", "3" or "0" => "1", _ => "" };
                // Only "0" to "3" map to a shop flag, so any other number (10, for example) is
                // refused here. This guarantees that the Contains tests below act as exact
                // matches. With regtype 2 and a RegType of "12", the mapped flag "3" is missing
                // and the request is refused.
                if (shopRegType.Length == 0 || !WorkContext.ShopConfig.RegType.Contains(shopRegType))
                {
                    return Content("{\"statusCode\":100002,\"msg\":\"系统目前已经关闭此注册方式!\"}");
                }
                if (regType.Contains("1"))
                {
                    string emailProvider = CommonHelper.GetEmailProvider(uinfo.email);
                    if (string.IsNullOrWhiteSpace(uinfo.email))
                    {
                        return Content("{\"statusCode\":100002021,\"msg\":\"邮箱不能为空\"}");
                    }
                    if (!ValidateHelper.IsEmail(uinfo.email))
                    {
                        return Content("{\"statusCode\":100002022,\"msg\":\"邮箱格式错误\"}");
                    }
                    if (Sys_Users.IsExistEmail(uinfo.email))
                    {
                        return Content("{\"statusCode\":100002023,\"msg\":\"邮箱已被注册\"}");
                    }

                    if (WorkContext.ShopConfig.AllowEmailProvider.Length > 0 && !CommonHelper.IsInArray(emailProvider, WorkContext.ShopConfig.AllowEmailProvider, "\n"))
                    {
                        return Content("{\"statusCode\":100002024,\"msg\":\"类型的邮箱错误\"}");
                    }
                    if (CommonHelper.IsInArray(emailProvider, WorkContext.ShopConfig.BanEmailProvider, "\n"))
                    {
                        return Content("{\"statusCode\":100002025,\"msg\":\"类型的邮箱错误\"}");
                    }
                    uinfo.username = string.Empty;
                    uinfo.email = uinfo.email;
                    uinfo.mobile = string.Empty;

                }
                else if (regType.Contains("2"))
                {
                    if (string.IsNullOrWhiteSpace(uinfo.mobile))
                    {
                        return Content("{\"statusCode\":100002011,\"msg\":\"手机号不能为空\"}");
                    }
                    if (!ValidateHelper.IsMobile(uinfo.mobile))
                    {
                        return Content("{\"statusCode\":100002012,\"msg\":\"手机号码错误\"}");
                    }
                    if (Services.Sys_Users.IsExistMobile(uinfo.mobile))
                    {
                        return Content("{\"statusCode\":100002013,\"msg\":\"手机已被注册\"}");
                    }
                    // The SMS code was read from the form together with the other fields, before
                    // any branch was chosen.
                    if (string.IsNullOrEmpty(smsCode))
                    {
                        return Content("{\"statusCode\":100002014,\"msg\":\"验证码不能为空\"}");
                    }
                    if (smsCode.Length > 20 || smsCode.Length < 4)
                    {
                        return Content("{\"statusCode\":100002015,\"msg\":\"验证码输入错误\"}");
                    }
                    if (!Services.Sys_Verificode.IsVerificodeEffective(uinfo.mobile.ToLower(), smsCode.ToLower(), (int)ProductScenesType.REGISTER))
                    {
                        return Content("{\"statusCode\":100002015,\"msg\":\"验证码过期\"}");
                    }

                    uinfo.username = string.Empty;
                    uinfo.email = string.Empty;
                    uinfo.mobile = uinfo.mobile;

                }
                else if (regType.Contains("3"))
                {
                    // regtype 3 checks the user name and blanks email and mobile. regtype 0 below
                    // runs the same user-name checks through GetUidByUserName but does not reset
                    // email or mobile, so whatever was posted in those fields is stored.
                    if (string.IsNullOrWhiteSpace(uinfo.username))
                    {
                        return Content("{\"statusCode\":100002031,\"msg\":\"用户名称不能为空\"}");
                    }
                    if (uinfo.username.Length > 50 || uinfo.username.Length < 4)
                    {
                        return Content("{\"statusCode\":100002032,\"msg\":\"账户名必须大于3且不大于50个字符\"}");
                    }
                    if (uinfo.username.Contains(" ") || uinfo.username.Contains(":"))
                    {
                        return Content("{\"statusCode\":100002033,\"msg\":\"账户名中不允许包含空格,冒号\"}");
                    }
                    if (uinfo.username.Contains("<") || uinfo.username.Contains(">"))
                    {
                        return Content("{\"statusCode\":100002034,\"msg\":\"账户名中不允许包含'<','>'符号\"}");
                    }
                    if (!SecureHelper.IsSafeSqlString(uinfo.username, false))
                    {
                        return Content("{\"statusCode\":100002035,\"msg\":\"账户名不符合系统要求\"}");
                    }
                    if (CommonHelper.IsInArray(uinfo.username, WorkContext.ShopConfig.ReservedName, "\n"))
                    {
                        return Content("{\"statusCode\":100002036,\"msg\":\"此账户名不允许被注册\"}");
                    }
                    if (Services.Sys_Filterwords.IsContainWords(uinfo.username))
                    {
                        return Content("{\"statusCode\":100002037,\"msg\":\"账户名包含禁止单词\"}");
                    }
                    if (Services.Sys_Users.IsExistUserName(uinfo.username))
                    {
                        return Content("{\"statusCode\":100002038,\"msg\":\"用户名已被注册\"}");
                    }
                    uinfo.username = uinfo.username;
                    uinfo.email = string.Empty;
                    uinfo.mobile = string.Empty;

                }
                else if (regType.Contains("0"))
                {
                    if (string.IsNullOrWhiteSpace(uinfo.username))
                    {
                        return Content("{\"statusCode\":100002031,\"msg\":\"用户名称不能为空\"}");
                    }
                    if (uinfo.username.Length > 50 || uinfo.username.Length < 4)
                    {
                        return Content("{\"statusCode\":100002032,\"msg\":\"账户名必须大于3且不大于50个字符\"}");
                    }
                    if (uinfo.username.Contains(" ") || uinfo.username.Contains(":"))
                    {
                        return Content("{\"statusCode\":100002033,\"msg\":\"账户名中不允许包含空格,冒号\"}");
                    }
                    if (uinfo.username.Contains("<") || uinfo.username.Contains(">"))
                    {
                        return Content("{\"statusCode\":100002034,\"msg\":\"账户名中不允许包含'<','>'符号\"}");
                    }
                    if (!SecureHelper.IsSafeSqlString(uinfo.username, false))
                    {
                        return Content("{\"statusCode\":100002035,\"msg\":\"账户名不符合系统要求\"}");
                    }
                    if (CommonHelper.IsInArray(uinfo.username, WorkContext.ShopConfig.ReservedName, "\n"))
                    {
                        return Content("{\"statusCode\":100002036,\"msg\":\"此账户名不允许被注册\"}");
                    }
                    if (Services.Sys_Filterwords.IsContainWords(uinfo.username))
                    {
                        return Content("{\"statusCode\":100002037,\"msg\":\"账户名包含禁止单词\"}");
                    }
                    if (Sys_Users.GetUidByUserName(uinfo.username) > 0)
                    {
                        return Content("{\"statusCode\":100002038,\"msg\":\"用户名已被注册\"}");
                    }
                }

                if (string.IsNullOrWhiteSpace(uinfo.password))
                {
                    return Content("{\"statusCode\":100002041,\"msg\":\"密码不能为空\"}");
                }
                if (uinfo.password.Length < 4 || uinfo.password.Length > 32)
                {
                    return Content("{\"statusCode\":100002042,\"msg\":\"密码必须大于3且不大于32个字符\"}");
                }
                if (uinfo.password != confirmPwd)
                {
                    return Content("{\"statusCode\":100002043,\"msg\":\"两次输入的密码不一样\"}");
                }

                // Unlike Register, the image captcha here depends only on VerifyPages, whatever
                // the registration type.
                if (CommonHelper.IsInArray(WorkContext.PageKey, WorkContext.ShopConfig.VerifyPages))
                {
                    if (string.IsNullOrWhiteSpace(verifyCode))
                    {
                        return Content("{\"statusCode\":100002051,\"msg\":\"验证码不能为空\"}");
                    }
                    if (verifyCode.ToLower() != Core.Sessions.GetValueString(this.WorkContext.Sid, "verifyImageValue"))
                    {
                        return Content("{\"statusCode\":100002052,\"msg\":\"验证码不正确\"}");
                    }
                }

                #region 验证用户名昵称等等
                // The nickname rules apply to every registration type in this action.
                if (uinfo.nickname.Length > 10)
                {
                    return Content("{\"statusCode\":100002061,\"msg\":\"昵称的长度不能大于10\"}");
                }
                if (Services.Sys_Filterwords.IsContainWords(uinfo.nickname))
                {
                    return Content("{\"statusCode\":100002062,\"msg\":\"昵称中包含禁止单词\"}");
                }
                if (uinfo.bio.Length > 150)
                {
                    return Content("{\"statusCode\":100002071,\"msg\":\"简介的长度不能大于150\"}");
                }
                if (uinfo.gender > 2 || uinfo.gender < 0)
                {
                    return Content("{\"statusCode\":100002081,\"msg\":\"请选择正确的性别\"}");
                }
                if (uinfo.realname.Length > 5)
                {
                    return Content("{\"statusCode\":100002091,\"msg\":\"真实姓名的长度不能大于5\"}");
                }
                string bday = WebHelper.GetFormString("bday");
                if (bday.Length == 0)
                {
                    string bdayY = WebHelper.GetFormString("bdayY");
                    string bdayM = WebHelper.GetFormString("bdayM");
                    string bdayD = WebHelper.GetFormString("bdayD");
                    bday = string.Format("{0}-{1}-{2}", bdayY, bdayM, bdayD);
                }
                if (bday.Length > 0 && bday != "--" && !ValidateHelper.IsDate(bday))
                {
                    return Content("{\"statusCode\":100002101,\"msg\":\"请选择正确的日期\"}");
                }
                if (uinfo.idcard.Length > 0 && !ValidateHelper.IsIdCard(uinfo.idcard))
                {
                    return Content("{\"statusCode\":100002111,\"msg\":\"请输入正确的身份证号\"}");
                }
                if (uinfo.regionid > 0)
                {
                    if (Services.Sys_Regions.GetRegionById(uinfo.regionid) == null)
                    {
                        return Content("{\"statusCode\":100002121,\"msg\":\"请选择正确的地址\"}");
                    }
                    if (WebHelper.GetFormString("address").Length > 75)
                    {
                        return Content("{\"statusCode\":100002122,\"msg\":\"详细地址的长度不能大于75\"}");
                    }
                }
                #endregion

                uinfo.salt = Randoms.CreateRandomValue(6);
                uinfo.password = Sys_Users.CreateUserPassword(uinfo.password, uinfo.salt);
                //取注册会员设置会员组
                uinfo.userrid = Sys_Userranks.GetLowestUserRank().id;
                uinfo.admingid = 0;

                //昵称为空时生成一个随机的昵称
                if (uinfo.nickname.Length > 0)
                {
                    uinfo.nickname = WebHelper.HtmlEncode(uinfo.nickname);
                }
                else
                {
                    uinfo.nickname = "u" + Ralvovo.Core.Randoms.CreateRandomValue(7);
                }

                uinfo.avatar = "";
                uinfo.paycredits = 0;
                uinfo.rankcredits = 0;
                uinfo.verifyemail = 0;
                uinfo.verifymobile = 0;

                uinfo.lastvisitip = this.WorkContext.IP;
                uinfo.lastvisitrgid = this.WorkContext.RegionId;
                uinfo.lastvisittime = DateTime.Now;
                uinfo.registerip = this.WorkContext.IP;
                uinfo.registerrgid = this.WorkContext.RegionId;
                uinfo.registertime = DateTime.Now;

                uinfo.gender = WebHelper.GetFormInt("gender");
                uinfo.realname = WebHelper.HtmlEncode(WebHelper.GetFormString("realName"));
                uinfo.bday = bday.Length > 0 ? TypeHelper.StringToDateTime(bday) : new DateTime(1900, 1, 1);
                uinfo.idcard = WebHelper.GetFormString("idCard");
                uinfo.regionid = WebHelper.GetFormInt("regionId");
                uinfo.address = WebHelper.HtmlEncode(WebHelper.GetFormString("address"));
                uinfo.bio = WebHelper.HtmlEncode(WebHelper.GetFormString("bio"));
                // The uid is drawn just before Insert, after every check has passed.
                uinfo.uid = RandomHelper.GetId();
                bool blres = Sys_Users.Insert(uinfo);
                if (!blres)
                {
                    // An Insert failure answers through AjaxResult, so its response shape differs
                    // from the raw statusCode/msg JSON of every other outcome.
                    return base.AjaxResult("exception", "创建用户失败,请联系管理员");
                }
                WorkContext.Uid = uinfo.uid;
                WorkContext.UserName = uinfo.username;
                WorkContext.UserEmail = uinfo.email;
                WorkContext.UserMobile = uinfo.mobile;
                WorkContext.NickName = uinfo.nickname;
                resultInfo = "{\"statusCode\":100000,\"msg\":\"注册成功\"}";

            }

            return Content(resultInfo);
        }
        /// <summary>
        /// 手机注册
        /// </summary>
        /// <returns></returns>
        public ActionResult RegisterByMoblie()
        {
            // Runs the same steps as RegisterByMail. The registration type comes from the posted
            // regtype, not from the action name, so either action can create an email, mobile or
            // user-name account, limited only by ShopConfig.RegType.
            string returnUrl = WebHelper.GetQueryString("returnUrl");
            if (returnUrl.Length == 0)
            {
                returnUrl = "/";
            }
            if (WorkContext.ShopConfig.RegType.Length == 0)
            {
                return PromptView(returnUrl, "系统目前已经关闭注册功能!");
            }
            if (WorkContext.Uid > 0)
            {
                return PromptView(returnUrl, "你已经是本系统的注册用户，无需再注册!");
            }
            if (WorkContext.ShopConfig.RegTimeSpan > 0)
            {
                DateTime regTime = Ralvovo.Services.Sys_Users.GetRegisterTimeByRegisterIP(this.WorkContext.IP);
                if ((DateTime.Now - regTime).TotalMinutes <= WorkContext.ShopConfig.RegTimeSpan)
                {
                    return PromptView(returnUrl, "你注册太频繁，请间隔一定时间后再注册!");
                }
            }

            string resultInfo = "{\"statusCode\":100001,\"msg\":\"system erro\"}";
            if (WebHelper.IsAjax())
            {
                // A missing or non-numeric regtype is read as 0, the user-name type.
                string regType = WebHelper.GetFormInt("regtype", 0).ToString();//h5中无法取WorkContext中的验证功能
                string confirmPwd = WebHelper.GetFormString("confirmPwd");
                string verifyCode = WebHelper.GetFormString("verifyCode");
                string smsCode = WebHelper.GetFormString("smsCode");

                Sys_UsersFullInfo uinfo = new Sys_UsersFullInfo();


                uinfo.username = WebHelper.GetFormString(WorkContext.ShopConfig.ShadowName).Trim().ToLower();
                uinfo.email = WebHelper.GetFormString("email");
                uinfo.mobile = WebHelper.GetFormString("mobile");
                uinfo.password = WebHelper.GetFormString("password");
                uinfo.nickname = WebHelper.GetFormString("nickName");
                uinfo.bio = WebHelper.GetFormString("bio");
                uinfo.gender = WebHelper.GetFormInt("gender");
                uinfo.realname = WebHelper.GetFormString("realName");
                uinfo.bday = ObjectHelper.ObjectToDateTime(WebHelper.GetFormString("bday"));
                uinfo.idcard = WebHelper.GetFormString("idCard");
                uinfo.regionid = WebHelper.GetFormInt("regionId");
                //regtype 1 is email, 2 mobile, 3 and 0 user name; the shop's RegType calls these 2, 3 and 1
                string shopRegType = regType switch { "1" => "2", "2" => "3", "3" or "0" => "1", _ => "" };
                // Any regtype outside 0 to 3, or one whose mapped flag the shop has switched off,
                // is refused before any field is checked.
                if (shopRegType.Length == 0 || !WorkContext.ShopConfig.RegType.Contains(shopRegType))
                {
                    return Content("{\"statusCode\":100002,\"msg\":\"系统目前已经关闭此注册方式!\"}");
                }
                if (regType.Contains("1"))
                {
                    string emailProvider = CommonHelper.GetEmailProvider(uinfo.email);
                    if (string.IsNullOrWhiteSpace(uinfo.email))
                    {
                        return Content("{\"statusCode\":100002021,\"msg\":\"邮箱不能为空\"}");
                    }
                    if (!ValidateHelper.IsEmail(uinfo.email))
                    {
                        return Content("{\"statusCode\":100002022,\"msg\":\"邮箱格式错误\"}");
                    }
                    if (Sys_Users.IsExistEmail(uinfo.email))
                    {
                        return Content("{\"statusCode\":100002023,\"msg\":\"邮箱已被注册\"}");
                    }

                    if (WorkContext.ShopConfig.AllowEmailProvider.Length > 0 && !CommonHelper.IsInArray(emailProvider, WorkContext.ShopConfig.AllowEmailProvider, "\n"))
                    {
                        return Content("{\"statusCode\":100002024,\"msg\":\"类型的邮箱错误\"}");
                    }
                    if (CommonHelper.IsInArray(emailProvider, WorkContext.ShopConfig.BanEmailProvider, "\n"))
                    {
                        return Content("{\"statusCode\":100002025,\"msg\":\"类型的邮箱错误\"}");
                    }
                    uinfo.username = string.Empty;
                    uinfo.email = uinfo.email;
                    uinfo.mobile = string.Empty;

                }
                else if (regType.Contains("2"))
                {
                    // The mobile type is the only one that checks an SMS code, issued for the
                    // REGISTER scene.
                    if (string.IsNullOrWhiteSpace(uinfo.mobile))
                    {
                        return Content("{\"statusCode\":100002011,\"msg\":\"手机号不能为空\"}");
                    }
                    if (!ValidateHelper.IsMobile(uinfo.mobile))
                    {
                        return Content("{\"statusCode\":100002012,\"msg\":\"手机号码错误\"}");
                    }
                    if (Services.Sys_Users.IsExistMobile(uinfo.mobile))
                    {
                        return Content("{\"statusCode\":100002013,\"msg\":\"手机已被注册\"}");
                    }
                    if (string.IsNullOrEmpty(smsCode))
                    {
                        return Content("{\"statusCode\":100002014,\"msg\":\"验证码不能为空\"}");
                    }
                    if (smsCode.Length > 20 || smsCode.Length < 4)
                    {
                        return Content("{\"statusCode\":100002015,\"msg\":\"验证码输入错误\"}");
                    }
                    if (!Services.Sys_Verificode.IsVerificodeEffective(uinfo.mobile.ToLower(), smsCode.ToLower(), (int)ProductScenesType.REGISTER))
                    {
                        return Content("{\"statusCode\":100002015,\"msg\":\"验证码过期\"}");
                    }

                    uinfo.username = string.Empty;
                    uinfo.email = string.Empty;
                    uinfo.mobile = uinfo.mobile;

                }
                else if (regType.Contains("3"))
                {
                    if (string.IsNullOrWhiteSpace(uinfo.username))
                    {
                        return Content("{\"statusCode\":100002031,\"msg\":\"用户名称不能为空\"}");
                    }
                    if (uinfo.username.Length > 50 || uinfo.username.Length < 4)
                    {
                        return Content("{\"statusCode\":100002032,\"msg\":\"账户名必须大于3且不大于50个字符\"}");
                    }
                    if (uinfo.username.Contains(" ") || uinfo.username.Contains(":"))
                    {
                        return Content("{\"statusCode\":100002033,\"msg\":\"账户名中不允许包含空格,冒号\"}");
                    }
                    if (uinfo.username.Contains("<") || uinfo.username.Contains(">"))
                    {
                        return Content("{\"statusCode\":100002034,\"msg\":\"账户名中不允许包含'<','>'符号\"}");
                    }
                    if (!SecureHelper.IsSafeSqlString(uinfo.username, false))
                    {
                        return Content("{\"statusCode\":100002035,\"msg\":\"账户名不符合系统要求\"}");
                    }
                    if (CommonHelper.IsInArray(uinfo.username, WorkContext.ShopConfig.ReservedName, "\n"))
                    {
                        return Content("{\"statusCode\":100002036,\"msg\":\"此账户名不允许被注册\"}");
                    }
                    if (Services.Sys_Filterwords.IsContainWords(uinfo.username))
                    {
                        return Content("{\"statusCode\":100002037,\"msg\":\"账户名包含禁止单词\"}");
                    }
                    if (Services.Sys_Users.IsExistUserName(uinfo.username))
                    {
                        return Content("{\"statusCode\":100002038,\"msg\":\"用户名已被注册\"}");
                    }
                    uinfo.username = uinfo.username;
                    uinfo.email = string.Empty;
                    uinfo.mobile = string.Empty;

                }
                else if (regType.Contains("0"))
                {
                    if (string.IsNullOrWhiteSpace(uinfo.username))
                    {
                        return Content("{\"statusCode\":100002031,\"msg\":\"用户名称不能为空\"}");
                    }
                    if (uinfo.username.Length > 50 || uinfo.username.Length < 4)
                    {
                        return Content("{\"statusCode\":100002032,\"msg\":\"账户名必须大于3且不大于50个字符\"}");
                    }
                    if (uinfo.username.Contains(" ") || uinfo.username.Contains(":"))
                    {
                        return Content("{\"statusCode\":100002033,\"msg\":\"账户名中不允许包含空格,冒号\"}");
                    }
                    if (uinfo.username.Contains("<") || uinfo.username.Contains(">"))
                    {
                        return Content("{\"statusCode\":100002034,\"msg\":\"账户名中不允许包含'<','>'符号\"}");
                    }
                    if (!SecureHelper.IsSafeSqlString(uinfo.username, false))
                    {
                        return Content("{\"statusCode\":100002035,\"msg\":\"账户名不符合系统要求\"}");
                    }
                    if (CommonHelper.IsInArray(uinfo.username, WorkContext.ShopConfig.ReservedName, "\n"))
                    {
                        return Content("{\"statusCode\":100002036,\"msg\":\"此账户名不允许被注册\"}");
                    }
                    if (Services.Sys_Filterwords.IsContainWords(uinfo.username))
                    {
                        return Content("{\"statusCode\":100002037,\"msg\":\"账户名包含禁止单词\"}");
                    }
                    if (Sys_Users.GetUidByUserName(uinfo.username) > 0)
                    {
                        return Content("{\"statusCode\":100002038,\"msg\":\"用户名已被注册\"}");
                    }
                }

                if (string.IsNullOrWhiteSpace(uinfo.password))
                {
                    return Content("{\"statusCode\":100002041,\"msg\":\"密码不能为空\"}");
                }
                if (uinfo.password.Length < 4 || uinfo.password.Length > 32)
                {
                    return Content("{\"statusCode\":100002042,\"msg\":\"密码必须大于3且不大于32个字符\"}");
                }
                if (uinfo.password != confirmPwd)
                {
                    return Content("{\"statusCode\":100002043,\"msg\":\"两次输入的密码不一样\"}");
                }

                // The image captcha is checked only when this page is listed in VerifyPages.
                if (CommonHelper.IsInArray(WorkContext.PageKey, WorkContext.ShopConfig.VerifyPages))
                {
                    if (string.IsNullOrWhiteSpace(verifyCode))
                    {
                        return Content("{\"statusCode\":100002051,\"msg\":\"验证码不能为空\"}");
                    }
                    if (verifyCode.ToLower() != Core.Sessions.GetValueString(this.WorkContext.Sid, "verifyImageValue"))
                    {
                        return Content("{\"statusCode\":100002052,\"msg\":\"验证码不正确\"}");
                    }
                }

                #region 验证用户名昵称等等
                if (uinfo.nickname.Length > 10)
                {
                    return Content("{\"statusCode\":100002061,\"msg\":\"昵称的长度不能大于10\"}");
                }
                if (Services.Sys_Filterwords.IsContainWords(uinfo.nickname))
                {
                    return Content("{\"statusCode\":100002062,\"msg\":\"昵称中包含禁止单词\"}");
                }
                if (uinfo.bio.Length > 150)
                {
                    return Content("{\"statusCode\":100002071,\"msg\":\"简介的长度不能大于150\"}");
                }
                if (uinfo.gender > 2 || uinfo.gender < 0)
                {
                    return Content("{\"statusCode\":100002081,\"msg\":\"请选择正确的性别\"}");
                }
                if (uinfo.realname.Length > 5)
                {
                    return Content("{\"statusCode\":100002091,\"msg\":\"真实姓名的长度不能大于5\"}");
                }
                string bday = WebHelper.GetFormString("bday");
                if (bday.Length == 0)
                {
                    string bdayY = WebHelper.GetFormString("bdayY");
                    string bdayM = WebHelper.GetFormString("bdayM");
                    string bdayD = WebHelper.GetFormString("bdayD");
                    bday = string.Format("{0}-{1}-{2}", bdayY, bdayM, bdayD);
                }
                if (bday.Length > 0 && bday != "--" && !ValidateHelper.IsDate(bday))
                {
                    return Content("{\"statusCode\":100002101,\"msg\":\"请选择正确的日期\"}");
                }
                if (uinfo.idcard.Length > 0 && !ValidateHelper.IsIdCard(uinfo.idcard))
                {
                    return Content("{\"statusCode\":100002111,\"msg\":\"请输入正确的身份证号\"}");
                }
                if (uinfo.regionid > 0)
                {
                    if (Services.Sys_Regions.GetRegionById(uinfo.regionid) == null)
                    {
                        return Content("{\"statusCode\":100002121,\"msg\":\"请选择正确的地址\"}");
                    }
                    if (WebHelper.GetFormString("address").Length > 75)
                    {
                        return Content("{\"statusCode\":100002122,\"msg\":\"详细地址的长度不能大于75\"}");
                    }
                }
                #endregion

                // The stored password is the salted hash; the plain text does not outlive this
                // point in the action.
                uinfo.salt = Randoms.CreateRandomValue(6);
                uinfo.password = Sys_Users.CreateUserPassword(uinfo.password, uinfo.salt);
                //取注册会员设置会员组
                uinfo.userrid = Sys_Userranks.GetLowestUserRank().id;
                uinfo.admingid = 0;

                //昵称为空时生成一个随机的昵称
                if (uinfo.nickname.Length > 0)
                {
                    uinfo.nickname = WebHelper.HtmlEncode(uinfo.nickname);
                }
                else
                {
                    uinfo.nickname = "u" + Ralvovo.Core.Randoms.CreateRandomValue(7);
                }

                uinfo.avatar = "";
                uinfo.paycredits = 0;
                uinfo.rankcredits = 0;
                uinfo.verifyemail = 0;
                uinfo.verifymobile = 0;

                uinfo.lastvisitip = this.WorkContext.IP;
                uinfo.lastvisitrgid = this.WorkContext.RegionId;
                uinfo.lastvisittime = DateTime.Now;
                uinfo.registerip = this.WorkContext.IP;
                uinfo.registerrgid = this.WorkContext.RegionId;
                uinfo.registertime = DateTime.Now;

                uinfo.gender = WebHelper.GetFormInt("gender");
                uinfo.realname = WebHelper.HtmlEncode(WebHelper.GetFormString("realName"));
                uinfo.bday = bday.Length > 0 ? TypeHelper.StringToDateTime(bday) : new DateTime(1900, 1, 1);
                uinfo.idcard = WebHelper.GetFormString("idCard");
                uinfo.regionid = WebHelper.GetFormInt("regionId");
                uinfo.address = WebHelper.HtmlEncode(WebHelper.GetFormString("address"));
                uinfo.bio = WebHelper.HtmlEncode(WebHelper.GetFormString("bio"));
                // The uid is assigned last, just before the row is inserted.
                uinfo.uid = RandomHelper.GetId();
                bool blres = Sys_Users.Insert(uinfo);
                if (!blres)
                {
                    return base.AjaxResult("exception", "创建用户失败,请联系管理员");
                }
                // Only this request's WorkContext learns the new user; no cookie is written.
                WorkContext.Uid = uinfo.uid;
                WorkContext.UserName = uinfo.username;
                WorkContext.UserEmail = uinfo.email;
                WorkContext.UserMobile = uinfo.mobile;
                WorkContext.NickName = uinfo.nickname;
                resultInfo = "{\"statusCode\":100000,\"msg\":\"注册成功\"}";

            }

            return Content(resultInfo);
        }


        #endregion
        /// <summary>
        /// 退出登陆
        /// </summary>
        /// <returns></returns>
        public ActionResult Logout()
        {
            // The signed-in uid and the session id are handed to LoginOut, and the browser is sent
            // to the site root whether or not anyone was signed in.
            Ralvovo.Services.Sys_Users.LoginOut(this.WorkContext.Uid, this.WorkContext.Sid);
            return Redirect("/");
        }

        #region 账户丢失--找回密码
        /// <summary>
        /// First step of recovery. A GET request returns the form. A POST collects errors into a
        /// JSON array of {key, msg} objects in a StringBuilder that starts as "[". Each entry ends
        /// with a comma, so a length of 1 means there are no errors. Otherwise the last comma is
        /// replaced by "]": two errors give "[{...},{...}]". On success the client receives the
        /// address of the next step.
        /// </summary>
        public ActionResult FindPwd()
        {
            if (WebHelper.IsGet())
            {
                return View();
            }

            string account = WebHelper.GetFormString(WorkContext.ShopConfig.ShadowName);
            string verifyCode = WebHelper.GetFormString("verifyCode");
            StringBuilder valid = new StringBuilder("[");

            if (string.IsNullOrWhiteSpace(account))
            {
                valid.AppendFormat("{0}\"key\":\"{1}\",\"msg\":\"{2}\"{3},", "{", "accountName", "账户名不能为空", "}");
            }
            else if (account.Length < 4 || account.Length > 50)
            {
                valid.AppendFormat("{0}\"key\":\"{1}\",\"msg\":\"{2}\"{3},", "{", "accountName", "账户名必须大于3且不大于50个字符", "}");
            }
            else if (!SecureHelper.IsSafeSqlString(account))
            {
                // Recovery uses the one-argument IsSafeSqlString overload, where Login passes
                // false as a second argument.
                valid.AppendFormat("{0}\"key\":\"{1}\",\"msg\":\"{2}\"{3},", "{", "accountName", "账户名不存在", "}");
            }

            if (CommonHelper.IsInArray(WorkContext.PageKey, WorkContext.ShopConfig.VerifyPages))
            {
                if (string.IsNullOrWhiteSpace(verifyCode))
                {
                    valid.AppendFormat("{0}\"key\":\"{1}\",\"msg\":\"{2}\"{3},", "{", "verifyCode", "验证码不能为空", "}");
                }
                else if (verifyCode.ToLower() != Core.Sessions.GetValueString(this.WorkContext.Sid, "verifyImageValue"))
                {
                    valid.AppendFormat("{0}\"key\":\"{1}\",\"msg\":\"{2}\"{3},", "{", "verifyCode", "验证码不正确", "}");
                }
            }

            Sys_UsersInfo user = null;
            // The account is looked up only when the field and captcha checks added nothing. The
            // branch is chosen purely by the account's shape (email, then mobile, then name),
            // without regard to LoginType.
            if (valid.Length <= 1)
            {
                if (ValidateHelper.IsEmail(account))
                {
                    user = Ralvovo.Services.Sys_Users.GetByEmail(account);
                    if (user == null)
                    {
                        valid.AppendFormat("{0}\"key\":\"{1}\",\"msg\":\"{2}\"{3},", "{", "accountName", "邮箱不存在", "}");
                    }
                }
                else if (ValidateHelper.IsMobile(account))
                {
                    user = Ralvovo.Services.Sys_Users.GetByMobile(account);
                    if (user == null)
                    {
                        valid.AppendFormat("{0}\"key\":\"{1}\",\"msg\":\"{2}\"{3},", "{", "accountName", "手机号不存在", "}");
                    }
                }
                else
                {
                    user = Ralvovo.Services.Sys_Users.GetByName(account);
                    if (user == null)
                    {
                        valid.AppendFormat("{0}\"key\":\"{1}\",\"msg\":\"{2}\"{3},", "{", "accountName", "用户名不存在", "}");
                    }
                }
            }

            // A length of 1 means every lookup above succeeded, because each null result appends
            // an error. That is why user can be read here without a null check.
            if (valid.Length == 1)
            {
                // Recovery needs an email or a mobile number on the account, since those are the
                // only two channels offered.
                if (user.email.Length == 0 && user.mobile.Length == 0)
                {
                    return AjaxResult("nocanfind", "由于您没有设置邮箱和手机，所以不能找回此账号的密码");
                }
            }
            else
            {
                // The error array becomes the message text, with true as the third AjaxResult
                // argument.
                return AjaxResult("error", valid.Remove(valid.Length - 1, 1).Append("]").ToString(), true);
            }

            // The uid travels to the next page in the query string.
            return AjaxResult("success", "/Account/SelectFindPwdType?uid=" + user.uid);
        }

        /// <summary>
        /// Shows the page for choosing email or mobile recovery, for the uid in the query string (0
        /// if absent). An unknown uid gets a prompt page instead.
        /// </summary>
        public ActionResult SelectFindPwdType()
        {
            long uid = WebHelper.GetQueryLong("uid", 0);
            var user = Ralvovo.Services.Sys_Users.GetByUid(uid);
            if (user == null)
            {
                return PromptView("用户不存在");
            }
            return View();
        }

        /// <summary>
        /// Emails the reset link. The "{code}" placeholder in FindPwdBody is replaced by an
        /// absolute address built from the request's scheme and host plus FindPwdUrl, padded with a
        /// space on each side, for example " &lt;scheme&gt;://&lt;host&gt;/Account/ResetPwd?v=...
        /// ".
        /// </summary>
        public ActionResult SendFindPwdEmail()
        {
            long uid = WebHelper.GetQueryLong("uid", 0);
            var user = Ralvovo.Services.Sys_Users.GetByUid(uid);
            if (user == null)
            {
                return AjaxResult("nouser", "用户不存在");
            }

            if (user.email.Length == 0)
            {
                return AjaxResult("nocanfind", "由于您没有设置邮箱，所以不能通过邮箱找回此账号的密码");
            }
            if (!Sys_Email.SendEmail(user.email, "找回密码", ConfigHelper.GetEmailConfigInfo().FindPwdBody.Replace("{code}", " " + Request.Scheme + "://" + Request.Host + FindPwdUrl(user) + " ")))
            {
                return AjaxResult("error", "邮件发送失败");
            }
            return AjaxResult("success", "邮件已发送,请查收");
        }
        /// <summary>
        /// Texts a recovery code to the account's mobile number. The sms record carries a random
        /// id, the template text, the uid, the session id and the IP. numbercode is not set in the
        /// initializer, so it is read after SendSms returns.
        /// </summary>
        public ActionResult SendFindPwdMobile()
        {
            long uid = WebHelper.GetQueryLong("uid", 0);
            var user = Ralvovo.Services.Sys_Users.GetByUid(uid);
            if (user == null)
            {
                return AjaxResult("nouser", "用户不存在");
            }

            if (user.mobile.Length == 0)
            {
                return AjaxResult("nocanfind", "由于您没有设置手机，所以不能通过手机找回此账号的密码");
            }
            var sms = new Sys_VerificodeInfo { number = RandomHelper.GetId(), sendadress = user.mobile, sendtxt = ConfigHelper.XmlConfigGet<SmsConfigInfo>(ConfigHelper.sms).FindPwdBody, createuid = uid, shadowname = WorkContext.Sid, ip = WorkContext.IP };
            if (!Ralvovo.Services.Sys_Verificode.SendSms(sms))
            {
                return AjaxResult("error", "验证码发送失败");
            }
            string verifyCode = sms.numbercode;
            // The session keeps "uid:code", for example "42:1234", under this session's id. Each
            // new send overwrites the previous pending code for the session.
            Ralvovo.Core.Sessions.SetItem(this.WorkContext.Sid, "findPwdMoibleCode", uid + ":" + verifyCode);
            return AjaxResult("success", "验证码已发送,请查收");
        }

        /// <summary>
        /// Checks the texted code. The uid comes from the query and the code from the form, and the
        /// pair must match the session value exactly. With "42:1234" stored, uid 42 with 1234
        /// passes, while uid 43 with the same code fails. On success the client receives the
        /// relative reset address from FindPwdUrl.
        /// </summary>
        public ActionResult VerifyFindPwdMobile()
        {
            long uid = WebHelper.GetQueryLong("uid", 0);
            string mobileCode = WebHelper.GetFormString("mobileCode");

            var user = Ralvovo.Services.Sys_Users.GetByUid(uid);
            if (user == null)
            {
                return AjaxResult("nouser", "用户不存在");
            }
            if (user.mobile.Length == 0)
            {
                return AjaxResult("nocanfind", "由于您没有设置手机，所以不能通过手机找回此账号的密码");
            }
            if (string.IsNullOrWhiteSpace(mobileCode))
            {
                return AjaxResult("emptymobilecode", "手机验证码不能为空");
            }

            if (Core.Sessions.GetValueString(this.WorkContext.Sid, "findPwdMoibleCode") != uid + ":" + mobileCode)
            {
                return AjaxResult("wrongmobilecode", "手机验证码不正确");
            }
            string findPwdUrl = FindPwdUrl(user);
            return AjaxResult("success", findPwdUrl);
        }

        /// <summary>
        /// Reset page. Both GET and POST first validate the v token. A POST then checks the new
        /// password (4 to 32 characters, equal to confirmPwd) and stores its hash made with the
        /// user's existing salt.
        /// </summary>
        public ActionResult ResetPwd()
        {
            string vcode = WebHelper.GetQueryString("v");
            // v is FindPwdUrl's "uid|ticks|password hash": good for 30 minutes and until the password changes.
            string[] parts = SecureHelper.AESDecrypt(vcode, WorkContext.ShopConfig.SecretKey).Split('|');
            // Anything other than exactly three parts is rejected. A decrypted value containing an
            // extra '|' therefore yields more than three parts and counts as invalid.
            var user = parts.Length == 3 ? Ralvovo.Services.Sys_Users.GetByUid(TypeHelper.StringToLong(parts[0])) : null;
            // The hash in the token must equal the current stored hash, and the token time must be
            // no more than 30 minutes old. A link made at 10:00 is accepted until 10:30.
            if (user == null || user.password != parts[2] || new DateTime(TypeHelper.StringToLong(parts[1])) < DateTime.Now.AddMinutes(-30))
            {
                return PromptView("/Account/FindPwd", "链接无效或已过期");
            }
            // GET returns the form only after the token check, so an invalid link never shows the
            // form.
            if (WebHelper.IsGet())
            {
                return View();
            }
            string password = WebHelper.GetFormString("password");
            if (password.Length < 4 || password.Length > 32)
            {
                return AjaxResult("error", "密码必须大于3且不大于32个字符");
            }
            if (password != WebHelper.GetFormString("confirmPwd"))
            {
                return AjaxResult("error", "两次输入的密码不一样");
            }
            // Saving the new hash changes user.password, so this link and any other link issued
            // with the old hash stop matching on their next use.
            Ralvovo.Services.Sys_Users.UpdateUserPasswordByUid(user.uid, Ralvovo.Services.Sys_Users.CreateUserPassword(password, user.salt));
            return AjaxResult("success", "密码已重设,请登录");
        }

        /// <summary>
        /// The address of the reset page for this user: ResetPwd?v= the uid, the time and the password hash, encrypted.
        /// </summary>
        private string FindPwdUrl(Sys_UsersInfo user)
        {
            // Ticks come from DateTime.Now, the same local clock ResetPwd compares against. The
            // encrypted text is escaped with Uri.EscapeDataString so that it survives as a query
            // value.
            return "/Account/ResetPwd?v=" + Uri.EscapeDataString(SecureHelper.AESEncrypt(user.uid + "|" + DateTime.Now.Ticks + "|" + user.password, WorkContext.ShopConfig.SecretKey));
        }
        #endregion
    }
}
