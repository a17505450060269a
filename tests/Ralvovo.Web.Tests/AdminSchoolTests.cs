/*
 * Drives the school admin pages over HTTP as a signed-in admin and checks their replies. Each test
 * adds rows whose names or codes carry a fresh tag, then finds them again through a list page's
 * keyword search. `Page` and `IdOf` turn a list reply into rows or into the one matching id. That
 * id is passed on to the following add, edit, picker or delete call. A few tests also write files
 * under the web root or change rows directly through `DbHelper`. They clean up any files they
 * create in `finally` blocks.
 */
using Newtonsoft.Json.Linq;
using NPOI.XSSF.UserModel;
using Ralvovo.Core;
using Ralvovo.Factory;
using Xunit;

namespace Ralvovo.Web.Tests
{
    public class AdminSchoolTests
    {
        /// <summary>
        /// Route prefix of the school admin controller; every request in this class is built on it.
        /// </summary>
        private const string S = "/admin/school/";

        /// <summary>
        /// First eight hex digits of a new GUID with its dashes dropped. Appended to names and
        /// codes, it keeps this run's rows apart from earlier runs, so a keyword search finds only
        /// them.
        /// </summary>
        private static string Tag() => Guid.NewGuid().ToString("N").Substring(0, 8);

        // The rows of a page reply, under whichever key the piece writes them.
        private static JArray Rows(JObject reply) => reply.Properties().Select(p => p.Value).OfType<JArray>().First();

        /// <summary>
        /// Posts `pageAction` and `keyword` to `url`, or to the entity's list action when `url` is
        /// null. For example, entity "school" goes to /admin/school/schoolList. The picker tests
        /// pass a null entity and name the page through `url` instead.
        /// </summary>
        private static async Task<JArray> Page(HttpClient client, string entity, string keyword, string pageAction = "getpage", string url = null)
            => Rows(await client.PostJson(S + (url ?? entity + "List"), ("pageAction", pageAction), ("keyword", keyword)));

        /// <summary>
        /// `Single()` throws unless exactly one row matches, so the keyword must be unique to this
        /// test; the tag makes sure of that.
        /// </summary>
        private static async Task<string> IdOf(HttpClient client, string entity, string keyword)
            => (string)(await Page(client, entity, keyword)).Single()["id"];

        /// <summary>
        /// Builds the chain school → course → chapter → section, each one added under the id of the
        /// one before. Each add endpoint's success is checked under the reply key that endpoint
        /// uses: `msg`, `code` or `message`.
        /// </summary>
        [Fact]
        public async Task School_course_chapter_and_section_are_added_under_each_other()
        {
            var client = await TestSite.AdminClient();
            string t = Tag();
            var added = await client.PostJson(S + "schoolAdd", ("sn", "S" + t), ("name", "学校" + t), ("type", "1"), ("sort", "2"));
            Assert.Equal("添加成功", (string)added["msg"]);
            string schoolId = await IdOf(client, "school", "学校" + t);

            added = await client.PostJson(S + "school_courseAdd", ("schoolid", schoolId), ("sn", "C" + t), ("name", "课程" + t), ("difficulty", "3"));
            Assert.Equal(100000, (int)added["code"]);
            string courseId = await IdOf(client, "school_course", "课程" + t);
            // The course info page must show the school's name, so the course is read together
            // with its school.
            Assert.Contains("学校" + t, await client.GetStringAsync(S + "school_courseInfo?id=" + courseId));

            added = await client.PostJson(S + "school_coursechapterAdd", ("courseid", courseId), ("name", "章" + t), ("sort", "1"));
            Assert.Equal("添加成功", (string)added["msg"]);
            string chapterId = await IdOf(client, "school_coursechapter", "章" + t);

            added = await client.PostJson(S + "school_coursesectionAdd", ("courseid", courseId), ("chapterid", chapterId), ("name", "节" + t), ("videourl", "/upload/v" + t + ".mp4"));
            Assert.Equal("添加成功", (string)added["message"]);
            // The section row must keep both parents' ids exactly as they were posted.
            var section = (await Page(client, "school_coursesection", "节" + t)).Single();
            Assert.Equal(courseId, (string)section["courseid"]);
            Assert.Equal(chapterId, (string)section["chapterid"]);
            Assert.Contains("/upload/v" + t + ".mp4", await client.GetStringAsync(S + "school_coursesectionInfo?id=" + section["id"]));
        }

