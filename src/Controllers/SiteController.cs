/*
 * Serves the public site's content pages. Each action reads route or query values, asks a Site_*
 * service for one record or a page of records, and passes the result to its view through the model
 * or ViewData. The list actions share one pattern. They fill a PageListInfo with page index, page
 * size and a where fragment, and take the filled copy back from the service with its total count.
 * They then build a PageModel from that count, whose links return to the same action with the same
 * filter. Message renders a form on normal requests and answers Ajax requests with a JSON status
 * string.
 */
using Microsoft.AspNetCore.Mvc;
using Ralvovo.Core;
using Ralvovo.Model;
using Ralvovo.Services.Site;
using Ralvovo.Web.Framework;
using System;

namespace Ralvovo.Web.Controllers
{
    public class SiteController : BaseWebController
    {
        /// <summary>
        /// 联系我们
        /// </summary>
        /// <returns></returns>
        public ActionResult ContactUs()
        {
            return View();
        }
        /// <summary>
        /// 新闻列表
        /// </summary>
        /// <returns></returns>
        public ActionResult NewList()
        {
            // A missing type falls back to 0, which adds no filter. The value also goes to the
            // view and into the pager URL, so page links keep the filter.
            int type_id = GetRouteInt("type", 0);
            var page = new PageListInfo();
            page.pageIndex = GetRouteInt("page", 1);
            page.pageSize = 8;
            if (type_id > 0)
            {
                // For type 3 this gives " and [newstypeid]=3 ". type_id is parsed as an int, so
                // only a number is inserted.
                page.where = " and [newstypeid]="+ type_id.ToString()+" ";

            }
            // The service result replaces the local object and carries ret_AllCount, which the
            // pager below needs.
            page = Site_News.GetPageList(page);
            ViewData["pageListInfo"] = page;
            var aPage = new PageModel(page.pageSize, page.pageIndex, page.ret_AllCount);
            aPage.Page_version = 1;
            aPage.Page_url = Url.Action("NewList", "Site", new { type = type_id });
            ViewData["pageLinkUrl"] = aPage;
            ViewData["newsTypeId"] = type_id;
            return View();
        }
        /// <summary>
        /// 新闻详细
        /// </summary>
        /// <returns></returns>
        public ActionResult NewInfo()
        {
            // The route value is tried first, and the query string only when it yields 0, so both
            // URL styles reach the same record.
            long id = GetRouteInt("id");
            if (id == 0)
            {
                id = WebHelper.GetQueryLong("id");
            }
            var aModel= Site_News.GetNewsById(id);
            if (aModel == null)
            {
                // An unknown id leads to a prompt page pointing to the site root instead of an
                // empty view.
                return this.PromptView("/", "你访问的页面不存在");
            }
            return View(aModel);
        }
       /// <summary>
       /// 留言对话
       /// </summary>
       /// <returns></returns>
        public ActionResult Message()
        {
            // Only Ajax requests store a message; any other request just renders the form view.
            if (WebHelper.IsAjax())
            {
                var msg = "{\"statusCode\":100001,\"msg\":\"system erro\"}";
                Site_MessageInfo aModel = new Site_MessageInfo();
                aModel.createtime = System.DateTime.Now;
                aModel.contents = WebHelper.GetFormString("contents");
                aModel.email = WebHelper.GetFormString("email");
                aModel.islook = 0;
                aModel.phone = WebHelper.GetFormString("phone");
                aModel.source = 0;
                aModel.title = WebHelper.GetFormString("title");
                aModel.userName = WebHelper.GetFormString("userName");
                aModel.user_id = WorkContext.Uid;
                // The insert counts as successful only when it returns more than 0. The JSON body
                // then carries statusCode 100000, and 100002 otherwise.
                if (Site_Message.Insert(aModel) > 0)
                {
                    msg = "{\"statusCode\":100000,\"msg\":\"成功\"}";
                }
                else
                {
                    msg = "{\"statusCode\":100002,\"msg\":\"失败\"}";
                }
                return Content(msg);
            }
            return View();
        }
        /// <summary>
        /// 常见问题
        /// </summary>
        /// <returns></returns>
        public ActionResult Help(int id = 0)
        {
            Site_HelpsInfo aModel = null;

            // An id of 0, which is also the default parameter, loads the default help entry
            // instead of a lookup by id.
            if (id == 0)
            {
                aModel = Site_Helps.GetHelpDefault();
            }
            else
            {
                aModel = Site_Helps.GetHelpById(id);
            }
            if (aModel == null)
            {
                return this.PromptView("/", "你访问的页面不存在");
            }
            return View(aModel);
        }
        /// <summary>
        /// 资源下载列表
        /// </summary>
        /// <returns></returns>
        public ActionResult DownloadList()
        {
            int type_id = GetRouteInt("type", 0);
            ViewData["type"] = type_id;
            //读取列表
            var page = new PageListInfo();
            page.pageIndex = GetRouteInt("page", 1);
            page.pageSize = 10;
            // Every listing keeps the islock=0 condition. A type above 0 appends a type_id
            // condition after it.
            page.where = " and islock=0 ";
            page.sort = " sort asc, ";
            if (type_id > 0)
            {
                page.where += "  and type_id=" + type_id.ToString();

            }
            page = Site_Download.GetPageList(page);
            ViewData["pageListInfo"] = page;
            var aPage = new PageModel(page.pageSize, page.pageIndex, page.ret_AllCount);
            aPage.Page_version = 1;
            aPage.Page_url = Url.Action("DownloadList", "Site", new { type = type_id });
            ViewData["pageLinkUrl"] = aPage;
            return View();
        }
        /// <summary>
        /// 技术支持列表
        /// </summary>
        /// <returns></returns>
        public ActionResult InfoList()
        {
            // A missing code defaults to 2001, while an explicit 0 becomes 601.
            int code = GetRouteInt("code", 2001);
            code = code == 0 ? 601 : code;
            //读取列表
            var page = new PageListInfo();
            page.pageIndex = GetRouteInt("page", 1);
            page.pageSize = 8;
            // For code 2001 the fragment is " and levelcode=2 and code=2001".
            page.where = " and levelcode=2 and code="+code.ToString();
            page = Site_Info.GetPageList(page);
            ViewData["pageListInfo"] = page;
            ViewData["code"] = code;
            var aPage = new PageModel(page.pageSize, page.pageIndex, page.ret_AllCount);
            aPage.Page_version = 1;
            aPage.Page_url = Url.Action("InfoList", "Site", new { code = code });
            ViewData["pageLinkUrl"] = aPage;
            return View();
        }





        /// <summary>
        /// 技术支持详细
        /// </summary>
        /// <returns></returns>
        public ActionResult Info()
        {
            // Ids below 1 from the route fall back to the query string value.
            int id = GetRouteInt("id");
            if (id < 1)
            {
                id = WebHelper.GetQueryInt("id");
            }
            var aModel = Site_Info.UserGetById(id);
            // The record reaches the view only through ViewData["siteInfo"]; the model passed to
            // View is null.
            ViewData["siteInfo"] = aModel;
            aModel = null;
            return View(aModel);
        }
        /// <summary>
        /// 技术支持详细
        /// </summary>
        /// <returns></returns>
        public ActionResult InfoGet()
        {
            // The code defaults to 6001 when the route has none, and is looked up as a string.
            int code = GetRouteInt("code",6001);
            var aModel = Site_Info.UserGetByCode(code.ToString());
            // A missing record is replaced by an empty Site_InfoInfo, so ViewData["site_InfoInfo"]
            // always holds an object.
            if (aModel == null)
            {
                aModel = new Site_InfoInfo();
            }
            ViewData["site_InfoInfo"] = aModel;
            aModel = null;
            return View(aModel);
        }
    }
}
