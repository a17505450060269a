/*
 * Exercises the admin content-tree screens and the public content API together over HTTP, checking
 * replies as JSON or page text and counting stored rows with DbHelper. Each test first builds its
 * own column under the seeded system column with AddColumn, and usually adds one or more custom
 * fields to it with AddField or AddFieldNoGroup. It then saves content through the admin form or
 * the API and reads it back. Each column gets a distinct name because AddColumn finds the new
 * column again by name.
 */
using Newtonsoft.Json.Linq;
using Ralvovo.Factory;
using Xunit;

namespace Ralvovo.Web.Tests
{
    /// <summary>
    /// Admin/Cms (the content tree, custom fields, field groups) and Api/Cms (content add, read, counters).
    /// </summary>
    public class CmsTests
    {
        private const string SystemColumn = "600";

        // Adds a column under the seeded system column through the admin form and returns its id.
        private static async Task<string> AddColumn(HttpClient admin, string name)
        {
            // The form takes no reply id, so the new column is looked up again in the child-column
            // page of the system column. Type 1 is what this file posts when it creates a column,
            // and type 0 when it creates an item.
            var reply = await admin.PostJson("/admin/cms/cms_contentAdd", ("type", "1"), ("fatherid", SystemColumn), ("name", name), ("issystem", "1"), ("language", "100"));
            Assert.Equal(100000, (int)reply["statusCode"]);
            var columns = await admin.PostJson("/admin/cms/cms_contentList?pageAction=getcolumnpage", ("fatherid", SystemColumn));
            // Single throws if two children of the system column share the name, so every test
            // must pass a name no other test uses.
            return (string)columns["data"].Single(c => (string)c["name"] == name)["id"];
        }

        /// <summary>
        /// Adds a field to the column and returns its id. Only one field may exist on the column at
        /// that point, because the id is taken with Single() over the column's field list.
        /// </summary>
        private static async Task<string> AddField(HttpClient admin, string column, string name)
        {
            // The notes and isdisplay values are sent with every field added here. Fields that
            // must stay out of a group or a display setting use AddFieldNoGroup instead.
            var reply = await admin.PostJson("/admin/cms/cms_fieldAdd", ("contentid", column), ("name", name), ("notes", "作者"), ("isdisplay", "1"));
            Assert.Equal("添加成功", (string)reply["msg"]);
            var fields = await admin.PostJson("/admin/cms/cms_fieldList?pageAction=getpage", ("contentid", column));
            return (string)fields["data"].Single()["id"];
        }

        [Fact]
        public async Task Admin_adds_column_field_and_content_and_the_api_reads_the_value_back()
        {
            var admin = await TestSite.AdminClient();
            string column = await AddColumn(admin, "新闻栏目A");
            await AddField(admin, column, "author");
            // The add form for items under the column must render an input named after the new
            // field, so the field list feeds the form.
            Assert.Contains("name=\"author\"", await admin.GetStringAsync("/admin/cms/cms_contentAdd?fatherid=" + column));

            // Custom field values travel as ordinary form keys named after the field, next to the
            // fixed keys such as name and fatherid.
            var add = await admin.PostJson("/admin/cms/cms_contentAdd", ("type", "0"), ("fatherid", column), ("name", "第一篇"), ("author", "张三"));
            Assert.Equal("添加成功", (string)add["msg"]);
            // The list of the system column covers the columns below it.
            var page = await admin.PostJson("/admin/cms/cms_contentList?pageAction=getcontentpage", ("fatherid", SystemColumn), ("keyword", "第一篇"));
            // The keyword filter narrows the system column's list to this one item, even though
            // the item sits a level below it.
            Assert.Equal(1, (int)page["count"]);
            string id = (string)page["data"][0]["id"];
            Assert.Contains("张三", await admin.GetStringAsync("/admin/cms/cms_contentInfo?id=" + id));
            // One field and one item give exactly one value row, and that row is stored against
            // the item's column.
            Assert.Equal(1, DbHelper.Count("cms_fieldvalue", "columnid=@p0", column));

            // Under a locked column the add form shows the fields of the column above it, and those are saved.
            await admin.PostJson("/admin/cms/cms_contentAdd", ("type", "1"), ("fatherid", column), ("name", "锁定栏目A"), ("islock", "1"));
            // The locked column is the only child of the new column, so index 0 of its column page
            // is it.
            string locked = (string)(await admin.PostJson("/admin/cms/cms_contentList?pageAction=getcolumnpage", ("fatherid", column)))["data"][0]["id"];
            Assert.Contains("name=\"author\"", await admin.GetStringAsync("/admin/cms/cms_contentAdd?fatherid=" + locked));
            await admin.PostJson("/admin/cms/cms_contentAdd", ("type", "0"), ("fatherid", locked), ("name", "锁定篇"), ("author", "李四"));
            string lockedItem = (string)(await admin.PostJson("/admin/cms/cms_contentList?pageAction=getcontentpage", ("fatherid", locked)))["data"][0]["id"];
            // A fresh client without the admin session reads the item, so ContentGetById answers
            // callers who are not logged in. The field value comes back under item, keyed by field
            // name.
            Assert.Equal("李四", (string)(await TestSite.NewClient().PostJson("/api/cms/ContentGetById", ("id", lockedItem)))["item"]["author"]);
            Assert.Contains("李四", await admin.GetStringAsync("/admin/cms/cms_contentEdit?id=" + lockedItem));

            // The API answer splits into model, which holds the item's own columns such as name
            // and counters, and item, which holds its custom field values.
            var api = TestSite.NewClient();
            var read = await api.PostJson("/api/cms/ContentGetById", ("id", id));
            Assert.Equal(100000, (int)read["statusCode"]);
            Assert.Equal("张三", (string)read["item"]["author"]);
            Assert.Equal("第一篇", (string)read["model"]["name"]);

            // The reply text is compared exactly as the API returns it.
            Assert.Equal("sucess", (string)(await api.PostJson("/api/cms/ContentViewcountAddOne", ("contentid", id)))["msg"]);
            await api.PostJson("/api/cms/ContentLikecountAddOne", ("contentid", id));
            var after = await api.PostJson("/api/cms/ContentGetById", ("id", id));
            // One view call and one like call each raise their own counter from 0 to 1, and
            // neither changes the other.
            Assert.Equal(1, (int)after["model"]["viewcount"]);
            Assert.Equal(1, (int)after["model"]["likecount"]);
        }

