using UnityEngine;

/// <summary>
/// The coin price of a save-me (going on after a loss).
/// </summary>
public class SaveMeManager : MonoBehaviour
{
	private static SaveMeManager instance;

	public static SaveMeManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(SaveMeManager)) as SaveMeManager;
			}
			return instance;
		}
	}

	public int Price { get; set; }
}
