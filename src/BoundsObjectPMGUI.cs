using UnityEngine;

/// <summary>
/// An object's extent for layout: the box of its renderer.
/// </summary>
public class BoundsObjectPMGUI : MonoBehaviour
{
	public Bounds Bounds
	{
		get { return base.renderer.bounds; }
	}
}