        [Fact]
        public async Task Admin_edits_the_field_value_and_deletes_the_item_with_its_values()
        {
            var admin = await TestSite.AdminClient();
            string column = await AddColumn(admin, "新闻栏目B");
            await AddField(admin, column, "source");
            await admin.PostJson("/admin/cms/cms_contentAdd", ("type", "0"), ("fatherid", column), ("name", "待编辑"), ("source", "旧来源"));
            var page = await admin.PostJson("/admin/cms/cms_contentList?pageAction=getcontentpage", ("fatherid", column));
            string id = (string)page["data"][0]["id"];
            // A field added after the item: its first value is saved by the edit.
            await AddFieldNoGroup(admin, column, "editor");

            // The edit posts a value for a field that has no stored row yet. Reading it back
            // proves that the edit inserts missing values as well as updating existing ones.
            var edit = await admin.PostJson("/admin/cms/cms_contentEdit", ("id", id), ("name", "已编辑"), ("refreshtime", "2026-02-01 10:00:00"), ("source", "新来源"), ("editor", "王五"));
            Assert.Equal("编辑成功", (string)edit["msg"]);
            var read = await TestSite.NewClient().PostJson("/api/cms/ContentGetById", ("id", id));
            Assert.Equal("新来源", (string)read["item"]["source"]);
            Assert.Equal("王五", (string)read["item"]["editor"]);
            Assert.Equal("已编辑", (string)read["model"]["name"]);

            // The item id goes in the query string rather than the form. After the delete,
            // ContentGetById answers with the not-found message.
            Assert.Equal("删除成功", (string)(await admin.PostJson("/admin/cms/cms_contentDel?id=" + id))["msg"]);
            Assert.Equal("信息不存在", (string)(await TestSite.NewClient().PostJson("/api/cms/ContentGetById", ("id", id)))["msg"]);
        }

        [Fact]
        public async Task Api_adds_content_under_a_system_column_only()
        {
            var admin = await TestSite.AdminClient();
            string column = await AddColumn(admin, "接口栏目");
            await AddField(admin, column, "price");
            var api = TestSite.NewClient();
            // The API takes the parent column from the query string and the field values from the
            // form body.
            var add = await api.PostJson("/api/cms/ContentAdd?fatherid=" + column, ("name", "接口内容"), ("price", "9.5"));
            Assert.Equal(100000, (int)add["statusCode"]);

            var page = await admin.PostJson("/admin/cms/cms_contentList?pageAction=getcontentpage", ("fatherid", column));
            var read = await api.PostJson("/api/cms/ContentGetById", ("id", (string)page["data"][0]["id"]));
            Assert.Equal("9.5", (string)read["item"]["price"]);
            // The stored language matches the value 100 that AddColumn posted for the column,
            // although this request sends no language.
            Assert.Equal(100, (int)read["model"]["language"]);

            // A content item is no system column.
            var refused = await api.PostJson("/api/cms/ContentAdd?fatherid=" + (string)page["data"][0]["id"], ("name", "x"));
            Assert.Equal("信息不合法", (string)refused["msg"]);
        }

