/*
 * Drives the basic data actions under /admin/basic/ over HTTP with a signed-in admin client:
 * positions, professionals, industries, dictionary entries, units and unit conversions. Each value
 * carries a random suffix from Unique, so keyword lists return only the current test's rows. The
 * List helper posts a paged keyword query, checks the status, and returns the rows. The same
 * helper reads the pickers by passing other pageAction values, which shows which rows a picker
 * offers as parent, type or unit. The import test writes an Excel sheet into the upload folder and
 * removes it in a finally block.
 */
using Newtonsoft.Json.Linq;
using NPOI.XSSF.UserModel;
using Xunit;

namespace Ralvovo.Web.Tests
{
    public class AdminBasicTests
    {
        /// <summary>
        /// Route prefix; action names are appended straight to it.
        /// </summary>
        private const string Basic = "/admin/basic/";

        /// <summary>
        /// Appends the first eight hex characters of a new GUID, for example "P3f9a0c1e", so names
        /// don't match rows from other tests or runs.
        /// </summary>
        private static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>
        /// The rows of a list or picker POST filtered by keyword.
        /// </summary>
        private static async Task<JArray> List(HttpClient client, string action, string keyword, string pageAction = "getpage")
        {
            // Asks for page 1 with up to 20 rows, filtered by keyword. pageAction chooses between
            // the list itself and a picker such as getfatheridpage.
            var reply = await client.PostJson(Basic + action, ("pageAction", pageAction), ("pageIndex", "1"), ("pageSize", "20"), ("keyword", keyword));
            // Checking status 100000 here makes a failing list request fail at this point, not at
            // a later row count.
            Assert.Equal(100000, (int)reply["status"]);
            return (JArray)reply["list"];
        }

        [Fact]
        public async Task Position_is_added_listed_shown_edited_and_deleted()
        {
            var client = await TestSite.AdminClient();
            string sn = Unique("P");
            var added = await client.PostJson(Basic + "basic_positionAdd", ("sn", sn), ("title", "工程师"), ("subtitle", "研发"), ("sort", "3"));
            Assert.Equal("添加成功", (string)added["msg"]);
            // Assert.Single returns the only row and fails if the keyword matched none or several.
            var row = Assert.Single(await List(client, "basic_positionList", sn));
            long id = (long)row["id"];

            Assert.Contains("工程师", await client.GetStringAsync(Basic + "basic_positionInfo?id=" + id));
            // The edit form must come prefilled with the stored serial.
            Assert.Contains("value=\"" + sn + "\"", await client.GetStringAsync(Basic + "basic_positionEdit?id=" + id));
            var edited = await client.PostJson(Basic + "basic_positionEdit", ("id", id.ToString()), ("sn", sn), ("title", "高级工程师"), ("subtitle", ""), ("sort", "1"));
            Assert.Equal(100000, (int)edited["statusCode"]);
            // The list shows the new title, so the edit changed the stored row and not only the
            // reply.
            Assert.Equal("高级工程师", (string)Assert.Single(await List(client, "basic_positionList", sn))["title"]);

            // A GET, or a post without the admin page's token (as from another site), deletes nothing.
            Assert.NotEqual(System.Net.HttpStatusCode.OK, (await client.GetAsync(Basic + "basic_positionDel?id=" + id)).StatusCode);
            Assert.Equal(System.Net.HttpStatusCode.BadRequest, (await (await TestSite.AdminClient(false)).PostAsync(Basic + "basic_positionDel?id=" + id, null)).StatusCode);
            // The row is still there after both refused attempts.
            Assert.Single(await List(client, "basic_positionList", sn));
            Assert.Equal("删除成功", (string)(await client.PostJson(Basic + "basic_positionDel?id=" + id))["msg"]);
            Assert.Empty(await List(client, "basic_positionList", sn));
        }

        [Fact]
        public async Task Professional_is_added_listed_shown_and_deleted()
        {
            var client = await TestSite.AdminClient();
            string sn = Unique("Z");
            await client.Post(Basic + "basic_professionalAdd", ("sn", sn), ("title", "会计学"), ("subtitle", ""), ("sort", "0"));
            long id = (long)Assert.Single(await List(client, "basic_professionalList", sn))["id"];
            Assert.Contains("会计学", await client.GetStringAsync(Basic + "basic_professionalInfo?id=" + id));
            Assert.Equal("删除成功", (string)(await client.PostJson(Basic + "basic_professionalDel?id=" + id))["msg"]);
        }

