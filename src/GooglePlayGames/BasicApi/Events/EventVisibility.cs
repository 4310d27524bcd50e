namespace GooglePlayGames.BasicApi.Events
{
    /// <summary>
    /// The visibility of an event.
    /// </summary>
    public enum EventVisibility
    {
        /// <summary>
        /// Starts at 1, so the default value 0 is not a named member.
        /// </summary>
        Hidden = 1,
        Revealed = 2,
    }
}
