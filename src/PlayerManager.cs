/*
 * Hands out the player colour set on the scene object, which callers reach through Instance.
 */
using UnityEngine;

/// <summary>
/// The chosen player and its colour.
/// </summary>
public class PlayerManager : MonoBehaviour
{
	private static PlayerManager instance;

	public static PlayerManager Instance
	{
		get
		{
			if (instance == null)
			{
				// Found in the scene on first use and then kept; with none present it stays null
				// and is searched for again next time.
				instance = FindObjectOfType(typeof(PlayerManager)) as PlayerManager;
			}
			return instance;
		}
	}

	public Color playerColor;

	public Color GetPlayerColor()
	{
		return playerColor;
	}
}
