/*
 * Drives the admin authority area end to end over HTTP. Each test gets a signed-in client from
 * TestSite and posts form fields to actions under /admin/authority/. It then checks the JSON
 * reply's message or code, the rendered HTML, or rows read back directly through DbHelper. Test
 * values carry a random eight-character tag, so titles, serial numbers and keywords match only
 * this run's rows, and ids for later calls are looked up by those tagged values. Two helpers
 * support the tests: one writes Excel import files into the site's upload folder, and one creates
 * a new administrator with a role and a signed-in client of its own. Steps within a test must run
 * in order, because later requests use ids that earlier ones created.
 */
using Newtonsoft.Json.Linq;
using NPOI.XSSF.UserModel;
using Ralvovo.Factory;
using Xunit;

namespace Ralvovo.Web.Tests
{
    public class AdminAuthorityTests
    {
        /// <summary>
        /// Route prefix for every request in this class; action names are appended straight to it,
        /// as in U + "sys_companyAdd".
        /// </summary>
        private const string U = "/admin/authority/";

        /// <summary>
        /// The "N" format has no hyphens, so this gives the first eight hex characters of a new
        /// GUID, for example "3f9a0c1e". Each call differs, which keeps names unique across tests
        /// and repeated runs.
        /// </summary>
        private static string Tag() => Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>
        /// Runs a scalar query and converts its result to long. A null result becomes 0 through the
        /// ?? operator, so count(*) checks and missing-row lookups both come back as plain numbers.
        /// </summary>
        private static long Id(string sql, params object[] args) => Convert.ToInt64(DbHelper.Scalar(sql, args) ?? 0L);

        /// <summary>
        /// Writes an .xlsx with a title row and the given rows on Sheet1 under wwwroot/upload; returns its site path.
        /// </summary>
        private static string Excel(params object[][] rows)
        {
            // A random file name per call keeps concurrent or repeated imports from overwriting
            // one another's sheets.
            string path = "/upload/test-" + Tag() + ".xlsx";
            var book = new XSSFWorkbook();
            var sheet = book.CreateSheet("Sheet1");
            // Row 0 holds only a header cell, so each given row is written one row lower: rows[0]
            // becomes sheet row 1.
            sheet.CreateRow(0).CreateCell(0).SetCellValue("title");
            for (int r = 0; r < rows.Length; r++)
            {
                var row = sheet.CreateRow(r + 1);
                // Every value goes in through ToString as a text cell, so the number 10 is stored
                // as the string "10", not as a numeric cell.
                for (int c = 0; c < rows[r].Length; c++) row.CreateCell(c).SetCellValue(rows[r][c].ToString());
            }
            // Maps the site path onto the disk, so the server can later be handed the same site
            // path and find this file.
            string file = Core.FileHelper.GetMapPath(path);
            // CreateDirectory does nothing when the folder already exists, so it can run on every
            // call.
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            // Disposing the stream closes the file before the path is returned, so the import
            // request reads a complete workbook.
            using (var stream = File.Create(file)) book.Write(stream);
            return path;
        }

        /// <summary>
        /// The seeded super administrator, uid 1, should find its own email on the profile page and
        /// its own uid in the password form's uid input.
        /// </summary>
        [Fact]
        public async Task Own_profile_and_password_pages_show_the_signed_in_admin()
        {
            var client = await TestSite.AdminClient();
            Assert.Contains("admin@example.com", await client.GetStringAsync(U + "adminEditMyInfo"));
            Assert.Contains("name=\"uid\" value=\"1\"", await client.GetStringAsync(U + "adminEditMyPass"));
        }

        [Fact]
        public async Task Company_is_added_listed_edited_and_deleted()
        {
            var client = await TestSite.AdminClient();
            string csn = "C" + Tag();
            // With no csn, the add is refused with 不能为空 before anything is stored.
            Assert.Equal("不能为空", (string)(await client.PostJson(U + "sys_companyAdd", ("name", "x")))["msg"]);
            // A ret of 100000 marks success. The csn carries the tag, so the keyword search below
            // can match only this company.
            Assert.Equal(100000, (int)(await client.PostJson(U + "sys_companyAdd", ("csn", csn), ("name", "甲公司"), ("regtime", "2020-01-02")))["ret"]);
            var page = await client.PostJson(U + "sys_companyList", ("pageAction", "getpage"), ("keyword", csn));
            // The id comes from the first listed row; the totalcount of 1 checked next confirms
            // that the keyword matched nothing else.
            long id = (long)page["curRows"][0]["id"];
            Assert.Equal(1, (int)page["totalcount"]);
            Assert.Equal(100000, (int)(await client.PostJson(U + "sys_companyEdit", ("id", id.ToString()), ("csn", csn), ("name", "乙公司")))["statusCode"]);
            Assert.Contains("乙公司", await client.GetStringAsync(U + "sys_companyInfo?id=" + id));
            // Leaving out csn on edit hits the same required-field check as on add.
            Assert.Equal("不能为空", (string)(await client.PostJson(U + "sys_companyEdit", ("id", id.ToString()), ("name", "乙公司")))["msg"]);
            Assert.Equal("删除成功", (string)(await client.PostJson(U + "sys_companyDel?id=" + id))["msg"]);
            // Scalar returns null once the row has been deleted.
            Assert.Null(DbHelper.Scalar("select id from sys_company where id=@p0", id));
        }

