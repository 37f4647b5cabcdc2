/*
 * Puts an ad SDK behind IAdsProvider on Android. Initialize parents this object and a new listener
 * object under an optional parent, and ShowAd or ShowMoreGames call AdBuddizBinding.showAd. Load,
 * finish and timer outcomes become four events. The isAdShow flag links these steps: showing sets
 * it, and whichever of a did* handler or the timer clears it first raises the event, so a later
 * one raises nothing.
 */
using System.Collections;
using UnityEngine;

public class AndroidAdbuddizProvider : MonoBehaviour, IAdsProvider, IProvider
{
	private bool isAdShow;
	private float startAdTime;
	private float endAdTime;

	public event AdAction FalseBackFromBackgroundEvent;
	public event AdAction AdFailEvent;
	public event AdAction EndOfAdEvent;
	public event AdAction EndOfMoreGamesEvent;

	private void OnFalseBackFromBackground()
	{
		if(FalseBackFromBackgroundEvent != null)
		{
			FalseBackFromBackgroundEvent();
		}
	}

	private void OnAdFail()
	{
		if(AdFailEvent != null)
		{
			AdFailEvent();
		}
	}

	private void OnEndOfAd()
	{
		if(EndOfAdEvent != null)
		{
			EndOfAdEvent();
		}
	}

	private void OnEndOfMoreGames()
	{
		if(EndOfMoreGamesEvent != null)
		{
			EndOfMoreGamesEvent();
		}
	}

	private void InitEventHandlers()
	{
	}

	void didFailToLoadInterstitialEvent(string location)
	{
		Logger.Log("didFailToLoadInterstitialEvent: " + location);
		// The event fires only while a show is pending, so a failure with no show in progress is
		// only logged.
		if(isAdShow)
		{
			OnAdFail();
		}
		
		isAdShow = false;
	}
	
	void didFinishInterstitialEvent(string location)
	{
		Logger.Log("didFinishInterstitialEvent: " + location);
		if(isAdShow)
		{
			OnEndOfAd();
		}
		isAdShow = false;
	}
	
	void didCacheInterstitialEvent(string location)
	{
		Logger.Log("didCacheInterstitialEvent: " + location);
	}
	
	void didFailToLoadMoreAppsEvent()
	{
		Logger.Log("didFailToLoadMoreAppsEvent");
		if(isAdShow)
		{
			OnEndOfMoreGames();
		}
		isAdShow = false;
	}
	
	void didFinishMoreAppsEvent(string param)
	{
		Logger.Log("didFinishMoreAppsEvent: " + param);
		// A "click" result raises FalseBackFromBackgroundEvent first, and then the usual end event
		// if a show is still pending.
		if(param == "click")
		{
			OnFalseBackFromBackground();
		}
		if(isAdShow)
		{
			OnEndOfMoreGames();
		}
		isAdShow = false;
	}
	
	void didCacheMoreAppsEvent()
	{
		Logger.Log("didCacheMoreAppsEvent");

	}

	public void Initialize(Transform parent, string[] ids)
	{
		if(Logger.DEBUG)
		{
			Logger.Log("Start AdBuddiz Initialization");
		}

		if(parent != null)
		{
			this.transform.parent = parent;
		}

		// The listener component is added when the object is made, and it shares this provider's
		// parent if one is given.
		GameObject delegateObject = new GameObject("AdBuddizListener", typeof(AdBuddizListener));

		if(parent != null)
		{
			delegateObject.transform.parent = parent;
		}

		InitEventHandlers ();

		if(Logger.DEBUG)
		{
			Logger.Log("Finish AdBuddiz Initialization");
		}
	}

	public void Initialize(string[] ids)
	{
		Initialize(null, ids);
	}

	public bool ShowAd()
	{
		UnityEngine.Debug.Log("ShowAd AdBuddiz android");
		isAdShow = true;
		AdBuddizBinding.showAd();
		// Each show starts its own timer, so two quick calls give two timers, but the flag lets
		// only the first one raise an event.
		StartCoroutine(instantFinish());
		return false;
	}

	private IEnumerator instantFinish()
	{
		Logger.Log("Start InstantFinish");
		// Uses unscaled real time, so a paused timeScale does not stretch the 5 seconds.
		startAdTime = Time.realtimeSinceStartup;
		endAdTime = startAdTime+5f;
		Logger.Log("instantFinish: TMP SOLUTION");
		while (Time.realtimeSinceStartup < endAdTime) {
			yield return 0;
		}
		if(isAdShow)
		{
			OnEndOfAd();
		}
		isAdShow = false;
		Logger.Log("instantFinish: END");
		yield return false;
	}

	public bool ShowMoreGames()
	{
		AdBuddizBinding.showAd();
		isAdShow = true;
		StartCoroutine(instantFinish());
		return true;
	}

	public bool IsAdShowed
	{
		get
		{
			return isAdShow;
		}
	}

	private bool isProviderEnable = true;
	public bool IsProviderEnable {
		get {return isProviderEnable;}
		set {isProviderEnable = value;}
	}
}
