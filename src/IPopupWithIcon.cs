using UnityEngine;

/// <summary>
/// All interfaces:
/// - IPopupWithImg
/// - IVideoAds
/// - ITouchesDisablingPossible
/// - IPopupWithIcon
/// - IProvider
/// </summary>
public interface IPopupWithIcon
{
	/// <summary>
	/// Retruns the url event.
	/// </summary>
	event AdActionString ClickButtonEvent;
	
	/// <summary>
	/// Determines whether the specified app is installed.
	/// </summary>
	/// <returns>
	/// <c>true</c> if this instance is app installed the specified appId; otherwise, <c>false</c>.
	/// </returns>
	bool IsAppInstalled(string appId);
	
	/// <summary>
	/// Initialize the PopupWithIcon
	/// </summary>
	void Initialize(Transform parent, string[] apps);

    /// <summary>
    /// Show Popup with icon.....
    /// </summary>
    void ShowPopup(string appId, string title, string message, string[] buttons);
}