        /// <summary>
        /// Checks that a department gets a BM serial when none is posted. It also checks that
        /// editing a department onto another one's serial, or with no serial, is refused.
        /// </summary>
        [Fact]
        public async Task Department_gets_a_number_and_lists_under_its_company()
        {
            var client = await TestSite.AdminClient();
            string csn = "C" + Tag();
            await client.Post(U + "sys_companyAdd", ("csn", csn), ("name", "部门之家"));
            long cid = Id("select id from sys_company where csn=@p0", csn);
            Assert.Equal("添加成功", (string)(await client.PostJson(U + "sys_companydepartmentAdd", ("companyid", cid.ToString()), ("name", "研发部")))["msg"]);
            // Single throws unless the company has exactly one department, so this also proves
            // that the list is filtered by companyid.
            var row = (await client.PostJson(U + "sys_companydepartmentList", ("pageAction", "getpage"), ("companyid", cid.ToString())))["data"].Single();
            Assert.Equal("部门之家", (string)row["companyname"]);
            // No sn was posted on add, so the BM-prefixed value must have been assigned by the
            // server.
            Assert.StartsWith("BM", (string)row["sn"]);
            string id = (string)row["id"];
            // Gives the first department the serial BM-X, so the second department can collide
            // with it below.
            await client.Post(U + "sys_companydepartmentEdit", ("id", id), ("companyid", cid.ToString()), ("sn", "BM-X"), ("name", "测试部"));
            Assert.Contains("测试部", await client.GetStringAsync(U + "sys_companydepartmentEdit?id=" + id));
            await client.Post(U + "sys_companydepartmentAdd", ("companyid", cid.ToString()), ("name", "二部"));
            string other = Id("select id from sys_companydepartment where companyid=@p0 and name=@p1", cid, "二部").ToString();
            // Editing the second department to use BM-X, already held by the first, is refused
            // with 编号已经存在.
            Assert.Equal("编号已经存在", (string)(await client.PostJson(U + "sys_companydepartmentEdit", ("id", other), ("companyid", cid.ToString()), ("sn", "BM-X"), ("name", "二部")))["msg"]);
            // Leaving out sn entirely trips the required-field check instead of the duplicate
            // check.
            Assert.Equal("不能为空", (string)(await client.PostJson(U + "sys_companydepartmentEdit", ("id", other), ("companyid", cid.ToString()), ("name", "二部")))["msg"]);
            Assert.Equal("删除成功", (string)(await client.PostJson(U + "sys_companydepartmentDel?id=" + id))["msg"]);
        }

        [Fact]
        public async Task Position_is_added_edited_deleted_and_an_import_path_outside_the_site_is_refused()
        {
            var client = await TestSite.AdminClient();
            string sn = "P" + Tag();
            // Add reports success under "code" while edit below uses "statusCode"; the reply key
            // differs from action to action.
            Assert.Equal(100000, (int)(await client.PostJson(U + "sys_companypositionAdd", ("sn", sn), ("name", "经理")))["code"]);
            long id = Id("select id from sys_companyposition where sn=@p0", sn);
            Assert.Equal(100000, (int)(await client.PostJson(U + "sys_companypositionEdit", ("id", id.ToString()), ("sn", sn), ("name", "总监")))["statusCode"]);
            Assert.Contains("总监", await client.GetStringAsync(U + "sys_companypositionInfo?id=" + id));
            Assert.Equal("不能为空", (string)(await client.PostJson(U + "sys_companypositionEdit", ("id", id.ToString()), ("name", "总监")))["msg"]);
            Assert.Equal("删除成功", (string)(await client.PostJson(U + "sys_companypositionDel?id=" + id))["msg"]);
            // A second delete of the same id finds no row and answers 信息不存在.
            Assert.Equal("信息不存在", (string)(await client.PostJson(U + "sys_companypositionDel?id=" + id))["msg"]);
            // A relative path that climbs out of the upload area must be answered as a missing
            // file, so this import cannot reach files elsewhere in the project.
            var refused = await client.PostJson(U + "sys_companypositionAdd", ("pageAction", "fileImport"), ("fileimport_value", "../Program.cs"));
            Assert.Equal("文件不存在", (string)refused["msg"]);
        }

