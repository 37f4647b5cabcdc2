using UnityEngine;

public enum PMVideoAvailability
{
	/// <summary>
	/// instant means IsVideoAvailable can be trusted right away.
	/// </summary>
	instant, //ads that are availeable from start (like Unity)
	/// <summary>
	/// For after_cache, call CacheVideo first and only then check IsVideoAvailable.
	/// </summary>
	after_cache,  //ads that need to be cached at first (vungle, adcolony)
	/// <summary>
	/// Here availability can only be learned by trying to show the video and handling the failure
	/// event.
	/// </summary>
	impossible_to_verify //ads that are unable to verify. In these cases we need to try to show video and if we failed disable it (like Chartboost)
}
