/*
 * Drives the site admin pages over HTTP as a signed-in admin, one test for each kind of record.
 * Each test adds records under names made unique by `U()`. It finds their ids through list
 * replies, through `Db` queries on the table, or through `DbHelper`. It then edits and deletes
 * them, checking each reply's message or code. `TempFile` and `Wav` put files where an upload
 * would leave them, and the add endpoints are expected to move those files into their own folders.
 * Some tests set columns directly beforehand, or remove rows and files themselves afterwards.
 */
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Ralvovo.Core;
using Ralvovo.Factory;
using Xunit;

namespace Ralvovo.Web.Tests
{
    /// <summary>
    /// The admin SiteController: news, sections, files, reviews, comments, adverts (part 1); links, helps, downloads,
    /// columns, templates, messages, navigation (part 2).
    /// </summary>
    public class AdminSiteTests
    {
        /// <summary>
        /// Route prefix of the site admin controller.
        /// </summary>
        private const string S = "/admin/site/";

        /// <summary>
        /// Eight hex digits from a new GUID, so that names and titles from different runs never
        /// collide.
        /// </summary>
        private static string U() => Guid.NewGuid().ToString("N")[..8];

        /// <summary>
        /// Site list replies put their rows under `data`. A reply without that key gives null here.
        /// </summary>
        private static JArray Rows(JObject reply) => (JArray)reply["data"];

        /// <summary>
        /// Returns the first column of the first row as a boxed object. Integer results come back
        /// as `long`, which is why tests compare them with literals such as `1L`.
        /// </summary>
        private static object Db(string sql, params object[] args) => DbHelper.Scalar(sql, args);

        /// <summary>
        /// A file of the given bytes under /upload/temp, as an upload page leaves it; returns its site path.
        /// </summary>
        private static string TempFile(string ext, byte[] bytes)
        {
            // A random name under /upload/temp. The tests check that the add endpoints take the
            // file from here.
            string path = "/upload/temp/" + U() + "." + ext;
            Directory.CreateDirectory(Path.GetDirectoryName(FileHelper.GetMapPath(path)));
            File.WriteAllBytes(FileHelper.GetMapPath(path), bytes);
            return path;
        }

        // A 2-second WAV: 8000 Hz, mono, 8 bit.
        private static byte[] Wav()
        {
            var ms = new MemoryStream();
            var w = new BinaryWriter(ms);
            // A standard 44-byte PCM header. The RIFF size is 36 header bytes plus 16000 data
            // bytes. The fmt chunk gives a 16-byte length, format 1 and 1 channel. `u8` literals
            // write raw ASCII with no length prefix, unlike `BinaryWriter.Write(string)`.
            w.Write("RIFF"u8.ToArray()); w.Write(36 + 16000); w.Write("WAVEfmt "u8.ToArray()); w.Write(16); w.Write((short)1); w.Write((short)1);
            // 8000 samples per second, a byte rate of 8000, a block of 1 byte and 8 bits per
            // sample. 16000 silent bytes at 8000 bytes a second gives 2 seconds, and the whole
            // file is 44 + 16000 = 16044 bytes.
            w.Write(8000); w.Write(8000); w.Write((short)1); w.Write((short)8); w.Write("data"u8.ToArray()); w.Write(16000); w.Write(new byte[16000]);
            return ms.ToArray();
        }

        /// <summary>
        /// Adds a news type and reads its id back by name, so the name must be unique. A `father`
        /// of 0 adds the type at the top level.
        /// </summary>
        private static async Task<int> NewType(HttpClient c, string name, int father = 0)
        {
            await c.PostJson(S + "site_newstypesAdd", ("NewsTypeName", name), ("Remark", "备注"), ("Father_Id", father.ToString()));
            return Convert.ToInt32(Db("select NewsTypeId from site_newstypes where Name=@p0", name));
        }

        /// <summary>
        /// Adds a shown news item under `typeId` and reads its id back by title. A `typeId` of 0 is
        /// used by tests that need no type.
        /// </summary>
        private static async Task<int> NewNews(HttpClient c, string title, int typeId)
        {
            await c.PostJson(S + "site_newsAdd", ("Title", title), ("NewsTypeId", typeId.ToString()), ("IsShow", "1"), ("Body", "正文"));
            return Convert.ToInt32(Db("select NewsId from site_news where Title=@p0", title));
        }

        // ---------- part 1 ----------

