/// <summary>
/// Types of Interactive icons
/// </summary>
public enum InteractiveIconsState
{
	/// <summary>
	/// Each trailing comment names the screen or popup that uses the state.
	/// </summary>
	MainMenu, //GameMainMenu
	Settings, //SettingsMenu
	Gameplay, //LoadingGamplay
	ContinueGame, //ContinueGamePopup - EndPopup
	PauseGame, //PauseGamePopup
	ShopCharacters, //ShopCharacters
	ShopCoins, //ShopCoins
	MultiReminder, //InteractiveIconMultiReminderController
	/// <summary>
	/// NONE is the last member, so adding a new state before it shifts its numeric value.
	/// </summary>
	NONE //LanguageMenu, EndPopup(old version)
}
