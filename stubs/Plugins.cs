// Stand-ins for plug-in types the game only names: 2D Toolkit's sprite collection, Google Play
// Games' Invitation and TurnBasedMatch, and the Facebook SDK's FB (a sign-in service: here no one
// is ever signed in).
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour
{
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Invitation
	{
	}

	public class TurnBasedMatch
	{
	}
}

public static class FB
{
	/// <summary>Empty: no Facebook user is signed in.</summary>
	public static string UserId
	{
		get { return string.Empty; }
	}
}
