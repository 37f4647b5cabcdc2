/// <summary>
/// Declares the shared types for the web-friends feature and contains no logic: an enum naming
/// tracked UI events, an enum naming achievement kinds, and delegate signatures used as callbacks.
/// Most callbacks are parameterless or take a server URL string, a flag, or string-keyed
/// dictionaries describing battles and highscores. Callers and handlers must agree on these shapes.
/// </summary>
public enum AMPWFTrackingType
{
	/// <summary>
	/// Members take implicit values 0 to 23 in declaration order, so inserting or reordering one
	/// shifts the integer of every later member; this matters wherever a value is stored or sent as
	/// an int.
	/// </summary>
	PlayBattle,
	PokeBattle,
	CancelBattle,
	StartNewGame,
	Ranking,
	Profile,
	Refresh,
	LoginToFB,
	ShareOnFB,
	StartWithFriend,
	StartWithRandom,
	StartWithInvite,
	InviteTweet,
	InviteFB,
	IviteWhatsapp,
	InviteSMS,
	InviteMail,
	InviteCopy,
	EditName,
	LoginFBProfile,
	LogoutFBProfile,
	ResultScreenRematch,
	ResultScreenNotNow,
	NotificationTappedInGame
}

/// <summary>
/// Members are likewise numbered implicitly, 0 to 6, so their order fixes their integer values.
/// </summary>
public enum AMPWFAchievementType
{
	RandomBattlesOpened,
	RoundsPlayedWithFriends,
	RoundsWon,
	InvitedFriends,
	FacebookLogin,
	PlayWithYourself,
	PlayInvitedGame
}

/// <summary>
/// battleInfo defaults to null, so an invoker may pass only errorType and msg, and handlers must
/// allow a null dictionary.
/// </summary>
public delegate void AMPWFErrorDelegate(ErrorType errorType, string msg, System.Collections.Generic.Dictionary<string,object> battleInfo = null);

public delegate void AMPWFPlayRandomBattleSuccesful (bool battleExisted, System.Collections.Generic.Dictionary<string,object> battleInfo);

public delegate void AMPWFPokeSuccesful ();

public delegate void AMPWFReportDuelScoreSuccessful (System.Collections.Generic.Dictionary<string,object> currentBattle);

public delegate void AMPWFUnregisterDeviceSuccesful ();

public delegate void AMPWFIsBattleStartedSuccesful (bool isBattleStarted);

public delegate void AMPWFSetPlayerDataSuccesful(string pub);

public delegate void AMPWFGetGuestIdSuccesful(string guestId, string pub);

public delegate void AMPWFOvertakeGuestSuccesful(string guestId);

public delegate void AMPWFMergePlayerSuccesful();

public delegate void AMPWFRegisterDeviceSuccesful ();

/// <summary>
/// This and AMPWFGetHighscoresSuccesful have identical signatures, so one method can bind to
/// either; an instance of one delegate type still cannot be assigned to the other without wrapping.
/// </summary>
public delegate void AMPWFGetFriendsHighscoresSuccesful(System.Collections.Generic.Dictionary<string, object>[] highscores, System.Collections.Generic.Dictionary<string, object> userHighscore);

public delegate void AMPWFGetHighscoresSuccesful(System.Collections.Generic.Dictionary<string, object>[] highscores, System.Collections.Generic.Dictionary<string, object> userHighscore);

public delegate void AMPWFGetAdditionalDataSuccesful(string serverUrl);

public delegate void AMPWFGetAdditionalDataFromGhostServerSuccessful(string additionalData);

public delegate void AMPWFCancelBattleSuccesful ();

public delegate void AMPWFGetBattlesInfoSuccessful(System.Collections.Generic.Dictionary<string, object>[] currentBattles, int openedBattlesCount);

public delegate void AMPWFPlayInvitedBattleSuccesful(System.Collections.Generic.Dictionary<string,object> battleInfo);

public delegate void AMPWFReportHighscoreSuccesful(string serverUrl);

public delegate void AMPWFSetBattleDataOnGhostServerSuccessful();

public delegate void AMPWFSetBattleDataSuccessful(string serverUrl);

public delegate void AMPWFInitBattleSuccessful(string serverUrl);

public delegate void AMPWFGetApplicationInfoSuccessful();

public delegate void AMPWFReportRandomBattleSuccesful(string serverUrl);

/// <summary>
/// These three declarations share one name and differ by generic arity, which C# allows, giving
/// zero-, one- and two-argument forms.
/// </summary>
public delegate void AMPWFAction();

public delegate void AMPWFAction<T>(T t);

public delegate void AMPWFAction<T, K>(T t, K k);