        [Fact]
        public async Task Missing_ids_answer_the_failure_reply()
        {
            var api = TestSite.NewClient();
            var read = await api.PostJson("/api/cms/ContentGetById", ("id", "987654321"));
            Assert.Equal(100002, (int)read["statusCode"]);
            Assert.Equal("信息不存在", (string)read["msg"]);
            // The counter endpoints answer an unknown id through the msg text, not through an
            // exception.
            Assert.Equal("erro", (string)(await api.PostJson("/api/cms/ContentBadcommentcountAddOne", ("contentid", "987654321")))["msg"]);
            // A ContentAdd with no fatherid and no body is rejected before any lookup happens.
            Assert.Equal("参数错误", (string)(await api.PostJson("/api/cms/ContentAdd"))["msg"]);

            var admin = await TestSite.AdminClient();
            Assert.Contains("栏目不存在", await admin.GetStringAsync("/admin/cms/cms_contentAdd?fatherid=987654321"));
            Assert.Equal("请选择栏目", (string)(await admin.PostJson("/admin/cms/cms_contentList?pageAction=getcontentpage"))["msg"]);
            // An unknown pageAction gets the statusCode 100001, not one of the message replies
            // checked above.
            Assert.Equal(100001, (int)(await admin.PostJson("/admin/cms/cms_contentList?pageAction=nothing"))["statusCode"]);
        }

        [Fact]
        public async Task Admin_manages_field_groups_and_groups_fields()
        {
            var admin = await TestSite.AdminClient();
            string column = await AddColumn(admin, "分组栏目");
            Assert.Equal("添加成功", (string)(await admin.PostJson("/admin/cms/cms_fieldgroupAdd", ("name", "基本信息组"), ("contentid", column), ("sort", "1")))["msg"]);
            // The group list is filtered only by keyword, so the group name must be unique across
            // all columns for Single to hold.
            var groups = await admin.PostJson("/admin/cms/cms_fieldgroupList?pageAction=getpage", ("keyword", "基本信息组"));
            string group = (string)groups["data"].Single()["id"];
            // The field add form for the column offers the new group as a choice.
            Assert.Contains("基本信息组", await admin.GetStringAsync("/admin/cms/cms_fieldAdd?contentid=" + column));

            // This field is posted straight to the endpoint because AddField would fail on
            // Single() once the column has a second field.
            await admin.PostJson("/admin/cms/cms_fieldAdd", ("contentid", column), ("fieldgroupid", group), ("name", "isbn"));
            await AddFieldNoGroup(admin, column, "pages");
            // The Api takes the fields of the posted group only.
            await TestSite.NewClient().PostJson("/api/cms/ContentAdd?fatherid=" + column, ("name", "书"), ("fieldgroupid", group), ("isbn", "978"), ("pages", "300"));
            var page = await admin.PostJson("/admin/cms/cms_contentList?pageAction=getcontentpage", ("fatherid", column));
            // ContentGetById is read as a JObject so that an absent key comes back as null instead
            // of throwing.
            var item = (JObject)(await TestSite.NewClient().PostJson("/api/cms/ContentGetById", ("id", (string)page["data"][0]["id"])))["item"];
            Assert.Equal("978", (string)item["isbn"]);
            // pages was posted but belongs to no group, so with fieldgroupid set the API stores no
            // value for it.
            Assert.Null(item["pages"]);

            // Renaming a group needs its column posted again along with the new name.
            Assert.Equal("编辑成功", (string)(await admin.PostJson("/admin/cms/cms_fieldgroupEdit", ("id", group), ("name", "改名组"), ("contentid", column)))["msg"]);
            Assert.Contains("改名组", await admin.GetStringAsync("/admin/cms/cms_fieldgroupInfo?id=" + group));
            Assert.Equal("删除成功", (string)(await admin.PostJson("/admin/cms/cms_fieldgroupDel?id=" + group))["msg"]);
        }

        /// <summary>
        /// Adds a field without a group, notes or display flag, and checks only the reply message.
        /// It is needed wherever the column already has a field, because AddField's Single() lookup
        /// would fail there.
        /// </summary>
        private static async Task AddFieldNoGroup(HttpClient admin, string column, string name) =>
            Assert.Equal("添加成功", (string)(await admin.PostJson("/admin/cms/cms_fieldAdd", ("contentid", column), ("name", name)))["msg"]);

        [Fact]
        public async Task Admin_edits_and_deletes_a_field()
        {
            var admin = await TestSite.AdminClient();
            string column = await AddColumn(admin, "字段栏目");
            string field = await AddField(admin, column, "color");
            // The edit form shows the current field name as an input value.
            Assert.Contains("value=\"color\"", await admin.GetStringAsync("/admin/cms/cms_fieldEdit?id=" + field));
            Assert.Equal("编辑成功", (string)(await admin.PostJson("/admin/cms/cms_fieldEdit", ("id", field), ("name", "colour"), ("labtype", "1")))["msg"]);
            Assert.Contains("colour", await admin.GetStringAsync("/admin/cms/cms_fieldInfo?id=" + field));
            // After the rename with labtype 1, the item add form renders the field as a textarea
            // under its new name. The form is therefore built from the stored field settings on
            // each request.
            Assert.Contains("<textarea name=\"colour\"", await admin.GetStringAsync("/admin/cms/cms_contentAdd?fatherid=" + column));
            Assert.Equal("删除成功", (string)(await admin.PostJson("/admin/cms/cms_fieldDel?id=" + field))["msg"]);
            // Deleting the column's only field leaves its field list empty.
            Assert.Equal(0, (int)(await admin.PostJson("/admin/cms/cms_fieldList?pageAction=getpage", ("contentid", column)))["count"]);
        }
    }
}
