using UnityEngine;

/// <summary>
/// A coin on a board; isTaked turns true when the player takes it.
/// </summary>
public class CoinScript : MonoBehaviour
{
	public int id;
	public bool isTaked;

	/// <summary>
	/// Puts the coin back, not taken, under the id (-1: a board's own coin).
	/// </summary>
	public void Init(int id)
	{
		this.id = id;
		isTaked = false;
	}
}
