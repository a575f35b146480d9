namespace GooglePlayGames
{
    /// <summary>
    /// Plugin version.
    /// </summary> 
    public class PluginVersion
    {
        /// <summary>
        /// The version key C++
        /// </summary>
        public const string VersionKeyCPP = "00911";

        /// <summary>
        /// The version key Unity
        /// </summary>
        public const string VersionKeyU5 = "00915";

        /// <summary>
        /// The version int.
        /// </summary>
        public const int VersionInt = 2325;

        /// <summary>
        /// The version string. updated 0.9.15
        /// </summary>
        public const string VersionString = "0.9.15";
        /// <summary>
        /// The version key.
        /// </summary>
        public const string VersionKey = VersionKeyU5;

        /// <summary>
        /// Min GMS core version code.
        /// </summary>
        public const int MinGmsCoreVersionCode = 0;
    }
}
