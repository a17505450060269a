using System.Collections.Concurrent;
using System.Xml.Serialization;
using Ralvovo.Model;

namespace Ralvovo.Core
{
    /// <summary>
    /// The XML config files in App_Data/config ({name}.config), read once and kept until saved again.
    /// </summary>
    public static class ConfigHelper
    {
        public const string system = "system";

        public static string ConfigDir { get; set; }

        private static readonly ConcurrentDictionary<string, object> _cache = new ConcurrentDictionary<string, object>();

        private static string FilePath(string name) => Path.Combine(ConfigDir, name + ".config");

        public static T XmlConfigGet<T>(string name) where T : new()
        {
            return (T)_cache.GetOrAdd(name, n =>
            {
                if (!File.Exists(FilePath(n))) return new T();
                using var stream = File.OpenRead(FilePath(n));
                return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
            });
        }

        public static void XmlConfigSave(object config, string name)
        {
            using (var stream = File.Create(FilePath(name)))
                new XmlSerializer(config.GetType()).Serialize(stream, config);
            _cache[name] = config;
        }

        public static SystemConfigInfo GetSystemConfigInfo() => XmlConfigGet<SystemConfigInfo>(system);

        public const string sms = "sms";

        public const string email = "email";

        public const string events = "events";

        public static EmailConfigInfo GetEmailConfigInfo() => XmlConfigGet<EmailConfigInfo>(email);

        /// <summary>
        /// The event config; the same cached object on every call, so an event edited in it is what a save then writes.
        /// </summary>
        public static EventConfigInfo GetEventConfigInfo() => XmlConfigGet<EventConfigInfo>(events);

        /// <summary>
        /// Forgets every config read so far; the next Get reads the file again.
        /// </summary>
        public static void ClearCache() => _cache.Clear();
    }
}
