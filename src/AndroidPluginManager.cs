/*
 * Implements IPlatformPluginManager on Android by turning nearly every request into a static call
 * on a Java class, either fire-and-forget (Call) or with a typed result (Ask). The Java side's
 * answers arrive as OnXxx methods, and their '|'-separated strings are parsed into C# events.
 * Initialize must run first: it loads the local parameters, creates the child components whose
 * events are relayed, and subscribes to the XmlLoader. The first config that arrives makes the
 * manager ready. Ads are gated by an in-memory flag and a 24-hour deadline in PlayerPrefs, in-app
 * ownership is kept in PlayerPrefs under hashed keys, and Facebook requests are answered in the
 * order they were made.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

/// <summary>
/// The Android backend of PluginManager. It joins the kit's own parts (the AdBuddiz ads provider,
/// the sharing provider, PMPopup), takes the remote config from the XmlLoader and the local
/// parameters from their file, keeps in-app ownership in PlayerPrefs and opens store pages. The
/// device and the outside services are reached through the Java class JavaClassName; their answers
/// come back as UnitySendMessage calls on this GameObject, one method per answer, named after the
/// event it raises (OnXxx for XxxEvent), taking the message string. Messages of several values
/// separate them with '|'; key=value pairs are written "key=value|key=value".
/// </summary>
public class AndroidPluginManager : MonoBehaviour, IPlatformPluginManager
{
	/// <summary>
	/// The end of the after-purchase ad block, stored as DateTime ticks written with the invariant
	/// culture. BlockAdsAfterBuyingInapp writes it and AdsBlocked reads it, so the block outlives
	/// the session.
	/// </summary>
	private const string AdsBlockedUntilKey = "PM_ADS_BLOCKED_UNTIL";
	/// <summary>
	/// Ownership levels stored in PlayerPrefs under OwnershipKey(key): 0 or absent means not owned,
	/// Unlocked means a free unlock, and BoughtForRealMoney means a store purchase.
	/// </summary>
	private const int Unlocked = 1;
	private const int BoughtForRealMoney = 2;

	/// <summary>
	/// Found on the scene in Initialize, never created here; its load and fail events drive
	/// ConfigLoaded and ConfigLoadFailed.
	/// </summary>
	private XmlLoader xmlLoader;
	private IAdsProvider adsProvider;
	private AndroidSharingProvider sharingProvider;
	private PMPopup popup;
	/// <summary>
	/// Created once in Initialize and handed to the bubbles manager on the first ShowInteractiveAd.
	/// </summary>
	private ChartboostCustomAdsProvider customAds;
	/// <summary>
	/// Non-null only while bubbles started by ShowInteractiveAd are running; HideInteractiveAd uses
	/// it to end them exactly once.
	/// </summary>
	private BubblesManager shownBubbles;

	/// <summary>
	/// Null until the first config arrives, so every reader checks for null and falls back to a
	/// default.
	/// </summary>
	private Dictionary<string, PMXmlValue> remoteParameters;
	/// <summary>
	/// Maps in-app keys to store ids, among other local values; filled in Initialize and read in
	/// both directions by StoreId and InappKey.
	/// </summary>
	private Dictionary<string, string> localParameters;
	private List<PMPush> pmPushes = new List<PMPush>();
	/// <summary>
	/// Becomes true on the first ConfigLoaded and never goes back, so ConfigLoaded raises the ready
	/// event only once.
	/// </summary>
	private bool isPluginManagerReady;
	/// <summary>
	/// True from a RefreshConfig call until the loader's next answer, so only a requested refresh
	/// reports success or failure.
	/// </summary>
	private bool refreshing;

	/// <summary>
	/// Set by BlockAllAds and cleared by UnlockAllAds; held only in memory, unlike the 24-hour
	/// block.
	/// </summary>
	private bool allAdsBlocked;
	/// <summary>
	/// Variants cached by CacheAdWithVariant. Being a set, caching the same variant twice still
	/// allows only one cached show.
	/// </summary>
	private readonly HashSet<string> cachedAdVariants = new HashSet<string>();
	/// <summary>
	/// Store id to formatted price, merged in from each InitInapps answer.
	/// </summary>
	private readonly Dictionary<string, string> inappPrices = new Dictionary<string, string>();
	/// <summary>
	/// Copy and paste go through this field only; it starts empty.
	/// </summary>
	private string clipboard = string.Empty;
	/// <summary>
	/// Pending graph requests as path and handler pairs, answered oldest first by
	/// OnFacebookGraphRequestCompleted.
	/// </summary>
	private readonly Queue<KeyValuePair<string, Action<string, object>>> graphRequests = new Queue<KeyValuePair<string, Action<string, object>>>();
	/// <summary>
	/// Pending app-request handlers, answered oldest first by CompleteAppRequest.
	/// </summary>
	private readonly Queue<Action<string, object>> appRequests = new Queue<Action<string, object>>();

	/// <summary>
	/// Pause bookkeeping for OnApplicationPause. paused records that a pause was seen,
	/// falseBackFromBackground that the next pause was caused on purpose, and silentReturn that the
	/// coming return must raise nothing.
	/// </summary>
	private bool paused;
	private bool falseBackFromBackground;
	private bool silentReturn;

	/// <summary>
	/// Virtual so that a subclass can point Call and Ask at another Java class; every call reads it
	/// again.
	/// </summary>
	protected virtual string JavaClassName
	{
		get { return "com.valvitix.pluginmanager.AndroidPluginManager"; }
	}

	/// <summary>
	/// Prefix of store page links; DisplayAppInStore appends an app id and GetAppLink appends the
	/// package name.
	/// </summary>
	protected virtual string StoreUrl
	{
		get { return "market://details?id="; }
	}

	#region Events
	/// <summary>
	/// Every event is raised from inside this class, either by an OnXxx answer, by a relay set up
	/// in Initialize, or by a local check. Each raise is skipped when nobody has subscribed.
	/// </summary>
	public event AdActionStrings CheckAppsInstalledEvent;
	public event AdAction DisableAllTouchesEvent;
	public event AdAction EnableAllTouchesEvent;
	public event AdAction EndOfAdEvent;
	public event AdAction AdFailEvent;
	public event AdActionDoubleString GetWorldRankWithLeaderboardKeyEvent;
	public event AdActionDoubleString GetBestRankWithLeaderboardEvent;
	public event AdActionString GetWorldRankSucesfullEvent;
	public event AdAction GetWorldRankFailEvent;
	public event AdAction LoginInGCSuccessfullEvent;
	public event AdAction LoginInGCFailEvent;
	public event AdAction LoggedOutGCEvent;
	public event AdActionString GetBestRankSuccessEvent;
	public event AdAction GetBestRankFailEvent;
	public event AdActionInt CheckCloudSuccessEvent;
	public event AdAction CheckCloudFailEvent;
	public event AdAction<byte[]> LoadCloudSuccessEvent;
	public event AdAction LoadCloudFailEvent;
	public event AdAction SaveCloudSuccessEvent;
	public event AdAction SaveCloudFailEvent;
	public event AdActionString SelectCloudSuccessEvent;
	public event AdAction SelectCloudFailEvent;
	public event AdAction BackFromBackgroundEvent;
	public event AdAction PluginManagerMakePauseEvent;
	public event AdAction PluginManagerIsReadyEvent;
	public event AdActionString StoreFailToOpenEvent;
	public event AdActionString StoreIsOpenEvent;
	public event AdActionString StoreWasClosedEvent;
	public event AdActionString PurchaseSucesfullEvent;
	public event AdActionString PurchaseFailEvent;
	public event AdAction RestoreInappsSuccessfullEvent;
	public event AdAction RestoreInappsFailEvent;
	public event AdAction InitInappsSuccessfullEvent;
	public event AdAction InitInappsFailEvent;
	public event AdActionString PopupButtonClickEvent;
	public event AdAction PopupCancelledEvent;
	public event AdActionString PromptWithOneFieldFinishedEvent;
	public event AdActionDoubleString PromptWithTwoFieldFinishedEvent;
	public event AdAction PromptCancelledEvent;
	public event AdAction UpdatePopupFinnishedEvent;
	public event AdActionInt VideoWatchedWithSuccessEvent;
	public event AdAction FailWhileWathchingVideoEvent;
	public event AdAction VideoWatchingCaneceledEvent;
	public event AdAction FailWhileShowingOfferWallEvent;
	public event AdActionInt EarnPointsByOfferWallEvent;
	public event AdAction<int, string> GetOfferWallPointsEvent;
	public event AdActionInt GetAllOfferWallPointsEvent;
	public event AdAction FailToGetOfferWallPointsEvent;
	public event AdActionString ThumbnailReadyAtFilePathEvent;
	public event AdAction ThumbnailLoadErrorEvent;
	public event AdAction<Texture2D> ThumbnailLoadSuccessEvent;
	public event AdAction StartRecordingVideoEvent;
	public event AdAction StopRecordingVideoEvent;
	public event AdActionInt UploadVideoDidStartEvent;
	public event AdAction<int, float> UploadVideoDidProgressEvent;
	public event AdActionInt UploadVideoDidCompleteEvent;
	public event AdAction VideoManagerWasClosedEvent;
	public event AdAction LaunchAfterNotificationEvent;
	public event AdAction LaunchAfterRemoteNotificationEvent;
	public event AdAction<IDictionary> LaunchAfterRemoteNotificationWithParamsEvent;
	public event AdAction RefreshConfigSuccessEvent;
	public event AdAction RefreshConfigFailEvent;
	public event AdAction RateThisAppSuccessEvent;
	public event AdAction RateThisAppFailEvent;
	public event AdAction RateThisAppWasOpenEvent;
	public event AdAction<int, int> InteractiveIconWasShowEvent;
	public event AdAction<int, int> InteractiveIconWasHideEvent;
	public event AdAction FacebookIsInitializedEvent;
	public event AdAction<PMFacebookInfo> FacebookLoginCompletedEvent;
	public event AdAction<FBResult> FacebookLoginCompletedWithResultEvent;
	public event AdAction FacebookLoginFailEvent;
	public event AdAction FacebookInviteCompletedEvent;
	public event AdAction FacebookInviteFailEvent;
	public event AdAction FacebookShareCompletedEvent;
	public event AdAction FacebookShareFailEvent;
	public event AdAction FacebookAppRequestCompletedEvent;
	public event AdAction FacebookAppRequestFailEvent;
	public event AdActionString FacebookDeepLinkingEvent;
	public event AdAction LaunchAfterFBNotificationEvent;
	public event AdActionDoubleString RecivePushEvent;
	public event AdActionTripleString RecivePushWithParamsEvent;
	public event AdActionString CashPlayGameStartedEvent;
	public event AdActionString CashPlayGameFinishedEvent;
	public event AdAction CashPlayCanceledEvent;
	public event AdAction CashPlayErrorEvent;
	public event AdAction CashPlayCancelAfterBackgroundEvent;
	public event AdActionString FailToGetRewardEvent;
	public event AdAction<string, int> GetRewardSuccessEvent;
	#endregion

	#region Start and config
	/// <summary>
	/// Returns the loader's dictionary itself, so it is null before the first config.
	/// </summary>
	public Dictionary<string, PMXmlValue> RemoteParameters
	{
		get { return this.remoteParameters; }
	}

	/// <summary>
	/// Replaced by a new list on every config load, so a list taken earlier keeps the older pushes.
	/// </summary>
	public List<PMPush> PMPushes
	{
		get { return this.pmPushes; }
	}

	public Dictionary<string, string> LocalParameters
	{
		get { return this.localParameters; }
	}

	public bool IsPluginManagerReady
	{
		get { return this.isPluginManagerReady; }
	}

	/// <summary>
	/// Must run before any other member, because it creates the child components and fields that
	/// most methods use. The local parameters come first because the in-app methods depend on them.
	/// </summary>
	public void Initialize()
	{
		if (Logger.DEBUG) Logger.Log("AndroidPluginManager Initialize");
		this.localParameters = new Dictionary<string, string>();
		TextAsset localFile = Resources.Load("PluginManager/LocalParameters") as TextAsset;
		// A missing resource reaches the parser as null. A null result leaves the dictionary
		// empty; otherwise each value is stored as its text.
		Dictionary<string, PMXmlValue> local = XmlLoader.Parse(localFile != null ? localFile.text : null);
		if (local != null)
		{
			foreach (KeyValuePair<string, PMXmlValue> pair in local)
			{
				this.localParameters[pair.Key] = pair.Value.ToString();
			}
		}

		// Each child component gets its own GameObject, which its Initialize receives this
		// transform for. Its events are relayed to this class's events so subscribers see one
		// source.
		AndroidAdbuddizProvider adbuddiz = new GameObject("AndroidAdbuddizProvider", typeof(AndroidAdbuddizProvider)).GetComponent<AndroidAdbuddizProvider>();
		adbuddiz.Initialize(this.transform, new string[0]);
		// Both providers report an intended trip out of the app, such as a share sheet, so the
		// return from it stays silent.
		adbuddiz.FalseBackFromBackgroundEvent += this.ExpectFalseBackFromBackground;
		this.adsProvider = adbuddiz;
		// The end of an ad and the end of the more-games screen are both reported as EndOfAdEvent.
		this.adsProvider.EndOfAdEvent += () => this.EndOfAdEvent?.Invoke();
		this.adsProvider.EndOfMoreGamesEvent += () => this.EndOfAdEvent?.Invoke();
		this.adsProvider.AdFailEvent += () => this.AdFailEvent?.Invoke();

		this.sharingProvider = new GameObject("AndroidSharingProvider", typeof(AndroidSharingProvider)).GetComponent<AndroidSharingProvider>();
		this.sharingProvider.Initialize(this.transform);
		this.sharingProvider.FalseBackFromBackgroundEvent += this.ExpectFalseBackFromBackground;

		this.popup = new GameObject("PMPopup", typeof(PMPopup)).GetComponent<PMPopup>();
		this.popup.Initialize(this.transform);
		// PMPopup's touch blocking and button clicks surface as this class's events, just like
		// clicks on device popups.
		this.popup.DisableAllTouchesEvent += () => this.DisableAllTouchesEvent?.Invoke();
		this.popup.EnableAllTouchesEvent += () => this.EnableAllTouchesEvent?.Invoke();
		this.popup.ClickButtonEvent += (button) => this.PopupButtonClickEvent?.Invoke(button);

		this.interactiveIconsManager = new GameObject("PMInteractiveIconsManager", typeof(PMInteractiveIconsManager)).GetComponent<PMInteractiveIconsManager>();
		this.interactiveIconsManager.Initialize(this.transform);
		this.interactiveIconsManager.InteractiveIconWasShowEvent += (x, y) => this.InteractiveIconWasShowEvent?.Invoke(x, y);
		this.interactiveIconsManager.InteractiveIconWasHideEvent += (x, y) => this.InteractiveIconWasHideEvent?.Invoke(x, y);

		// This child has no Initialize call; it is only parented here.
		this.customAds = new GameObject("ChartboostCustomAdsProvider", typeof(ChartboostCustomAdsProvider)).GetComponent<ChartboostCustomAdsProvider>();
		this.customAds.transform.parent = this.transform;

		// An XmlLoader must already be on the scene: FindObjectOfType returns null otherwise, and
		// the next statement throws a NullReferenceException.
		this.xmlLoader = (XmlLoader)FindObjectOfType(typeof(XmlLoader));
		this.xmlLoader.XmlLoadEvent += this.ConfigLoaded;
		this.xmlLoader.XmlLoadFailEvent += this.ConfigLoadFailed;
		// Subscribing first and then checking Parameters covers a config that loaded before this
		// call, which would otherwise never reach ConfigLoaded.
		if (this.xmlLoader.Parameters != null)
		{
			this.ConfigLoaded(this.xmlLoader.Parameters);
		}
		// No remote icons list is served to this build: the bundled list is handed on as the list (it
		// also reads PM_INTERACTIVE_ICONS_LIMIT from the config, so it comes after it).
		this.interactiveIconsManager.LoadRemoteIconsList("file://" + Application.dataPath + "/Resources/InteractiveIcons/InteractiveIcons.csv");
	}

	/// <summary>
	/// PluginManager wires its relays after Initialize, so the ready event is raised again here.
	/// </summary>
	public void IsInitialized()
	{
		// Raises nothing while the config has not arrived; ConfigLoaded raises the event itself
		// when the config comes.
		if (this.isPluginManagerReady && this.PluginManagerIsReadyEvent != null) this.PluginManagerIsReadyEvent();
	}

	private void ConfigLoaded(Dictionary<string, PMXmlValue> parameters)
	{
		// Order matters here: the parameters are stored before LoadBubbleIcons reads them through
		// BubblesSequence, and the refresh event comes before the one-time ready event.
		this.remoteParameters = parameters;
		this.pmPushes = new List<PMPush>();
		// A push is a sequence parameter named PM_PUSH...: "when;text;additionalData".
		foreach (KeyValuePair<string, PMXmlValue> pair in parameters)
		{
			// Only keys starting with PM_PUSH whose value is a sequence count. For example,
			// "a;b;c" gives when a, text b and additionalData c, while "a" alone gives an empty
			// text and empty data.
			if (pair.Key.StartsWith("PM_PUSH") && pair.Value.Type == PMXmlValueType.sequence)
			{
				string[] fields = pair.Value.ToString().Split(';');
				PMPush push = new PMPush();
				push.when = fields[0];
				push.text = fields.Length > 1 ? fields[1] : string.Empty;
				push.additionalData = fields.Length > 2 ? fields[2] : string.Empty;
				this.pmPushes.Add(push);
			}
		}
		this.LoadBubbleIcons();
		if (this.refreshing)
		{
			this.refreshing = false;
			if (this.RefreshConfigSuccessEvent != null) this.RefreshConfigSuccessEvent();
		}
		// After the first load, later loads (refreshes) never raise the ready event again.
		if (!this.isPluginManagerReady)
		{
			this.isPluginManagerReady = true;
			if (this.PluginManagerIsReadyEvent != null) this.PluginManagerIsReadyEvent();
		}
	}

	private void ConfigLoadFailed(string path)
	{
		// A failed load that no RefreshConfig asked for raises nothing, and the manager stays not
		// ready until a load succeeds.
		if (Logger.DEBUG) Logger.Log("AndroidPluginManager config failed: " + path);
		if (this.refreshing)
		{
			this.refreshing = false;
			if (this.RefreshConfigFailEvent != null) this.RefreshConfigFailEvent();
		}
	}

	public void RefreshConfig()
	{
		this.RefreshConfig(null);
	}

	public void RefreshConfig(string configUrl)
	{
		// Set before the loader is asked, so its answer, whenever it comes, is reported as this
		// refresh's result.
		this.refreshing = true;
		this.xmlLoader.RefreshConfig(configUrl);
	}

	/// <summary>
	/// The text of a remote parameter read as a switch ("1", "true" or "yes" is on); missing gives the
	/// default.
	/// </summary>
	private bool RemoteSwitch(string key, bool missing)
	{
		PMXmlValue value;
		if (this.remoteParameters == null || !this.remoteParameters.TryGetValue(key, out value))
		{
			return missing;
		}
		// Trimmed and lower-cased first: " True " reads as on, while "on", "0" or an empty value
		// read as off.
		string text = value.ToString().Trim().ToLowerInvariant();
		return text == "1" || text == "true" || text == "yes";
	}

	public bool IsInReview()
	{
		return this.RemoteSwitch("IN_REVIEW", false);
	}

	public bool IsOptimizationOn()
	{
		return this.RemoteSwitch("OPTIMIZATION", false);
	}

	public bool IsFunctionalityEnable(PMFunctionality functionality)
	{
		// A functionality named X is read from FUNCTIONALITY_X. A functionality missing from the
		// config counts as enabled, unlike IN_REVIEW and OPTIMIZATION, which default to off.
		return this.RemoteSwitch("FUNCTIONALITY_" + functionality.ToString().ToUpperInvariant(), true);
	}

	public bool IsFunctionalityEnableInReview(PMFunctionality functionality)
	{
		// Same rule with the FUNCTIONALITY_IN_REVIEW_ prefix, also defaulting to enabled.
		return this.RemoteSwitch("FUNCTIONALITY_IN_REVIEW_" + functionality.ToString().ToUpperInvariant(), true);
	}
	#endregion

	#region Ads
	/// <summary>
	/// BlockAllAds holds until UnlockAllAds; BlockAdsAfterBuyingInapp for 24 hours. alwaysShow passes.
	/// </summary>
	private bool AdsBlocked(bool alwaysShow)
	{
		// alwaysShow bypasses both the BlockAllAds flag and the 24-hour block.
		if (alwaysShow)
		{
			return false;
		}
		long until;
		// A missing or unparsable deadline counts as no block. Otherwise ads stay blocked while
		// the local clock's ticks are below the stored value.
		bool afterInapp = long.TryParse(PlayerPrefs.GetString(AdsBlockedUntilKey, string.Empty), out until) && DateTime.Now.Ticks < until;
		return this.allAdsBlocked || afterInapp;
	}

	private void ShowAd(bool alwaysShow)
	{
		// A blocked ad is reported at once through AdFailEvent, and the provider is never asked.
		if (this.AdsBlocked(alwaysShow))
		{
			if (Logger.DEBUG) Logger.Log("AndroidPluginManager: ads are blocked");
			if (this.AdFailEvent != null) this.AdFailEvent();
			return;
		}
		this.adsProvider.ShowAd();
	}

	/// <summary>
	/// When no ad may be shown, the rate popup takes its place if asked for and possible.
	/// </summary>
	public void ShowAdIfPossible(bool rateIsAppAvaileable)
	{
		// Because of the && order, the Java side is asked CanShowRateThisApp only when ads are
		// blocked and the caller allows the rate popup. In every other case ShowAd runs, and it
		// reports AdFailEvent if ads are blocked.
		if (this.AdsBlocked(false) && rateIsAppAvaileable && this.CanShowRateThisApp())
		{
			this.ShowRateThisApp();
			return;
		}
		this.ShowAd(false);
	}

	public void ShowAdWithVariant(string adVariant, bool alwaysShow)
	{
		// The variant is only logged; alwaysShow is the only argument that changes the outcome.
		if (Logger.DEBUG) Logger.Log("AndroidPluginManager ShowAdWithVariant " + adVariant);
		this.ShowAd(alwaysShow);
	}

	public void CacheAdWithVariant(string adVariant)
	{
		this.cachedAdVariants.Add(adVariant);
	}

	public void ShowCachedAdWithVariant(string adVariant)
	{
		// Remove both checks for and uses up the cached entry, so each cache call allows one show.
		// A variant that was never cached, or was already shown, gives AdFailEvent.
		if (!this.cachedAdVariants.Remove(adVariant))
		{
			if (Logger.DEBUG) Logger.Log("AndroidPluginManager: no cached ad for " + adVariant);
			if (this.AdFailEvent != null) this.AdFailEvent();
			return;
		}
		this.ShowAd(false);
	}

	public void ShowMoreGames()
	{
		// Uses the same blocks as ShowAd; a blocked request is reported as AdFailEvent.
		if (this.AdsBlocked(false))
		{
			if (this.AdFailEvent != null) this.AdFailEvent();
			return;
		}
		this.adsProvider.ShowMoreGames();
	}

	public void BlockAllAds()
	{
		this.allAdsBlocked = true;
	}

	public void UnlockAllAds()
	{
		this.allAdsBlocked = false;
	}

	public void BlockAdsAfterBuyingInapp()
	{
		// Called at some time T, this stores the ticks of T plus 24 hours, and AdsBlocked stays
		// true until the local clock passes that value. A second call starts the 24 hours again.
		PlayerPrefs.SetString(AdsBlockedUntilKey, DateTime.Now.AddHours(24).Ticks.ToString(CultureInfo.InvariantCulture));
	}

	public bool IsAnyVideoAdAvaileable(string variant)
	{
		// Only BlockAllAds is checked here, not the 24-hour block; when the flag is set, the Java
		// side is not asked at all.
		return !this.allAdsBlocked && this.Ask<bool>("isAnyVideoAdAvaileable", variant);
	}

	public void ShowVideoForCoin(string variant, bool ignoreBlockAllAds)
	{
		// ignoreBlockAllAds lets rewarded videos through BlockAllAds. The 24-hour block is not
		// consulted here.
		if (this.allAdsBlocked && !ignoreBlockAllAds)
		{
			if (this.FailWhileWathchingVideoEvent != null) this.FailWhileWathchingVideoEvent();
			return;
		}
		this.Call("showVideoForCoin", variant);
	}

	public void ShowOfferWall(string variant)
	{
		// The offer wall is stopped only by BlockAllAds, with FailWhileShowingOfferWallEvent as
		// the answer.
		if (this.allAdsBlocked)
		{
			if (this.FailWhileShowingOfferWallEvent != null) this.FailWhileShowingOfferWallEvent();
			return;
		}
		this.Call("showOfferWall", variant);
	}

	public void GetOfferWallPoints(string variant)
	{
		this.Call("getOfferWallPoints", variant);
	}
	#endregion

	#region Interactive icons, banners and interactive ads
	/// <summary>
	/// Created in Initialize; every icon method passes straight through to it.
	/// </summary>
	private PMInteractiveIconsManager interactiveIconsManager;

	/// <summary>
	/// Blocked ads (BlockAllAds, BlockAdsAfterBuyingInapp) take no new icon places.
	/// </summary>
	public void RegisterInteractiveIconPlace(int x, int y, int iconSize)
	{
		// While ads are blocked, a new place is dropped without any event.
		if (!this.AdsBlocked(false))
		{
			this.interactiveIconsManager.RegisterIconPlace(x, y, iconSize);
		}
	}

	public void UnregisterInteractiveIconPlace(int x, int y, float timeToHide)
	{
		this.interactiveIconsManager.UnregisterIconPlace(x, y, timeToHide);
	}

	public void UnregisterAllInteractiveIconPlaces(float timeToHide)
	{
		this.interactiveIconsManager.UnregisterAllIconPlaces(timeToHide);
	}

	public int GetAvaileableIconsCount()
	{
		return this.interactiveIconsManager.GetAvaileableIconsCount();
	}

	/// <summary>
	/// ValvitixBanner's small banner, when one is on the scene; blocked ads show none.
	/// </summary>
	public void ShowBanner(BannerPosition bannerPosition)
	{
		// Nothing is drawn when no banner instance is on the scene or when ads are blocked.
		if (ValvitixBanner.Instance != null && !this.AdsBlocked(false))
		{
			ValvitixBanner.Instance.ShowSmallBanner();
		}
	}

	public void ShowBannerWithVariant(string bannerVariant, BannerPosition bannerPosition)
	{
		this.ShowBanner(bannerPosition);
	}

	public void HideBanner()
	{
		if (ValvitixBanner.Instance != null)
		{
			ValvitixBanner.Instance.HideSmallBanner();
		}
	}

	/// <summary>
	/// Starts the bubbles when the config allows them. The first start hands the bubbles the custom-ad
	/// network and the sequence "count;tag;tag...".
	/// </summary>
	public bool ShowInteractiveAd()
	{
		// No usable sequence or no banner instance means nothing starts and false is returned.
		string[] sequence = this.BubblesSequence();
		if (sequence == null || ValvitixBanner.Instance == null)
		{
			return false;
		}
		BubblesManager manager = ValvitixBanner.Instance.bubbleManager;
		// The manager has no custom-ad network only before its first start. The network, the
		// finish handler and the parameters are therefore set once, and later calls only restart
		// the bubbles. For example, "3;red;blue" gives count 3 and the tags red then blue;
		// int.Parse needs the first field to be an integer.
		if (manager.chartboost == null)
		{
			Queue<string> tags = new Queue<string>();
			for (int i = 1; i < sequence.Length; i++)
			{
				tags.Enqueue(sequence[i]);
			}
			manager.chartboost = this.customAds;
			manager.WasFinishedEvent += this.HideInteractiveAd;
			manager.InitParameters(int.Parse(sequence[0]), tags);
		}
		manager.StartBubbles();
		// Remembered so that HideInteractiveAd can end this run and report EndOfAdEvent.
		this.shownBubbles = manager;
		return true;
	}

	public void ShowInteractiveAdWithVariant(string variant)
	{
		this.ShowInteractiveAd();
	}

	public void HideInteractiveAd()
	{
		// Returns at once when no bubbles were started here or they were already hidden.
		if (this.shownBubbles == null)
		{
			return;
		}
		BubblesManager manager = this.shownBubbles;
		// Cleared before EndBubbles, so a call back into this method through WasFinishedEvent,
		// which is wired to it, finds null and returns. This way EndOfAdEvent is raised once per
		// run.
		this.shownBubbles = null;
		manager.EndBubbles();
		if (this.EndOfAdEvent != null) this.EndOfAdEvent();
	}

	/// <summary>
	/// BUBBLES_SEQUENCE split at ';' when INTERACTIVE_ADS_SEQUENCE is empty or names Bubbles and the
	/// sequence has a tag; otherwise null.
	/// </summary>
	private string[] BubblesSequence()
	{
		PMXmlValue interactive, bubbles;
		// When INTERACTIVE_ADS_SEQUENCE is present and neither empty nor naming Bubbles, it wins
		// even if BUBBLES_SEQUENCE exists.
		if (this.remoteParameters == null || !this.remoteParameters.TryGetValue("BUBBLES_SEQUENCE", out bubbles)
			|| (this.remoteParameters.TryGetValue("INTERACTIVE_ADS_SEQUENCE", out interactive) && interactive.ToString() != string.Empty && !interactive.ToString().Contains("Bubbles")))
		{
			return null;
		}
		string[] sequence = bubbles.ToString().Split(';');
		// "2" alone splits into one field and counts as no sequence; "2;star" gives two fields and
		// passes.
		return sequence.Length > 1 ? sequence : null;
	}

	/// <summary>
	/// The icons of the bubble tags, from Resources PluginManager/BubbleIcon/tag; BubbleStarter waits for them.
	/// </summary>
	private void LoadBubbleIcons()
	{
		string[] sequence = this.BubblesSequence();
		// Index 0 is the count, so loading starts at 1; each tag is both the resource name and the
		// last part of its path. This runs on every config load.
		for (int i = 1; sequence != null && i < sequence.Length; i++)
		{
			PMResourcesManager.TryLoadResourceFromPath(PMResourceType.bubbles, sequence[i], "PluginManager/BubbleIcon/" + sequence[i]);
		}
	}
	#endregion

	#region Popups
	/// <summary>
	/// PMPopup draws two buttons; other popups are the device's.
	/// </summary>
	public void ShowPopup(string title, string message, string[] buttons)
	{
		// For example, the buttons Later and Yes are drawn in Unity by PMPopup and answered
		// through its ClickButtonEvent. One or three buttons go to the Java side and are answered
		// by OnPopupButtonClick.
		if (buttons.Length == 2)
		{
			this.popup.ShowPMPopup(title, message, buttons);
			return;
		}
		this.Call("showPopup", title, message, buttons);
	}

	public void ShowPrompt(string title, string message, string[] placeHolders, bool autocomplete)
	{
		this.Call("showPrompt", title, message, placeHolders, autocomplete);
	}

	public void ShowUpdatePopup()
	{
		this.Call("showUpdatePopup");
	}

	public bool CanShowRateThisApp()
	{
		return this.Ask<bool>("canShowRateThisApp");
	}

	public void ShowRateThisApp()
	{
		this.Call("showRateThisApp");
	}

	public void CloseRateThisApp()
	{
		this.Call("closeRateThisApp");
	}

	public bool ShowValvitixPrompt(bool now)
	{
		return this.ShowValvitixPrompt(string.Empty, now);
	}

	public bool ShowValvitixPrompt(string variant, bool now)
	{
		return this.Ask<bool>("showValvitixPrompt", variant, now);
	}
	#endregion

	#region Sharing, store pages, device
	public void OpenSharePanel(string[] items)
	{
		// The sharing provider reports its own trip out of the app through the
		// FalseBackFromBackgroundEvent wired in Initialize.
		this.sharingProvider.OpenSharePanel(items);
	}

	public void OpenSharePanel(string shareMsg, Texture2D tex, string mailTitle)
	{
		this.sharingProvider.OpenSharePanel(shareMsg, tex, mailTitle);
	}

	public void OpenSharePanel(string[] items, string mailTitle)
	{
		this.sharingProvider.OpenSharePanel(items, mailTitle);
	}

	public void OpenSharePanel(string[] items, Vector2 position)
	{
		this.sharingProvider.OpenSharePanel(items, position);
	}

	public void OpenSharePanel(string[] items, string mailTitle, Vector2 position)
	{
		this.sharingProvider.OpenSharePanel(items, mailTitle, position);
	}

	public void DisplayAppInStore(string appId)
	{
		// Marked before the URL opens, so the pause caused by leaving for the store ends without
		// BackFromBackgroundEvent.
		this.ExpectFalseBackFromBackground();
		Application.OpenURL(this.StoreUrl + appId);
	}

	public void DisplayAppInStore(string appId, string banner)
	{
		this.DisplayAppInStore(appId);
	}

	public string GetAppLink()
	{
		// The package name comes from the Java side and is appended to StoreUrl.
		return this.StoreUrl + this.Ask<string>("getPackageName");
	}

	public void CopyToClipboard(string clipboard)
	{
		// Kept in this object only, so paste returns the last string copied here, or an empty
		// string before any copy.
		this.clipboard = clipboard;
	}

	public string PasteFromClipboard()
	{
		return this.clipboard;
	}

	public PMDeviceType GetDeviceType()
	{
		// PMDeviceType lists Apple devices only.
		return PMDeviceType.Unknown;
	}

	public string GetDeviceTypeString()
	{
		// The device model text from SystemInfo, not a PMDeviceType name.
		return SystemInfo.deviceModel;
	}

	public bool IsOpenGL2Enabled()
	{
		return this.Ask<bool>("isOpenGL2Enabled");
	}

	public void LogEvent(string eventName, Dictionary<string, string> parameters)
	{
		// The parameters go as one "key=value|key=value" string; a null dictionary sends an empty
		// string.
		this.Call("logEvent", eventName, Pairs(parameters));
	}

	public void CheckThatAppsAreInstalled(string[] appIds)
	{
		// The cast makes the array a single argument of the Java call instead of having it spread
		// into the params array.
		this.Call("checkThatAppsAreInstalled", (object)appIds);
	}

	public bool AppIsInstalled(string appId)
	{
		return this.Ask<bool>("appIsInstalled", appId);
	}

	public void IsInGameplay(bool inGameplay)
	{
		this.Call("isInGameplay", inGameplay);
	}

	/// <summary>
	/// A provider opened the share sheet or the store on purpose: the return after the next pause is
	/// no BackFromBackgroundEvent.
	/// </summary>
	private void ExpectFalseBackFromBackground()
	{
		// Set by the ads and sharing providers through their FalseBackFromBackgroundEvent, and by
		// DisplayAppInStore; it holds until the next pause.
		this.falseBackFromBackground = true;
	}

	private void OnApplicationPause(bool pause)
	{
		// On a pause, the expectation is moved into silentReturn and cleared, so it silences at
		// most one return.
		if (pause)
		{
			this.paused = true;
			this.silentReturn = this.falseBackFromBackground;
			this.falseBackFromBackground = false;
			if (this.PluginManagerMakePauseEvent != null) this.PluginManagerMakePauseEvent();
		}
		else if (this.paused)
		{
			// A resume with no pause seen before it raises nothing. For example, DisplayAppInStore
			// followed by a pause and a resume raises only PluginManagerMakePauseEvent; a later
			// ordinary pause and resume raises both events.
			this.paused = false;
			if (!this.silentReturn && this.BackFromBackgroundEvent != null) this.BackFromBackgroundEvent();
		}
	}
	#endregion

	#region In-apps
	/// <summary>
	/// The store id of an in-app key, from the local parameters; null when the key has none.
	/// </summary>
	private string StoreId(string key)
	{
		string id;
		// An empty id counts as missing, so null means the key cannot be bought, initialized or
		// unlocked.
		return this.localParameters.TryGetValue(key, out id) && id != string.Empty ? id : null;
	}

	private string InappKey(string storeId)
	{
		// Reverse lookup over all local values: the first key whose value equals the store id
		// wins, and an unknown id comes back unchanged as its own key.
		foreach (KeyValuePair<string, string> pair in this.localParameters)
		{
			if (pair.Value == storeId) return pair.Key;
		}
		return storeId;
	}

	private static string OwnershipKey(string key)
	{
		// Ownership is stored under this hash of the key, computed the same way on every read and
		// write.
		return FastHash.GenerateFastUniqueHash(key);
	}

	public void InitInapps(string[] keys)
	{
		string[] ids = new string[keys.Length];
		// All keys are checked before any call is made; the first key without a store id raises
		// InitInappsFailEvent and nothing is sent.
		for (int i = 0; i < keys.Length; i++)
		{
			ids[i] = this.StoreId(keys[i]);
			if (ids[i] == null)
			{
				if (Logger.DEBUG) Logger.Log("Plugin Manager doesn't have inapp with key = '" + keys[i] + "' in file with local parameters");
				if (this.InitInappsFailEvent != null) this.InitInappsFailEvent();
				return;
			}
		}
		// Cast for the same reason as in CheckThatAppsAreInstalled: the ids travel as one array
		// argument.
		this.Call("initInapps", (object)ids);
	}

	public void BuyInapp(string key)
	{
		this.BuyInapp(key, false);
	}

	/// <summary>
	/// Nothing is bought here: the Android side answers OnPurchaseSucesfull or OnPurchaseFail.
	/// </summary>
	public void BuyInapp(string key, bool isConsumable)
	{
		// A key without a store id fails at once with PurchaseFailEvent carrying the key.
		string id = this.StoreId(key);
		if (id == null)
		{
			if (this.PurchaseFailEvent != null) this.PurchaseFailEvent(key);
			return;
		}
		this.Call("buyInapp", id, isConsumable);
	}

	public void ConsumeInapp(string key)
	{
		// Ownership is cleared locally first, even for a key with no store id; such a key then
		// sends nothing to the Java side.
		PlayerPrefs.SetInt(OwnershipKey(key), 0);
		string id = this.StoreId(key);
		if (id != null) this.Call("consumeInapp", id);
	}

	public bool IsInappBought(string key)
	{
		// Greater than zero, so both Unlocked and BoughtForRealMoney count as bought.
		return PlayerPrefs.GetInt(OwnershipKey(key), 0) > 0;
	}

	public bool InappBoughtForRealMoney(string key)
	{
		return PlayerPrefs.GetInt(OwnershipKey(key), 0) == BoughtForRealMoney;
	}

	public bool IsInappLock(string key)
	{
		return !this.IsInappBought(key);
	}

	public void RestoreInapps()
	{
		this.Call("restoreInapps");
	}

	public void UnlockInapp(string key)
	{
		if (this.StoreId(key) == null)
		{
			if (Logger.DEBUG) Logger.Log("AndroidPluginManager can't unlock inapp: " + key);
			return;
		}
		// Only a key not owned yet is set to Unlocked, so a real-money purchase is never lowered
		// and the event fires only once.
		if (PlayerPrefs.GetInt(OwnershipKey(key), 0) == 0)
		{
			PlayerPrefs.SetInt(OwnershipKey(key), Unlocked);
			if (this.PurchaseSucesfullEvent != null) this.PurchaseSucesfullEvent(key);
		}
	}

	public void DisableInappUnlocking(string key)
	{
		PlayerPrefs.SetInt(OwnershipKey(key), 0);
	}

	/// <summary>
	/// The store's formatted price (from the InitInapps answer); unformatted, it is that text without
	/// its currency symbol.
	/// </summary>
	public string GetInappPrice(string key, bool getFormattedPrice, out string priceSymbol)
	{
		string id = this.StoreId(key);
		string formatted;
		// The price and symbol are both empty when the key has no store id or when InitInapps has
		// not answered with its price.
		if (id == null || !this.inappPrices.TryGetValue(id, out formatted))
		{
			priceSymbol = string.Empty;
			return string.Empty;
		}
		StringBuilder symbol = new StringBuilder();
		StringBuilder price = new StringBuilder();
		// Digits, '.', ',' and white space go to the price and everything else to the symbol. For
		// example, "$1.99" splits into "$" and "1.99", and "1,99 €" splits into "€" and "1,99".
		foreach (char c in formatted)
		{
			if (char.IsDigit(c) || c == '.' || c == ',' || char.IsWhiteSpace(c)) price.Append(c);
			else symbol.Append(c);
		}
		priceSymbol = symbol.ToString().Trim();
		return getFormattedPrice ? formatted : price.ToString().Trim();
	}

	/// <summary>
	/// The digits of the price and its decimal separator (the last '.' or ','); "0" without a price.
	/// </summary>
	public string GetInappPriceWithoutSpecialCharacters(string key)
	{
		string symbol;
		string price = this.GetInappPrice(key, false, out symbol);
		// "1.234,56" has its last separator at the ',', so the earlier '.' is dropped and the
		// result is "1234,56". An empty price gives "0".
		int separator = price.LastIndexOfAny(new char[] { '.', ',' });
		StringBuilder result = new StringBuilder();
		for (int i = 0; i < price.Length; i++)
		{
			if (char.IsDigit(price[i]) || i == separator) result.Append(price[i]);
		}
		return result.Length > 0 ? result.ToString() : "0";
	}
	#endregion

	#region Game services and cloud saves
	public void ShowLeaderboard(string leaderboardId, LeaderboardTimeScope timeScope)
	{
		// The time scope is sent as its enum name.
		this.Call("showLeaderboard", leaderboardId, timeScope.ToString());
	}

	public void ShowLeaderboards(LeaderboardTimeScope timeScope)
	{
		this.Call("showLeaderboards", timeScope.ToString());
	}

	public bool IsAchievementReached(string achievementId)
	{
		return this.Ask<bool>("isAchievementReached", achievementId);
	}

	public void ReportAchievement(string achievementId, float percent)
	{
		this.Call("reportAchievement", achievementId, percent);
	}

	public void ResetAchievements()
	{
		this.Call("resetAchievements");
	}

	public void ShowAchievements()
	{
		this.Call("showAchievements");
	}

	public void ReportScore(int score, string leaderboardId)
	{
		this.Call("reportScore", score, leaderboardId);
	}

	public void GetWorldRank(string leaderboard)
	{
		this.Call("getWorldRank", leaderboard);
	}

	public void GetLeaderboardBestScore(string leaderboardId, LeaderboardTimeScope timeScope)
	{
		this.Call("getLeaderboardBestScore", leaderboardId, timeScope.ToString());
	}

	public string GetGameCenterPlayerName()
	{
		return this.Ask<string>("getGameCenterPlayerName") ?? string.Empty;
	}

	public void GameCenterLogIn()
	{
		this.Call("gameCenterLogIn");
	}

	public void GameCenterLogOut()
	{
		this.Call("gameCenterLogOut");
	}

	public bool GameCenterIsSignedIn()
	{
		return this.Ask<bool>("gameCenterIsSignedIn");
	}

	public void CheckCloudSaves()
	{
		this.Call("checkCloudSaves");
	}

	public void ShowSelectUI()
	{
		this.Call("showSelectUI");
	}

	public void SaveGame(string fileName, byte[] data)
	{
		// The bytes go as Base64 text, so {1, 2, 3} is sent as "AQID"; OnLoadCloudSuccess decodes
		// its answer the same way.
		this.Call("saveGame", fileName, Convert.ToBase64String(data));
	}

	public void SaveGame(string fileName, byte[] data, byte[] texture)
	{
		this.Call("saveGameWithScreenshot", fileName, Convert.ToBase64String(data), Convert.ToBase64String(texture));
	}

	public void LoadGameData(string fileName)
	{
		this.Call("loadGameData", fileName);
	}
	#endregion

	#region Facebook, Twitter, WhatsApp, mail, SMS
	public void FacebookLogin()
	{
		this.Call("facebookLogin");
	}

	public void FacebookInvite(string subject, string inviteMessage, string inviteLink)
	{
		// With no recipients, an empty array is sent.
		this.FacebookInvite(subject, inviteMessage, inviteLink, new List<string>());
	}

	public void FacebookInvite(string subject, string inviteMessage, string inviteLink, List<string> toFBUsers)
	{
		this.Call("facebookInvite", subject, inviteMessage, inviteLink, toFBUsers.ToArray());
	}

	public void FacebookShare(string subject, string link, string picture, string shareMessage)
	{
		this.Call("facebookShare", subject, link, picture, shareMessage);
	}

	public void FacebookShareForMacOS(string shareMessage, string shareLink)
	{
		// The subject and picture are sent empty.
		this.FacebookShare(string.Empty, shareLink, string.Empty, shareMessage);
	}

	public void FacebookShareForMacOS(string subject, string link, string picture, string shareMessage, string redirectUrl)
	{
		this.FacebookShare(subject, link, picture, shareMessage);
	}

	public void FacebookLogout()
	{
		this.Call("facebookLogout");
	}

	/// <summary>
	/// The handler gets the path and the answer's text, in the order the requests were made.
	/// </summary>
	public void FacebookGraphRequest(string path, HTTPMethod httpMethod, Dictionary<string, object> parameters, Action<string, object> completionHandler)
	{
		// Queued before the call, and OnFacebookGraphRequestCompleted pairs answers with requests
		// in call order, not by anything in the message. A null handler still takes its place in
		// the queue.
		this.graphRequests.Enqueue(new KeyValuePair<string, Action<string, object>>(path, completionHandler));
		this.Call("facebookGraphRequest", path, httpMethod.ToString(), Pairs(parameters));
	}

	public void FacebookGraphRequest(string path, HTTPMethod httpMethod, Action<string, object> completionHandler)
	{
		this.FacebookGraphRequest(path, httpMethod, null, completionHandler);
	}

	public void FacebookGraphRequest(string path, Action<string, object> completionHandler)
	{
		this.FacebookGraphRequest(path, HTTPMethod.GET, null, completionHandler);
	}

	/// <summary>
	/// The handler gets the answer's text and whether the request went through.
	/// </summary>
	public void FacebookAppRequest(string message, string[] to, string data, string title, string[] excludeIds, int maxRecipents, Action<string, object> completionHandler)
	{
		// Queued before the call; CompleteAppRequest hands answers out in call order.
		this.appRequests.Enqueue(completionHandler);
		this.Call("facebookAppRequest", message, to, data, title, excludeIds, maxRecipents);
	}

	public string FacebookUserId()
	{
		// A null answer from the Java side becomes an empty string.
		return this.Ask<string>("facebookUserId") ?? string.Empty;
	}

	public string FacebookAccessToken()
	{
		return this.Ask<string>("facebookAccessToken") ?? string.Empty;
	}

	public bool IsFacebookLoggedIn()
	{
		return this.Ask<bool>("isFacebookLoggedIn");
	}

	public bool IsFacebookInitialized()
	{
		return this.Ask<bool>("isFacebookInitialized");
	}

	public bool CanUserTweet()
	{
		return this.Ask<bool>("canUserTweet");
	}

	public void Tweet(string status)
	{
		this.Tweet(status, string.Empty, string.Empty);
	}

	public void Tweet(string status, string pathToImage)
	{
		this.Tweet(status, pathToImage, string.Empty);
	}

	public void Tweet(string status, string pathToImage, string link)
	{
		this.Call("tweet", status, pathToImage, link);
	}

	public void TweetWithUrlGraphic(string status, string url, string link)
	{
		this.Call("tweetWithUrlGraphic", status, url, link);
	}

	public bool IsWhatsAppAvailable()
	{
		return this.Ask<bool>("isWhatsAppAvailable");
	}

	public void SendWhatsAppMessage(string message)
	{
		this.Call("sendWhatsAppMessage", message);
	}

	public bool ShowMailComposer(string toAddress, string subject, string text, bool isHTML)
	{
		return this.Ask<bool>("showMailComposer", toAddress, subject, text, isHTML);
	}

	public bool ShowMailComposer(string toAddress, string subject, string text, string imageUrl)
	{
		return this.Ask<bool>("showMailComposerWithImage", toAddress, subject, text, imageUrl);
	}

	public bool ShowMailComposerWithAttachment(string filePathToAttachment, string attachmentMimeType, string attachmentFilename, string toAddress, string subject, string body, bool isHTML)
	{
		return this.Ask<bool>("showMailComposerWithAttachment", filePathToAttachment, attachmentMimeType, attachmentFilename, toAddress, subject, body, isHTML);
	}

	public bool ShowSMSComposer(string body)
	{
		// Sends an empty recipient array.
		return this.ShowSMSComposer(new string[0], body);
	}

	public bool ShowSMSComposer(string[] recipients, string body)
	{
		return this.Ask<bool>("showSMSComposer", recipients, body);
	}

	public bool IsSMSAvaileable()
	{
		return this.Ask<bool>("isSMSAvaileable");
	}

	public bool IsEmailAvaileable()
	{
		return this.Ask<bool>("isEmailAvaileable");
	}
	#endregion

	#region Notifications, recording, CashPlay, rewards
	public void ChangeNotificationText(string text)
	{
		this.Call("changeNotificationText", text);
	}

	public void SetPushNotificationAlert(bool enable)
	{
		this.Call("setPushNotificationAlert", enable);
	}

	/// <summary>
	/// The fire date goes as milliseconds since 1970 (UTC), the repeat interval as its number.
	/// </summary>
	public void ScheduleNotificationForDailyBonus(string message, DateTime fireDate, PMCalendarUnit repeatInterval)
	{
		// A fireDate one day past the epoch in UTC is sent as 86400000; a local DateTime is
		// converted to UTC first. The repeat interval goes as the enum's numeric value.
		long millis = (long)(fireDate.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
		this.Call("scheduleNotificationForDailyBonus", message, millis, (int)repeatInterval);
	}

	public void ClearNotificationForDailyBonus()
	{
		this.Call("clearNotificationForDailyBonus");
	}

	public void ShowVideoManager()
	{
		this.Call("showVideoManager");
	}

	public void StartRecordingVideo()
	{
		this.Call("startRecordingVideo");
	}

	public void StopRecordingVideo()
	{
		this.Call("stopRecordingVideo");
	}

	public void PlayLastRecordingVideo()
	{
		this.Call("playLastRecordingVideo");
	}

	public void TakeThumbnail()
	{
		this.Call("takeThumbnail");
	}

	public void LoadThumbnailFromFile(string fileName)
	{
		this.Call("loadThumbnailFromFile", fileName);
	}

	public void VideoSharingModal()
	{
		this.Call("videoSharingModal");
	}

	public void PauseRecordingVideo()
	{
		this.Call("pauseRecordingVideo");
	}

	public void ResumeRecordingVideo()
	{
		this.Call("resumeRecordingVideo");
	}

	public bool IsRecordingVideoPaused()
	{
		return this.Ask<bool>("isRecordingVideoPaused");
	}

	public bool IsDuringRecordingVideo()
	{
		return this.Ask<bool>("isDuringRecordingVideo");
	}

	public void SetVideoManagerMetadata(VideoManagerMetadata metadataKey, string metadataValue)
	{
		this.Call("setVideoManagerMetadata", metadataKey.ToString(), metadataValue);
	}

	public bool IsRecordingSupported()
	{
		return this.Ask<bool>("isRecordingSupported");
	}

	public bool IsVideoManagerSupported()
	{
		return this.Ask<bool>("isVideoManagerSupported");
	}

	public void SetDisableCoreDevicesForVideoRecording(bool disabled)
	{
		this.Call("setDisableCoreDevicesForVideoRecording", disabled);
	}

	public void SetLowMemoryDeviceForVideoRecording(bool state)
	{
		this.Call("setLowMemoryDeviceForVideoRecording", state);
	}

	public void CashPlayStartGame()
	{
		this.Call("cashPlayStartGame");
	}

	public void CashPlayReportGame(int score)
	{
		this.Call("cashPlayReportGame", score);
	}

	public void CashPlayForfeitGame()
	{
		this.Call("cashPlayForfeitGame");
	}

	public bool CashPlayIsGameInProgress()
	{
		return this.Ask<bool>("cashPlayIsGameInProgress");
	}

	public void CashPlaySetEnablePause(bool enable)
	{
		this.Call("cashPlaySetEnablePause", enable);
	}

	public void GetRewardForCode()
	{
		this.Call("getRewardForCode");
	}
	#endregion

	#region The Java class and its message format
	private void Call(string method, params object[] args)
	{
		// Each call creates a new AndroidJavaClass for JavaClassName and calls a static method on
		// it, discarding any result.
		new AndroidJavaClass(this.JavaClassName).CallStatic(method, args);
	}

	private T Ask<T>(string method, params object[] args)
	{
		// Works like Call but returns the static method's result as T.
		return new AndroidJavaClass(this.JavaClassName).CallStatic<T>(method, args);
	}

	private static string[] Fields(string message)
	{
		// A null or empty message gives no fields, so Field returns an empty string for every
		// index; "a||b" gives three fields with an empty middle one.
		return string.IsNullOrEmpty(message) ? new string[0] : message.Split('|');
	}

	private static string Field(string message, int index)
	{
		string[] fields = Fields(message);
		// An index past the end gives an empty string instead of throwing, so Field("5", 1) is
		// empty.
		return index < fields.Length ? fields[index] : string.Empty;
	}

	private static int Int(string text)
	{
		int value;
		// Parsed with the invariant culture: "12" gives 12, while an empty or unparsable text
		// gives 0.
		return int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0;
	}

	private static float Float(string text)
	{
		float value;
		// "0.5" gives 0.5 in every locale, and unparsable text gives 0.
		return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0f;
	}

	private static string Pairs<T>(Dictionary<string, T> pairs)
	{
		List<string> items = new List<string>();
		if (pairs != null)
		{
			// {a: 1, b: 2} gives "a=1|b=2" in the dictionary's enumeration order; a null or empty
			// dictionary gives an empty string.
			foreach (KeyValuePair<string, T> pair in pairs) items.Add(pair.Key + "=" + pair.Value);
		}
		return string.Join("|", items.ToArray());
	}

	/// <summary>
	/// The "key=value|key=value" of a message, into the dictionary.
	/// </summary>
	private static void ReadPairs(string message, Dictionary<string, string> pairs)
	{
		foreach (string item in Fields(message))
		{
			int split = item.IndexOf('=');
			// Splits at the first '=', so "k=a=b" stores "a=b" under k. An item with no '=' or
			// with an empty key is skipped, and a repeated key keeps its last value.
			if (split > 0) pairs[item.Substring(0, split)] = item.Substring(split + 1);
		}
	}
	#endregion

	#region Answers of the Android side (UnitySendMessage)
	private void OnCheckAppsInstalled(string message)
	{
		// Each '|'-separated field becomes one array element; an empty message gives an empty
		// array.
		if (this.CheckAppsInstalledEvent != null) this.CheckAppsInstalledEvent(Fields(message));
	}

	private void OnGetWorldRankWithLeaderboardKey(string message)
	{
		if (this.GetWorldRankWithLeaderboardKeyEvent != null) this.GetWorldRankWithLeaderboardKeyEvent(Field(message, 0), Field(message, 1));
	}

	private void OnGetBestRankWithLeaderboard(string message)
	{
		if (this.GetBestRankWithLeaderboardEvent != null) this.GetBestRankWithLeaderboardEvent(Field(message, 0), Field(message, 1));
	}

	private void OnGetWorldRankSucesfull(string message)
	{
		if (this.GetWorldRankSucesfullEvent != null) this.GetWorldRankSucesfullEvent(message);
	}

	private void OnGetWorldRankFail(string message)
	{
		if (this.GetWorldRankFailEvent != null) this.GetWorldRankFailEvent();
	}

	private void OnLoginInGCSuccessfull(string message)
	{
		if (this.LoginInGCSuccessfullEvent != null) this.LoginInGCSuccessfullEvent();
	}

	private void OnLoginInGCFail(string message)
	{
		if (this.LoginInGCFailEvent != null) this.LoginInGCFailEvent();
	}

	private void OnLoggedOutGC(string message)
	{
		if (this.LoggedOutGCEvent != null) this.LoggedOutGCEvent();
	}

	private void OnGetBestRankSuccess(string message)
	{
		if (this.GetBestRankSuccessEvent != null) this.GetBestRankSuccessEvent(message);
	}

	private void OnGetBestRankFail(string message)
	{
		if (this.GetBestRankFailEvent != null) this.GetBestRankFailEvent();
	}

	private void OnCheckCloudSuccess(string message)
	{
		// A count that does not parse reaches subscribers as 0.
		if (this.CheckCloudSuccessEvent != null) this.CheckCloudSuccessEvent(Int(message));
	}

	private void OnCheckCloudFail(string message)
	{
		if (this.CheckCloudFailEvent != null) this.CheckCloudFailEvent();
	}

	private void OnLoadCloudSuccess(string message)
	{
		// Convert.FromBase64String throws a FormatException on text that is not Base64, and then
		// no event is raised.
		if (this.LoadCloudSuccessEvent != null) this.LoadCloudSuccessEvent(Convert.FromBase64String(message));
	}

	private void OnLoadCloudFail(string message)
	{
		if (this.LoadCloudFailEvent != null) this.LoadCloudFailEvent();
	}

	private void OnSaveCloudSuccess(string message)
	{
		if (this.SaveCloudSuccessEvent != null) this.SaveCloudSuccessEvent();
	}

	private void OnSaveCloudFail(string message)
	{
		if (this.SaveCloudFailEvent != null) this.SaveCloudFailEvent();
	}

	private void OnSelectCloudSuccess(string message)
	{
		if (this.SelectCloudSuccessEvent != null) this.SelectCloudSuccessEvent(message);
	}

	private void OnSelectCloudFail(string message)
	{
		if (this.SelectCloudFailEvent != null) this.SelectCloudFailEvent();
	}

	private void OnStoreFailToOpen(string message)
	{
		if (this.StoreFailToOpenEvent != null) this.StoreFailToOpenEvent(message);
	}

	private void OnStoreIsOpen(string message)
	{
		if (this.StoreIsOpenEvent != null) this.StoreIsOpenEvent(message);
	}

	private void OnStoreWasClosed(string message)
	{
		if (this.StoreWasClosedEvent != null) this.StoreWasClosedEvent(message);
	}

	/// <summary>
	/// The message is the store id bought; the key it belongs to is marked bought for real money.
	/// </summary>
	private void OnPurchaseSucesfull(string message)
	{
		// If the local parameters map CoinPack1 to store id X, the message X marks CoinPack1 as
		// BoughtForRealMoney, even over an earlier Unlocked, and the event carries CoinPack1.
		string key = this.InappKey(message);
		PlayerPrefs.SetInt(OwnershipKey(key), BoughtForRealMoney);
		if (this.PurchaseSucesfullEvent != null) this.PurchaseSucesfullEvent(key);
	}

	private void OnPurchaseFail(string message)
	{
		// Subscribers get the in-app key, mapped back from the store id, just as BuyInapp's own
		// failure reports it.
		if (this.PurchaseFailEvent != null) this.PurchaseFailEvent(this.InappKey(message));
	}

	/// <summary>
	/// The message lists the restored store ids.
	/// </summary>
	private void OnRestoreInappsSuccessfull(string message)
	{
		// Each restored id is mapped back to its key and marked BoughtForRealMoney before the
		// single success event.
		foreach (string id in Fields(message)) PlayerPrefs.SetInt(OwnershipKey(this.InappKey(id)), BoughtForRealMoney);
		if (this.RestoreInappsSuccessfullEvent != null) this.RestoreInappsSuccessfullEvent();
	}

	private void OnRestoreInappsFail(string message)
	{
		if (this.RestoreInappsFailEvent != null) this.RestoreInappsFailEvent();
	}

	/// <summary>
	/// The message holds the store's prices: "storeId=formatted price|...".
	/// </summary>
	private void OnInitInappsSuccessfull(string message)
	{
		// Prices are merged: ids that appear again are overwritten, and the others are kept from
		// earlier answers.
		ReadPairs(message, this.inappPrices);
		if (this.InitInappsSuccessfullEvent != null) this.InitInappsSuccessfullEvent();
	}

	private void OnInitInappsFail(string message)
	{
		if (this.InitInappsFailEvent != null) this.InitInappsFailEvent();
	}

	private void OnPopupButtonClick(string message)
	{
		if (this.PopupButtonClickEvent != null) this.PopupButtonClickEvent(message);
	}

	private void OnPopupCancelled(string message)
	{
		if (this.PopupCancelledEvent != null) this.PopupCancelledEvent();
	}

	private void OnPromptWithOneFieldFinished(string message)
	{
		if (this.PromptWithOneFieldFinishedEvent != null) this.PromptWithOneFieldFinishedEvent(message);
	}

	private void OnPromptWithTwoFieldFinished(string message)
	{
		// Missing fields reach subscribers as empty strings.
		if (this.PromptWithTwoFieldFinishedEvent != null) this.PromptWithTwoFieldFinishedEvent(Field(message, 0), Field(message, 1));
	}

	private void OnPromptCancelled(string message)
	{
		if (this.PromptCancelledEvent != null) this.PromptCancelledEvent();
	}

	private void OnUpdatePopupFinnished(string message)
	{
		if (this.UpdatePopupFinnishedEvent != null) this.UpdatePopupFinnishedEvent();
	}

	private void OnVideoWatchedWithSuccess(string message)
	{
		if (this.VideoWatchedWithSuccessEvent != null) this.VideoWatchedWithSuccessEvent(Int(message));
	}

	private void OnFailWhileWathchingVideo(string message)
	{
		if (this.FailWhileWathchingVideoEvent != null) this.FailWhileWathchingVideoEvent();
	}

	private void OnVideoWatchingCaneceled(string message)
	{
		if (this.VideoWatchingCaneceledEvent != null) this.VideoWatchingCaneceledEvent();
	}

	private void OnFailWhileShowingOfferWall(string message)
	{
		if (this.FailWhileShowingOfferWallEvent != null) this.FailWhileShowingOfferWallEvent();
	}

	private void OnEarnPointsByOfferWall(string message)
	{
		if (this.EarnPointsByOfferWallEvent != null) this.EarnPointsByOfferWallEvent(Int(message));
	}

	private void OnGetOfferWallPoints(string message)
	{
		// "25|coins" gives 25 and "coins"; a missing count gives 0.
		if (this.GetOfferWallPointsEvent != null) this.GetOfferWallPointsEvent(Int(Field(message, 0)), Field(message, 1));
	}

	private void OnGetAllOfferWallPoints(string message)
	{
		if (this.GetAllOfferWallPointsEvent != null) this.GetAllOfferWallPointsEvent(Int(message));
	}

	private void OnFailToGetOfferWallPoints(string message)
	{
		if (this.FailToGetOfferWallPointsEvent != null) this.FailToGetOfferWallPointsEvent();
	}

	private void OnThumbnailReadyAtFilePath(string message)
	{
		if (this.ThumbnailReadyAtFilePathEvent != null) this.ThumbnailReadyAtFilePathEvent(message);
	}

	private void OnThumbnailLoadError(string message)
	{
		if (this.ThumbnailLoadErrorEvent != null) this.ThumbnailLoadErrorEvent();
	}

	/// <summary>
	/// The message is the path of the thumbnail's picture, read here into a texture.
	/// </summary>
	private void OnThumbnailLoadSuccess(string message)
	{
		// The event waits for a coroutine that reads the file, so it comes in a later frame.
		this.StartCoroutine(this.LoadThumbnail(message));
	}

	private IEnumerator LoadThumbnail(string path)
	{
		WWW www = new WWW("file://" + path);
		// Waits until the read finishes; a non-empty error raises ThumbnailLoadErrorEvent instead
		// of the texture.
		yield return www;
		if (string.IsNullOrEmpty(www.error))
		{
			if (this.ThumbnailLoadSuccessEvent != null) this.ThumbnailLoadSuccessEvent(www.texture);
		}
		else if (this.ThumbnailLoadErrorEvent != null)
		{
			this.ThumbnailLoadErrorEvent();
		}
	}

	private void OnStartRecordingVideo(string message)
	{
		if (this.StartRecordingVideoEvent != null) this.StartRecordingVideoEvent();
	}

	private void OnStopRecordingVideo(string message)
	{
		if (this.StopRecordingVideoEvent != null) this.StopRecordingVideoEvent();
	}

	private void OnUploadVideoDidStart(string message)
	{
		if (this.UploadVideoDidStartEvent != null) this.UploadVideoDidStartEvent(Int(message));
	}

	private void OnUploadVideoDidProgress(string message)
	{
		// "3|0.5" gives 3 and 0.5.
		if (this.UploadVideoDidProgressEvent != null) this.UploadVideoDidProgressEvent(Int(Field(message, 0)), Float(Field(message, 1)));
	}

	private void OnUploadVideoDidComplete(string message)
	{
		if (this.UploadVideoDidCompleteEvent != null) this.UploadVideoDidCompleteEvent(Int(message));
	}

	private void OnVideoManagerWasClosed(string message)
	{
		if (this.VideoManagerWasClosedEvent != null) this.VideoManagerWasClosedEvent();
	}

	private void OnLaunchAfterNotification(string message)
	{
		if (this.LaunchAfterNotificationEvent != null) this.LaunchAfterNotificationEvent();
	}

	private void OnLaunchAfterRemoteNotification(string message)
	{
		if (this.LaunchAfterRemoteNotificationEvent != null) this.LaunchAfterRemoteNotificationEvent();
	}

	/// <summary>
	/// The message holds the notification's parameters: "key=value|key=value".
	/// </summary>
	private void OnLaunchAfterRemoteNotificationWithParams(string message)
	{
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		// Subscribers get a new dictionary for each message, filled by ReadPairs.
		ReadPairs(message, parameters);
		if (this.LaunchAfterRemoteNotificationWithParamsEvent != null) this.LaunchAfterRemoteNotificationWithParamsEvent(parameters);
	}

	private void OnRateThisAppSuccess(string message)
	{
		if (this.RateThisAppSuccessEvent != null) this.RateThisAppSuccessEvent();
	}

	private void OnRateThisAppFail(string message)
	{
		if (this.RateThisAppFailEvent != null) this.RateThisAppFailEvent();
	}

	private void OnRateThisAppWasOpen(string message)
	{
		if (this.RateThisAppWasOpenEvent != null) this.RateThisAppWasOpenEvent();
	}

	private void OnFacebookIsInitialized(string message)
	{
		if (this.FacebookIsInitializedEvent != null) this.FacebookIsInitializedEvent();
	}

	private void OnFacebookLoginCompleted(string message)
	{
		PMFacebookInfo info = new PMFacebookInfo();
		// The message is "id|name"; a missing name field gives an empty name.
		info.id = Field(message, 0);
		info.name = Field(message, 1);
		if (this.FacebookLoginCompletedEvent != null) this.FacebookLoginCompletedEvent(info);
	}

	/// <summary>
	/// The message is the result's text, then '|' and its error when there is one.
	/// </summary>
	private void OnFacebookLoginCompletedWithResult(string message)
	{
		string error = Field(message, 1);
		// "text|" and "text" both give a null error, so only a non-empty second field counts as an
		// error.
		if (this.FacebookLoginCompletedWithResultEvent != null) this.FacebookLoginCompletedWithResultEvent(new FBResult(Field(message, 0), error == string.Empty ? null : error));
	}

	private void OnFacebookLoginFail(string message)
	{
		if (this.FacebookLoginFailEvent != null) this.FacebookLoginFailEvent();
	}

	private void OnFacebookInviteCompleted(string message)
	{
		if (this.FacebookInviteCompletedEvent != null) this.FacebookInviteCompletedEvent();
	}

	private void OnFacebookInviteFail(string message)
	{
		if (this.FacebookInviteFailEvent != null) this.FacebookInviteFailEvent();
	}

	private void OnFacebookShareCompleted(string message)
	{
		if (this.FacebookShareCompletedEvent != null) this.FacebookShareCompletedEvent();
	}

	private void OnFacebookShareFail(string message)
	{
		if (this.FacebookShareFailEvent != null) this.FacebookShareFailEvent();
	}

	private void OnFacebookAppRequestCompleted(string message)
	{
		// The event is raised before the oldest waiting handler gets the message and true.
		if (this.FacebookAppRequestCompletedEvent != null) this.FacebookAppRequestCompletedEvent();
		this.CompleteAppRequest(message, true);
	}

	private void OnFacebookAppRequestFail(string message)
	{
		if (this.FacebookAppRequestFailEvent != null) this.FacebookAppRequestFailEvent();
		this.CompleteAppRequest(message, false);
	}

	private void CompleteAppRequest(string message, bool success)
	{
		// An answer with no pending request is dropped, and a null handler is skipped after being
		// dequeued.
		if (this.appRequests.Count == 0) return;
		Action<string, object> handler = this.appRequests.Dequeue();
		if (handler != null) handler(message, success);
	}

	/// <summary>
	/// The answer to the oldest graph request, raising no event: its handler gets the path and the
	/// message.
	/// </summary>
	private void OnFacebookGraphRequestCompleted(string message)
	{
		// An answer with no pending request is dropped.
		if (this.graphRequests.Count == 0) return;
		KeyValuePair<string, Action<string, object>> request = this.graphRequests.Dequeue();
		if (request.Value != null) request.Value(request.Key, message);
	}

	private void OnFacebookDeepLinking(string message)
	{
		if (this.FacebookDeepLinkingEvent != null) this.FacebookDeepLinkingEvent(message);
	}

	private void OnLaunchAfterFBNotification(string message)
	{
		if (this.LaunchAfterFBNotificationEvent != null) this.LaunchAfterFBNotificationEvent();
	}

	private void OnRecivePush(string message)
	{
		// The first two '|' fields are passed on; missing ones are empty.
		if (this.RecivePushEvent != null) this.RecivePushEvent(Field(message, 0), Field(message, 1));
	}

	private void OnRecivePushWithParams(string message)
	{
		if (this.RecivePushWithParamsEvent != null) this.RecivePushWithParamsEvent(Field(message, 0), Field(message, 1), Field(message, 2));
	}

	private void OnCashPlayGameStarted(string message)
	{
		if (this.CashPlayGameStartedEvent != null) this.CashPlayGameStartedEvent(message);
	}

	private void OnCashPlayGameFinished(string message)
	{
		if (this.CashPlayGameFinishedEvent != null) this.CashPlayGameFinishedEvent(message);
	}

	private void OnCashPlayCanceled(string message)
	{
		if (this.CashPlayCanceledEvent != null) this.CashPlayCanceledEvent();
	}

	private void OnCashPlayError(string message)
	{
		if (this.CashPlayErrorEvent != null) this.CashPlayErrorEvent();
	}

	private void OnCashPlayCancelAfterBackground(string message)
	{
		if (this.CashPlayCancelAfterBackgroundEvent != null) this.CashPlayCancelAfterBackgroundEvent();
	}

	private void OnFailToGetReward(string message)
	{
		if (this.FailToGetRewardEvent != null) this.FailToGetRewardEvent(message);
	}

	private void OnGetRewardSuccess(string message)
	{
		// "gems|5" gives "gems" and 5; a missing or unparsable amount gives 0.
		if (this.GetRewardSuccessEvent != null) this.GetRewardSuccessEvent(Field(message, 0), Int(Field(message, 1)));
	}
	#endregion
}
