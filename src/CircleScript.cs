using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A circle of a board: its size, id, visited state and the obstacles placed on it.
/// </summary>
public class CircleScript : MonoBehaviour
{
	/// <summary>
	/// The scaled part of the circle: its X scale is the radius.
	/// </summary>
	public Transform scalledTrans;
	public Collider circleCollider;
	public int id;
	public bool itWasVisited;
	public float diameter;
	public float circleBorder;
	public bool isRotate;
	public float rotateOppositeSpeed;
	public Transform trans;
	private List<ObstacleScript> obstacles = new List<ObstacleScript>();

	void Awake()
	{
		trans = transform;
	}

	/// <summary>
	/// Resets the circle: its size, id and visited state; the obstacles go back to the pool and the
	/// collider is on again.
	/// </summary>
	public void Init(float diameter, int id, bool itWasVisited)
	{
		trans = transform;
		this.diameter = diameter;
		this.id = id;
		this.itWasVisited = itWasVisited;
		foreach (ObstacleScript obstacle in obstacles)
		{
			obstacle.SetState(false);
		}
		obstacles.Clear();
		circleCollider.enabled = true;
	}

	/// <summary>
	/// Keeps the obstacle placed on this circle and puts it in use.
	/// </summary>
	public void RegisterObstacle(ObstacleScript obstacle)
	{
		obstacles.Add(obstacle);
		obstacle.SetState(true);
	}
}
