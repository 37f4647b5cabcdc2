using UnityEngine;

/// <summary>
/// The game's state that the screens read: mode, score, whether a game runs, background colour.
/// </summary>
public class GameManager : MonoBehaviour
{
	private static GameManager instance;

	public static GameManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(GameManager)) as GameManager;
			}
			return instance;
		}
	}

	public Color backgroundColor;
	public bool isPlaying;
	public event AdAction<GameModeType> SwitchModeEvent;
	private GameModeType mode;

	public int Score { get; set; }

	/// <summary>
	/// Setting another mode raises SwitchModeEvent with it.
	/// </summary>
	public GameModeType gameMode
	{
		get { return mode; }
		set
		{
			if (mode == value)
				return;
			mode = value;
			if (SwitchModeEvent != null)
				SwitchModeEvent(mode);
		}
	}
}
