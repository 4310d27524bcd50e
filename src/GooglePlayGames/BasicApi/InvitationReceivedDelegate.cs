namespace GooglePlayGames.BasicApi
{
    using GooglePlayGames.BasicApi.Multiplayer;

    /// <summary>
    /// A delegate for receiving invitations.
    /// </summary>
    /// <param name="invitation">The invitation that the user wants to accept.</param>
    /// <param name="shouldAutoAccept">If true, auto accept</param>
    public delegate void InvitationReceivedDelegate(
        Invitation invitation,
        bool shouldAutoAccept);
}
