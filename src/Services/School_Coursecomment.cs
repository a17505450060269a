using Ralvovo.Core;
using Ralvovo.Factory;
using Ralvovo.Model;

namespace Ralvovo.Services
{
    /// <summary>
    /// 课堂讨论 (table school_coursecomment).
    /// </summary>
    public static class School_Coursecomment
    {
        public static School_CoursecommentInfo GetById(long id) => DbHelper.GetById<School_CoursecommentInfo>("school_coursecomment", "id", id);

        public static long Insert(School_CoursecommentInfo model) => DbHelper.Insert("school_coursecomment", model, "id");

        public static bool InsertByList(List<School_CoursecommentInfo> list) => SchoolTables.InsertList("school_coursecomment", list);

        public static bool Update(School_CoursecommentInfo model) => DbHelper.Update("school_coursecomment", model, "id");

        public static bool DelById(long id) => DbHelper.DelById("school_coursecomment", "id", id);

        /// <summary>
        /// With whereKey chapterid (the public study page): that chapter's comments, newest first, with the commenter's
        /// nickname, keyword in the text. Otherwise the admin list.
        /// </summary>
        public static PageListInfo GetPageList(PageListInfo info) => info.whereKey.ContainsKey("chapterid")
            ? DbHelper.GetPageList(info, "school_coursecomment c left join sys_users u on u.uid=c.commentuid", "c.*,ifnull(u.nickname,'') as nickname", "c.chapterid=@p0 and c.contents like @p1", "c.addtime desc,c.id desc", info.whereKey["chapterid"], "%" + info.Key("keyword") + "%")
            : SchoolTables.GetPageListByCourseName(info, "school_coursecomment");

        /// <summary>
        /// The comment with the commenter's nickname, or null.
        /// </summary>
        public static School_CoursecommentFullInfo GetFullById(long id)
        {
            var dt = DbHelper.Query("select c.*,ifnull(u.nickname,'') as nickname from school_coursecomment c left join sys_users u on u.uid=c.commentuid where c.id=@p0", id);
            return dt.Rows.Count == 0 ? null : DbHelper.ToEntity<School_CoursecommentFullInfo>(dt.Rows[0]);
        }
    }
}