        [Fact]
        public async Task News_types_form_a_tree_and_are_edited_and_deleted()
        {
            // The type list must return each child directly after its parent, at level 2.
            var c = await TestSite.AdminClient();
            string n = "类型" + U();
            int root = await NewType(c, n);
            int child = await NewType(c, n + "子", root);
            var types = Rows(await c.PostJson(S + "site_newstypesList", ("a", "getdata"))).ToList();
            int i = types.FindIndex(t => (int)t["NewsTypeId"] == root);
            Assert.Equal(child, (int)types[i + 1]["NewsTypeId"]);
            Assert.Equal(2, (int)types[i + 1]["levelId"]);

            // After the edit, the edit form must show the new name; a delete reports 100000 under
            // `statusCode`, and a second delete reports that the type does not exist.
            var edit = await c.PostJson(S + "site_newstypesEdit", ("newsTypeId", child.ToString()), ("NewsTypeName", n + "改"), ("Remark", "r"), ("Father_Id", root.ToString()));
            Assert.Equal("新闻类型修改成功", (string)edit["msg"]);
            Assert.Contains($"value=\"{n}改\"", await c.GetStringAsync(S + "site_newstypesEdit?newsTypeId=" + child));
            Assert.Equal(100000, (int)(await c.PostJson(S + "site_newstypesDel?newsTypeId=" + child))["statusCode"]);
            Assert.Equal("新闻类型不存在", (string)(await c.PostJson(S + "site_newstypesDel?newsTypeId=" + child))["msg"]);
        }

        [Fact]
        public async Task Part1_mistake_a_taken_type_name_is_refused()
        {
            var c = await TestSite.AdminClient();
            string n = "重名" + U();
            await NewType(c, n);
            var reply = await c.PostJson(S + "site_newstypesAdd", ("NewsTypeName", n), ("Remark", "r"));
            Assert.Equal("验证失败，请检查输入", (string)reply["msg"]);
            Assert.Equal(1L, Db("select count(*) from site_newstypes where Name=@p0", n));
        }

        [Fact]
        public async Task News_are_listed_by_type_edited_shown_and_deleted()
        {
            var c = await TestSite.AdminClient();
            string t = "新闻" + U();
            int type = await NewType(c, t);
            int id = await NewNews(c, t, type);
            // Filtering by the fresh type finds only the one news item, with the type's name
            // joined in as `TypeName`.
            var rows = Rows(await c.PostJson(S + "site_newsList", ("a", "getpage"), ("newstypeid", type.ToString())));
            Assert.Equal(id, (int)Assert.Single(rows)["NewsId"]);
            Assert.Equal(t, (string)rows[0]["TypeName"]);

            // A refused edit shows the form again with its type list.
            string again = await c.Post(S + "site_newsEdit", ("newsId", id.ToString()), ("Title", ""), ("NewsTypeId", type.ToString()));
            Assert.Contains("标题不能为空", again);
            Assert.Contains($"<option value=\"{type}\" selected>{t}", again);

            var edit = await c.PostJson(S + "site_newsEdit", ("newsId", id.ToString()), ("Title", t + "改"), ("NewsTypeId", type.ToString()), ("addtime", "2026-02-03 10:00:00"));
            Assert.Equal("新闻修改成功", (string)edit["msg"]);
            Assert.Contains(t + "改", await c.GetStringAsync(S + "site_newsInfo?newsId=" + id));
            Assert.Equal("新闻删除成功", (string)(await c.PostJson(S + "site_newsDel?newsid=" + id))["msg"]);
            // Once the news item is deleted, the lookup finds no row, so `Db` returns null.
            Assert.Null(Db("select NewsId from site_news where NewsId=@p0", id));
        }

        [Fact]
        public async Task A_refused_news_edit_keeps_the_list_image_for_the_next_save()
        {
            var c = await TestSite.AdminClient();
            string t = "图" + U(), img = "/upload/news/" + U() + ".png";
            int id = await NewNews(c, t, 0);
            await NewNews(c, t + "占", 0);
            DbHelper.Execute("update site_news set listImg=@p0 where NewsId=@p1", img, id);
            string again = await c.Post(S + "site_newsEdit", ("newsId", id.ToString()), ("Title", t + "占"), ("listImg_hidden", img));
            Assert.Contains("名称已经存在", again);
            // Group 1 holds the hidden field's value. If the field is missing it is an empty
            // string, and the image assert after the save would then fail.
            string hidden = Regex.Match(again, "name=\"listImg_hidden\" value=\"([^\"]*)\"").Groups[1].Value;
            Assert.Equal("新闻修改成功", (string)(await c.PostJson(S + "site_newsEdit", ("newsId", id.ToString()), ("Title", t + "改"), ("listImg_hidden", hidden)))["msg"]);
            Assert.Equal(img, Db("select listImg from site_news where NewsId=@p0", id));
        }