        [Fact]
        public async Task Organisation_tree_has_one_company_on_top_and_children_take_its_company()
        {
            var client = await TestSite.AdminClient();
            // company is a random organisation id from 1000 to 999999, since Next's upper bound is
            // exclusive. The same value is reused as the top node's organizationid and as the
            // expected companyid of its children.
            string t = Tag(), company = Random.Shared.Next(1000, 1000000).ToString();
            // A type 2 node with no fatherid would sit at the top level, which only type 1 may do.
            Assert.Equal("顶级只能是企业", (string)(await client.PostJson(U + "sys_companyorganizeAdd", ("type", "2"), ("title", "部" + t)))["msg"]);
            Assert.Equal(100000, (int)(await client.PostJson(U + "sys_companyorganizeAdd", ("type", "1"), ("organizationid", company), ("title", "总公司" + t)))["code"]);
            // A second type 1 top node with the same organizationid is refused with code 102.
            Assert.Equal(102, (int)(await client.PostJson(U + "sys_companyorganizeAdd", ("type", "1"), ("organizationid", company), ("title", "又一个" + t)))["code"]);
            long top = Id("select id from sys_companyorganize where title=@p0", "总公司" + t);
            // A type 1 node placed under a parent is refused, so companies appear only at the top.
            Assert.Equal("非顶级不能是企业", (string)(await client.PostJson(U + "sys_companyorganizeAdd", ("type", "1"), ("fatherid", top.ToString()), ("title", "x")))["msg"]);
            await client.Post(U + "sys_companyorganizeAdd", ("type", "2"), ("fatherid", top.ToString()), ("title", "研发" + t));
            await client.Post(U + "sys_companyorganizeAdd", ("type", "2"), ("fatherid", top.ToString()), ("title", "市场" + t));
            // The keyword t matches both child titles, and type 2 limits the list to them; the top
            // node is type 1 and is left out.
            var rows = (await client.PostJson(U + "sys_companyorganizeList", ("pageAction", "getpage"), ("keyword", t), ("type", "2")))["data"];
            Assert.Equal(2, rows.Count());
            // Each child carries the top node's organizationid as companyid, and the top node's
            // title under introduce.
            Assert.All(rows, r => { Assert.Equal(company, (string)r["companyid"]); Assert.Equal("总公司" + t, (string)r["introduce"]); });
            // The getorganizationidpage picker with type 4 lists people; the keyword admin must
            // put the seeded uid 1 first, marked 人员.
            var people = await client.PostJson(U + "sys_companyorganizeAdd", ("pageAction", "getorganizationidpage"), ("type", "4"), ("keyword", "admin"));
            Assert.Equal("人员", (string)people["data"][0]["selecttype"]);
            Assert.Equal(1, (long)people["data"][0]["id"]);
        }

        /// <summary>
        /// Signs in as a new administrator holding a role with the given admin action ids; returns (client, uid).
        /// </summary>
        private static async Task<(HttpClient, long)> NewAdmin(HttpClient admin, string actionIds)
        {
            string t = Tag();
            // The role is created in group 1 with rolevalues as a comma list of action ids. An
            // empty string gives a role with no actions.
            var role = await admin.PostJson(U + "sys_adminroleAdd", ("name", "角色" + t), ("groupid", "1"), ("rolevalues", actionIds));
            Assert.Equal("添加成功", (string)role["message"]);
            long rid = Id("select id from sys_adminrole where name=@p0", "角色" + t);
            // Username, password, real name and email all embed the tag. The mobile is 139
            // followed by eight random digits, eleven digits in all.
            var added = await admin.PostJson(U + "sys_adminusersAdd", ("username", "u" + t), ("password", "Pass" + t), ("realname", "王" + t),
                ("email", t + "@example.com"), ("mobile", "139" + Random.Shared.Next(10000000, 99999999)), ("roles", rid.ToString()));
            Assert.Equal("添加成功", (string)added["msg"]);
            // Signs in on a client separate from admin, so the admin client keeps acting as the
            // super administrator.
            var client = TestSite.NewClient();
            Assert.Equal("success", (string)(await client.PostJson("/admin/account/login", ("accountName", "u" + t), ("password", "Pass" + t)))["state"]);
            // The uid is read from sys_users by username, since only the login reply's state is
            // checked.
            return (client, Id("select uid from sys_users where username=@p0", "u" + t));
        }

