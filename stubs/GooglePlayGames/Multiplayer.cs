// Stand-in for the sign-in service's multiplayer types, named by its delegates.
namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class Invitation
    {
    }

    public class TurnBasedMatch
    {
    }
}
