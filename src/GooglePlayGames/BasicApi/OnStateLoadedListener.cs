namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Interface for receiving the result of save game requests.
    /// </summary>
    public interface OnStateLoadedListener
    {
        /// <param name="success">If set to <c>true</c>, the load succeeded.</param>
        /// <param name="slot">The slot/key for the data.</param>
        /// <param name="data">The state data, or null if the load failed.</param>
        void OnStateLoaded(bool success, int slot, byte[] data);

        /// <param name="slot">The slot/key for the data in conflict.</param>
        /// <param name="localData">Local version of the state data.</param>
        /// <param name="serverData">Server version of the state data.</param>
        byte[] OnStateConflict(int slot, byte[] localData, byte[] serverData);

        /// <param name="success">If set to <c>true</c>, then saving the state against
        /// the key succeeded.</param>
        /// <param name="slot">The slot/key of the data saved</param> 
        void OnStateSaved(bool success, int slot);
    }
}