        [Fact]
        public async Task Admin_without_the_right_is_refused_and_with_it_passes_and_sees_only_his_menu()
        {
            var admin = await TestSite.AdminClient();
            // The role holds only action 106's neighbour 108, which the assertions below show
            // opens sys_companyList but not sys_menuList.
            var (client, uid) = await NewAdmin(admin, "108");
            var page = await client.GetStringAsync(U + "sys_companyList");
            Assert.Contains("<h2>单位管理</h2>", page);
            // The page loads a menu script named after the signed-in uid, for example
            // /js/admin/menu_57.js.
            Assert.Contains("/js/admin/menu_" + uid + ".js", page);
            Assert.Contains("没有权限", await client.GetStringAsync(U + "sys_menuList"));
            // Reads the generated menu file from disk, to prove it lists only pages that the
            // role's actions allow.
            string menu = File.ReadAllText(Core.FileHelper.GetMapPath("/js/admin/menu_" + uid + ".js"));
            Assert.Contains("sys_companyList", menu);
            Assert.DoesNotContain("sys_menuList", menu);
        }

        [Fact]
        public async Task Administrator_edit_answers_errors_with_an_error_code_and_a_mixed_case_password_can_be_changed()
        {
            var admin = await TestSite.AdminClient();
            // The new admin has no actions; it is needed here only as an account to edit, rename
            // and delete.
            var (_, uid) = await NewAdmin(admin, "");
            string name = (string)DbHelper.Scalar("select username from sys_users where uid=@p0", uid);
            // Adding a second account with an existing username is refused with 名称已经存在.
            var dup = await admin.PostJson(U + "sys_adminusersAdd", ("username", name), ("password", "x1234"), ("realname", "x"), ("email", "d@example.com"), ("mobile", "13700000000"));
            Assert.Equal("名称已经存在", (string)dup["msg"]);
            // An email of "bad" makes the edit fail with error code 100003 in the result field.
            // The same edit with a valid realname then succeeds.
            var bad = await admin.PostJson(U + "sys_adminusersEdit", ("uid", uid.ToString()), ("username", name), ("password", "000000000000"), ("admingid", "1"), ("email", "bad"));
            Assert.Equal(100003, (int)bad["result"]);
            var ok = await admin.PostJson(U + "sys_adminusersEdit", ("uid", uid.ToString()), ("username", name), ("password", "000000000000"), ("admingid", "1"), ("realname", "新名"));
            Assert.Equal(100000, (int)ok["statusCode"]);
            Assert.Contains("新名", await admin.GetStringAsync(U + "sys_adminusersInfo?uid=" + uid));

            // NewAdmin built the username as "u" + tag and the password as "Pass" + tag, so
            // dropping the first character recovers the password. For example, u1a2b3c4d gives
            // Pass1a2b3c4d.
            string old = "Pass" + name.Substring(1);
            // A confirmation that differs from the new password only in case is refused, so the
            // comparison is case-sensitive.
            Assert.Equal("密码输入不一致", (string)(await admin.PostJson(U + "sys_adminusersEditPass", ("uid", uid.ToString()), ("oldpass", old), ("newpass", "NewPw1"), ("passconfirm", "newpw1")))["msg"]);
            Assert.Equal("修改成功", (string)(await admin.PostJson(U + "sys_adminusersEditPass", ("uid", uid.ToString()), ("oldpass", old), ("newpass", "NewPw1"), ("passconfirm", "NewPw1")))["msg"]);
            // Signing in with NewPw1 on a fresh client proves that the mixed-case password was
            // stored as typed.
            Assert.Equal("success", (string)(await TestSite.NewClient().PostJson("/admin/account/login", ("accountName", name), ("password", "NewPw1")))["state"]);
            Assert.Equal("删除成功", (string)(await admin.PostJson(U + "sys_adminusersDel?uid=" + uid))["msg"]);
            // uid 1, the super administrator, cannot be deleted.
            Assert.Equal("超级管理员不能删除", (string)(await admin.PostJson(U + "sys_adminusersDel?uid=1"))["msg"]);
        }