        [Fact]
        public async Task Sections_of_an_article_are_added_edited_and_resorted_on_delete()
        {
            var c = await TestSite.AdminClient();
            string t = "段落" + U();
            int news = await NewNews(c, t, 0);
            int other = await NewNews(c, t + "另", 0);
            // Two sections go under the article and one under another article. The other article's
            // section uses sort 2, which lets the renumbering be shown to stay inside one article.
            foreach (var (nid, title, sort) in new[] { (news, "一", "1"), (news, "二", "2"), (other, "他", "2") })
                Assert.Equal("添加成功", (string)(await c.PostJson(S + "site_newsSectionAdd", ("newsid", nid.ToString()), ("number", "260203"), ("title", title), ("sort", sort)))["msg"]);

            // Filtering by `newsId` returns only the article's own two sections, in sort order.
            var rows = Rows(await c.PostJson(S + "site_newsSectionList", ("a", "getpage"), ("newsId", news.ToString())));
            Assert.Equal(new[] { "一", "二" }, rows.Select(r => (string)r["title"]));
            string first = (string)rows[0]["id"], second = (string)rows[1]["id"];
            Assert.Contains("value=\"一\"", await c.GetStringAsync(S + "site_newsSectionEdit?id=" + first));
            var edit = await c.PostJson(S + "site_newsSectionEdit", ("id", first), ("newsid", news.ToString()), ("number", "2602031"), ("title", "一改"), ("sort", "1"));
            Assert.Equal("编辑成功", (string)edit["msg"]);
            Assert.Equal("2602031", Db("select number from site_newssection where id=@p0", first));

            // Deleting the first section (sort 1) renumbers the section after it from 2 to 1. The
            // other article's section keeps sort 2.
            Assert.Equal("删除成功", (string)(await c.PostJson(S + "site_newsSectionDel?id=" + first))["msg"]);
            Assert.Equal(1L, Db("select sort from site_newssection where id=@p0", second));
            Assert.Equal(2L, Db("select sort from site_newssection where newsid=@p0", other));
        }

        [Fact]
        public async Task An_article_file_is_moved_in_measured_edited_and_deleted()
        {
            var c = await TestSite.AdminClient();
            int news = await NewNews(c, "文件" + U(), 0);
            string temp = TempFile("wav", Wav());
            // The path posted is the temp file's path. The add is expected to move the file into
            // its own folder and to measure it.
            var add = await c.PostJson(S + "site_newsfileAdd", ("newsid", news.ToString()), ("title", "录音"), ("path", temp), ("sort", "1"));
            Assert.Equal("添加成功", (string)add["msg"]);
            var row = Assert.Single(Rows(await c.PostJson(S + "site_newsfileList", ("newsId", news.ToString()))));
            string path = (string)row["path"], id = (string)row["id"];
            Assert.StartsWith("/upload/site/news/", path);
            Assert.False(File.Exists(FileHelper.GetMapPath(temp)));
            // The stored extension, a size of 16044 bytes and a play time of 2 seconds all come
            // from the WAV built by `Wav()`.
            Assert.Equal(("wav", 16044, 2), ((string)row["extension"], (int)row["size"], (int)row["playtime"]));

            Assert.Contains(path, await c.GetStringAsync(S + $"site_newsfileInfo?newsId={news}&id={id}"));
            Assert.Contains(path, await c.GetStringAsync(S + $"site_newsfileEdit?newsId={news}&id={id}"));
            // The path and `pathOld` are the same, and only the title changes. The stored path
            // still changes, and the assert below checks that the file now sits under the new path
            // and no longer under the old one.
            var edit = await c.PostJson(S + "site_newsfileEdit", ("id", id), ("title", "录音改"), ("path", path), ("pathOld", path), ("article_id", news.ToString()));
            Assert.Equal("编辑成功", (string)edit["msg"]);
            string renamed = (string)Db("select path from site_newsfile where id=@p0 and title='录音改'", id);
            Assert.True(File.Exists(FileHelper.GetMapPath(renamed)) && !File.Exists(FileHelper.GetMapPath(path)));
            Assert.Equal("删除成功", (string)(await c.PostJson(S + "site_newsfileDel?id=" + id))["msg"]);
            // Deleting the record also removes its file.
            Assert.False(File.Exists(FileHelper.GetMapPath(renamed)));
            // The file add page with article id 0 answers with a parameter error.
            Assert.Contains("参数错误", await c.GetStringAsync(S + "site_newsfileAdd?newsId=0"));
        }

