namespace GooglePlayGames.BasicApi {
    /// <summary> Collection from which to pull results. </summary>
    public enum LeaderboardCollection
    {
        /// <summary> Results from all players. </summary>
        Public = 1,
        /// <summary> Results from game circle(s) only. </summary>
        Social = 2
    };
}
