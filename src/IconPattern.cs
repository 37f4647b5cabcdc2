/*
 * Serializable data: position parent transforms, bar parent objects and a waitForShow value.
 */
using UnityEngine;

[System.Serializable]
public class IconPattern {
	public Transform[] positionsParents;
	public GameObject[] barsParents;
	public float waitForShow;
}
