using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames.BasicApi {
    /// <summary>
    /// Denotes a delegate that is invoked when an invitation is received.
    /// The delegate receives the received invitation and a boolean which
    /// denotes whether or not the game should immediately accept
    /// the invitation (the auto-accept flag).
    /// </summary>
    public delegate void InvitationReceivedDelegate(Invitation invitation,
                                                    bool shouldAutoAccept);
}
