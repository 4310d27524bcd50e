namespace GooglePlayGames.BasicApi.Events
{
    /// <summary>
    /// Read-only view of an event. CurrentCount is an unsigned 64-bit value, so it never goes
    /// negative.
    /// </summary>
    public interface IEvent
    {
        /// <summary>
        /// Gets the id of this event.
        /// </summary>
        string Id { get; }

        /// <summary>
        /// Gets the name of this event.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the description of this event.
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Gets the URL of the image to use when rendering
        /// this event.
        /// </summary>
        string ImageUrl { get; }
    
        /// <summary>
        /// Gets the current accumulated count.
        /// </summary>
        ulong CurrentCount { get; }

        /// <summary>
        /// Gets the visibility of this event.
        /// </summary>
        EventVisibility Visibility { get; }
    }
}
