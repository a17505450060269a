/*
 * Handles sign-in and sign-out for the admin back office. Login has two modes. On GET it builds
 * the form model from shop settings. On POST it checks the posted fields, the session captcha and
 * the stored password hash, and adds each problem to a JSON array of errors. It records the visit
 * and writes the user cookie only when that array stays empty. A per-IP failure count can block
 * both GET and POST, and a successful login clears it. Logout ends the session named by the uid
 * cookie and redirects to the login page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Ralvovo.Model;
using Ralvovo.Services;
using Ralvovo.Core;
using Ralvovo.Web.Admin.Models;

namespace Ralvovo.Web.Areas.Admin.Controllers
{
    /// <summary>
    /// 后台账户 控制器类
    /// </summary>
    [Area("Admin")]
    public class AccountController : Ralvovo.Web.Framework.BaseAdminController
    {

         // GET: /Account/Login

        #region 登录======================================
        public ActionResult Login()
        {
            // If a uid cookie already exists, the request goes to Logout first, which clears it
            // and redirects back here, so the form always opens signed out.
            if (Sys_Users.GetUidCookie() > 0)
            {
                return RedirectToAction("Logout", "Account");
            }
            string returnUrl = WebHelper.GetQueryString("returnUrl");

            // An empty returnUrl falls back to the admin root, and the prompt views below send the
            // user there.
            if (returnUrl.Length == 0)
            {
                returnUrl = "/admin";
            }
            // An empty LoginType means no login method is enabled. The digits "1", "2" and "3" in
            // it later choose lookup by name, email or mobile.
            if (WorkContext.ShopConfig.LoginType == "")
            {
                return PromptView(returnUrl, "目前已经关闭登陆功能!");
            }
            if (WorkContext.Uid > 0)
            {
                return PromptView(returnUrl, "您已经登录，无须重复登录!");
            }

            // A LoginFailTimes of 0 turns the lockout off. With a limit of 5, an IP that has 5
            // recorded failures is refused before any form field is read.
            if (WorkContext.ShopConfig.LoginFailTimes != 0)
            {
                if (User_Loginfaillogs.GetLoginFailTimesByIp(WorkContext.IP) >= WorkContext.ShopConfig.LoginFailTimes)
                {
                    return PromptView(returnUrl, "您已经输入错误" + WorkContext.ShopConfig.LoginFailTimes + "次密码，请15分钟后再登陆!");
                }
            }

            if (WebHelper.IsGet())
            {
                LoginModel loginModel = new LoginModel();
                loginModel.ReturnUrl = returnUrl;
                loginModel.ShadowName = WorkContext.ShopConfig.ShadowName;
                loginModel.IsRemember = WorkContext.ShopConfig.IsRemember == 1;
                loginModel.IsVerifyCode = CommonHelper.IsInArray(this.WorkContext.PageKey, WorkContext.ShopConfig.VerifyPages);
                return View(loginModel);
            }

            // The account field's form name is the configured ShadowName, the same value given to
            // the view on GET, so the rendered form and this read stay matched.
            string accountName = WebHelper.GetFormString(WorkContext.ShopConfig.ShadowName);
            string password = (WebHelper.GetFormString("password") ?? "").Trim();
            string verifyCode = WebHelper.GetFormString("verifyCode");
            int isRemember = WebHelper.GetFormInt("isRemember");


            // sbMessage builds a JSON array. Every error appends one object plus a comma, so a
            // length of 1 (just "[") means no error has been recorded.
            StringBuilder sbMessage = new StringBuilder("[");

            #region 验证数据

            if (string.IsNullOrWhiteSpace(accountName))
            {
                // The braces are passed as arguments {0} and {3} because literal braces in a
                // format string would be parsed as placeholders. The output looks like
                // {"key":"accountName","msg":"..."},
                sbMessage.AppendFormat("{0}\"key\":\"{1}\",\"msg\":\"{2}\"{3},", "{", "accountName", "账户名不能为空", "}");
            }
            else if (accountName.Length < 4 || accountName.Length > 50)
            {
                sbMessage.AppendFormat("{0}\"key\":\"{1}\",\"msg\":\"{2}\"{3},", "{", "accountName", "账户名必须大于3且不大于50个字符", "}");
            }
            else if (!SecureHelper.IsSafeSqlString(accountName, false))
            {
                sbMessage.AppendFormat("{0}\"key\":\"{1}\",\"msg\":\"{2}\"{3},", "{", "accountName", "账户名不存在", "}");
            }


            if (string.IsNullOrWhiteSpace(password))
            {
                sbMessage.AppendFormat("{0}\"key\":\"{1}\",\"msg\":\"{2}\"{3},", "{", "password", "密码不能为空", "}");
            }
            else if (password.Length < 4 || password.Length > 32)
            {
                sbMessage.AppendFormat("{0}\"key\":\"{1}\",\"msg\":\"{2}\"{3},", "{", "password", "密码必须大于3且不大于32个字符", "}");
            }

            if (CommonHelper.IsInArray(this.WorkContext.PageKey, WorkContext.ShopConfig.VerifyPages))
            {
                // A missing session value becomes an empty string, so an expired captcha reports
                // "empty" instead of throwing.
                string code = (Sessions.GetValue(WorkContext.Sid, "verifyImageValue") ?? "")?.ToString();

                if (string.IsNullOrWhiteSpace(verifyCode) || string.IsNullOrEmpty(code))
                {
                    sbMessage.AppendFormat("{0}\"key\":\"{1}\",\"msg\":\"{2}\"{3},", "{", "verifyCode", "验证码不能为空", "}");
                }
                else if (verifyCode.ToLower() != code.ToLower())
                {
                    sbMessage.AppendFormat("{0}\"key\":\"{1}\",\"msg\":\"{2}\"{3},", "{", "verifyCode", "验证码不正确", "}");
                }
                // The stored captcha is removed whether the posted code matched or not, so each
                // image answers a single attempt.
                Sessions.RemoveItem(WorkContext.Sid, "verifyImageValue");
            }
            Sys_UsersInfo model = null;
            // The account lookup runs only when every field check passed. Email lookup is tried
            // first, then mobile, then name. With LoginType "13", an email-like name is not a
            // mobile number, so it falls through to the lookup by name.
            if (sbMessage.Length == 1)
            {
                if (ConfigHelper.GetSystemConfigInfo().LoginType.Contains("2") && ValidateHelper.IsEmail(accountName))
                {
                    model = Sys_Users.GetByEmail(accountName);
                    if (model == null)
                    {
                        sbMessage.AppendFormat("{0}\"key\":\"{1}\",\"msg\":\"{2}\"{3},", "{", "accountName", "邮箱不存在", "}");
                    }
                }
                else if (ConfigHelper.GetSystemConfigInfo().LoginType.Contains("3") && ValidateHelper.IsMobile(accountName))
                {
                    model = Sys_Users.GetByMobile(accountName);
                    if (model == null)
                    {
                        sbMessage.AppendFormat("{0}\"key\":\"{1}\",\"msg\":\"{2}\"{3},", "{", "accountName", "手机不存在", "}");
                    }
                }
                else if (ConfigHelper.GetSystemConfigInfo().LoginType.Contains("1"))
                {
                    model = Sys_Users.GetByName(accountName);
                    if (model == null)
                    {
                        sbMessage.AppendFormat("{0}\"key\":\"{1}\",\"msg\":\"{2}\"{3},", "{", "accountName", "用户名不存在", "}");
                    }
                }
                else
                {
                    sbMessage.AppendFormat("{0}\"key\":\"{1}\",\"msg\":\"{2}\"{3},", "{", "accountName", "账户名不存在", "}");
                }

                if (model != null)
                {
                    // The posted password is hashed with the user's stored salt and compared to
                    // the stored hash. Only this mismatch adds a failure record, so bad captchas
                    // or unknown names never count toward the lockout.
                    if (Sys_Users.CreateUserPassword(password, model.salt) != model.password)
                    {
                        User_Loginfaillogs.AddLoginFailTimes(WorkContext.IP, DateTime.Now);
                        sbMessage.AppendFormat("{0}\"key\":\"{1}\",\"msg\":\"{2}\"{3},", "{", "password", "密码不正确", "}");
                    }
                    else if (model.userrid == 1)
                    {
                        // A user with rank id 1 may log in only once liftbantime has passed. In
                        // that case a rank is recomputed from paycredits and saved before the
                        // login continues. Otherwise the attempt is refused.
                        if (model.liftbantime < DateTime.Now)
                        {
                            Sys_UserranksInfo userRank = Sys_Userranks.GetUserRankByCredits(model.paycredits);
                            Sys_Users.UpdateUserRankByUid(model.uid, userRank.id);
                            model.userrid = userRank.id;
                        }
                        else
                        {
                            sbMessage.AppendFormat("{0}\"key\":\"{1}\",\"msg\":\"{2}\"{3},", "{", "accountName", "您的账号当前被锁定,不能访问", "}");
                        }

                    }
                }
            }
            #endregion

            #region 登录成功
            if (sbMessage.Length > 1)
            {
                // Dropping the trailing comma and adding "]" gives a valid array, for example
                // [{"key":"password","msg":"..."}].
                return AjaxResult("error", sbMessage.Remove(sbMessage.Length - 1, 1).Append("]").ToString(), true);
            }


            // To get here, model must be non-null with a matching password, because every other
            // path appended an error and returned above.
            User_Loginfaillogs.DeleteLoginFailLogByIP(WorkContext.IP);
            Sys_Users.UpdateUserLastVisit(model.uid, DateTime.Now, WorkContext.IP, WorkContext.RegionId);

            // The cookie lifetime is 30 only when the shop allows remembering and the user ticked
            // the box. Otherwise -1 is passed.
            Sys_Users.SetUserCookie(model, (WorkContext.ShopConfig.IsRemember == 1 && isRemember == 1 ? 30 : -1), WorkContext.ShopConfig.CookieDomain, WorkContext.ShopConfig.SecretKey);

            return AjaxResult("success", "登录成功");
            #endregion
        }
        #endregion


        #region 注销==============================
        public ActionResult Logout()
        {
            // The uid is read from the cookie, not from WorkContext, so the same call works when
            // Login redirects here.
            Sys_Users.LoginOut(Sys_Users.GetUidCookie(), this.WorkContext.Sid);
            return RedirectToAction("login", "account", new { area = "admin" });
        }
        #endregion

    }
}
