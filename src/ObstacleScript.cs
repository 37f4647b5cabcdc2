using UnityEngine;

/// <summary>
/// A pooled obstacle: shown and in use while placed on a circle.
/// </summary>
public class ObstacleScript : MonoBehaviour
{
	public ObstacleType obstacleType;
	public bool isUsed;
	public Transform trans;

	void Awake()
	{
		trans = transform;
	}

	public void SetState(bool state)
	{
		isUsed = state;
		gameObject.SetActive(state);
	}
}
