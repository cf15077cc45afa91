namespace GooglePlayGames.BasicApi.Events {
    /// <summary>
    /// Event visibility.
    /// </summary>
    public enum EventVisibility {
        /// <summary>
        /// Event is not displayed in the Google Play Games services UI.
        /// </summary>
        Hidden = 1,

        /// <summary>
        /// Event is displayed in the Google Play Games services UI.
        /// </summary>
        Revealed = 2
    }
}
