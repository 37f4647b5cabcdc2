using UnityEngine;

/// <summary>
/// Base of a list screen. Init takes the elements CreateElementsForList makes and lays them out in
/// the list view, line after line along its alignment from the top or left of the visible area: a
/// line is GetGridSize big and holds side by side as many elements of GetBounds' size as fit across
/// it (at least one). ClearList takes them off the list again.
/// </summary>
public abstract class GridListManagerPMGUI : MonoBehaviour
{
	public ListViewPMGUI list;

	private GameObject[] elements = new GameObject[0];

	protected virtual void Start()
	{
		this.Init();
	}

	protected abstract Vector2 GetGridSize();

	protected abstract GameObject[] CreateElementsForList();

	protected abstract Bounds GetBounds();

	protected void Init()
	{
		this.elements = this.CreateElementsForList() ?? new GameObject[0];
		int axis = (int)this.list.alignment, across = 1 - axis;
		Vector2 line = this.GetGridSize();
		int perLine = System.Math.Max(1, (int)(line[across] / this.GetBounds().size[across]));
		for (int i = 0; i < this.elements.Length; i++)
		{
			// The cell's centre from the area's top left corner, x to the right and y down.
			Vector2 cell = Vector2.zero;
			cell[axis] = (i / perLine + 0.5f) * line[axis];
			cell[across] = (i % perLine + 0.5f) * line[across] / perLine;
			this.elements[i].transform.parent = this.list.Content;
			this.elements[i].transform.localPosition = new Vector3(cell.x - this.list.VisibleArea.x / 2f, this.list.VisibleArea.y / 2f - cell.y, 0f);
			ObserverColliderPMGUI collider = this.elements[i].GetComponent<ObserverColliderPMGUI>();
			if (collider != null)
			{
				this.list.AddColliderEvents(collider);
			}
		}
		this.list.Length = (this.elements.Length + perLine - 1) / perLine * line[axis];
	}

	protected virtual void ClearList()
	{
		foreach (GameObject element in this.elements)
		{
			ObserverColliderPMGUI collider = element.GetComponent<ObserverColliderPMGUI>();
			if (collider != null)
			{
				this.list.RemoveColliderEvents(collider);
			}
			element.transform.parent = base.transform;
		}
		this.elements = new GameObject[0];
		this.list.Length = 0f;
	}
}
