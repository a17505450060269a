using Ralvovo.Core;
using Ralvovo.Factory;
using Ralvovo.Model;
using Ralvovo.Model.Site;

namespace Ralvovo.Services.Site
{
    /// <summary>
    /// News types (table site_newstypes), a tree by father_id.
    /// </summary>
    public static class Site_NewsTypes
    {
        private const string T = "site_newstypes";

        /// <summary>
        /// All types in tree order (each followed by its children), by display order.
        /// </summary>
        public static List<NewsTypeInfo> GetNewsTypeList() => SiteDb.TreeOrder(DbHelper.GetList<NewsTypeInfo>(T, "", "DisplayOrder,NewsTypeId"), x => x.NewsTypeId, x => x.father_id);

        public static NewsTypeInfo GetNewsTypeByName(string name) => DbHelper.Get<NewsTypeInfo>(T, "Name=@p0", name ?? "");

        public static NewsTypeInfo GetNewsTypeById(int newsTypeId) => DbHelper.GetById<NewsTypeInfo>(T, "NewsTypeId", newsTypeId);

        /// <summary>
        /// The level of a new child of fatherId: 1 under the root, else the father's level + 1.
        /// </summary>
        public static int GetNewsTypelevelByFatherid(int fatherId) => fatherId > 0 ? (GetNewsTypeById(fatherId)?.levelId ?? 0) + 1 : 1;

        public static int CreateNewsType(NewsTypeInfo info) => (int)DbHelper.Insert(T, info, "NewsTypeId");

        public static bool UpdateNewsType(NewsTypeInfo info) => DbHelper.Update(T, info, "NewsTypeId");

        public static bool DeleteNewsTypeById(int newsTypeId) => DbHelper.DelById(T, "NewsTypeId", newsTypeId);
    }
}
