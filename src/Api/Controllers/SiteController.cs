/*
 * Serves the site's API area. Each action reads query, route or posted form values and, where a
 * signed-in user is required, checks WorkContext.Uid first. It then hands the work to the static
 * Site_* service classes and wraps their results in a statusCode/msg envelope. List actions fill a
 * PageListInfo with paging input and whereKey filters, pass it to a service, and copy ret_AllCount
 * and ret_Table from the returned object into the reply. Write actions look for an existing record
 * before inserting, so a repeated call updates or refuses instead of adding a second row.
 */
using Microsoft.AspNetCore.Mvc;
using Ralvovo.Core;
using Ralvovo.Factory.Tools;
using Ralvovo.Model;
using Ralvovo.Model.Site;
using Ralvovo.Services.Site;
using Ralvovo.Web.Framework;

namespace Ralvovo.Web.Api.Controllers;

/// <summary>
/// The Area attribute puts every action under the Api area's routes; WorkContext, PromptView and
/// PromptViewFail are used unqualified, so they are members inherited from BaseApiController.
/// </summary>
[Area("Api")]
public class SiteController : BaseApiController
{
    
    //获取网站配置
    public ContentResult SiteInfo()
    {
        var json = "{\"statusCode\":10001,\"msg\":\"erro\"}";
       
        // Each field fragment begins with a comma so that the envelope added below can place them
        // straight after its msg member; all values are fixed literals.
        json = ",\"about_contents\":\"关于我们关于我们关于我们关于我们关于我们关于我们关于我们关于我们\"";
        json += ",\"contact_contents\":\"联系我们内容\"";
        json += ",\"contact_adress\":\"深圳市南山区\"";
        json += ",\"contact_tell\":\"13800000000\"";
        json += ",\"contact_email\":\"contact@mail.example\"";
        json += ",\"contact_position_x\":\"121.48133\"";
        json += ",\"contact_position_y\":\"31.239016\"";

        // Content sends this string unchanged, so it must already be valid JSON: any value added
        // to the fragment needs its quotes and backslashes escaped by hand.
        json = "{\"statusCode\":100000,\"msg\":\"sucess\"" + json + "}";
        return Content(json);
    }
    
    
    //关于我们列表
    public ContentResult AboutList()
    {
        // Returns a fixed envelope without reading any data; its statusCode is 10001, not the
        // 100000 that SiteInfo uses for success.
        string json = "{\"statusCode\":10001,\"msg\":\"ok\"}";
        return Content(json);
    }
    //关于我们内容
    public ContentResult AboutInfo()
    { 
        return Content("{\"statusCode\":10001,\"msg\":\"ok\"}");
    }

    /*新闻Start*/
    public JsonResult NewPageListByIndex(int pageIndex = 0, int pageSize = 20, long newstypeid = 0)
    {
        // Index-based paging: pageIndex and pageSize are passed unchanged, and newstypeid always
        // goes into whereKey, including the default 0, so Site_News decides how 0 is treated.
        PageListInfo pageInfo = new PageListInfo();
        pageInfo.pageIndex = pageIndex;
        pageInfo.pageSize = pageSize;
        pageInfo.pageSource = "apiGetList";
        pageInfo.whereKey["newstypeid"] = newstypeid;
        // The service returns a PageListInfo, and the local is reassigned to it; the reply reads
        // ret_AllCount and ret_Table from that returned object.
        pageInfo = Site_News.GetPageList(pageInfo);
        var reply = new
        {
            statusCode = (int)ReturnStatusCode.定义返回成功,
            msg = "sucess",
            all_count = pageInfo.ret_AllCount,
            datalist = pageInfo.ret_Table
        };
        // Clearing the local does not touch the reply, which already holds the count and the
        // table.
        pageInfo = null;
        return Json(reply);
    }

