using Ralvovo.Core;
using Ralvovo.Factory;
using Ralvovo.Model.Cms;

namespace Ralvovo.Services.Cms
{
    /// <summary>
    /// The CMS tree (table cms_content): columns (type 1) and content items (type 0), each under its fatherid.
    /// </summary>
    public static class Cms_Content
    {
        public static Cms_ContentInfo GetById(long id) => DbHelper.GetById<Cms_ContentInfo>("cms_content", "id", id);

        /// <summary>
        /// The nearest column at or above the node that can take content (type 1, not locked, not deleted), or null.
        /// </summary>
        public static Cms_ContentInfo GetNearEffectiveColumnById(long id)
        {
            var node = GetById(id);
            for (int depth = 0; node != null && depth < 100; depth++)
            {
                if (node.type == 1 && node.islock == 0 && node.isdel == 0)
                    return node;
                node = node.fatherid > 0 ? GetById(node.fatherid) : null;
            }
            return null;
        }

        public static int Insert(Cms_ContentInfo info) => DbHelper.Insert("cms_content", info, "id") > 0 ? 1 : 0;

        public static bool Update(Cms_ContentInfo info) => DbHelper.Update("cms_content", info, "id");

        public static bool DelById(long id) => DbHelper.DelById("cms_content", "id", id);

        public static List<Cms_ContentInfo> GetColumnByFatherid(long fatherid) => DbHelper.GetList<Cms_ContentInfo>("cms_content", "type=1 and fatherid=@p0", "sort asc,id asc", fatherid);

        /// <summary>
        /// The columns under fatherid that fields may be added to: those not locked or deleted.
        /// </summary>
        public static List<Cms_ContentInfo> GetCanAddFiledColumnByFatherid(long fatherid) => DbHelper.GetList<Cms_ContentInfo>("cms_content", "type=1 and fatherid=@p0 and islock=0 and isdel=0", "sort asc,id asc", fatherid);

        /// <summary>
        /// The column and all columns below it, as a comma list of ids.
        /// </summary>
        public static string GetChildColumnIds(long fatherid) => DbHelper.Scalar("with recursive t(id) as (select @p0 union select c.id from cms_content c join t on c.fatherid=t.id where c.type=1) select group_concat(id) from t", fatherid)?.ToString() ?? "";

        /// <summary>
        /// One page of the nodes whose fatherid is in whereKey "fatherids", filtered by name on "keyword".
        /// </summary>
        public static PageListInfo GetContentPage(PageListInfo info)
        {
            var ids = StringHelper.SplitString(info.Key("fatherids"), ",").Select(s => TypeHelper.StringToLong(s)).ToList();
            var args = new List<object> { "%" + info.Key("keyword") + "%" };
            args.AddRange(ids.Cast<object>());
            string where = "name like @p0 and fatherid in(" + string.Join(",", ids.Select((x, i) => "@p" + (i + 1))) + ")";
            return DbHelper.GetPageList(info, "cms_content", where, "sort asc,createtime desc", args.ToArray());
        }

        public static bool UpViewcountAddOne(long id) => DbHelper.Execute("update cms_content set viewcount=viewcount+1 where id=@p0", id) > 0;

        public static bool UpLikecountAddOne(long id) => DbHelper.Execute("update cms_content set likecount=likecount+1 where id=@p0", id) > 0;

        public static bool UpBadcommentcountAddOne(long id) => DbHelper.Execute("update cms_content set badcommentcount=badcommentcount+1 where id=@p0", id) > 0;
    }
}
