/*
 * Shows one tappable bubble in a chosen screen corner that opens the interactive ad. Start waits
 * for PluginManager and reads remote parameters for a bubble tag. A coroutine then polls
 * PMResourcesManager until that icon exists before spawning the bubble. Update raycasts on each
 * held press, and on hitting a BubbleAd it hides the starter, passes its corner to the shared
 * bubble manager and calls PluginManager.ShowInteractiveAd. isShowed holds the visibility asked
 * for through the static calls, while starterActive decides whether taps are read.
 */
using UnityEngine;
using System.Collections;

public class BubbleStarter : MonoBehaviour {

	/// <summary>
	/// Visibility asked for through ShowStarter and HideStarter; the touch events reactivate the
	/// object only while this is true.
	/// </summary>
	private bool isShowed = true;

	private static BubbleStarter instance = null;

	public static void ShowStarter()
	{
		if(instance != null)
		{
			instance.isShowed = true;
			// Reactivates only once taps are live, so a show request made before the bubble
			// spawns, or while touches are off, is only recorded.
			if(instance.starterActive)
				instance.gameObject.SetActiveRecursively(true);
		}
	}

	public static void HideStarter()
	{
		if(instance != null)
		{
			instance.isShowed = false;
			instance.gameObject.SetActiveRecursively(false);
		}

	}
		
	public BubbleCorner spawnPoint;
	
    private Rect guiRect;
    private bool starterActive = false;
    private Camera bubbleCamera;
    
    private GUISkin skin;
	
	// Use this for initialization
	void Start () 
	{
		instance = this;
		
		PluginManager.DisableAllTouchesEvent += OnDisableAllTouches;
		
		PluginManager.EnableAllTouchesEvent += OnEnableAllTouches;



		// Setup runs at once if the manager is already ready, and otherwise from its ready event.
		if(PluginManager.IsPluginManagerReady)
		{
			WaitForPluginManager();
		}
		else
		{	
			PluginManager.PluginManagerIsReadyEvent += WaitForPluginManager;
		}
		
		
		
		skin = (GUISkin) Resources.Load("PluginManager/ValvitixRevMob/RevMobGUISkin");
	}

	void OnDisableAllTouches()
	{
		if(isShowed)
			gameObject.SetActiveRecursively(false);

		starterActive = false;
	}

	void OnEnableAllTouches()
	{
		if(isShowed)
			gameObject.SetActiveRecursively(true);
		// Taps are read only once a bubble has been spawned, which sets bubbleCamera.
		starterActive = bubbleCamera != null;
	}

	// The events are static and outlive this object, e.g. across a scene load.
	void OnDestroy()
	{
		PluginManager.DisableAllTouchesEvent -= OnDisableAllTouches;
		PluginManager.EnableAllTouchesEvent -= OnEnableAllTouches;
		PluginManager.PluginManagerIsReadyEvent -= WaitForPluginManager;
	}
	
	IEnumerator WaitForIcon(string tag)
    {
        // Polls every half second; with Time.timeScale at 0 a WaitForSeconds would never elapse,
        // so it checks at each frame end instead.
        while(!PMResourcesManager.HaveResource(PMResourceType.bubbles, tag))
        {
            if (Time.timeScale != 0) 
			{
				yield return new WaitForSeconds (0.5f);
			}
			else 
			{
				yield return new WaitForEndOfFrame();
			}
        } 
		
		SpawnNewBubble(PMResourcesManager.GetResource(PMResourceType.bubbles, tag));
    }
    
    void WaitForPluginManager()
	{
		if(Logger.DEBUG)
			Debug.Log("BubbleStarter WaitForPluginManager");
		
		// Needs a non-empty bubble sequence, no review mode, and an interactive sequence that
		// names Bubbles or is empty.
		if(PluginManager.GetRemoteParameter("BUBBLES_SEQUENCE") != string.Empty 
			&& !PluginManager.IsInReview())
		{
			string interactive = PluginManager.GetRemoteParameter("INTERACTIVE_ADS_SEQUENCE");
			if(interactive.Contains("Bubbles") || interactive == string.Empty)
			{
				// The tag is the second ';'-separated field: a;b;c yields b, and a sequence with
				// no ';' spawns nothing.
				string[] bubbleData = PluginManager.GetRemoteParameter("BUBBLES_SEQUENCE").Split(';');
				if(bubbleData.Length > 1)
				{
					StartCoroutine("WaitForIcon", bubbleData[1]);
				}
			}
		}
	}
	