    public JsonResult NewPageListByTime(int pageType = 0, int pageSize = 20, long pageObj = 0,long newstypeid=0)
    {
        // No pageIndex is set here; the position is described only by pageType and pageObj, which
        // go to Site_News.GetSolidPageByTime unchanged together with a pageSource tag of their
        // own.
        PageListInfo pageInfo = new PageListInfo();
        pageInfo.pageType = pageType;
        pageInfo.pageSize = pageSize;
        pageInfo.pageObj = pageObj;
        pageInfo.pageSource = "apiGetListByTime";
        pageInfo.whereKey["newstypeid"] = newstypeid;          
        pageInfo = Site_News.GetSolidPageByTime(pageInfo);
        var reply = new
        {
            statusCode = (int)ReturnStatusCode.定义返回成功,
            msg = "sucess",
            all_count = pageInfo.ret_AllCount,
            datalist = pageInfo.ret_Table
        };
        pageInfo = null;
        return Json(reply);
    }
    public JsonResult NewSolidPageById(int pageType = 0, int pageSize = 20, long pageObj = 0,long newstypeid=0)
    {
        // Same shape as NewPageListByTime, but it calls GetSolidPageById, sets no pageSource, and
        // replies with msg "ok" instead of "sucess", so clients comparing msg text see a
        // difference.
        PageListInfo pageInfo = new PageListInfo();
        pageInfo.pageType = pageType;
        pageInfo.pageSize = pageSize;
        pageInfo.pageObj = pageObj;
        pageInfo.whereKey["newstypeid"] = newstypeid;
        pageInfo = Site_News.GetSolidPageById(pageInfo);
        var reply = new
        {
            statusCode = (int)ReturnStatusCode.定义返回成功,
            msg = "ok",
            all_count = pageInfo.ret_AllCount,
            datalist = pageInfo.ret_Table
        };
        pageInfo = null;
        return Json(reply);
    }

    public JsonResult NewInfo(long newsid = 0)
    {
        // Ids below 1 are rejected before any lookup, so the default 0 used when the parameter is
        // absent never reaches Site_News.
        if (newsid < 1)
        {
            return PromptViewFail("参数错误");
        }
        NewsInfo newinfo = Site_News.GetNewsById(newsid);
        if (newinfo == null)
        {
            return PromptViewFail("文章不存在");
        }
        // A record whose IsShow is anything other than 1 gets the same reply as a missing one, so
        // callers cannot tell a hidden article from one that does not exist.
        if (newinfo.IsShow != 1)
        {
            return PromptViewFail("文章不存在");
        }
        // The whole NewsInfo object is serialized as item, so every public property it has appears
        // in the response.
        var reply = new
        {
            statusCode = (int)ReturnStatusCode.定义返回成功,
            msg = "sucess",
            item = newinfo
        };
        return Json(reply);
    }
    /*新闻End*/

    /*新闻收藏Start*/
    [HttpPost]
    public JsonResult NewFavoriteMyNumberPage(int pageIndex = 1, int pageSize = 20)
    {
        // Here statusCode is the enum value itself, not cast to int as in most replies, so its
        // JSON form depends on the serializer's enum settings.
        if (WorkContext.Uid <1)
        {
            var refusal = new
            {
                statusCode = ReturnStatusCode.LoginErrorApi,
                msg = "用户未登录"
            };
            return Json(refusal);
        }
        var pageInfo = new PageListInfo();
        pageInfo.pageIndex = pageIndex;
        pageInfo.pageSize = pageSize;
        // The uid is given to GetPageList as its own argument; the browsing list below passes it
        // through whereKey instead.
        pageInfo = Site_Newsfavorite.GetPageList(pageInfo, WorkContext.Uid);
        var reply = new
        {
            statusCode = (int)ReturnStatusCode.定义返回成功,
            msg = "sucess",
            all_count = pageInfo.ret_AllCount,
            datalist = pageInfo.ret_Table
        };
        pageInfo = null;
        return Json(reply);

    }
    public JsonResult NewFavoriteMyList()
    {
        // Returns everything GetList yields for the user in a single reply, with no paging.
        if (WorkContext.Uid <1)
        {
            return PromptView((int)ReturnStatusCode.LoginErrorApi, "用户未登录");
        }
        var reply = new
        {
            statusCode = (int)ReturnStatusCode.定义返回成功,
            msg = "sucess",
            datalist = Site_Newsfavorite.GetList(WorkContext.Uid)
        };
        return Json(reply);
    }
    public JsonResult NewFavoriteAdd(long newsid)
    {
        if (WorkContext.Uid <1)
        {
            return PromptView((int)ReturnStatusCode.LoginErrorApi, "用户未登录");
        }
        var model = new Site_NewsfavoriteInfo();
        // The id comes from RandomHelper.GetId, not from storage, and createTime uses the server's
        // local clock.
        model.id = RandomHelper.GetId();
        model.createTime = DateTime.Now;
        model.new_id = newsid;
        model.user_id = WorkContext.Uid;
        // newsid is checked only after the model is built; a value below 1 still returns 101001
        // without touching storage.
        if (model.new_id <1)
        {
            var reply = new
            {
                statusCode = 101001,
                msg = "文章ID为空"
            };
            return Json(reply);
        }
        if (model.user_id < 1)
        {
            var reply = new
            {
                statusCode = 101002,
                msg = "用户为空"
            };
            return Json(reply);
        }
        // An existing favorite for the same article and user is refused with 定义操作失败 before any
        // insert is attempted.
        if (Site_Newsfavorite.IsFavorite(model.new_id, model.user_id))
        {
            var reply = new
            {
                statusCode = (int)ReturnStatusCode.定义操作失败,
                msg = "已收藏"
            };
            return Json(reply);
        }
        // Only a count above 0 bumps the article's followcount, so a failed insert leaves the
        // counter as it was; for newsid 42 the condition passed is " and newsid=42".
        var count = Site_Newsfavorite.Insert(model);
        if (count > 0)
        {
            ServicesHelper.UpdateStrIntFild("site_news", "followcount", "followcount+1", " and newsid=" + model.new_id.ToString());
            var reply = new
            {
                statusCode = (int)ReturnStatusCode.定义返回成功,
                msg = "收藏成功"
            };
            return Json(reply);
        }
        else
        {
            var reply = new
            {
                statusCode = 101003,
                msg = "添加失败"
            };
            return Json(reply);
        }
    }
    public JsonResult NewFavoriteDel(long newsid)
    {
        // The id is checked before login, so an anonymous call with newsid 0 gets 参数错误, not the
        // login message.
        if (newsid<1)
        {
            var refusal = new
            {
                statusCode = (int)ReturnStatusCode.定义操作失败,
                msg = "参数错误"
            };
            return Json(refusal);
        }
        if (WorkContext.Uid <1)
        {
            return PromptView((int)ReturnStatusCode.定义操作失败, "用户未登录");
        }
        // The result of DelById is not read, so the reply is the same whether or not a favorite
        // existed.
        Site_Newsfavorite.DelById(newsid, WorkContext.Uid);
        var reply = new
        {
            statusCode = (int)ReturnStatusCode.定义返回成功,
            msg = "删除收藏"
        };
        return Json(reply);
    }
    /*新闻收藏End*/

