namespace GooglePlayGames.BasicApi {
    /// <summary>
    /// Start the fetched scores at top_scores or player_centered.
    /// </summary>
    public enum LeaderboardStart {
        /// <summary>
        /// Indicates fetched scores should start with the first score on the leaderboard.
        /// </summary>
        TopScores = 1,

        /// <summary>
        /// Indicates fetched scores should start with the player's score.
        /// </summary>
        PlayerCentered = 2
    };
}
