/*
 * Declares two callback delegate signatures, each passing one object and a boolean flag.
 */
namespace GooglePlayGames.BasicApi {
    public delegate void InvitationReceivedDelegate (GooglePlayGames.BasicApi.Multiplayer.Invitation invitation, bool shouldAutoAccept);
}
namespace GooglePlayGames.BasicApi.Multiplayer {
    public delegate void MatchDelegate (TurnBasedMatch match, bool shouldAutoLaunch);
}