        [Fact]
        public async Task A_review_record_is_checked_for_its_owner_and_deleted()
        {
            var c = await TestSite.AdminClient();
            // Random id in [1000000, 2000000), inserted directly so that it does not clash with
            // existing review rows.
            int id = Random.Shared.Next(1000000, 2000000);
            DbHelper.Execute("insert into site_newuser(id,uid,createtime,modulecode) values(@p0,5,'2026-01-02 03:04:05',2)", id);
            // `pageSize` 1000 lets the new row be found without paging.
            Assert.Contains(Rows(await c.PostJson(S + "site_newuserList", ("action", "getpage"), ("pageSize", "1000"))), r => (int)r["id"] == id);
            Assert.Contains("name=\"explanation\"", await c.GetStringAsync(S + "site_newuserEdit?id=" + id));

            var edit = await c.PostJson(S + "site_newuserEdit", ("id", id.ToString()), ("ischeck", "1"), ("explanation", "通过"), ("modulecode", "2"));
            Assert.Equal("编辑成功", (string)edit["msg"]);
            var saved = DbHelper.Query("select uid,ischeck,explanation,adminid from site_newuser where id=@p0", id).Rows[0];
            // The edit saves the check flag and explanation, leaves the user id as inserted, and
            // stores 1 as `adminid`.
            Assert.Equal((5L, 1, "通过", 1L), ((long)saved["uid"], (int)saved["ischeck"], (string)saved["explanation"], (long)saved["adminid"]));
            Assert.Equal("删除成功", (string)(await c.PostJson(S + "site_newuserDel?id=" + id))["msg"]);
        }

        [Fact]
        public async Task A_comment_is_added_reviewed_edited_and_deleted()
        {
            var c = await TestSite.AdminClient();
            string nick = "评" + U();
            Assert.Equal("添加成功", (string)(await c.PostJson(S + "site_newcommentAdd", ("nid", "1"), ("nickname", nick), ("message", "好文章"), ("ip", "1.2.3.4")))["msg"]);
            string id = (string)Rows(await c.PostJson(S + "site_newcommentList", ("pageAction", "getpage"), ("keyword", nick)))[0]["id"];
            // Verification is set through the list page's `updateVerifycode` action, not through
            // the edit form.
            Assert.Equal("sucess", (string)(await c.PostJson(S + "site_newcommentList", ("pageAction", "updateVerifycode"), ("id", id), ("verifycode", "1")))["msg"]);
            Assert.Equal("编辑成功", (string)(await c.PostJson(S + "site_newcommentEdit", ("id", id), ("nickname", nick + "改"), ("message", "好")))["msg"]);
            // The keyword search on `nick` still matches the renamed `nick + "改"`. Filtering on
            // `verifycode` 1 shows that the verification survived the edit.
            var row = Assert.Single(Rows(await c.PostJson(S + "site_newcommentList", ("pageAction", "getpage"), ("keyword", nick), ("verifycode", "1"))));
            Assert.Equal(nick + "改", (string)row["nickname"]);
            Assert.Equal("删除成功", (string)(await c.PostJson(S + "site_newcommentDel?id=" + id))["msg"]);
        }

