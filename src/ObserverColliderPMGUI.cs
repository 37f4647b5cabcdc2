using UnityEngine;

/// <summary>
/// Takes DragObserverPMGUI's calls for a press that starts on its object's collider and raises
/// TouchDown and TouchUp; a cancelled press raises no TouchUp. The move calls are hooks for
/// subclasses (ExtendedObserverColliderPMGUI).
/// </summary>
public class ObserverColliderPMGUI : MonoBehaviour
{
	public event PMAction<ObserverTouchPMGUI> TouchDown;
	public event PMAction<ObserverTouchPMGUI> TouchUp;

	private bool cancelled;

	public virtual void OnTouchDown(ObserverTouchPMGUI touch)
	{
		this.cancelled = false;
		if (this.TouchDown != null)
		{
			this.TouchDown(touch);
		}
	}

	public virtual void OnTouchUp(ObserverTouchPMGUI touch)
	{
		if (!this.cancelled && this.TouchUp != null)
		{
			this.TouchUp(touch);
		}
	}

	public virtual void OnBeginMove(ObserverTouchPMGUI touch)
	{
	}

	public virtual void OnMoving(ObserverTouchPMGUI touch)
	{
	}

	public virtual void OnEndMove(ObserverTouchPMGUI touch)
	{
	}

	public void OnTouchCancel(ObserverTouchPMGUI touch)
	{
		this.cancelled = true;
	}
}
