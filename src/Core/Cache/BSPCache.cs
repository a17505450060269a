using Ralvovo.Services;

namespace Ralvovo.Core.Cache
{
    /// <summary>
    /// The site's in-memory caches: the config files, the captcha characters and the filter-word pattern.
    /// </summary>
    public static class BSPCache
    {
        /// <summary>
        /// Empties them all; each is rebuilt from its source on next use.
        /// </summary>
        public static void Clear()
        {
            ConfigHelper.ClearCache();
            Randoms.ResetRandomLibrary();
            Sys_Filterwords.ResetIgnoreWordsRegex();
        }
    }
}