        [Fact]
        public async Task Edit_action_keeps_only_the_groups_actions_and_links_back_to_its_own_page()
        {
            var admin = await TestSite.AdminClient();
            var (_, uid) = await NewAdmin(admin, "");
            string t = Tag();
            // The form is built from tuples so that the ActionList key can appear twice, which a
            // dictionary could not hold. The group gets actions 108 and 113.
            var form = new FormUrlEncodedContent(new[] { ("AdminGroupTitle", "组" + t), ("ActionList", "108"), ("ActionList", "113") }.Select(x => new KeyValuePair<string, string>(x.Item1, x.Item2)));
            Assert.Contains("管理员组添加成功", await (await admin.PostAsync(U + "sys_admingroupsAdd", form)).Content.ReadAsStringAsync());
            long gid = Id("select admingid from sys_admingroups where title=@p0", "组" + t);
            // Moves the new admin into that group directly in the database, so the edit below is
            // checked against the group's action list.
            DbHelper.Execute("update sys_users set admingid=@p0 where uid=@p1", gid, uid);
            // 999 is not among the group's actions 108 and 113, so it is dropped and the stored
            // list becomes "108,113", in posted order.
            var reply = await admin.PostJson(U + "sys_adminusersEditAction", ("uid", uid.ToString()), ("ActionList", "108,999,113"));
            Assert.Equal("更新完成", (string)reply["msg"]);
            // The returned url uses the capitalised route and the edited uid, pointing back to the
            // same edit page.
            Assert.Equal("/Admin/Authority/sys_adminusersEditAction?uid=" + uid, (string)reply["url"]);
            Assert.Equal("108,113", (string)DbHelper.Scalar("select actions from sys_users where uid=@p0", uid));
            // On uid 1's edit page, the back link leads to the administrator list.
            Assert.Contains("href=\"/Admin/Authority/sys_adminusersList\"", await admin.GetStringAsync(U + "sys_adminusersEditAction?uid=1"));
        }

        [Fact]
        public async Task Admin_groups_are_added_edited_turned_into_menus_and_deleted_but_built_in_ones_stay()
        {
            var admin = await TestSite.AdminClient();
            string t = Tag();
            // A dictionary is enough here because ActionList is sent once, with the single action
            // 108.
            var form = new FormUrlEncodedContent(new Dictionary<string, string> { ["AdminGroupTitle"] = "组" + t, ["ActionList"] = "108" });
            await admin.PostAsync(U + "sys_admingroupsAdd", form);
            // Posting the same title again is refused with 名称已经存在.
            Assert.Contains("名称已经存在", await (await admin.PostAsync(U + "sys_admingroupsAdd", new FormUrlEncodedContent(new Dictionary<string, string> { ["AdminGroupTitle"] = "组" + t }))).Content.ReadAsStringAsync());
            long gid = Id("select admingid from sys_admingroups where title=@p0", "组" + t);
            var edit = new FormUrlEncodedContent(new Dictionary<string, string> { ["AdminGroupTitle"] = "改" + t, ["ActionList"] = "113", ["adminGid"] = gid.ToString() });
            Assert.Contains("管理员组修改成功", await (await admin.PostAsync(U + "sys_admingroupsEdit", edit)).Content.ReadAsStringAsync());
            // This list takes its page action under "action", not "pageAction". With no keyword,
            // pageSize 100 widens the first page that is searched for the edited group.
            var list = await admin.PostJson(U + "sys_admingroupsList", ("action", "getpage"), ("pageSize", "100"));
            // The edit replaced both the title and the action list, from 108 to 113.
            Assert.Contains(list["data"], g => (string)g["title"] == "改" + t && (string)g["actionlist"] == "113");
            Assert.Equal("更新成功", (string)(await admin.PostJson(U + "sys_admingroupsUpdateMenu?adminGid=" + gid))["msg"]);
            // Updating the menu writes menu_group_{gid}.js, and with action 113 that file lists
            // sys_companydepartmentList.
            Assert.Contains("sys_companydepartmentList", File.ReadAllText(Core.FileHelper.GetMapPath("/js/admin/menu_group_" + gid + ".js")));
            // Groups 1 and 2 are built in: the edit page for 2 refuses, and so does deleting 1.
            Assert.Contains("内置管理员组不能修改", await admin.GetStringAsync(U + "sys_admingroupsEdit?adminGid=2"));
            Assert.Equal("内置管理员组不能删除", (string)(await admin.PostJson(U + "sys_admingroupsDel?adminGid=1"))["msg"]);
            Assert.Equal("管理员组删除成功", (string)(await admin.PostJson(U + "sys_admingroupsDel?adminGid=" + gid))["msg"]);
        }