    /*新闻浏览记录Start*/
    [HttpPost]
    public JsonResult NewBrowsingMySlidePage(int pageType = -1, int pageSortType = 0, long newsid = 0, int pageSize = 20, string keyword = "")
    {
        // pageType defaults to -1 and newsid serves as pageObj, the paging position; keyword and
        // uid travel inside whereKey rather than as separate arguments.
        if (WorkContext.Uid <1)
        {
            return PromptView((int)ReturnStatusCode.LoginErrorApi, "用户未登录");
        }
        var pageInfo = new PageListInfo();
        pageInfo.pageType = pageType;
        pageInfo.pageSortType = pageSortType;
        pageInfo.pageObj = newsid;
        pageInfo.pageSize = pageSize;
        pageInfo.whereKey["keyword"] = keyword;
        pageInfo.whereKey["uid"] = WorkContext.Uid;
        pageInfo = Site_Newsbrowse.ApiGetMySlidePage(pageInfo);
        var reply = new
        {
            statusCode = (int)ReturnStatusCode.定义返回成功,
            msg = "sucesss",
            all_count = pageInfo.ret_AllCount,
            datalist = pageInfo.ret_Table
        };
        pageInfo = null;
        return Json(reply);
    }
    [HttpPost]
    public JsonResult NewBrowsingAdd(long newsid)
    {
        if (newsid<1)
        {
            var reply = new
            {
                statusCode = (int)ReturnStatusCode.定义操作失败,
                msg = "参数错误"
            };
            return Json(reply);
        }

        if (WorkContext.Uid < 1)
        {
            var reply = new
            {
                statusCode = (int)ReturnStatusCode.定义操作失败,
                msg = "用户为空"
            };
            return Json(reply);
        }

        // When a browse record already exists for this user and article, UpdateCount is called
        // instead of adding a second row, and success is reported without reading its result.
        if (Site_Newsbrowse.IsBrowse(newsid, WorkContext.Uid))
        {
            Site_Newsbrowse.UpdateCount(newsid, WorkContext.Uid);
            var reply = new
            {
                statusCode = (int)ReturnStatusCode.定义返回成功,
                msg = "成功"
            };
            return Json(reply);
        }

        var model = new Site_NewsbrowseInfo();
        model.id = RandomHelper.GetId();
        model.uid = WorkContext.Uid;
        model.newsid = newsid;
        model.addtime = DateTime.Now;
        // A new record starts at count 1, so the first view counts once.
        model.count = 1;
        var count = Site_Newsbrowse.Insert(model);
        if (count > 0)
        {
            var reply = new
            {
                statusCode = (int)ReturnStatusCode.定义返回成功,
                msg = "成功"
            };
            return Json(reply);
        }
        else
        {
            var reply = new
            {
                statusCode = (int)ReturnStatusCode.定义操作失败,
                msg = "失败"
            };
            return Json(reply);
        }
    }
    /*新闻浏览记录End*/

