namespace GooglePlayGames.BasicApi.Multiplayer {
    /// <summary>
    /// Represents a delegate to invoke when a match event occurs.
    /// </summary>
    public delegate void MatchDelegate(TurnBasedMatch match,
                                  bool shouldAutoLaunch);
}
