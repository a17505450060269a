/*
 * Holds per-visitor values in memory, one concurrent dictionary per session id, so they last only
 * while the process runs. A null sid is treated as the empty string in every method, so callers
 * without a sid all share that one entry.
 */
using System.Collections.Concurrent;

namespace Ralvovo.Core
{
    /// <summary>
    /// The server-side session store, kept in memory and keyed by the sid cookie.
    /// </summary>
    public static class Sessions
    {
        private static readonly ConcurrentDictionary<string, ConcurrentDictionary<string, object>> _store = new ConcurrentDictionary<string, ConcurrentDictionary<string, object>>();

        public static string GenerateSid() => Guid.NewGuid().ToString("N");

        /// <summary>
        /// The session's dictionary is created on its first write, and a repeated key overwrites
        /// the old value.
        /// </summary>
        public static void SetItem(string sid, string key, object value) => _store.GetOrAdd(sid ?? "", _ => new ConcurrentDictionary<string, object>())[key] = value;

        /// <summary>
        /// A missing session or a missing key both give null.
        /// </summary>
        public static object GetValue(string sid, string key) => _store.TryGetValue(sid ?? "", out var items) && items.TryGetValue(key, out var v) ? v : null;

        public static string GetValueString(string sid, string key) => GetValue(sid, key)?.ToString() ?? "";

        public static void RemoveItem(string sid, string key)
        {
            if (_store.TryGetValue(sid ?? "", out var items)) items.TryRemove(key, out _);
        }

        public static void Remove(string sid) => _store.TryRemove(sid ?? "", out _);
    }
}