        [Fact]
        public async Task Industry_child_gets_a_code_and_its_parent_while_the_picker_lists_top_level_only()
        {
            var client = await TestSite.AdminClient();
            string top = Unique("行业"), child = Unique("子行业");
            await client.Post(Basic + "basic_industryAdd", ("fatherid", "0"), ("title", top), ("subtitle", ""), ("listimg", ""), ("sort", "0"));
            // A top-level industry is offered by the getfatheridpage picker, which is how its id
            // is found.
            long topId = (long)Assert.Single(await List(client, "basic_industryAdd", top, "getfatheridpage"))["id"];
            await client.Post(Basic + "basic_industryAdd", ("fatherid", topId.ToString()), ("title", child), ("subtitle", ""), ("listimg", ""), ("sort", "0"));

            // The picker lists top-level industries only, so the child does not appear as a
            // possible parent.
            Assert.Empty(await List(client, "basic_industryEdit", child, "getfatheridpage"));
            var row = Assert.Single(await List(client, "basic_industryList", child));
            Assert.Equal(top, (string)row["fathertitle"]);
            // The child was added without sn and gets an HY-prefixed code.
            Assert.StartsWith("HY", (string)row["sn"]);
            Assert.Contains(top, await client.GetStringAsync(Basic + "basic_industryEdit?id=" + row["id"]));

            // Setting fatherid to 0 makes the child a top-level industry, so its fathertitle
            // becomes empty.
            await client.Post(Basic + "basic_industryEdit", ("id", (string)row["id"]), ("fatherid", "0"), ("title", child), ("subtitle", "改"), ("listimg", ""), ("sort", "2"));
            Assert.Equal("", (string)Assert.Single(await List(client, "basic_industryList", child))["fathertitle"]);
            Assert.Equal("删除成功", (string)(await client.PostJson(Basic + "basic_industryDel?id=" + row["id"]))["msg"]);
        }

        [Fact]
        public async Task Dictionary_entry_belongs_to_a_type_chosen_in_the_picker()
        {
            var client = await TestSite.AdminClient();
            string type = Unique("性别"), entry = Unique("男");
            // The fileImport view of the add page carries the upload field fileimport_value.
            Assert.Contains("name=\"fileimport_value\"", await client.GetStringAsync(Basic + "basic_dictionaryAdd?viewAction=fileImport"));
            // The type-add view fixes belongid to 0, which marks a dictionary type, not an entry.
            Assert.Contains("name=\"belongid\" value=\"0\"", await client.GetStringAsync(Basic + "basic_dictionaryAdd?viewAction=dictionaryTypeAdd"));
            await client.Post(Basic + "basic_dictionaryAdd", ("name", type), ("belongid", "0"));
            // Types, with belongid 0, appear in the getbelongidpage picker.
            long typeId = (long)Assert.Single(await List(client, "basic_dictionaryAdd", type, "getbelongidpage"))["id"];
            await client.Post(Basic + "basic_dictionaryAdd", ("name", entry), ("belongid", typeId.ToString()), ("labelname", "男"), ("labelvalue", "1"), ("sort", "1"));

            // The entry belongs to a type, so the picker leaves it out.
            Assert.Empty(await List(client, "basic_dictionaryAdd", entry, "getbelongidpage"));
            var row = Assert.Single(await List(client, "basic_dictionaryList", entry));
            Assert.Equal(type, (string)row["belongname"]);
            // The edit changes only labelvalue, to M; the info page then shows it in its own table
            // cell.
            var edited = await client.PostJson(Basic + "basic_dictionaryEdit", ("id", (string)row["id"]), ("name", entry), ("belongid", typeId.ToString()), ("labelvalue", "M"));
            Assert.Equal(100000, (int)edited["statusCode"]);
            Assert.Contains("<td>M</td>", await client.GetStringAsync(Basic + "basic_dictionaryInfo?id=" + row["id"]));
            Assert.Equal("删除成功", (string)(await client.PostJson(Basic + "basic_dictionaryDel?id=" + row["id"]))["msg"]);
        }

        [Fact]
        public async Task Unit_is_added_edited_shown_and_deleted()
        {
            var client = await TestSite.AdminClient();
            string name = Unique("千克");
            await client.Post(Basic + "basic_unitAdd", ("name", name), ("sort", "1"));
            long id = (long)Assert.Single(await List(client, "basic_unitList", name))["id"];
            await client.Post(Basic + "basic_unitEdit", ("id", id.ToString()), ("name", name + "x"), ("sort", "2"));
            Assert.Contains(name + "x", await client.GetStringAsync(Basic + "basic_unitInfo?id=" + id));
            Assert.Equal("删除成功", (string)(await client.PostJson(Basic + "basic_unitDel?id=" + id))["msg"]);
            // Once the unit is deleted, a POST to the info action answers in JSON with 信息不存在.
            Assert.Equal("信息不存在", (string)(await client.PostJson(Basic + "basic_unitInfo?id=" + id))["msg"]);
        }