        /// <summary>
        /// Each picker action, posted to an add or edit page of another entity, must page through
        /// the table named in the action. Filtering on the bare tag matches only the rows added
        /// just above.
        /// </summary>
        [Fact]
        public async Task Pickers_list_the_table_their_name_says()
        {
            var client = await TestSite.AdminClient();
            string t = Tag();
            await client.Post(S + "schoolAdd", ("sn", "P" + t), ("name", "选学校" + t));
            await client.Post(S + "school_courseAdd", ("sn", "PC" + t), ("name", "选课程" + t));
            await client.Post(S + "school_studylineAdd", ("name", "选路线" + t));

            Assert.Equal("选学校" + t, (string)(await Page(client, null, t, "getschoolidpage", "school_classAdd")).Single()["name"]);
            Assert.Equal("选学校" + t, (string)(await Page(client, null, t, "getschoolidpage", "school_teacherEdit")).Single()["name"]);
            Assert.Equal("选课程" + t, (string)(await Page(client, null, t, "getcourseidpage", "school_coursecommentAdd")).Single()["name"]);
            Assert.Equal("选课程" + t, (string)(await Page(client, null, t, "getcourseidpage", "school_coursestudentEdit")).Single()["name"]);
            Assert.Equal("选路线" + t, (string)(await Page(client, null, t, "getstudylineidpage", "school_studylinecourseAdd")).Single()["name"]);
        }