        [Fact]
        public async Task An_advert_is_placed_in_a_position_edited_and_deleted()
        {
            var c = await TestSite.AdminClient();
            string t = "广告" + U();
            Assert.Equal("添加成功", (string)(await c.PostJson(S + "site_advertpositionsAdd", ("title", t), ("description", "顶部")))["msg"]);
            string pos = (string)Rows(await c.PostJson(S + "site_advertpositionsList", ("pageAction", "getpage"), ("keyword", t)))[0]["adposid"];
            Assert.Equal("编辑成功", (string)(await c.PostJson(S + "site_advertpositionsEdit", ("adposid", pos), ("title", t + "位"), ("description", "")))["msg"]);
            Assert.Contains(t + "位", await c.GetStringAsync(S + "site_advertpositionsInfo?adposid=" + pos));

            Assert.Equal("添加成功", (string)(await c.PostJson(S + "site_advertsAdd", ("title", t), ("adposid", pos), ("image", "/upload/a.png"), ("starttime", "2026-01-01"), ("endtime", "2099-01-01")))["msg"]);
            // A second advert with the same title in the same position is refused as already
            // present.
            Assert.Equal("已存在，请勿重复添加", (string)(await c.PostJson(S + "site_advertsAdd", ("title", t), ("adposid", pos)))["msg"]);
            // Advert lists use the `pageList` action. Each row carries the position's edited title
            // joined in as `postitle`.
            var ad = Assert.Single(Rows(await c.PostJson(S + "site_advertsList", ("pageAction", "pageList"), ("adposid", pos))));
            Assert.Equal(t + "位", (string)ad["postitle"]);
            string adid = (string)ad["adid"];
            // The public advert API returns the position's adverts under `datalist`, and answers a
            // non-numeric position id with a parameter error.
            Assert.Equal(t, (string)Assert.Single((await c.PostJson("/api/site/AdvertList", ("adposid", pos)))["datalist"])["title"]);
            Assert.Equal("参数错误", (string)(await c.PostJson("/api/site/AdvertList", ("adposid", "abc")))["msg"]);
            Assert.Equal("更新成功", (string)(await c.PostJson(S + "site_advertsEdit", ("adid", adid), ("title", t + "改"), ("adposid", pos), ("state", "1")))["msg"]);
            Assert.Contains(t + "改", await c.GetStringAsync(S + "site_advertsInfo?adid=" + adid));
            // The advert is deleted before its position.
            Assert.Equal("删除成功", (string)(await c.PostJson(S + "site_advertsDel?adid=" + adid))["msg"]);
            Assert.Equal("删除成功", (string)(await c.PostJson(S + "site_advertpositionsDel?adposid=" + pos))["msg"]);
        }

        // ---------- part 2 ----------

        [Fact]
        public async Task A_friend_link_of_a_link_type_is_added_edited_and_deleted()
        {
            var c = await TestSite.AdminClient();
            string n = "友链" + U();
            Assert.Equal("添加成功", (string)(await c.PostJson(S + "site_linktypeAdd", ("Name", n), ("Introduce", "说明"), ("Sort", "1")))["msg"]);
            // `Db` returns the id boxed, so it is turned into a string for the form fields.
            string type = Db("select id from site_linktype where name=@p0", n).ToString();
            Assert.Equal("编辑成功", (string)(await c.PostJson(S + "site_linktypeEdit", ("Id", type), ("Name", n + "类"), ("Introduce", "说明")))["msg"]);
            Assert.Contains(n + "类", await c.GetStringAsync(S + "site_linktypeList"));

            Assert.Equal("添加成功", (string)(await c.PostJson(S + "site_friendlinksAdd", ("name", n), ("url", "https://example.com"), ("type_id", type)))["msg"]);
            // The link row carries the edited link type name as `typename`.
            var row = Assert.Single(Rows(await c.PostJson(S + "site_friendlinksList", ("pageAction", "getpage"), ("keyword", n))));
            Assert.Equal(n + "类", (string)row["typename"]);
            string id = (string)row["id"];
            Assert.Equal("编辑成功", (string)(await c.PostJson(S + "site_friendlinksEdit", ("id", id), ("name", n + "改"), ("type_id", type)))["msg"]);
            Assert.Equal(n + "改", Db("select name from site_friendlinks where id=@p0", id));
            Assert.Equal("删除成功", (string)(await c.PostJson(S + "site_friendlinksDel?id=" + id))["msg"]);
            Assert.Equal("删除成功", (string)(await c.PostJson(S + "site_linktypeDel?id=" + type))["msg"]);
        }

        [Fact]
        public async Task Part2_mistake_a_friend_link_without_a_name_is_refused()
        {
            var c = await TestSite.AdminClient();
            var reply = await c.PostJson(S + "site_friendlinksAdd", ("name", ""), ("url", "https://example.com"));
            // A friend link with an empty name is refused with 100002 under `statusCode`.
            Assert.Equal((100002, "不能为空"), ((int)reply["statusCode"], (string)reply["msg"]));
        }