        [Fact]
        public async Task User_is_placed_on_an_organisation_node_and_taken_off()
        {
            var admin = await TestSite.AdminClient();
            string t = Tag();
            // Any node type 1 at the top level serves; the random organizationid keeps it apart
            // from other runs.
            await admin.Post(U + "sys_companyorganizeAdd", ("type", "1"), ("organizationid", Random.Shared.Next(1000, 1000000).ToString()), ("title", "人员树" + t));
            long node = Id("select id from sys_companyorganize where title=@p0", "人员树" + t);
            // Places the super administrator, uid 1, on the new node.
            Assert.Equal("添加成功", (string)(await admin.PostJson(U + "sys_userorganizeAdd", ("organizeid", node.ToString()), ("uid", "1")))["message"]);
            // The keyword matches the node's title, so exactly one placement is listed: uid 1,
            // shown with nickname 超级管理员.
            var row = (await admin.PostJson(U + "sys_userorganizeList", ("pageAction", "getpage"), ("keyword", "人员树" + t)))["data"].Single();
            Assert.Equal("超级管理员", (string)row["nickname"]);
            // row["id"] is appended as the token's text to form the query string.
            Assert.Equal("删除成功", (string)(await admin.PostJson(U + "sys_userorganizeDel?id=" + row["id"]))["msg"]);
        }

        [Fact]
        public async Task Role_user_link_is_added_once_edited_and_deleted()
        {
            var admin = await TestSite.AdminClient();
            string t = Tag();
            // A role with only a name is enough to link users to.
            await admin.Post(U + "sys_adminroleAdd", ("name", "链" + t));
            string rid = Id("select id from sys_adminrole where name=@p0", "链" + t).ToString();
            Assert.Equal("添加成功", (string)(await admin.PostJson(U + "sys_adminroleuserAdd", ("uid", "1"), ("roleid", rid)))["message"]);
            // The same uid and roleid pair a second time is refused with 重复添加, so each pair is
            // stored once.
            Assert.Equal("重复添加", (string)(await admin.PostJson(U + "sys_adminroleuserAdd", ("uid", "1"), ("roleid", rid)))["message"]);
            long id = Id("select id from sys_adminroleuser where roleid=@p0", rid);
            // The edit keeps the pair and changes only sort, to 3; a statusCode of 100000 marks
            // success.
            Assert.Equal(100000, (int)(await admin.PostJson(U + "sys_adminroleuserEdit", ("id", id.ToString()), ("uid", "1"), ("roleid", rid), ("sort", "3")))["statusCode"]);
            Assert.Contains("链" + t, await admin.GetStringAsync(U + "sys_adminroleuserEdit?id=" + id));
            Assert.Equal("删除成功", (string)(await admin.PostJson(U + "sys_adminroleuserDel?id=" + id))["msg"]);
        }

        [Fact]
        public async Task Operate_logs_are_listed_by_keyword_and_deleted()
        {
            var admin = await TestSite.AdminClient();
            string t = Tag();
            // Adding an admin action writes an operate log, here 添加管理员动作, whose text includes the
            // tagged action name.
            await admin.Post(U + "sys_adminactionsAdd", ("title", "日志" + t), ("area", "admin"), ("controller", "x"), ("action", "y" + t), ("type", "2"));
            // Filters by the tag and by uid 1, the account that made the change, and expects
            // exactly that one log.
            var rows = (await admin.PostJson(U + "sys_adminoperatelogsList", ("pageAction", "getpage"), ("keyword", t), ("uid", "1")))["data"];
            Assert.Equal("添加管理员动作", (string)rows.Single()["operation"]);
            // A StartTime far in the future leaves nothing, which shows that the list honours the
            // time filter.
            Assert.Empty((await admin.PostJson(U + "sys_adminoperatelogsList", ("pageAction", "getpage"), ("keyword", t), ("StartTime", "2999-01-01")))["data"]);
            // The reply is not checked; the count below confirms the deletion in the database.
            await admin.Post(U + "sys_adminoperatelogsDel?logIdList=" + rows.Single()["id"]);
            // The log is matched by a description ending in "y" plus the tag; a count of 0 means
            // it is gone.
            Assert.Equal(0, Id("select count(*) from sys_adminoperatelogs where description like @p0", "%y" + t));
        }