        /// <summary>
        /// The file is written under the web root before the add, and the `finally` deletes it even
        /// when an assert fails.
        /// </summary>
        [Fact]
        public async Task Material_add_keeps_the_posted_path_of_an_uploaded_file()
        {
            var client = await TestSite.AdminClient();
            string t = Tag(), path = "/upload/school-test/" + t + ".pdf", file = FileHelper.GetMapPath(path);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, "pdf");
            try
            {
                var added = await client.PostJson(S + "school_coursematerialAdd", ("sn", "M" + t), ("name", "讲义"), ("type", "2"), ("path", path));
                Assert.Equal(100000, (int)added["status"]);
                var row = (await Page(client, "school_coursematerial", "M" + t)).Single();
                Assert.Equal(path, (string)row["path"]);
                // The stored path is a working site path: fetching it returns the file's contents.
                Assert.Equal("pdf", await client.GetStringAsync(path));
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// Checks that an edit saves the posted fields but leaves the add time and adder id alone.
        /// Then checks that delete works only through an admin POST, and that a second delete
        /// fails.
        /// </summary>
        [Fact]
        public async Task Edit_saves_the_form_and_delete_removes_the_row()
        {
            var client = await TestSite.AdminClient();
            string t = Tag();
            await client.Post(S + "school_teacherAdd", ("sn", "T" + t), ("name", "讲师" + t));
            string id = await IdOf(client, "school_teacher", "T" + t);
            Assert.Contains("name=\"sn\" value=\"T" + t + "\"", await client.GetStringAsync(S + "school_teacherEdit?id=" + id));
            // `Added` stamps a fixed add time and adder id onto a row. `Kept` reads them back
            // joined by a space through SQL's `||`, so the edit can be shown to leave both
            // untouched.
            const string Added = "update {0} set addtime='2020-01-02 03:04:05', adduid=7 where id=@p0", Kept = "select addtime||' '||adduid from {0} where id=@p0";
            DbHelper.Execute(string.Format(Added, "school_teacher"), long.Parse(id));

            var edited = await client.PostJson(S + "school_teacherEdit", ("id", id), ("sn", "T" + t), ("name", "改名" + t), ("mobile", "139"));
            Assert.Equal("编辑成功", (string)edited["msg"]);
            Assert.Contains("改名" + t, await client.GetStringAsync(S + "school_teacherInfo?id=" + id));
            Assert.Equal("2020-01-02 03:04:05 7", DbHelper.Scalar(string.Format(Kept, "school_teacher"), long.Parse(id)));
            await client.Post(S + "school_courseAdd", ("sn", "EC" + t), ("name", "编课" + t));
            string courseId = await IdOf(client, "school_course", "编课" + t);
            DbHelper.Execute(string.Format(Added, "school_course"), long.Parse(courseId));
            Assert.Equal("编辑成功", (string)(await client.PostJson(S + "school_courseEdit", ("id", courseId), ("sn", "EC" + t), ("name", "改课" + t)))["msg"]);
            Assert.Equal("2020-01-02 03:04:05 7", DbHelper.Scalar(string.Format(Kept, "school_course"), long.Parse(courseId)));
            // An edit of id 1, expected to match no teacher, must report that the data does not
            // exist under `errormsg`.
            Assert.Equal("数据不存在", (string)(await client.PostJson(S + "school_teacherEdit", ("id", "1"), ("sn", "x")))["errormsg"]);

            // A GET to delete is refused. A POST from the client that `AdminClient(false)` returns
            // gets BadRequest. The assert after these shows the row survives both.
            Assert.NotEqual(System.Net.HttpStatusCode.OK, (await client.GetAsync(S + "school_teacherDel?id=" + id)).StatusCode);
            Assert.Equal(System.Net.HttpStatusCode.BadRequest, (await (await TestSite.AdminClient(false)).PostAsync(S + "school_teacherDel?id=" + id, null)).StatusCode);
            Assert.Single(await Page(client, "school_teacher", "T" + t));
            Assert.Equal("删除成功", (string)(await client.PostJson(S + "school_teacherDel?id=" + id))["msg"]);
            Assert.Empty(await Page(client, "school_teacher", "T" + t));
            // Deleting the same id again reports the failure message, not success.
            Assert.Equal("删除失败", (string)(await client.PostJson(S + "school_teacherDel?id=" + id))["msg"]);
        }

        /// <summary>
        /// Writes a real .xlsx under the web root with NPOI and imports it through the chapter add
        /// page.
        /// </summary>
        [Fact]
        public async Task Import_adds_the_rows_of_an_xlsx_under_the_web_root()
        {
            var client = await TestSite.AdminClient();
            string t = Tag(), path = "/upload/school-test/" + t + ".xlsx", file = FileHelper.GetMapPath(path);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            var book = new XSSFWorkbook();
            var sheet = book.CreateSheet("Sheet1");
            // A header row, then two chapter rows that share one course id.
            string[][] rows = { new[] { "courseid", "name", "cover", "contents", "author", "sort" }, new[] { "183456789012345", "导入章一" + t, "", "内容", "王", "1" }, new[] { "183456789012345", "导入章二" + t, "", "", "李", "2" } };
            for (int r = 0; r < rows.Length; r++)
            {
                var row = sheet.CreateRow(r);
                for (int c = 0; c < rows[r].Length; c++)
                    if (r == 1 && double.TryParse(rows[r][c], out var n)) row.CreateCell(c).SetCellValue(n); // a number cell, as Excel makes it
                    else row.CreateCell(c).SetCellValue(rows[r][c]);
            }
            using (var stream = File.Create(file)) book.Write(stream);
            try
            {
                Assert.Contains("Sheet1", await client.GetStringAsync(S + "school_coursechapterAdd?viewAction=fileImport"));
                var reply = await client.PostJson(S + "school_coursechapterAdd", ("pageAction", "fileImport"), ("fileimport_value", path));
                Assert.Equal("sucess", (string)reply["msg"]);
                var imported = await Page(client, "school_coursechapter", t);
                // The page lists the second imported row first.
                Assert.Equal(new[] { "导入章二" + t, "导入章一" + t }, imported.Select(x => (string)x["name"]));
                // Both rows carry the course id from the sheet, read back as a whole number.
                Assert.All(imported, x => Assert.Equal(183456789012345, (long)x["courseid"]));

                // A path to a file that does not exist is answered with the file-not-found
                // message, not an exception.
                reply = await client.PostJson(S + "school_coursechapterAdd", ("pageAction", "fileImport"), ("fileimport_value", "/upload/school-test/none.xlsx"));
                Assert.Equal("文件不存在", (string)reply["msg"]);
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// An empty code is refused with the message and 100003 under `code`, and nothing is saved.
        /// </summary>
        [Fact]
        public async Task Empty_sn_is_refused_with_the_code_message()
        {
            var client = await TestSite.AdminClient();
            var reply = await client.PostJson(S + "schoolAdd", ("sn", ""), ("name", "无编号学校"));
            Assert.Equal("不能为空", (string)reply["msg"]);
            Assert.Equal(100003, (int)reply["code"]);
            Assert.Empty(await Page(client, "school", "无编号学校"));
        }

        /// <summary>
        /// The student add page reports its code under `sa_code`. The assert on /js/admin.js checks
        /// that the page script reads that same key.
        /// </summary>
        [Fact]
        public async Task Empty_student_sn_is_refused_under_a_code_key_the_page_script_reads()
        {
            var client = await TestSite.AdminClient();
            var reply = await client.PostJson(S + "school_studentAdd", ("sn", ""), ("name", "无编号学员"));
            Assert.Equal((100001, "不能为空"), ((int)reply["sa_code"], (string)reply["msg"]));
            Assert.Contains("r.sa_code", await client.GetStringAsync("/js/admin.js"));
        }

        /// <summary>
        /// The commenter and course-student pickers search members. A row with uid 600 must match
        /// "apimember". The publisher picker on the section page finds nothing for that same
        /// keyword, and an unmatched name returns no rows.
        /// </summary>
        [Fact]
        public async Task Commenter_and_course_student_pickers_list_members()
        {
            var client = await TestSite.AdminClient();
            Assert.Contains(await Page(client, null, "apimember", "getcommentuidpage", "school_coursecommentAdd"), r => (int)r["uid"] == 600);
            Assert.Contains(await Page(client, null, "apimember", "getuidpage", "school_coursestudentEdit"), r => (int)r["uid"] == 600);
            Assert.Empty(await Page(client, null, "apimember", "getpublishuidpage", "school_coursesectionAdd"));
            Assert.Empty(await Page(client, null, "无此用户", "getcommentuidpage", "school_coursecommentEdit"));
        }

        /// <summary>
        /// The admin home must link the teacher list. Each of the fourteen entities must have a
        /// list page with a data list, an add page with the ajax edit form, and an import view with
        /// the file path field.
        /// </summary>
        [Fact]
        public async Task Every_entity_has_its_list_add_and_import_pages()
        {
            var client = await TestSite.AdminClient();
            Assert.Contains("/admin/school/school_teacherList", await client.GetStringAsync("/admin"));
            foreach (var e in new[] { "school", "school_class", "school_course", "school_coursechapter", "school_coursesection", "school_coursematerial", "school_coursecomment",
                "school_courselearnrecord", "school_coursepreference", "school_coursestudent", "school_student", "school_studyline", "school_studylinecourse", "school_teacher" })
            {
                Assert.Contains("class=\"datalist\"", await client.GetStringAsync(S + e + "List"));
                Assert.Contains("class=\"ajax-form edit\"", await client.GetStringAsync(S + e + "Add"));
                Assert.Contains("name=\"fileimport_value\"", await client.GetStringAsync(S + e + "Add?viewAction=fileImport"));
            }
        }
    }
}