        [Fact]
        public async Task A_help_category_keeps_its_helps_until_they_are_deleted()
        {
            var c = await TestSite.AdminClient();
            string t = "帮助" + U();
            Assert.Equal("帮助分类添加成功", (string)(await c.PostJson(S + "site_helpsCategoryAdd", ("HelpCategoryTitle", t), ("DisplayOrder", "1")))["msg"]);
            // Categories come from the `getGroupPage` action and are picked by title, since other
            // categories are listed too.
            string cat = (string)Rows(await c.PostJson(S + "site_helpsList", ("pageAction", "getGroupPage"))).First(r => (string)r["title"] == t)["id"];
            Assert.Equal("帮助添加成功", (string)(await c.PostJson(S + "site_helpsAdd", ("pid", cat), ("title", t + "项"), ("Description", "步骤")))["msg"]);
            string help = (string)Assert.Single(Rows(await c.PostJson(S + "site_helpsList", ("pageAction", "getpage"), ("pid", cat))))["id"];
            Assert.Equal("帮助修改成功", (string)(await c.PostJson(S + "site_helpsEdit", ("id", help), ("pid", cat), ("title", t + "改")))["msg"]);
            // The category edit takes its id from the query string, not from the form.
            Assert.Equal("帮助分类修改成功", (string)(await c.PostJson(S + "site_helpsCategoryEdit?id=" + cat, ("HelpCategoryTitle", t + "类"), ("DisplayOrder", "2")))["msg"]);

            // `site_helpsDel` deletes both categories and helps by id. A category that still holds
            // helps is refused, and once its help is gone the same call succeeds.
            Assert.Equal("删除失败，请先删除此分类下的帮助", (string)(await c.PostJson(S + "site_helpsDel?id=" + cat))["msg"]);
            Assert.Equal("帮助删除成功", (string)(await c.PostJson(S + "site_helpsDel?id=" + help))["msg"]);
            Assert.Equal("帮助删除成功", (string)(await c.PostJson(S + "site_helpsDel?id=" + cat))["msg"]);
        }

        [Fact]
        public async Task A_download_file_is_moved_in_and_keeps_its_count_on_edit()
        {
            var c = await TestSite.AdminClient();
            string n = "下载" + U();
            Assert.Equal("添加成功", (string)(await c.PostJson(S + "site_downtypeAdd", ("Name", n), ("Introduce", "说明")))["msg"]);
            string type = (string)Assert.Single(Rows(await c.PostJson(S + "site_downtypeList", ("pageAction", "getpage"), ("keyword", n))))["id"];
            Assert.Equal("编辑成功", (string)(await c.PostJson(S + "site_downtypeEdit", ("Id", type), ("Name", n + "类"), ("Introduce", "说明")))["msg"]);

            string temp = TempFile("zip", new byte[] { 1, 2, 3 });
            // The temp zip's path is posted. The add is expected to move the file under
            // /upload/site/download/, as asserted below.
            var add = await c.PostJson(S + "site_downloadAdd", ("Name", n), ("Introduce", "安装包"), ("Type_Id", type), ("Filepath", temp), ("Createtime", "2026-02-01 08:00:00"));
            Assert.Equal("添加成功", (string)add["msg"]);
            var row = Assert.Single(Rows(await c.PostJson(S + "site_downloadList", ("pageAction", "getpage"), ("keyword", n))));
            string id = (string)row["id"], path = (string)row["filepath"];
            Assert.Equal(n + "类", (string)row["typename"]);
            Assert.True(path.StartsWith("/upload/site/download/") && File.Exists(FileHelper.GetMapPath(path)));

            // The download count is set directly to 4. The edit form must show it, and the edit
            // must save it back unchanged.
            DbHelper.Execute("update site_download set loadtimes=4 where id=@p0", id);
            Assert.Contains("name=\"Loadtimes\" value=\"4\"", await c.GetStringAsync(S + "site_downloadEdit?id=" + id));
            // Same path in `Filepath` and `hidden_file_path_old`, so the stored path must stay as
            // it was.
            var edit = await c.PostJson(S + "site_downloadEdit", ("Id", id), ("Name", n + "改"), ("Introduce", "安装包"), ("Filepath", path), ("hidden_file_path_old", path), ("Loadtimes", "4"), ("Createtime", "2026-02-01 08:00:00"));
            Assert.Equal("编辑成功", (string)edit["msg"]);
            Assert.Equal(4L, Db("select loadtimes from site_download where id=@p0", id));
            Assert.Equal(path, Db("select filepath from site_download where id=@p0", id));
            Assert.Equal("删除成功", (string)(await c.PostJson(S + "site_downloadDel?id=" + id))["msg"]);
            Assert.Equal("删除成功", (string)(await c.PostJson(S + "site_downtypeDel?id=" + type))["msg"]);
            // The test removes the moved file itself after both deletes.
            File.Delete(FileHelper.GetMapPath(path));
        }

