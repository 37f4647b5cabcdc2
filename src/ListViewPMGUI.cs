using UnityEngine;

/// <summary>
/// A scrolling list: its elements sit under Content, shown in VisibleArea (centred on the list's
/// object), and a press on one of them drags the content along the alignment, from the first
/// element (top or left) to the last, as far as the content's length reaches past the area.
/// </summary>
public class ListViewPMGUI : MonoBehaviour
{
	/// <summary>
	/// The axis the list runs along, also its index in a vector.
	/// </summary>
	public enum Alignment
	{
		Horizontal,
		Vertical
	}

	public Vector2 VisibleArea;
	public Alignment alignment = Alignment.Vertical;

	private Transform content;
	private float length;
	private float scroll;
	private float touchScroll;
	private ObserverTouchPMGUI touch;

	public Transform Content
	{
		get
		{
			if (this.content == null)
			{
				this.content = new GameObject("Content").transform;
				this.content.parent = base.transform;
				this.content.localPosition = Vector3.zero;
			}
			return this.content;
		}
	}

	/// <summary>
	/// The content's length along the alignment; setting it scrolls back to the start.
	/// </summary>
	public float Length
	{
		set
		{
			this.length = value;
			this.touch = null;
			this.ScrollTo(0f);
		}
	}

	public void AddColliderEvents(ObserverColliderPMGUI collider)
	{
		collider.TouchDown += this.HandleTouchDown;
		collider.TouchUp += this.HandleTouchUp;
	}

	public void RemoveColliderEvents(ObserverColliderPMGUI collider)
	{
		collider.TouchDown -= this.HandleTouchDown;
		collider.TouchUp -= this.HandleTouchUp;
	}

	private void HandleTouchDown(ObserverTouchPMGUI touch)
	{
		this.touch = touch;
		this.touchScroll = this.scroll;
	}

	private void HandleTouchUp(ObserverTouchPMGUI touch)
	{
		this.touch = null;
	}

	private void Update()
	{
		if (this.touch != null)
		{
			// Dragging up (vertical) or left (horizontal) brings the later elements in.
			float drag = (this.touch.worldPosition - this.touch.startWorldPosition)[(int)this.alignment];
			this.ScrollTo(this.touchScroll + (this.alignment == Alignment.Vertical ? drag : -drag));
		}
	}

	private void ScrollTo(float value)
	{
		int axis = (int)this.alignment;
		this.scroll = System.Math.Max(0f, System.Math.Min(value, this.length - this.VisibleArea[axis]));
		Vector2 offset = Vector2.zero;
		offset[axis] = (this.alignment == Alignment.Vertical) ? this.scroll : -this.scroll;
		this.Content.localPosition = offset;
	}
}
