using UnityEngine;

/// <summary>
/// Follows the pointer each frame (the mouse; Unity reports the first touch through it too): a
/// press on a collider in LayerMask, seen through Cam, goes to that object's ObserverColliderPMGUI
/// as touch down, then its moves, then touch up when released.
/// </summary>
public class DragObserverPMGUI : MonoBehaviour
{
	public Camera Cam;
	public int LayerMask = -1;

	private ObserverColliderPMGUI pressed;
	private ObserverTouchPMGUI touch;
	private bool moving;

	private void Update()
	{
		if (this.Cam == null)
		{
			return;
		}
		Vector3 position = this.Cam.ScreenToWorldPoint(Input.mousePosition);
		if (Input.GetMouseButtonDown(0))
		{
			RaycastHit hit = new RaycastHit();
			if (Physics.Raycast(this.Cam.ScreenPointToRay(Input.mousePosition), out hit, this.Cam.far, this.LayerMask))
			{
				this.pressed = hit.collider.GetComponent<ObserverColliderPMGUI>();
				if (this.pressed != null)
				{
					this.touch = new ObserverTouchPMGUI(position);
					this.moving = false;
					this.pressed.OnTouchDown(this.touch);
				}
			}
			return;
		}
		if (this.pressed == null)
		{
			return;
		}
		if (position != this.touch.worldPosition)
		{
			this.touch.worldPosition = position;
			if (!this.moving)
			{
				this.moving = true;
				this.pressed.OnBeginMove(this.touch);
			}
			this.pressed.OnMoving(this.touch);
		}
		if (!Input.GetMouseButton(0))
		{
			ObserverColliderPMGUI released = this.pressed;
			this.pressed = null;
			if (this.moving)
			{
				released.OnEndMove(this.touch);
			}
			released.OnTouchUp(this.touch);
		}
	}
}