        [Fact]
        public async Task A_column_is_added_under_a_system_column_edited_and_soft_deleted()
        {
            var c = await TestSite.AdminClient();
            string t = "栏目" + U();
            // Fields of a system column, with code 2001 and "-" in each media path.
            var sys = new[] { ("Code", "2001"), ("Title", t), ("Subtitle", "s"), ("Abstracts", "a"), ("Tags", "t"), ("Videopath", "-"), ("Audiopath", "-"),
                ("Bannerimg", "-"), ("Listimg", "-"), ("Introduction", "i"), ("Description", "d"), ("Levecount", "2") };
            // `query_fatherid=0` adds the system column at the top level.
            Assert.Equal("添加成功", (string)(await c.PostJson(S + "site_infoSystemAdd?query_fatherid=0", sys))["msg"]);
            int root = Convert.ToInt32(Db("select id from site_info where title=@p0", t));
            // The column add page opened with `fatherid` must preselect that parent in its list.
            Assert.Contains($"<option value=\"{root}\" selected>", await c.GetStringAsync(S + "site_infoAdd?fatherid=" + root));

            string video = TempFile("mp4", new byte[] { 7 });
            Assert.Equal("添加成功", (string)(await c.PostJson(S + "site_infoAdd", ("Father_Id", root.ToString()), ("Title", t + "子"), ("Videopath", video)))["msg"]);
            var child = DbHelper.Query("select id,code,levelcode,videopath,createtime from site_info where title=@p0", t + "子").Rows[0];
            string id = child["id"].ToString(), moved = (string)child["videopath"];
            // The child takes code 2001 from its system column and is stored at level 1. Its video
            // is moved out of /upload/temp into /upload/site/info/.
            Assert.Equal(("2001", 1), ((string)child["code"], (int)child["levelcode"]));
            Assert.StartsWith("/upload/site/info/", moved);

            // Posting the same path as `Videopath` and `VideopathOld` must leave both the stored
            // path and the file in place.
            var edit = await c.PostJson(S + "site_infoEdit", ("Id", id), ("Title", t + "改"), ("Videopath", moved), ("VideopathOld", moved), ("Createtime", "2026-02-01 08:00:00"));
            Assert.Equal("编辑成功", (string)edit["msg"]);
            Assert.Equal(moved, Db("select videopath from site_info where id=@p0", id));
            Assert.True(File.Exists(FileHelper.GetMapPath(moved)));
            Assert.Contains(t + "改", await c.GetStringAsync(S + "site_infoList"));

            Assert.Equal("删除成功", (string)(await c.PostJson(S + "site_infoDel?id=" + id))["msg"]);
            // Delete only sets `isdel` to 1, so the row remains. The test deletes it and its file
            // itself afterwards.
            Assert.Equal(1L, Db("select isdel from site_info where id=@p0", id));
            Assert.Equal("删除成功", (string)(await c.PostJson(S + "site_infoSystemDel?id=" + root))["msg"]);
            DbHelper.Execute("delete from site_info where id=@p0", id);
            File.Delete(FileHelper.GetMapPath(moved));
        }

        [Fact]
        public async Task A_system_column_takes_its_level_from_its_parent_on_edit()
        {
            var c = await TestSite.AdminClient();
            string t = "系统" + U();
            // A shared field list without a title, each test call appending its own. The
            // introduction is 150 characters long.
            var sys = new List<(string, string)> { ("Code", "3001"), ("Subtitle", "s"), ("Abstracts", "a"), ("Tags", "t"), ("Videopath", "-"), ("Audiopath", "-"),
                ("Bannerimg", "-"), ("Listimg", "-"), ("Introduction", new string('介', 150)), ("Description", "d"), ("Levecount", "3"), ("Number", "n") };
            await c.PostJson(S + "site_infoSystemAdd", sys.Append(("Title", t)).ToArray());
            await c.PostJson(S + "site_infoSystemAdd", sys.Append(("Title", t + "二")).ToArray());
            string a = Db("select id from site_info where title=@p0", t).ToString(), b = Db("select id from site_info where title=@p0", t + "二").ToString();
            Assert.Contains("name=\"Number\"", await c.GetStringAsync(S + "site_infoSystemEdit?id=" + b));
            // Editing column b to sit under column a stores level 1 for b.
            Assert.Equal("编辑成功", (string)(await c.PostJson(S + "site_infoSystemEdit", sys.Concat(new[] { ("Id", b), ("Title", t + "二"), ("Father_Id", a) }).ToArray()))["msg"]);
            Assert.Equal(1L, Db("select levelcode from site_info where id=@p0", b));
            // Making a column its own parent is refused with the same-parent validation message.
            Assert.Equal("验证失败，父类ID不能相同", (string)(await c.PostJson(S + "site_infoSystemEdit", sys.Concat(new[] { ("Id", a), ("Title", t), ("Father_Id", a) }).ToArray()))["msg"]);
            DbHelper.Execute("delete from site_info where id in (@p0,@p1)", a, b);
        }

