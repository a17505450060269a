using Ralvovo.Core;
using Ralvovo.Factory;
using Ralvovo.Model;
using Ralvovo.Model.Site;

namespace Ralvovo.Services.Site
{
    /// <summary>
    /// Sections (paragraphs) of news articles (table site_newssection).
    /// </summary>
    public static class Site_Newssection
    {
        private const string T = "site_newssection";
        private static List<Site_NewssectionInfo> _cache;
        // The article of each section just deleted, for UpdateOtherSortById.
        private static readonly System.Collections.Concurrent.ConcurrentDictionary<long, long> _deletedNewsid = new();

        /// <summary>
        /// All sections of all articles, by article and sort; kept until a section changes.
        /// </summary>
        public static List<Site_NewssectionInfo> GetListTreeCache() => _cache ??= DbHelper.GetList<Site_NewssectionInfo>(T, "", "newsid,sort,id");

        public static Site_NewssectionInfo GetById(long id) => DbHelper.GetById<Site_NewssectionInfo>(T, "id", id);

        public static long Insert(Site_NewssectionInfo info)
        {
            _cache = null;
            return DbHelper.Insert(T, info, "id");
        }

        public static bool Update(Site_NewssectionInfo info)
        {
            _cache = null;
            return DbHelper.Update(T, info, "id");
        }

        public static bool DelById(long id)
        {
            _cache = null;
            var info = GetById(id);
            if (info != null) _deletedNewsid[id] = info.newsid;
            return DbHelper.DelById(T, "id", id);
        }

        /// <summary>
        /// After section id (sort) is deleted, moves the later sections of its article up by one.
        /// </summary>
        public static int UpdateOtherSortById(long id, int sort)
        {
            _cache = null;
            long newsid = _deletedNewsid.TryRemove(id, out var n) ? n : GetById(id)?.newsid ?? 0;
            return DbHelper.Execute("update site_newssection set sort=sort-1 where newsid=@p0 and sort>@p1", newsid, sort);
        }
    }
}
