/*
 * Obstacle kinds, where the last member LENGHT is 3, the count of the members before it.
 */
using UnityEngine;

public enum ObstacleType
{
	NONE,
	NORMAL,
	ROTATED,
	LENGHT
}
