using UnityEngine;

/// <summary>
/// Keeps the player's coins and the capacity of each coin pack.
/// </summary>
public class CoinsManager : MonoBehaviour
{
	private static CoinsManager instance;

	public static CoinsManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(CoinsManager)) as CoinsManager;
			}
			return instance;
		}
	}

	/// <summary>
	/// Coins in each pack, indexed by CoinsPackType.
	/// </summary>
	public int[] coinsPacksCapacity = new int[0];
	public event AdActionInt UpdateCoinsCounterEvent;
	private int coins;

	/// <summary>
	/// Setting another count raises UpdateCoinsCounterEvent with it.
	/// </summary>
	public int Coins
	{
		get { return coins; }
		set
		{
			if (coins == value)
				return;
			coins = value;
			if (UpdateCoinsCounterEvent != null)
				UpdateCoinsCounterEvent(coins);
		}
	}

	public int GetCoinsPackCapacity(CoinsPackType pack)
	{
		return coinsPacksCapacity[(int)pack];
	}
}
