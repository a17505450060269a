/*
 * Serves the course pages. The list action reads filters from the query string and turns the
 * industry and professional ids into titles. It passes those titles with paging settings to
 * School_Course.GetPage, then hands the result and a PageModel to the view through ViewBag. The
 * GET CourseInfo action loads a course, its sections, the chosen or default section and that
 * section's materials, then adds one to the section's view count. The POST CourseInfo action
 * branches on pageAction: it either returns a page of comments for a chapter or, for a logged-in
 * user, checks and inserts a comment and returns the stored record as JSON.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.FileProviders;
using Ralvovo.Core;
using Ralvovo.Factory.Tools;
using Ralvovo.Model.Basic;
using Ralvovo.Services;
using Ralvovo.Services.Basic;
using Ralvovo.Tool.Data;
using Ralvovo.Web.Framework;
using Ralvovo.Web.Models;
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
namespace Ralvovo.Web.Controllers
{
    /// <summary>
    /// SchoolController
    /// </summary>
    public class SchoolController : BaseWebController
    {
        #region 课程------------------CourseList() + CourseInfo(long id) 


        /// <summary>
        /// 课程列表
        /// </summary>
        /// <returns></returns>
        public ActionResult CourseList()
        {
            ViewBag.industry = WebHelper.GetQueryLong("industry");
            ViewBag.professional = WebHelper.GetQueryLong("professional");
            ViewBag.difficulty = WebHelper.GetQueryInt("difficulty");
            ViewBag.buystate = WebHelper.GetQueryInt("buystate");//1.未购买/未登录2.已购买
            ViewBag.keyword = WebHelper.GetQueryString("keyword");
            string NameIndustry = "";
            string NameProfessional = "";
            // The filter keys for industry and professional carry titles, not ids. An id of 0, or
            // an id with no matching record, leaves the title empty.
            if (ViewBag.industry > 0)
            {
                Basic_IndustryInfo ModelIndustry = Basic_Industry.GetById(ViewBag.industry);
                if (ModelIndustry != null)
                    NameIndustry = ModelIndustry.title;
            }
            if (ViewBag.professional > 0)
            {
                Basic_ProfessionalInfo ModelProfessional = Basic_Professional.GetById(ViewBag.professional);
                if (ModelProfessional != null)
                    NameProfessional = ModelProfessional.title;
            }
            //读取CourseList列表数据
            PageListInfo pageListInfo = new PageListInfo();
            // When the query string leaves them out, paging starts at index 0 with 9 items per
            // page. The comment list further down starts at index 1.
            pageListInfo.pageIndex = WebHelper.GetQueryInt("pageIndex", 0);
            pageListInfo.pageSize = WebHelper.GetQueryInt("pageSize", 9);
            pageListInfo.whereKey["keyword"] = ViewBag.keyword;
            pageListInfo.whereKey["uid"] = WorkContext.Uid;//为了判断是否购买
            pageListInfo.whereKey["industry"] = NameIndustry;
            pageListInfo.whereKey["professional"] = NameProfessional;
            pageListInfo.whereKey["difficulty"] = ViewBag.difficulty;
            pageListInfo.whereKey["buystate"] = ViewBag.buystate;
            // GetPage returns the filled PageListInfo. Its pageSize, pageIndex and ret_AllCount
            // then build the PageModel for the pager.
            pageListInfo = School_Course.GetPage(pageListInfo);
            PageModel pageModel = new PageModel(pageListInfo.pageSize, pageListInfo.pageIndex, pageListInfo.ret_AllCount);
            ViewBag.pageListInfo = pageListInfo;
            ViewBag.pageModel = pageModel;
            return View();
        }
        /// <summary>
        /// 课程内容
        /// </summary>
        /// <returns></returns>
        public ActionResult CourseInfo(long id = 0, long sectionid = 0)
        {
            CourseInfoModel model = new CourseInfoModel();
            // A missing id defaults to 0. If no course is found, a prompt view is returned before
            // any section lookup.
            model.CourseInfo = School_Course.GetById(id);
            if (model.CourseInfo == null)
                return PromptView("数据不存在");

            model.Coursesections = School_Coursesection.GetAllByCourseid(model.CourseInfo.id);
            // An explicit sectionid takes precedence. Otherwise, if the course has sections,
            // GetIndexByCourseId supplies the default one. A course with no sections and no
            // sectionid ends at the null check below and shows the section-missing prompt.
            if (sectionid > 0)
            {
                model.CoursesectionInfo = School_Coursesection.GetById(sectionid);
            }
            else if (model.CoursesectionInfo == null && model.Coursesections.Count > 0)
            {
                model.CoursesectionInfo = School_Coursesection.GetIndexByCourseId(model.CourseInfo.id);
            }
            if (model.CoursesectionInfo == null)
            {
                return PromptView("小节数据不存在");
            }
            model.Coursematerials = School_Coursematerial.GetBySectionid(model.CoursesectionInfo.id);
            // Each GET of the page raises viewtimes on the shown section by one in the database.
            // The section in the model was read before this update, so the view sees the count
            // without the current visit.
            ServicesHelper.UpdateStrIntFild("School_Coursesection", "viewtimes", "viewtimes+1", " and id=" + model.CoursesectionInfo.id);
            return View(model);
        }


        /// <summary>
        /// 发表评论，获取页面评论列表数据
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public JsonResult CourseInfo(string pageAction = "")
        {
            // pageAction picks the operation. Any other value, including the empty default, gets
            // the SystemError response at the end.
            if (pageAction == "getcommentpage")
            {
                // chapterid is read from the form, while paging and keyword are read from the
                // query string.
                long chapterid = WebHelper.GetFormLong("chapterid");
                if (chapterid < 1)
                {
                    return Json(new { code = 101, msg = "参数错误" });
                }
                PageListInfo pageListInfo = new PageListInfo();
                pageListInfo.pageIndex = WebHelper.GetQueryInt("pageIndex", 1);
                pageListInfo.pageSize = WebHelper.GetQueryInt("pageSize", 10);
                pageListInfo.whereKey["keyword"] = WebHelper.GetQueryString("keyword");
                pageListInfo.whereKey["chapterid"] = chapterid;

                pageListInfo = School_Coursecomment.GetPageList(pageListInfo);
                // The reply holds the total count and the raw result table for the client to
                // render.
                return Json(new { code = (int)ReturnStatusCode.Success, msg = "sucess", count = pageListInfo.ret_AllCount, data = pageListInfo.ret_Table });
            }
            else if (pageAction == "subcomment")
            {
                // A Uid below 1 means no user is logged in, and code 100 tells the client to ask
                // for a login.
                if (WorkContext.Uid < 1)
                {
                    return Json(new { code = 100, msg = "请先登录" });
                }
                Ralvovo.Model.School_CoursecommentInfo model = new Ralvovo.Model.School_CoursecommentInfo();
                model.courseid = WebHelper.GetFormLong("courseid");
                model.chapterid = WebHelper.GetFormLong("chapterid");
                // Codes 101 to 103 separate missing ids, empty content and overlong content. For
                // example, 1001 characters returns 103, while exactly 1000 is accepted.
                if (model.courseid < 1 || model.chapterid < 1)
                {
                    return Json(new { code = 101, msg = "参数错误" });
                }
                model.contents = WebHelper.GetFormString("contents");
                if (string.IsNullOrEmpty(model.contents))
                {
                    return Json(new { code = 102, msg = "请填写评论内容" });
                }
                if (model.contents.Length > 1000)
                {
                    return Json(new { code = 103, msg = "评论内容填写过长" });
                }
                //1.插入数据
                model.id = RandomHelper.GetId();
                model.commentuid = WorkContext.Uid;
                model.sort = 0;
                model.addtime = DateTime.Now;
                model.adduid = WorkContext.Uid;
                // The id is set before the insert so the record can be read back afterwards. Any
                // Insert result above 0 counts as success.
                var result = School_Coursecomment.Insert(model);
                if (result > 0)
                {
                    long id = model.id;
                    model = null;
                    // The reply returns the record as read back by id, not the submitted model.
                    return Json(new { code = (int)ReturnStatusCode.Success, msg = "评论成功", data = School_Coursecomment.GetFullById(id) });
                }
                return Json(new { code = (int)ReturnStatusCode.Fail, msg = "提交错误" });
            }
            else
            {
                return Json(new { code = (int)ReturnStatusCode.SystemError, msg = "错误,请检查问题" });
            }
        }

        #endregion
    }
}
