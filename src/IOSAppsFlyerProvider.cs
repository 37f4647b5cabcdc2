/*
 * Initialize places this component and a newly created AppsFlyerTrackerCallbacks object under the
 * given parent, skipping the reparenting when parent is null; a separate flag, true by default,
 * marks the provider enabled.
 */
using UnityEngine;

public class IOSAppsFlyerProvider : MonoBehaviour, IProvider
{
	private bool isProviderEnable = true;

	public event AdAction FalseBackFromBackgroundEvent;

	public void Initialize (Transform parent, string[] ids)
	{
		if (parent != null)
		{
			transform.parent = parent;
		}

		if (Logger.DEBUG)
		{
			Logger.Log ("START APPS FLYER INITIALIZE ");
		}

		// Each call creates another callbacks object, so calling Initialize twice leaves two of
		// them.
		GameObject go = new GameObject ("AppsFlyerTrackerCallbacks", typeof(AppsFlyerTrackerCallbacks));

	

		if (parent != null)
		{
			go.transform.parent = parent;
		}

		if (Logger.DEBUG)
		{
			Logger.Log ("END APPS FLYER INITIALIZE ");
		}
	}

	public bool IsProviderEnable {
		get {
			return isProviderEnable;
		}
		set {
			isProviderEnable = value;
		}
	}
}
