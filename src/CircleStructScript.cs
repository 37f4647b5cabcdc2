/*
 * Holds a public array of CircleScript references, settable from the Unity inspector.
 */
using UnityEngine;

public class CircleStructScript : MonoBehaviour {
	public CircleScript[] circles;
}
