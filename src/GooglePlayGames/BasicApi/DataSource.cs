namespace GooglePlayGames.BasicApi {

    /// <summary>
    /// Data source for when we are getting data from players, achievements, and leaderboards.
    /// </summary>
    public enum DataSource {
        /// <summary> Read from the cache, if it fails, fetch from the network. </summary>
        ReadCacheOrNetwork,

        /// <summary> Fetch only from the network. </summary>
        ReadNetworkOnly
    };
}
