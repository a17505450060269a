namespace Ralvovo.Services
{
    /// <summary>
    /// Installed plugins. Stands in for the OAuth sign-in services: none is installed, so the list is empty.
    /// </summary>
    public static class Plugins
    {
        /// <summary>
        /// The names of the installed OAuth sign-in plugins (none).
        /// </summary>
        public static List<string> GetOAuthPluginList() => new List<string>();
    }
}
