namespace GooglePlayGames.BasicApi.Multiplayer
{
    /// <summary>
    /// A delegate that represents a callback for when a turn-based match is received.
    /// </summary>
    public delegate void MatchDelegate(TurnBasedMatch match,
        bool shouldAutoLaunch);
}
