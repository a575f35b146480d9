// <summary>
// Sources of read of saved game data.
// </summary>

namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// ReadCacheOrNetwork is 0, so it is the default value of this enum.
    /// </summary>
    public enum DataSource
    {
        /// <summary>Possibly cached data may be returned.</summary>
        ReadCacheOrNetwork,

        /// <summary>
        /// Data is read from the network only.
        /// </summary>
        ReadNetworkOnly,
    }
}
