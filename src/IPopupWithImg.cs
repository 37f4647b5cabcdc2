using UnityEngine;

/// <summary>
/// All interfaces:
/// - IPopupWithImg 
/// - IVideoAds
/// - ITouchesDisablingPossible
/// - IPopupWithIcon
/// - IProvider
/// </summary>
public interface IPopupWithImg
{
	/// <summary>
	/// Carries a string argument with the click.
	/// </summary>
	event AdActionString ClickButtonEvent;			// Click Event.
	/// <summary>
	/// Paired with EnableAllTouchesEvent; a listener that blocks input on this event needs the
	/// matching enable event to restore it.
	/// </summary>
	event AdAction DisableAllTouchesEvent;	// Disable Event.
	event AdAction EnableAllTouchesEvent;	// Enable Event.
	event AdAction FalseBackFromBackgroundEvent;	// FalseBackFromBackground Event.
	
	/// <summary>
	/// The popup is created under the given parent transform, so call this before ShowPopup.
	/// </summary>
	void Initialize(Transform parent);
    /// <summary>
    /// Shows the popup.
    /// </summary>
    /// <param name='imgUrl'>
    /// Image URL.
    /// </param>
    /// <param name='title'>
    /// Title.
    /// </param>
    /// <param name='message'>
    /// Message.
    /// </param>
    /// <param name='buttons'>
    /// Buttons.
    /// </param>
    void ShowPopup(string imgUrl, string title, string message, string[] buttons);
}
