using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the circles of the boards on screen.
/// </summary>
public class CircleManager : MonoBehaviour
{
	private static CircleManager instance;

	public static CircleManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(CircleManager)) as CircleManager;
			}
			return instance;
		}
	}

	/// <summary>
	/// Score points per colour step: ColorManager keeps the player colour below this score.
	/// </summary>
	public int changeColorFactor = 10;
	public List<CircleScript> circles = new List<CircleScript>();

	public void RegisterCircle(CircleScript circle)
	{
		circles.Add(circle);
	}

	/// <summary>
	/// A circle that is not registered is left alone.
	/// </summary>
	public void UnregisterCircle(CircleScript circle)
	{
		circles.Remove(circle);
	}
}
