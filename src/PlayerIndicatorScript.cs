/*
 * Holds the player type that this indicator object stands for.
 */
using UnityEngine;

public class PlayerIndicatorScript : MonoBehaviour
{
	public PlayerType playerType;
}
