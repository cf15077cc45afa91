using GooglePlayGames.BasicApi.Multiplayer;


namespace GooglePlayGames.BasicApi {
    /// <summary>
    /// An Invitation Delegate for notifying a client when an invitation has been received.
    /// shouldAutoAccept is set to true if it is being received because the user has accepted
    /// the invitation from the game outside of the game (via the notification UI, which calls
    /// RegisterInvitationDelegate, which immediately calls this delegate (if we are signed in and
    /// an invitation was received earlier), then this flag is set to TRUE.  If the invitation
    /// is from a message being served from Google Play services (and passed from the UI to
    /// RegisterInvitationDelegate immediately), this flag is set to FALSE as the user just signed
    /// in and the invitation should be presented so that the user can accept or reject the invitation.
    /// </summary>
    /// <param name="invitation">The invitation being received.</param>
    /// <param name="shouldAutoAccept">True if invitation should auto accept.</param>
    public delegate void InvitationReceivedDelegate(Invitation invitation, bool shouldAutoAccept);
}
