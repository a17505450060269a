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
    }
}
