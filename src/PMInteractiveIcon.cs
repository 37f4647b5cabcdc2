using UnityEngine;

/// <summary>
/// The icon of one registered place: shows an app's icon (texture "PMII_&lt;appId&gt;") on a pooled
/// icon object of the manager at the place, opens the app's store page when tapped and reports
/// through its events; the manager decides what is shown and when it hides.
/// </summary>
public class PMInteractiveIcon
{
	public event PMActionInt IconShowEvent;
	public event PMActionInt IconClikedEvent;
	public event PMAction<GameObjectAnimationPMGUI, int> IconHideEvent;
	public event PMAction<GameObjectAnimationPMGUI, int> ShowIconFailEvent;

	private PMInteractiveIconPlace place;
	private PMInteractiveIconsManager manager;
	private GameObjectAnimationPMGUI iconObject;
	private ObserverColliderPMGUI iconCollider;
	private string appid = string.Empty;

	public PMInteractiveIcon(PMInteractiveIconPlace place, PMInteractiveIconsManager manager)
	{
		this.place = place;
		this.manager = manager;
	}

	public int Id
	{
		get
		{
			return this.place.GetId();
		}
	}

	public int X
	{
		get
		{
			return this.place.x;
		}
	}

	public int Y
	{
		get
		{
			return this.place.y;
		}
	}

	public string Appid
	{
		get
		{
			return this.appid;
		}
	}

	public void Show(string appId)
	{
		this.appid = appId;
		Object texture;
		if (!PMNewResourceManager.TryGetLoadedResource("PMII_" + appId, out texture) || !(texture is Texture))
		{
			if (Logger.DEBUG) Logger.Log("PMInteractiveIcon has no texture for " + appId);
			if (this.ShowIconFailEvent != null)
			{
				this.ShowIconFailEvent(null, this.Id);
			}
			return;
		}
		Camera camera = this.manager.PMCamera;
		this.iconObject = this.manager.GetInteractiveIconObject();
		Vector3 position = camera.ScreenToWorldPoint(new Vector3(this.place.x, this.place.y, 0f));
		position.z = this.iconObject.transform.position.z;
		this.iconObject.transform.position = position;
		this.iconObject.renderer.material.mainTexture = (Texture)texture;
		this.iconCollider = this.iconObject.GetComponent<ObserverColliderPMGUI>();
		this.iconCollider.TouchUp += this.IconTouchUp;
		// The place's size is in pixels; the camera shows 2 * orthographicSize world units over the screen height.
		float width = (this.place.size > 0) ? this.place.size * 2f * camera.orthographicSize / Screen.height : 0f;
		this.iconObject.Show(width, this.IconShown);
	}

	public void Hide(float timeToHide)
	{
		this.iconCollider.TouchUp -= this.IconTouchUp;
		this.iconObject.Hide(timeToHide, this.IconHidden);
	}

	private void IconShown()
	{
		if (this.IconShowEvent != null)
		{
			this.IconShowEvent(this.Id);
		}
	}

	private void IconTouchUp(ObserverTouchPMGUI touch)
	{
		if (!this.manager.TouchesOn)
		{
			return;
		}
		PluginManager.DisplayAppInStore(this.appid);
		if (this.IconClikedEvent != null)
		{
			this.IconClikedEvent(this.Id);
		}
	}

	private void IconHidden()
	{
		// Cleared first: the manager may show the next app on this icon from the event.
		GameObjectAnimationPMGUI hidden = this.iconObject;
		this.iconObject = null;
		if (this.IconHideEvent != null)
		{
			this.IconHideEvent(hidden, this.Id);
		}
	}
}
