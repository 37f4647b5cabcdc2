using UnityEngine;
/// <summary>
/// All interfaces:
/// - IPopupWithImg 
/// - IVideoAds
/// - ITouchesDisablingPossible
/// - IPopupWithIcon
/// - IProvider
/// </summary>
public interface IVideoAds
{
	/// <summary>
	/// The video watched with success event.
	/// </summary>
	event AdActionInt VideoWatchedWithSuccessEvent;
	/// <summary>
	/// The fail while wathcing video.
	/// </summary>
	event AdAction FailWhileWathchingVideoEvent;
	/// <summary>
	/// The video watching caneceled.
	/// </summary>
	event AdAction VideoWatchingCaneceledEvent;
	
	/// <summary>
	/// Tells how IsVideoAvailable should be read for this provider; see PMVideoAvailability.
	/// </summary>
	PMVideoAvailability Availability { get;}
		
		/// <summary>
		/// Is video availeable.
		/// </summary>
		/// <returns>
		/// The video availeable.
		/// </returns>
		bool IsVideoAvailable();
		/// <summary>
		/// Caches the video if possible
		/// </summary>
		void CacheVideo();
		
		/// <summary>
		/// Shows the video for coin.
		/// </summary>
		void ShowVideoForCoin();
		/// <summary>
		/// Read and written from outside, so a provider can be turned off at run time without being
		/// removed.
		/// </summary>
		bool IsVideoEnable { get; set;}
		
}
