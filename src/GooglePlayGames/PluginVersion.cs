namespace GooglePlayGames
{
    /// <summary>
    /// Plugin version information.
    /// </summary>
    public class PluginVersion
    {
        /// <summary>
        /// Version of the plugin as an integer.
        /// </summary>
        public const int VersionInt = 2304;

        /// <summary>
        /// The plugin version as a string.
        /// </summary>
        public const string VersionString = "0.9.00";

        /// <summary>
        /// The minimum gms core version code.
        /// </summary>
        public const long MinGmsCoreVersionCode = 4234030L;
    }
}
