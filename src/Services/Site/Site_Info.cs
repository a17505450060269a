using Ralvovo.Core;
using Ralvovo.Factory;
using Ralvovo.Model;
using Ralvovo.Model.Site;

namespace Ralvovo.Services.Site
{
    /// <summary>
    /// Site columns (table site_info), a tree by father_id; users' deletes are soft (isdel).
    /// </summary>
    public static class Site_Info
    {
        private const string T = "site_info";

        /// <summary>
        /// Every column in tree order, by sort; soft-deleted ones only when withDeleted.
        /// </summary>
        public static List<Site_InfoInfo> GetAllList(bool withDeleted) => SiteDb.TreeOrder(DbHelper.GetList<Site_InfoInfo>(T, withDeleted ? "" : "isdel=0", "sort,id"), x => x.id, x => x.father_id);

        public static Site_InfoInfo GetById(int id) => DbHelper.GetById<Site_InfoInfo>(T, "id", id);

        public static int InsertByUser(Site_InfoInfo info) => (int)DbHelper.Insert(T, info, "id");

        public static int InsertByAdmin(Site_InfoInfo info) => (int)DbHelper.Insert(T, info, "id");

        /// <summary>
        /// Writes what a user may edit; the column's place in the tree and its flags stay.
        /// </summary>
        public static bool UpdateByAdUser(Site_InfoInfo info) => DbHelper.Update(T, info, "id",
            "title,subtitle,abstracts,tags,createtime,videopath,audiopath,bannerimg,listimg,introduction,description,sort,islock,language,linkurl");

        /// <summary>
        /// Writes everything but the creation time.
        /// </summary>
        public static bool UpdateByAdmin(Site_InfoInfo info) => DbHelper.Update(T, info, "id",
            "number,code,title,subtitle,abstracts,tags,videopath,audiopath,bannerimg,listimg,levelcode,father_id,introduction,description,sort,islock,isdel,deltime,del_uid,language,canDel,canAddChild,linkurl,isCanEdit,levecount");

        /// <summary>
        /// Marks the column deleted by uid.
        /// </summary>
        public static bool DelById(int id, long uid) => DbHelper.Execute("update site_info set isdel=1,deltime=@p0,del_uid=@p1 where id=@p2", DateTime.Now, uid, id) > 0;

        /// <summary>
        /// Deletes every column under fatherId, at any depth.
        /// </summary>
        public static int DelByFatherId(int fatherId) => DbHelper.Execute("with recursive sub(id) as (select id from site_info where father_id=@p0 union select s.id from site_info s join sub on s.father_id=sub.id) delete from site_info where id in (select id from sub)", fatherId);

        public static bool DelBaseById(int id) => DbHelper.DelById(T, "id", id);

        /// <summary>
        /// One page of the columns that are not deleted, filtered by the page's given where fragment.
        /// </summary>
        public static PageListInfo GetPageList(PageListInfo info) => SiteDb.Page(info, T, "*", "isdel=0", "sort,id", new List<object>());

        /// <summary>
        /// The column for the public site, null when it does not exist or is deleted.
        /// </summary>
        public static Site_InfoInfo UserGetById(int id) => DbHelper.Get<Site_InfoInfo>(T, "id=@p0 and isdel=0", id);

        public static Site_InfoInfo UserGetByCode(string code) => DbHelper.Get<Site_InfoInfo>(T, "code=@p0 and isdel=0 order by id", code);
    }
}