        [Fact]
        public async Task Empty_unit_name_is_refused()
        {
            var client = await TestSite.AdminClient();
            var reply = await client.PostJson(Basic + "basic_unitAdd", ("name", ""), ("sort", "1"));
            // An empty name yields status 100002 and 不能为空.
            Assert.Equal(100002, (int)reply["status"]);
            Assert.Equal("不能为空", (string)reply["msg"]);
        }

        private static async Task<long[]> AddUnits(HttpClient client, params string[] names)
        {
            // Adds the units one after another, before any lookup runs.
            foreach (var name in names) await client.Post(Basic + "basic_unitAdd", ("name", name), ("sort", "0"));
            // The lookups run concurrently, but Task.WhenAll returns results in the order of
            // names, so ids[0] belongs to names[0].
            return await Task.WhenAll(names.Select(async n => (long)Assert.Single(await List(client, "basic_unittransformAdd", n, "getunitidpage"))["id"]));
        }

        [Fact]
        public async Task Unit_conversion_names_its_two_units()
        {
            var client = await TestSite.AdminClient();
            string kg = Unique("kg"), g = Unique("g");
            var ids = await AddUnits(client, kg, g);
            // The new unit g is offered by the tounitid picker.
            Assert.Single(await List(client, "basic_unittransformEdit", g, "gettounitidpage"));
            // The conversion reads: one kg unit equals 1000 g units.
            await client.Post(Basic + "basic_unittransformAdd", ("unitid", ids[0].ToString()), ("tounitid", ids[1].ToString()), ("multiple", "1000"), ("sort", "0"));
            var row = Assert.Single(await List(client, "basic_unittransformList", kg));
            Assert.Equal(g, (string)row["tounitname"]);

            // The same pair with multiple 0.001 must show up unchanged on the info page.
            await client.Post(Basic + "basic_unittransformEdit", ("id", (string)row["id"]), ("unitid", ids[0].ToString()), ("tounitid", ids[1].ToString()), ("multiple", "0.001"), ("sort", "0"));
            var info = await client.GetStringAsync(Basic + "basic_unittransformInfo?id=" + row["id"]);
            Assert.Contains(kg, info);
            Assert.Contains("0.001", info);
            Assert.Equal("删除成功", (string)(await client.PostJson(Basic + "basic_unittransformDel?id=" + row["id"]))["msg"]);
        }

        [Fact]
        public async Task Unit_conversions_are_imported_from_an_excel_sheet_on_the_site()
        {
            var client = await TestSite.AdminClient();
            string t = Unique("t"), kg = Unique("kg");
            var ids = await AddUnits(client, t, kg);
            // A random file in an upload subfolder, so concurrent runs never share a sheet.
            string site = "/upload/test/" + Unique("import") + ".xlsx";
            var workbook = new XSSFWorkbook();
            var sheet = workbook.CreateSheet("Sheet1");
            // A header row, then one data row of four columns: unit id, target unit id, multiple
            // and sort.
            string[][] cells = { new[] { "单位ID", "换算单位ID", "倍数", "排序" }, new[] { ids[0].ToString(), ids[1].ToString(), "1000", "5" } };
            for (int r = 0; r < cells.Length; r++)
                for (int c = 0; c < 4; c++) (sheet.GetRow(r) ?? sheet.CreateRow(r)).CreateCell(c).SetCellValue(cells[r][c]);
            string path = Core.FileHelper.GetMapPath(site);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (var file = File.Create(path)) workbook.Write(file);
            try
            {
                // A path with no file behind it is answered with status 100006.
                var missing = await client.PostJson(Basic + "basic_unittransformAdd", ("pageAction", "fileImport"), ("fileimport_value", site + ".none"));
                Assert.Equal(100006, (int)missing["status"]);
                var reply = await client.PostJson(Basic + "basic_unittransformAdd", ("pageAction", "fileImport"), ("fileimport_value", site));
                Assert.Equal(100000, (int)reply["status"]);
                var row = Assert.Single(await List(client, "basic_unittransformList", t));
                Assert.Equal(kg, (string)row["tounitname"]);
                // The text cell "1000" is stored as the decimal multiple 1000.
                Assert.Equal(1000m, (decimal)row["multiple"]);
            }
            finally
            {
                // Runs even when an assertion fails, so the sheet never stays in the upload
                // folder.
                File.Delete(path);
            }
        }
    }
}
