using UnityEngine;

/// <summary>
/// The game's more-games screen: shown while a more-games list is active on the scene.
/// </summary>
public static class AMMoreGamesProvider
{
	public static bool IsShowed
	{
		get { return Object.FindObjectOfType(typeof(ValvitixMoreGamesListManager)) != null; }
	}
}
