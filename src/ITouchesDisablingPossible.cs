/// <summary>
/// All interfaces:
/// - IPopupWithImg
/// - IVideoAds
/// - ITouchesDisablingPossible
/// - IPopupWithIcon
/// - IProvider
/// </summary>
public interface ITouchesDisablingPossible
{
	/// <summary>
	/// Raised in pairs; every TouchesDisableEvent needs a later TouchesEnableEvent so that input
	/// comes back.
	/// </summary>
	event AdAction TouchesEnableEvent;
	event AdAction TouchesDisableEvent;
}