    /*新闻点赞Start*/
    [HttpPost]
    public ContentResult NewLikePageList()
    {
        string json = "{\"statusCode\":100001,\"msg\":\"系统错误\"}";
        if (WorkContext.Uid < 1)
        {
            return Content("{\"statusCode\":101001,\"msg\":\"用户为空\"}");
        }
        var pageInfo = new PageListInfo();
        pageInfo.pageSize = 20;
        // pageIndex is read from the posted form with a default of 1, while pageSize is fixed at
        // 20 whatever the client sends.
        pageInfo.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
        pageInfo = Site_Newsactivity.GetPageList(pageInfo, WorkContext.Uid);
        // The empty check runs first, so a page past the end that returns no rows reports 101002.
        // Otherwise, with ret_AllCount 45 the page count is Ceiling(45/20 as decimal) = 3:
        // pageIndex 4 gets 101003, 3 gets 101004 with its rows, and 1 or 2 get 100000. The decimal
        // conversion keeps the fraction, which integer division would drop, giving 2.
        if (pageInfo.ret_Table == null || pageInfo.ret_Table.Rows.Count < 1)
        {
            json = "{\"statusCode\":101002,\"msg\":\"no data\"}";
        }
        else if (pageInfo.pageIndex > Math.Ceiling(Convert.ToDecimal(pageInfo.ret_AllCount) / pageInfo.pageSize))
        {
            json = "{\"statusCode\":101003,\"msg\":\"分页超出\"}";
        }
        else if (pageInfo.pageIndex == Math.Ceiling(Convert.ToDecimal(pageInfo.ret_AllCount) / pageInfo.pageSize))
        {
            // Doubled braces are literal braces in string.Format, and only {0} and {1} are filled;
            // the table text sits inside literal brackets, so data is an array only if that text
            // is a comma-separated list of objects.
            json = string.Format("{{\"statusCode\":101004,\"msg\":\"最后一页\",\"allcount\":{0},\"data\":[{1}]}}", pageInfo.ret_AllCount, JsonHelper.DateTableToJsonStr(pageInfo.ret_Table));
        }
        else
        {
            json = string.Format("{{\"statusCode\":100000,\"msg\":\"获取成功\",\"allcount\":{0},\"data\":[{1}]}}", pageInfo.ret_AllCount, JsonHelper.DateTableToJsonStr(pageInfo.ret_Table));
        }
        return Content(json);

    }

    [HttpPost]
    public JsonResult NewActivityAdd(long newsid, int type)
    {
        // Checks stop at the first failure: login, then an id of at least 1 (else 101), then type
        // in 0..3 inclusive (else 102), so type 4 or -1 returns 102.
        if (WorkContext.Uid < 1)
        {
            return PromptView((int)ReturnStatusCode.LoginErrorApi, "用户未登录");
        }
        if (newsid < 1)
        {
            var reply = new
            {
                statusCode = 101,
                msg = "参数错误"
            };
            return Json(reply);
        }
        if (type < 0 || type > 3)
        {
            var reply = new
            {
                statusCode = 102,
                msg = "参数错误"
            };
            return Json(reply);
        }

        // The article is loaded only to confirm it exists; IsShow is not checked the way NewInfo
        // does, and the object is then dropped.
        var newmodel = Site_News.GetNewsById(newsid);
        if (newmodel == null)
        {
            var reply = new
            {
                statusCode = (int)ReturnStatusCode.定义操作失败,
                msg = "内容不存在"
            };
            return Json(reply);
        }
        newmodel = null;
        // After a successful Add, Site_News.SetLike is also called for the same article and user,
        // whatever the type value, and its result is not read.
        var state = Site_Newsactivity.Add(WorkContext.Uid, newsid, type, WorkContext.IP);
        if (state)
        {
            Site_News.SetLike(newsid, WorkContext.Uid);
            var reply = new
            {
                statusCode = ReturnStatusCode.定义返回成功,
                msg = "成功"
            };
            return Json(reply);
        }
        else
        {
            var reply = new
            {
                statusCode = ReturnStatusCode.定义操作失败,
                msg = "失败"
            };
            return Json(reply);
        }
    }
    public JsonResult NewLikeDel(long newsid)
    {
        if (newsid <1)
        {
            var reply = new
            {
                statusCode = (int)ReturnStatusCode.定义操作失败,
                msg = "参数错误"
            };
            return Json(reply);
        }

        if (WorkContext.Uid < 1)
        {
            var reply = new
            {
                statusCode = (int)ReturnStatusCode.定义操作失败,
                msg = "用户为空"
            };
            return Json(reply);
        }

        // Runs the same existence check as NewActivityAdd, then calls only Site_News.SetLike
        // without adding an activity record; its boolean picks between 点赞成功 and 101003.
        var newmodel = Site_News.GetNewsById(newsid);
        if (newmodel == null)
        {
            var reply = new
            {
                statusCode = (int)ReturnStatusCode.定义操作失败,
                msg = "内容不存在"
            };
            return Json(reply);
        }
        newmodel = null;
        var state = Site_News.SetLike(newsid, WorkContext.Uid);
        if (state)
        {
            var reply = new
            {
                statusCode = (int)ReturnStatusCode.定义返回成功,
                msg = "点赞成功"
            };
            return Json(reply);
        }
        else
        {
            var reply = new
            {
                statusCode = 101003,
                msg = "点赞失败"
            };
            return Json(reply);
        }
    }
    /*新闻点赞End*/

