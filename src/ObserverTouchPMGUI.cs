using UnityEngine;

/// <summary>
/// One press followed by DragObserverPMGUI: where it started and where it is now, in world space.
/// </summary>
public class ObserverTouchPMGUI
{
	public Vector3 startWorldPosition;
	public Vector3 worldPosition;

	public ObserverTouchPMGUI(Vector3 worldPosition)
	{
		this.startWorldPosition = worldPosition;
		this.worldPosition = worldPosition;
	}
}
