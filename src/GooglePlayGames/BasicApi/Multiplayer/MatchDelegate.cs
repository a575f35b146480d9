namespace GooglePlayGames.BasicApi.Multiplayer
{
    /// <summary>
    /// Delegate used for when a match is updated.
    /// </summary>
    /// <param name="match">Match.</param>
    /// <param name="shouldAutoLaunch">If set to <c>true</c> should auto launch.</param>
    public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);
}
