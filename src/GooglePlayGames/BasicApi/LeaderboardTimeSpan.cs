namespace GooglePlayGames.BasicApi {
    /// <summary> Time span from which to pull results. </summary>
    public enum LeaderboardTimeSpan
    {
        /// <summary> Results from the last day. </summary>
        Daily = 1,
        /// <summary> Results from the last week. </summary>
        Weekly = 2,
        /// <summary> Results from all time. </summary>
        
        AllTime = 3
    };
}
