using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the buttons held down by touches.
/// </summary>
public class TouchObserver : MonoBehaviour
{
	private static TouchObserver instance;

	public static TouchObserver Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(TouchObserver)) as TouchObserver;
			}
			return instance;
		}
	}

	public List<GameObject> touchedButtons = new List<GameObject>();

	/// <summary>
	/// Forgets the held buttons, so a touch begun before a screen change presses nothing.
	/// </summary>
	public void ClearAllTouchedButtons()
	{
		touchedButtons.Clear();
	}
}
