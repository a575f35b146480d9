// <summary>
// Strategies for resolving saved game conflicts.
// </summary>
namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// With no explicit values, UseLongestPlaytime is 0, the enum default.
    /// </summary>
    public enum ConflictResolutionStrategy
    {
        UseLongestPlaytime,
        UseOriginal,
        UseUnmerged,
    }
}