        [Fact]
        public async Task Menu_with_children_cannot_be_deleted()
        {
            var admin = await TestSite.AdminClient();
            string t = Tag();
            // fatherid 0 makes a top-level menu.
            await admin.Post(U + "sys_menuAdd", ("name", "父" + t), ("fatherid", "0"), ("isshow", "1"));
            long father = Id("select id from sys_menu where name=@p0", "父" + t);
            await admin.Post(U + "sys_menuAdd", ("name", "子" + t), ("fatherid", father.ToString()), ("adress", "/admin/x/y"), ("isshow", "1"));
            long child = Id("select id from sys_menu where name=@p0", "子" + t);
            // The child of a top-level menu is stored with levelcount 1.
            Assert.Equal(1, Id("select levelcount from sys_menu where id=@p0", child));
            Assert.Equal("请先删除子项", (string)(await admin.PostJson(U + "sys_menuDel?id=" + father))["message"]);
            // A batch delete through listitem is refused too, because the father in the list still
            // has a child.
            Assert.Equal("请先删除子项", (string)(await admin.PostJson(U + "sys_menuDel", ("listitem", father + "," + child)))["message"]);
            // The editisshow action changes only isshow, here to 0. The full edit that follows
            // renames the child and sets isshow back to 1.
            await admin.Post(U + "sys_menuEdit", ("action", "editisshow"), ("id", child.ToString()), ("isshow", "0"));
            await admin.Post(U + "sys_menuEdit", ("id", child.ToString()), ("name", "改" + t), ("fatherid", father.ToString()), ("isshow", "1"));
            var data = (await admin.PostJson(U + "sys_menuList", ("action", "getdata")))["data"];
            Assert.Contains(data, m => (string)m["name"] == "改" + t && (int)m["isshow"] == 1);
            // Deleting the child first removes the obstacle, so the father's delete then succeeds.
            Assert.Equal("删除成功", (string)(await admin.PostJson(U + "sys_menuDel?id=" + child))["message"]);
            Assert.Equal("删除成功", (string)(await admin.PostJson(U + "sys_menuDel?id=" + father))["message"]);
        }

        [Fact]
        public async Task Admin_action_with_children_cannot_be_deleted_and_edit_is_logged_as_an_edit()
        {
            var admin = await TestSite.AdminClient();
            string t = Tag();
            // A directory entry with no area, controller or action, placed under parent 100.
            await admin.Post(U + "sys_adminactionsAdd", ("title", "目录" + t), ("parentid", "100"));
            long dir = Id("select adminaid from sys_adminactions where title=@p0", "目录" + t);
            Assert.Equal("添加成功", (string)(await admin.PostJson(U + "sys_adminactionsAdd", ("title", "动作" + t), ("area", "Admin"), ("controller", "Z"), ("action", "A" + t), ("parentid", dir.ToString()), ("type", "2")))["msg"]);
            // The same area, controller and action differing only in letter case, Admin/Z/A+t
            // against admin/z/a+t, is refused as a duplicate.
            Assert.Equal("添加重复", (string)(await admin.PostJson(U + "sys_adminactionsAdd", ("title", "又" + t), ("area", "admin"), ("controller", "z"), ("action", "a" + t), ("type", "2")))["msg"]);
            // The action under the new directory is stored at grade 3.
            Assert.Equal(3, Id("select grade from sys_adminactions where title=@p0", "动作" + t));
            Assert.Equal("请先删除子项", (string)(await admin.PostJson(U + "sys_adminactionsDel?Adminaid=" + dir))["msg"]);
            Assert.Equal("请先删除子项", (string)(await admin.PostJson(U + "sys_adminactionsDel", ("listitem", dir.ToString())))["msg"]);
            // Editing an unknown adminaid answers code 100005.
            Assert.Equal(100005, (int)(await admin.PostJson(U + "sys_adminactionsEdit", ("adminaid", "99999"), ("title", "x")))["code"]);
            await admin.Post(U + "sys_adminactionsEdit", ("adminaid", dir.ToString()), ("title", "目录改" + t), ("parentid", "100"));
            // The newest operate log, taken as the highest id, must name the edit, not an add.
            Assert.Equal("编辑管理员动作", (string)DbHelper.Scalar("select operation from sys_adminoperatelogs order by id desc limit 1"));
            Assert.Contains("不存在", await admin.GetStringAsync(U + "sys_adminactionsEdit?Adminaid=99999"));
            long act = Id("select adminaid from sys_adminactions where title=@p0", "动作" + t);
            // The child action goes first; afterwards the directory has no children and can be
            // deleted.
            Assert.Equal("删除成功", (string)(await admin.PostJson(U + "sys_adminactionsDel?Adminaid=" + act))["msg"]);
            Assert.Equal("删除成功", (string)(await admin.PostJson(U + "sys_adminactionsDel?Adminaid=" + dir))["msg"]);
        }

