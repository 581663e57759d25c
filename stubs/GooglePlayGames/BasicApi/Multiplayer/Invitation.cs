// Stand-in for the Google Play Games plugin's multiplayer types, which only the delegates name.
namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Invitation
	{
	}

	public class TurnBasedMatch
	{
	}
}
