/*
 * Renders the home, share and help pages; only Index loads data, passing School_Course's
 * hot-course list to its view.
 */
using System.Collections.Generic;
using Microsoft.AspNetCore.Mvc;
using Ralvovo.Model;
using Ralvovo.Services;
using Ralvovo.Web.Framework;

namespace Ralvovo.Web.Controllers
{
    public class HomeController : BaseWebController
    {
        public ActionResult Index()
        {
            List<School_CourseInfo> list_hotCourse = School_Course.GetHotCourses(8);
            // The view reads this list under the key listHot, so renaming it here requires the
            // same change in the view.
            ViewBag.listHot = list_hotCourse;

            return View();
        }

        public ActionResult Share()
        {
            return View();
        }

        public ActionResult Help(long id)
        {
            return View();
        }
    }
}