        [Fact]
        public async Task A_column_template_is_added_edited_and_deleted()
        {
            var c = await TestSite.AdminClient();
            string n = "模型" + U();
            Assert.Equal("添加成功", (string)(await c.PostJson(S + "site_infoediteAdd", ("Name", n), ("Number", "M1"), ("Isshowvideo", "1")))["msg"]);
            Assert.Contains(n, await c.GetStringAsync(S + "site_infoediteList?pageSize=1000"));
            string id = Db("select id from site_infoedite where name=@p0", n).ToString();
            Assert.Contains("value=\"M1\"", await c.GetStringAsync(S + "site_infoediteEdit?id=" + id));
            // Name and number are posted with surrounding spaces. The asserts then find the row by
            // the bare name and read back "M2", so both values are trimmed.
            Assert.Equal("编辑成功", (string)(await c.PostJson(S + "site_infoediteEdit", ("Id", id), ("Name", " " + n + " "), ("Number", " M2 ")))["msg"]);
            Assert.Equal("M2", Db("select number from site_infoedite where name=@p0", n));
            Assert.Equal("删除成功", (string)(await c.PostJson(S + "site_infoediteDel?id=" + id))["msg"]);
        }

        [Fact]
        public async Task A_message_is_added_replied_and_deleted()
        {
            var c = await TestSite.AdminClient();
            string t = "留言" + U();
            Assert.Equal("添加成功", (string)(await c.PostJson(S + "site_messageAdd", ("Title", t), ("Contents", "你好"), ("Username", "李四")))["msg"]);
            string id = (string)Assert.Single(Rows(await c.PostJson(S + "site_messageList", ("pageAction", "getpage"), ("keyword", t))))["id"];
            Assert.Contains("value=\"李四\"", await c.GetStringAsync(S + "site_messageEdit?id=" + id));
            // A reply is saved by editing the message's contents, with `Islook` set to 1.
            Assert.Equal("编辑成功", (string)(await c.PostJson(S + "site_messageEdit", ("Id", id), ("Title", t), ("Contents", "你好。已回复"), ("Username", "李四"), ("Islook", "1")))["msg"]);
            Assert.Contains("你好。已回复", await c.GetStringAsync(S + "site_messageInfo?id=" + id));
            Assert.Equal("删除成功", (string)(await c.PostJson(S + "site_messageDel?id=" + id))["msg"]);
        }

        [Fact]
        public async Task Navigation_keeps_its_tree_whole()
        {
            var c = await TestSite.AdminClient();
            string n = "导航" + U();
            Assert.Equal("导航添加成功", (string)(await c.PostJson(S + "site_navsAdd", ("Name", n), ("Url", "/")))["msg"]);
            string top = Db("select Id from site_navs where Name=@p0", n).ToString();
            await c.PostJson(S + "site_navsAdd", ("Pid", top), ("Name", n + "子"));
            string sub = Db("select Id from site_navs where Name=@p0", n + "子").ToString();
            // The list row for the child carries the top item's id as `Pid`.
            Assert.Equal(top, (string)Assert.Single(Rows(await c.PostJson(S + "site_navsList", ("pageAction", "getpage"), ("keyword", n + "子"))))["Pid"]);
            // The edit form carries `oldPid`, the parent before the edit, which the move below
            // posts back.
            Assert.Contains("name=\"oldPid\"", await c.GetStringAsync(S + "site_navsEdit?id=" + sub));

            // Moving the top item under its own child is refused, and so is deleting an item that
            // still has children.
            Assert.Equal("不能将导航调整到自己子导航下", (string)(await c.PostJson(S + "site_navsEdit", ("id", top), ("Pid", sub), ("Name", n)))["msg"]);
            Assert.Equal("删除失败，请先删除此导航下的子导航", (string)(await c.PostJson(S + "site_navsDel?id=" + top))["msg"]);
            // After the child is moved to the top level, the former parent has no children and can
            // be deleted.
            Assert.Equal("导航修改成功", (string)(await c.PostJson(S + "site_navsEdit", ("id", sub), ("Pid", "0"), ("Name", n + "改"), ("oldPid", top)))["msg"]);
            Assert.Equal("导航删除成功", (string)(await c.PostJson(S + "site_navsDel?id=" + top))["msg"]);
            Assert.Equal("导航删除成功", (string)(await c.PostJson(S + "site_navsDel?id=" + sub))["msg"]);
        }
    }
}
