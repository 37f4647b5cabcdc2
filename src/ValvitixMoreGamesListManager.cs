/*
 * Fills a grid list with promo app buttons taken from a fixed pool of 20 reused instances. Start
 * builds the pool, runs the inherited Init and then raises PromoListInitialized. Reloading clears
 * the list, puts the pooled buttons back under this object and rebuilds. Each rebuild binds the
 * first apps to buttons and registers each button's icon material with the list's clipping
 * component.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Action = System.Action;

public class ValvitixMoreGamesListManager : GridListManagerPMGUI {

	private static ValvitixMoreGamesListManager instance;
	public BoundsObjectPMGUI listElement;
	private int maxElementCount = 20;
	public List<ValvitixMoreGamesButton> listElements = new List<ValvitixMoreGamesButton>();
	public List<MGApp> mgApps;
	private Material[] baseClipMaterials;

	public event Action PromoListInitialized;

	public static ValvitixMoreGamesListManager Instance
	{
		get
		{
			// Looked up in the scene once and cached. It is null if no such component exists.
			if (instance == null) instance = GameObject.FindObjectOfType(typeof(ValvitixMoreGamesListManager)) as ValvitixMoreGamesListManager;
			
			return instance;
		}
	}
	
	protected override void Start ()
	{
		InstantiateElementPool ();
		Init();
        OnPromoListInitialized();
	}

	public List<MGApp> LoadPromoList()
	{
		return mgApps;
	}

	protected override UnityEngine.Vector2 GetGridSize ()
	{
		Vector2 gridSize = list.VisibleArea;
		// The Vector2 indexer reads component 0 for x and 1 for y. The axis selected by
		// list.alignment is replaced with one element's size. For example, a visible area of (800,
		// 600) with alignment 1 and element height 120 gives (800, 120).
		if (listElements.Count > 0)	gridSize[(int)list.alignment] = listElements[0].GetComponent<BoundsObjectPMGUI>().Bounds.size[(int)list.alignment];
		return gridSize;
	}

	public void UpdateList ()
	{
		ReloadList();
	}

	public void ReloadList ()
	{
		ClearList();
		Init();
	}
	
	private void InstantiateElementPool ()
	{

		// Pool size caps the list: apps past maxElementCount are left out of it.
		for ( int i = 0; i < maxElementCount; i ++ ) {
			ValvitixMoreGamesButton element = ((GameObject)Instantiate(listElement.gameObject)).GetComponent<ValvitixMoreGamesButton>();
			element.transform.parent = transform;
			element.transform.localPosition = Vector3.zero;
			listElements.Add(element);
	    }
	}

	protected override UnityEngine.GameObject[] CreateElementsForList ()
	{
		GameObject[] elementList = null;
		if (mgApps == null) return null;
		// For example, 25 apps with 20 pooled buttons give 20 elements.
		int count = Math.Min(mgApps.Count, listElements.Count);
		elementList = new GameObject[ count ];
		ListClippingPMGUI listviewClip = (ListClippingPMGUI)list.GetComponent(typeof(ListClippingPMGUI));
		// The first call's materials are saved, so each rebuild starts from that set instead of
		// the previous call's enlarged array. For example, 3 base materials and 5 apps give 8
		// entries, with the icons at indices 3 to 7.
		if (baseClipMaterials == null) baseClipMaterials = listviewClip.elementMaterials;
		Material[] clipMaterials = baseClipMaterials;
		// Keeps the list's own clip materials first and appends one icon material per app, so icons
		// are clipped by the list view; a reload appends them anew.
		listviewClip.elementMaterials = new Material[count+clipMaterials.Length];
		for (int i = 0; i != clipMaterials.Length; i++) listviewClip.elementMaterials[i] = clipMaterials[i];
		for( int i = 0; i < count; i ++ ) {
			elementList[i] = CreateElement(listElements[i], mgApps[i]);
			listviewClip.elementMaterials[clipMaterials.Length+i] = listElements[i].icon.renderer.material;
		}
		
		return elementList;
	}

	/// <summary>
	/// Runs before the base clear so every pooled button, shown or not, returns to this object at
	/// the origin, and its collider events are removed from the list.
	/// </summary>
	protected void ResetElements () {
		for (int i = 0; i < listElements.Count; i++) {
			listElements[i].transform.parent = transform;
			listElements[i].transform.localPosition = Vector3.zero;
			list.RemoveColliderEvents(listElements[i].collider);
		}
	}

	protected override void ClearList ()
	{
		ResetElements();
		base.ClearList ();
	}

	protected override Bounds GetBounds ()
	{
		//get element bounds
		if (listElements.Count > 0) 
			return listElements[0].GetComponent<BoundsObjectPMGUI>().Bounds;
		// Falls back to the template's bounds when the pool is empty.
		return listElement.GetComponent<BoundsObjectPMGUI>().Bounds;
	}
	
	private GameObject CreateElement( ValvitixMoreGamesButton button, MGApp app )
	{
		button.ApplicationName = app.Name;
		button.gameObject.name = app.Name;
		button.app = app;
		UnityEngine.Object obj;
		// The icon changes only if the app's tag maps to a loaded Texture. Otherwise the reused
		// button keeps whatever icon it had before.
		if (PMNewResourceManager.TryGetLoadedResource(app.Tag,out obj) && obj is Texture) {
			button.Icon = (obj as Texture);
		}
		return button.gameObject;
	}

	private void OnPromoListInitialized()
    {
        if (PromoListInitialized != null)
            PromoListInitialized();
    }
}