    /*反馈Start*/
    public JsonResult FeedBack()
    {
        if (WorkContext.Uid < 1)
        {
            return PromptView((int)ReturnStatusCode.定义操作失败, "用户未登录");
        }

        // Every field is read from the posted form rather than from action parameters, except
        // user_id, which comes from WorkContext.
        var model = new Site_MessageInfo();
        model.createtime = DateTime.Now;
        model.contents = WebHelper.GetFormString("contents");
        model.email = WebHelper.GetFormString("email");
        // islook and source are fixed at 0 for every submission.
        model.islook = 0;
        model.phone = WebHelper.GetFormString("phone");
        model.source = 0;
        model.title = WebHelper.GetFormString("title");
        model.userName = WebHelper.GetFormString("user_name");
        model.user_id = WorkContext.Uid;
        model.sourcetype = WebHelper.GetFormInt("sourcetype");
        model.modulecode = WebHelper.GetFormInt("modulecode");
        // Checks stop at the first failure: contents must be non-empty and at most 1000
        // characters, while the optional fields are checked only when present; for example, a
        // 31-character user_name fails and an empty one passes.
        if (string.IsNullOrEmpty(model.contents))
        {
            return PromptView((int)ReturnStatusCode.定义操作失败, "内容不能为空");
        }
        else
        {
            if (model.contents.Length > 1000)
            {
                return PromptView((int)ReturnStatusCode.定义操作失败, "内容过长");
            }
        }
        if (!string.IsNullOrEmpty(model.email))
        {
            if (!ValidateHelper.IsEmail(model.email))
            {
                return PromptView((int)ReturnStatusCode.定义操作失败, "邮件格式不正确");
            }
        }
        if (!string.IsNullOrEmpty(model.userName))
        {
            if (model.userName.Length > 30)
            {
                return PromptView((int)ReturnStatusCode.定义操作失败, "姓名过长");
            }
        }
        if (!string.IsNullOrEmpty(model.title))
        {
            if (model.title.Length > 120)
            {
                return PromptView((int)ReturnStatusCode.定义操作失败, "标题过长");
            }
        }
        if (!string.IsNullOrEmpty(model.phone))
        {
            if (!ValidateHelper.IsMobile(model.phone))
            {
                return PromptView((int)ReturnStatusCode.定义操作失败, "手机号码输入错误");
            }
        }

        // Insert's count decides the reply: above 0 is success, and anything else is 定义操作失败 with
        // 失败.
        var count = Site_Message.Insert(model);
        if (count > 0)
        {
            return PromptView((int)ReturnStatusCode.定义返回成功, "成功");
        }
        else
        {
            return PromptView((int)ReturnStatusCode.定义操作失败, "失败");
        }
    }
    /*反馈End*/

    /*广告Start*/
    public JsonResult AdvertList(long adposid)
    {
        // adposid below 1 is rejected; otherwise the result of GetAdvertList goes out unchanged as
        // datalist.
        if (adposid<1)
        {
            return PromptView((int)ReturnStatusCode.定义操作失败, "参数错误");
        }
        var reply = new
        {
            statusCode = (int)ReturnStatusCode.定义返回成功,
            msg = "sucess",
            datalist = Site_Adverts.GetAdvertList(adposid)
        };
        return Json(reply);
    }
    /*广告End*/
}