        [Fact]
        public async Task Role_edit_replaces_its_actions_and_skips_unknown_ones()
        {
            var admin = await TestSite.AdminClient();
            string t = Tag();
            // 99999 matches no action and is dropped, so the info page shows only 108,109.
            await admin.Post(U + "sys_adminroleAdd", ("name", "角" + t), ("rolevalues", "108,109,99999"));
            long rid = Id("select id from sys_adminrole where name=@p0", "角" + t);
            Assert.Contains(">108,109<", await admin.GetStringAsync(U + "sys_adminroleInfo?id=" + rid));
            // The edit replaces the whole set with 109 and 113. The unknown 99998 is dropped
            // again, and 108 is removed.
            var reply = await admin.PostJson(U + "sys_adminroleEdit", ("id", rid.ToString()), ("name", "角" + t), ("rolevalues", "109,113,99998"));
            Assert.Equal(100000, (int)reply["statusCode"]);
            Assert.Contains(">109,113<", await admin.GetStringAsync(U + "sys_adminroleInfo?id=" + rid));
            Assert.Equal("删除成功", (string)(await admin.PostJson(U + "sys_adminroleDel?id=" + rid))["msg"]);
            // Deleting the role also removes all of its sys_adminroleaction rows.
            Assert.Equal(0, Id("select count(*) from sys_adminroleaction where roleid=@p0", rid));
        }

        [Fact]
        public async Task Member_is_added_listed_edited_and_deleted()
        {
            var admin = await TestSite.AdminClient();
            string t = Tag();
            // userrid 3 is the rank that the list shows as 普通会员.
            Assert.Equal("添加成功", (string)(await admin.PostJson(U + "sys_usersAdd", ("username", "m" + t), ("nickname", "会员" + t), ("userrid", "3")))["msg"]);
            Assert.Equal("不能为空", (string)(await admin.PostJson(U + "sys_usersAdd", ("nickname", "x")))["msg"]);
            var row = (await admin.PostJson(U + "sys_usersList", ("pageAction", "getpage"), ("keyword", t), ("userrid", "3")))["data"].Single();
            Assert.Equal("普通会员", (string)row["ranktitle"]);
            string uid = (string)row["uid"];
            // Posting an existing member's uid to the add action fails with 添加失败 instead of
            // creating or overwriting a member.
            Assert.Equal("添加失败", (string)(await admin.PostJson(U + "sys_usersAdd", ("uid", uid), ("username", "again" + t)))["msg"]);
            // companyid is set directly to 42; the edit below does not post companyid, and the
            // value must survive it.
            DbHelper.Execute("update sys_users set companyid=42 where uid=@p0", long.Parse(uid));
            await admin.Post(U + "sys_usersEdit", ("uid", uid), ("username", "m" + t), ("nickname", "改" + t), ("userrid", "4"));
            Assert.Contains("改" + t, await admin.GetStringAsync(U + "sys_usersInfo?uid=" + uid));
            Assert.Equal(42, Id("select companyid from sys_users where uid=@p0", long.Parse(uid)));
            Assert.Equal("删除成功", (string)(await admin.PostJson(U + "sys_usersDel?uid=" + uid))["msg"]);
        }

        [Fact]
        public async Task Ranks_are_added_imported_edited_and_deleted()
        {
            var admin = await TestSite.AdminClient();
            string t = Tag();
            Assert.Equal("添加成功", (string)(await admin.PostJson(U + "sys_userranksAdd", ("title", "银" + t), ("creditslower", "5"), ("moneybuy", "9.5")))["msg"]);
            // One data row of eleven values: the second is the title, and the sixth, 20, is
            // checked below as creditsupper.
            string file = Excel(new object[] { 0, "金" + t, "", "", 10, 20, 0, 0, 0, 0, 0 });
            // The import is given the site path that Excel returned; code 100000 marks success.
            Assert.Equal(100000, (int)(await admin.PostJson(U + "sys_userranksAdd", ("pageAction", "fileImport"), ("fileimport_value", file)))["code"]);
            // The sheet is removed straight after the import, so test files do not pile up in the
            // upload folder.
            File.Delete(Core.FileHelper.GetMapPath(file));
            long id = Id("select id from sys_userranks where title=@p0", "金" + t);
            Assert.InRange(id, 5, int.MaxValue);
            Assert.Equal(20, Id("select creditsupper from sys_userranks where id=@p0", id));
            await admin.Post(U + "sys_userranksEdit", ("id", id.ToString()), ("title", "铂" + t));
            var rows = (await admin.PostJson(U + "sys_userranksList", ("pageAction", "getpage"), ("keyword", t)))["data"];
            // The keyword matches both the rank 银 added above and the imported rank, now renamed
            // 铂.
            Assert.Equal(2, rows.Count());
            Assert.Contains(rows, r => (string)r["title"] == "铂" + t);
            Assert.Equal("删除成功", (string)(await admin.PostJson(U + "sys_userranksDel?id=" + id))["msg"]);
        }
    }
}