	void SpawnNewBubble(Texture2D tex)
	{
		GameObject bubble = (GameObject) Instantiate(Resources.Load("PluginManager/Bubble"));
		
		
		BubbleAd bubbleAd = bubble.GetComponent<BubbleAd>();
		
		
		bubble.transform.parent = transform;
		bubbleAd.icon.renderer.material.mainTexture = tex;
		
		
		// Half the bubble's height insets the corner point so the whole bubble stays on screen.
		float shift = bubble.renderer.bounds.size.y / 2.0f;
		bubbleCamera = ValvitixBanner.Instance.bubbleManager.bubbleCamera;
		Vector3 v = Vector3.zero;
		switch (spawnPoint) 
		{
			case BubbleCorner.left_top :
			{
				v = new Vector3(0, Screen.height, 0);
				v = bubbleCamera.ScreenToWorldPoint(v);
				v.x += shift;
				v.y -= shift;
				break;
			}
			case BubbleCorner.left_bottom :
			{
				v = new Vector3(0, 0, 0);
				v = bubbleCamera.ScreenToWorldPoint(v);
				v.x += shift;
				v.y += shift;
				break;
			}
			case BubbleCorner.right_top :
			{
				v = new Vector3(Screen.width, Screen.height, 0);
				v = bubbleCamera.ScreenToWorldPoint(v);
				v.x -= shift;
				v.y -= shift;
				break;
			}
			case BubbleCorner.right_bottom :
			{
				v = new Vector3(Screen.width, 0, 0); 
				v = bubbleCamera.ScreenToWorldPoint(v);
				v.x -= shift;
				v.y += shift;
				break;
			}
		}
		
		v.z = bubbleCamera.transform.position.z + 2;
		bubble.transform.position = v;
		
		Vector3 v1 = v;
		v1.x -= shift;
		v1.y -= shift;		
		
		Vector3 v2 = v;
		v2.x += shift;
		v2.y += shift;
		
		v1 = bubbleCamera.WorldToScreenPoint(v1);
		v2 = bubbleCamera.WorldToScreenPoint(v2);

        starterActive = true;
		
		// v1 and v2 are the bubble's lower-left and upper-right screen corners; GUI y runs from
		// the top, hence Screen.height - v2.y.
		guiRect = new Rect(v1.x, Screen.height - v2.y, v2.y - v1.y, v2.y - v1.y);
		
    }
	
	void Update()
	{
		if(!starterActive)
			return;
		
		// The ray has no layer mask, so any collider carrying BubbleAd counts, from the first held
		// frame over it.
		if (Input.GetMouseButton(0))
		{
			RaycastHit hitField = new RaycastHit();
			Ray myray = new Ray();
			Vector2 position = GetScreenMousePosition();
			myray = bubbleCamera.ScreenPointToRay(new Vector3(position.x, position.y, 0));

			if(Physics.Raycast(myray, out hitField, (bubbleCamera.far)))
			{
				BubbleAd bubbleHit = hitField.collider.gameObject.GetComponent<BubbleAd>();
				
				if(bubbleHit != null)
				{
					// isShowed stays true, so a later touch-enable event brings the starter back
					// with taps live.
					starterActive = false;
					gameObject.SetActiveRecursively(false);
					ValvitixBanner.Instance.bubbleManager.SpawPoint = spawnPoint;
					
					PluginManager.ShowInteractiveAd();
				}
			}
			
		}
		
	}
	
	
	Vector2 GetScreenMousePosition()
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
		{
			if(Input.touchCount > 0)
			{
				return new Vector2(Input.touches[0].position.x, Input.touches[0].position.y);
			}
		}
		return new Vector2(Input.mousePosition.x, Input.mousePosition.y);
	}
}
