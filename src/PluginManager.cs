/*
 * Puts one static API in front of a platform backend that is chosen at run time, and turns that
 * backend's callbacks into static C# events. Every static wrapper reads Instance, which builds the
 * manager on first use through StartPluginManager. StartPluginManager hangs the PluginManager, an
 * XmlLoader and either an Amazon or an Android backend under one root object that survives scene
 * loads, initializes the backend, and subscribes the static On... raisers to its events. A call
 * flows from a static wrapper through Instance to a private lowercase method and then to the
 * backend. A result flows back through a backend event to a raiser and then to the matching static
 * event. Once the component is destroyed, the static wrapper methods stop calling the backend and
 * return false, an empty string, null, 0 or similar defaults; the obsolete-API warning (CS0618) is
 * muted for the whole class.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;
using System;
using System.Collections;

#pragma warning disable 618

/// <summary>
/// A MonoBehaviour so it can sit on a GameObject that outlives scene loads. Game code mostly uses
/// the static members, which all go through the single component held in instance.
/// </summary>
public class PluginManager : MonoBehaviour
{
    /// <summary>
    /// Set only inside StartPluginManager, which also gives it to a PluginManager that was placed on
    /// the scene by hand.
    /// </summary>
    private IPlatformPluginManager platformPluginManager;

    /// <summary>
    /// These private views are read only through Instance. Any non-null instance was assigned
    /// inside StartPluginManager, which sets platformPluginManager straight afterwards in the same
    /// call, so the backend is already present when they are read.
    /// </summary>
    private bool isPluginManagerReady { get { return platformPluginManager.IsPluginManagerReady; } }
    private List<PMPush> pmPushes { get { return platformPluginManager.PMPushes; } }
    /// <summary>
    /// Method form of the backend's optimization flag. IsOptimizationOn wraps it and returns false
    /// when the manager is gone.
    /// </summary>
    private bool isOptimizationOn()
    {
        return platformPluginManager.IsOptimizationOn();
    }

    #region EVENTS
    // Internal
    public static event PMAction PluginManagerIsReadyEvent;
    /// <summary>
    /// Each static event here can be raised only from inside this class, by its On... raiser (or by
    /// LaunchAfterFBNotif). A raiser fires only after StartPluginManager has subscribed it to the
    /// backend's event of the same kind.
    /// </summary>
    public static event PMAction BackFromBackgroundEvent;
    /// <summary>
    /// Uses the AdAction delegate rather than PMAction; it is raised with no arguments, like the
    /// PMAction events.
    /// </summary>
    public static event AdAction PluginManagerMakePauseEvent;
    /// <summary>
    /// Receives the array of app ids exactly as the backend passes it to OnCheckAppsInstalled.
    /// </summary>
    public static event PMActionStrings CheckAppsInstalledEvent;

    // Ads
    public static event PMAction EndOfAdEvent;
    public static event PMAction AdFailEvent;

    // Video for coin
    public static event PMActionInt VideoWatchedWithSuccessEvent;
    public static event PMAction FailWhileWathchingVideoEvent;
    public static event PMAction VideoWatchingCaneceledEvent;

    // Hide AD
    public static event PMAction FailWhileShowingOfferWallEvent;
    public static event PMActionInt EarnPointsByOfferWallEvent;
    /// <summary>
    /// Carries two values, points and a tag, whereas GetAllOfferWallPointsEvent carries points
    /// alone. The backend has separate events for the two, and each is forwarded to its own static
    /// event.
    /// </summary>
    public static event PMAction<int, string> GetOfferWallPointsEvent;
    public static event PMActionInt GetAllOfferWallPointsEvent;
    public static event PMAction FailToGetOfferWallPointsEvent;

    // Temporary block AD
    public static event PMAction DisableAllTouchesEvent;
    public static event PMAction EnableAllTouchesEvent;

    // GameCenter
    public static event PMAction LoginInGCSuccessfullEvent;
    public static event PMAction LoginInGCFailEvent;

    /// <summary>
    /// The leaderboard-keyed rank events take two strings (score, leaderboard). They are raised by
    /// the two-argument overloads of OnGetWorldRankSucesfull and OnGetBestRankSuccess.
    /// </summary>
    public static event PMAction<string, string> GetWorldRankWithLeaderboardKeyEvent;
    public static event PMAction<string, string> GetBestRankWithLeaderboardEvent;

    /// <summary>
    /// The single-string rank events carry only the score. They come from the one-argument
    /// overloads, which are wired to different backend events than the keyed ones.
    /// </summary>
    public static event PMActionString GetWorldRankSucesfullEvent;
    public static event PMAction GetWorldRankFailEvent;

    public static event PMActionString GetBestRankSuccessEvent;
    public static event PMAction GetBestRankFailEvent;

    // Cloud saves
    public static event PMActionInt CheckCloudSuccessEvent;
    public static event PMAction CheckCloudFailEvent;

    /// <summary>
    /// Delivers the loaded save as raw bytes; this class does not parse or check them.
    /// </summary>
    public static event PMAction<byte[]> LoadCloudSuccessEvent;
    public static event PMAction LoadCloudFailEvent;

    public static event PMAction SaveCloudSuccessEvent;
    public static event PMAction SaveCloudFailEvent;

    public static event PMActionString SelectCloudSuccessEvent;
    public static event PMAction SelectCloudFailEvent;

    // InAPPs
    public static event PMActionString PurchaseInappSucesfullEvent;
    public static event PMActionString PurchaseInappFailEvent;

    public static event PMAction RestoreInappsSuccessfullEvent;
    public static event PMAction RestoreInappsFailEvent;

    public static event PMAction InitInappsSuccessfullEvent;
    public static event PMAction InitInappsFailEvent;

    // Store Kit
    public static event PMAction StoreFailToOpenEvent;
    public static event PMActionString StoreIsOpenEvent;
    public static event PMActionString StoreWasClosedEvent;

    // PopUps
    public static event AdActionString PopupButtonClickEvent;
    public static event AdAction PopupCancelledEvent;

    // Promt
    public static event AdActionString PromptWithOneFieldFinishedEvent;
    /// <summary>
    /// The two strings arrive in field order, first field then second, as OnPromptFinished(text1,
    /// text2) receives them.
    /// </summary>
    public static event AdActionDoubleString PromptWithTwoFieldFinishedEvent;
    public static event AdAction PromptCancelledEvent;

    // videoManager
    public static event PMAction<string> ThumbnailReadyAtFilePathEvent;
    public static event PMAction ThumbnailLoadErrorEvent;
    public static event PMAction<Texture2D> ThumbnailLoadSuccessEvent;
    public static event PMAction StartRecordingVideoEvent;
    public static event PMAction StopRecordingVideoEvent;
    /// <summary>
    /// These upload and close events are protected, so only this class and its subclasses can
    /// subscribe to them. Their raisers further down have no access modifier and are therefore
    /// private.
    /// </summary>
    protected static event PMActionInt UploadVideoDidStartEvent;
    protected static event PMAction<int, float> UploadVideoDidProgressEvent;
    protected static event PMActionInt UploadVideoDidCompleteEvent;
    protected static event PMAction VideoManagerWasClosedEvent;

    // Facebook
    public static event PMAction FacebookIsInitializedEvent;
    public static event PMAction<PMFacebookInfo> FacebookLoginCompletedEvent;
    public static event PMAction<FBResult> FacebookLoginCompletedWithResultEvent;
    public static event PMAction FacebookLoginFailEvent;
    public static event PMAction FacebookInviteCompletedEvent;
    public static event PMAction FacebookInviteFailEvent;
    public static event PMAction FacebookShareCompletedEvent;
    public static event PMAction FacebookShareFailEvent;
    public static event PMAction FacebookAppRequestCompletedEvent;
    public static event PMAction FacebookAppRequestFailEvent;
    public static event PMActionString FacebookDeepLinkingEvent;

    // Push Notifications
    public static event PMAction LaunchAfterNotificationEvent;
    public static event PMAction LaunchAfterLocalNotificationEvent;      // I can't change name on Local Notification, becurse I will break old API.
    public static event PMAction LaunchAfterRemoteNotificationEvent;
    /// <summary>
    /// The parameters arrive as a non-generic IDictionary, so subscribers must cast keys and values
    /// themselves.
    /// </summary>
    public static event PMAction<IDictionary> LaunchAfterRemoteNotificationWithParamsEvent;

    // Refresh Config
    public static event PMAction RefreshConfigSuccessEvent;
    public static event PMAction RefreshConfigFailEvent;

    // Rate That App
    public static event PMAction RateThisAppSuccessEvent;
    public static event PMAction RateThisAppFailEvent;
    public static event PMAction RateThisAppWasOpenEvent;

    /// <summary>
    /// Both interactive-icon events pass two ints, x then y, unchanged from the backend.
    /// </summary>
    public static event PMAction<int, int> InteractiveIconWasShowEvent;
    public static event PMAction<int, int> InteractiveIconWasHideEvent;

    //Facebook notifications
    public static event AdAction LaunchAfterFBNotificationEvent;
    /// <summary>
    /// Pairs with RecivePushWithParamsEvent, which passes three strings (text, additionalData,
    /// type) instead of two (json, when).
    /// </summary>
    public static event AdActionDoubleString RecivePushEvent;
    public static event AdActionTripleString RecivePushWithParamsEvent;

    // Cash Play
    public static event PMActionString CashPlayGameStartedEvent;
    public static event PMActionString CashPlayGameFinishedEvent;
    public static event PMAction CashPlayCanceledEvent;
    public static event PMAction CashPlayErrorEvent;
    public static event PMAction CashPlayCancelAfterBackgroundEvent;

    // Daily Gifts
    public static event AdActionString FailToGetRewardEvent;
    /// <summary>
    /// Carries a reward type string and an int count, in that order.
    /// </summary>
    public static event AdAction<string, int> GetRewardSuccessEvent;

    /// <summary>
    /// Every raiser follows one pattern: an event with no subscribers is null, so it is tested
    /// before it is invoked. If a subscriber throws, the subscribers after it in the invocation
    /// list do not run and the exception reaches whoever raised the backend event.
    /// </summary>
    protected static void OnPluginManagerIsReady()
    {
        if (PluginManagerIsReadyEvent != null)
            PluginManagerIsReadyEvent();
    }
    protected static void OnPluginManagerMakePause()
    {
        if (PluginManagerMakePauseEvent != null)
            PluginManagerMakePauseEvent();
    }
    protected static void OnBackFromBackground()
    {
        if (BackFromBackgroundEvent != null)
            BackFromBackgroundEvent();
    }
    /// <summary>
    /// Passes the backend's appIds array straight to subscribers.
    /// </summary>
    protected static void OnCheckAppsInstalled(string[] appIds)
    {
        if (CheckAppsInstalledEvent != null)
            CheckAppsInstalledEvent(appIds);
    }

    /// <summary>
    /// Logs only when Logger.DEBUG is on. The event fires whether or not it logs.
    /// </summary>
    protected static void OnEndOfAd()
    {
        if (Logger.DEBUG) Logger.Log("PM OnEndOfAd");
        if (EndOfAdEvent != null)
            EndOfAdEvent();
    }
    protected static void OnAdFail()
    {
        if (Logger.DEBUG) Logger.Log("PM OnAdFail");
        if (AdFailEvent != null)
            AdFailEvent();
    }

    /*
     * Video for coin
    */
    protected static void OnVideoWatchingCaneceled()
    {
        if (VideoWatchingCaneceledEvent != null)
            VideoWatchingCaneceledEvent();
    }
    /// <summary>
    /// The points value is forwarded unchanged; any scaling or validation is up to subscribers.
    /// </summary>
    protected static void OnVideoWatchedSuccess(int points)
    {
        if (VideoWatchedWithSuccessEvent != null)
            VideoWatchedWithSuccessEvent(points);
    }
    protected static void OnFailWhileWathchingVideo()
    {
        if (FailWhileWathchingVideoEvent != null)
            FailWhileWathchingVideoEvent();
    }

    /*
     * Hide Ad functions
    */
    protected static void OnFailWhileShowingOfferWall()
    {
        if (FailWhileShowingOfferWallEvent != null)
            FailWhileShowingOfferWallEvent();
    }
    protected static void OnEarnPointsByOfferWall(int points)
    {
        if (EarnPointsByOfferWallEvent != null)
            EarnPointsByOfferWallEvent(points);
    }
    /// <summary>
    /// Bound at the GetOfferWallPointsEvent wiring in StartPluginManager; points and tag keep their
    /// order.
    /// </summary>
    protected static void OnGetOfferWallPoints(int points, string tag)
    {
        if (GetOfferWallPointsEvent != null)
            GetOfferWallPointsEvent(points, tag);
    }
    protected static void OnGetAllOfferWallPoints(int points)
    {
        if (GetAllOfferWallPointsEvent != null)
            GetAllOfferWallPointsEvent(points);
    }
    protected static void OnFailToGetOfferWallPoints()
    {
        if (FailToGetOfferWallPointsEvent != null)
            FailToGetOfferWallPointsEvent();
    }
    protected static void OnDisableAllTouches()
    {
        if (DisableAllTouchesEvent != null)
            DisableAllTouchesEvent();
    }
    protected static void OnEnableAllTouches()
    {
        if (EnableAllTouchesEvent != null)
            EnableAllTouchesEvent();
    }
    protected static void OnLoginInGCSuccessfull()
    {
        if (LoginInGCSuccessfullEvent != null)
            LoginInGCSuccessfullEvent();
    }
    protected static void OnLoginInGCFail()
    {
        if (LoginInGCFailEvent != null)
            LoginInGCFailEvent();
    }
    /// <summary>
    /// Overload chosen by the two-string delegate at the GetWorldRankWithLeaderboardKeyEvent
    /// subscription. It raises the keyed event, not GetWorldRankSucesfullEvent.
    /// </summary>
    protected static void OnGetWorldRankSucesfull(string score, string leaderboard)
    {
        if (GetWorldRankWithLeaderboardKeyEvent != null)
            GetWorldRankWithLeaderboardKeyEvent(score, leaderboard);
    }
    /// <summary>
    /// Two-argument overload for the backend's GetBestRankWithLeaderboardEvent. The one-argument
    /// overload below serves GetBestRankSuccessEvent.
    /// </summary>
    protected static void OnGetBestRankSuccess(string score, string leaderboard)
    {
        if (GetBestRankWithLeaderboardEvent != null)
            GetBestRankWithLeaderboardEvent(score, leaderboard);
    }
    /// <summary>
    /// One-argument overload bound to the backend's GetWorldRankSucesfullEvent. The compiler picks
    /// it because that delegate takes one string.
    /// </summary>
    protected static void OnGetWorldRankSucesfull(string score)
    {
        if (GetWorldRankSucesfullEvent != null)
            GetWorldRankSucesfullEvent(score);
    }
    protected static void OnGetWorldRankFail()
    {
        if (GetWorldRankFailEvent != null)
            GetWorldRankFailEvent();
    }
    protected static void OnGetBestRankSuccess(string score)
    {
        if (GetBestRankSuccessEvent != null)
            GetBestRankSuccessEvent(score);
    }
    protected static void OnGetBestRankFail()
    {
        if (GetBestRankFailEvent != null)
            GetBestRankFailEvent();
    }

    /*
     * Cloud saves
    */
    protected static void OnCheckCloudSuccess(int listCount)
    {
        // listCount comes from the backend as is; zero is passed on like any other count.
        if (CheckCloudSuccessEvent != null)
            CheckCloudSuccessEvent(listCount);
    }
    protected static void OnCheckCloudFail()
    {
        if (CheckCloudFailEvent != null)
            CheckCloudFailEvent();
    }
    /// <summary>
    /// A null or empty array from the backend would be handed on unchanged; no check happens here.
    /// </summary>
    protected static void OnLoadCloudSuccess(byte[] data)
    {
        if (LoadCloudSuccessEvent != null)
            LoadCloudSuccessEvent(data);
    }
    protected static void OnLoadCloudFail()
    {
        if (LoadCloudFailEvent != null)
            LoadCloudFailEvent();
    }
    protected static void OnSaveCloudSuccess()
    {
        if (SaveCloudSuccessEvent != null)
            SaveCloudSuccessEvent();
    }
    protected static void OnSaveCloudFail()
    {
        if (SaveCloudFailEvent != null)
            SaveCloudFailEvent();
    }
    protected static void OnSelectCloudSuccess(string fileName)
    {
        if (SelectCloudSuccessEvent != null)
            SelectCloudSuccessEvent(fileName);
    }
    protected static void OnSelectCloudFail()
    {
        if (SelectCloudFailEvent != null)
            SelectCloudFailEvent();
    }

    /*
     * INAPPS
    */
    protected static void OnStoreIsOpen(string appid)
    {
        // Logs the app id when debugging and forwards it to StoreIsOpenEvent.
        if (Logger.DEBUG) Logger.Log("OnStoreIsOpen " + appid);
        if (StoreIsOpenEvent != null)
            StoreIsOpenEvent(appid);
    }
    /// <summary>
    /// The appid only reaches the debug log, because StoreFailToOpenEvent takes no arguments.
    /// Subscribers cannot tell which app failed to open.
    /// </summary>
    protected static void OnStoreFailToOpen(string appid)
    {
        if (Logger.DEBUG) Logger.Log("OnStoreFailToOpen " + appid);
        if (StoreFailToOpenEvent != null)
            StoreFailToOpenEvent();
    }
    /// <summary>
    /// Like OnStoreIsOpen, it logs under Logger.DEBUG and forwards the id.
    /// </summary>
    protected static void OnStoreWasClosed(string appid)
    {
        if (Logger.DEBUG) Logger.Log("OnStoreWasClosed " + appid);
        if (StoreWasClosedEvent != null)
            StoreWasClosedEvent(appid);
    }
    /// <summary>
    /// Logs on every call, not only under Logger.DEBUG, unlike the store raisers above. The same is
    /// true of OnInitInappsFail.
    /// </summary>
    protected static void OnInitInappsSuccessfull()
    {
        Logger.Log("PluginManager OnInitInappsSuccessfull");
        if (InitInappsSuccessfullEvent != null)
            InitInappsSuccessfullEvent();
    }
    protected static void OnInitInappsFail()
    {
        Logger.Log("PluginManager OnInitInappsFail");
        if (InitInappsFailEvent != null)
            InitInappsFailEvent();
    }

    /// <summary>
    /// The string the backend reports for the purchase is forwarded as is. This class does not
    /// interpret it.
    /// </summary>
    protected static void OnPurchaseSucesfull(string val)
    {
        if (PurchaseInappSucesfullEvent != null)
            PurchaseInappSucesfullEvent(val);
    }
    protected static void OnPurchaseFail(string val)
    {
        if (PurchaseInappFailEvent != null)
            PurchaseInappFailEvent(val);
    }

    protected static void OnRestoreInappsSuccesssfull()
    {
        if (RestoreInappsSuccessfullEvent != null)
            RestoreInappsSuccessfullEvent();
    }
    protected static void OnRestoreInappsFail()
    {
        if (RestoreInappsFailEvent != null)
            RestoreInappsFailEvent();
    }

    /**
 * POPUP
 */
    protected static void OnPopupClick(string button)
    {
        // Forwards the string the backend reports for the pressed button. Popups from either
        // ShowPopup overload end up here or in OnPopupCancelled.
        if (PopupButtonClickEvent != null)
            PopupButtonClickEvent(button);
    }
    protected static void OnPopupCancelled()
    {
        if (PopupCancelledEvent != null)
            PopupCancelledEvent();
    }


    /**
    * Promt
    */
    protected static void OnPromptFinished(string text)
    {
        // Raises the one-field event only. The two-field overload below raises a separate event,
        // so a subscriber must listen to the one that matches the prompt it opened.
        if (PromptWithOneFieldFinishedEvent != null)
            PromptWithOneFieldFinishedEvent(text);
    }
    protected static void OnPromptFinished(string text1, string text2)
    {
        if (PromptWithTwoFieldFinishedEvent != null)
            PromptWithTwoFieldFinishedEvent(text1, text2);
    }
    protected static void OnPromptCancelled()
    {
        if (PromptCancelledEvent != null)
            PromptCancelledEvent();
    }

    /**
    * VideoManager
    */
    protected static void OnThumbnailReadyAtFilePath(string filePath)
    {
        if (ThumbnailReadyAtFilePathEvent != null)
            ThumbnailReadyAtFilePathEvent(filePath);
    }
    protected static void OnThumbnailLoadError()
    {
        if (ThumbnailLoadErrorEvent != null)
            ThumbnailLoadErrorEvent();
    }
    protected static void OnThumbnailLoadSuccess(Texture2D tex)
    {
        if (ThumbnailLoadSuccessEvent != null)
            ThumbnailLoadSuccessEvent(tex);
    }
    /// <summary>
    /// The recording and upload raisers are private, so only the subscriptions in
    /// StartPluginManager can reach them.
    /// </summary>
    static void OnStopRecordingVideo()
    {
        if (StopRecordingVideoEvent != null)
            StopRecordingVideoEvent();
    }
    static void OnStartRecordingVideo()
    {
        if (StartRecordingVideoEvent != null)
            StartRecordingVideoEvent();
    }
    static void OnUploadVideoDidStart(int videoId)
    {
        if (UploadVideoDidStartEvent != null)
            UploadVideoDidStartEvent(videoId);
    }
    /// <summary>
    /// progress is passed through as a float, with no clamping or rounding here.
    /// </summary>
    static void OnUploadVideoDidProgress(int videoId, float progress)
    {
        if (UploadVideoDidProgressEvent != null)
            UploadVideoDidProgressEvent(videoId, progress);
    }
    static void OnUploadVideoDidComplete(int videoId)
    {
        if (UploadVideoDidCompleteEvent != null)
            UploadVideoDidCompleteEvent(videoId);
    }
    static void OnVideoManagerWasClosed()
    {
        if (VideoManagerWasClosedEvent != null)
            VideoManagerWasClosedEvent();
    }

    /*
     * Facebook functions
    */
    protected static void OnFacebookLoginCompleted(PMFacebookInfo info)
    {
        // PMFacebookInfo is forwarded as received. OnFacebookLoginCompletedWithResult forwards the
        // raw FBResult through a separate event.
        if (FacebookLoginCompletedEvent != null)
            FacebookLoginCompletedEvent(info);
    }
    protected static void OnFacebookLoginCompletedWithResult(FBResult fbResult)
    {
        if (FacebookLoginCompletedWithResultEvent != null)
            FacebookLoginCompletedWithResultEvent(fbResult);
    }
    protected static void OnFacebookLoginFail()
    {
        if (FacebookLoginFailEvent != null)
            FacebookLoginFailEvent();
    }
    protected static void OnFacebookInviteCompleted()
    {
        if (FacebookInviteCompletedEvent != null)
            FacebookInviteCompletedEvent();
    }
    protected static void OnFacebookInviteFail()
    {
        if (FacebookInviteFailEvent != null)
            FacebookInviteFailEvent();
    }
    protected static void OnFacebookShareCompleted()
    {
        if (FacebookShareCompletedEvent != null)
            FacebookShareCompletedEvent();
    }
    protected static void OnFacebookShareFail()
    {
        if (FacebookShareFailEvent != null)
            FacebookShareFailEvent();
    }

    protected static void OnFacebookIsInitialized()
    {
        if (FacebookIsInitializedEvent != null)
            FacebookIsInitializedEvent();
    }

    protected static void OnFacebookAppRequestCompleted()
    {
        if (FacebookAppRequestCompletedEvent != null)
            FacebookAppRequestCompletedEvent();
    }
    protected static void OnFacebookAppRequestFail()
    {
        if (FacebookAppRequestFailEvent != null)
            FacebookAppRequestFailEvent();
    }

    /// <summary>
    /// Holds the most recent deep-link payload. It starts as an empty string and is overwritten on
    /// each OnFacebookDeepLinking.
    /// </summary>
    public static string FacebookDeepLingingMessage = string.Empty;
    /// <summary>
    /// Stores the payload before raising the event, so code that subscribes later, or that only
    /// polls, can still read the last payload from FacebookDeepLingingMessage.
    /// </summary>
    protected static void OnFacebookDeepLinking(string payload)
    {
        FacebookDeepLingingMessage = payload;
        if (FacebookDeepLinkingEvent != null)
            FacebookDeepLinkingEvent(payload);
    }

    /*
     * Push Notifications
    */
    protected static void OnLaunchAfterNotification()
    {
        // Raises the general launch event first, then the local-notification event. A subscriber
        // attached to both runs twice for one launch.
        if (LaunchAfterNotificationEvent != null)
            LaunchAfterNotificationEvent();
        if (LaunchAfterLocalNotificationEvent != null)
            LaunchAfterLocalNotificationEvent();
    }
    protected static void OnLaunchAfterRemoteNotification()
    {
        if (LaunchAfterRemoteNotificationEvent != null)
            LaunchAfterRemoteNotificationEvent();
    }

    /// <summary>
    /// Only the with-params variant receives the dictionary. OnLaunchAfterRemoteNotification is
    /// wired to a separate backend event.
    /// </summary>
    protected static void OnLaunchAfterRemoteNotificationWithParams(IDictionary parameters)
    {
        if (LaunchAfterRemoteNotificationWithParamsEvent != null)
            LaunchAfterRemoteNotificationWithParamsEvent(parameters);
    }

    /*
     * Refresh Config
    */
    protected static void OnRefreshConfigSuccess()
    {
        if (RefreshConfigSuccessEvent != null)
            RefreshConfigSuccessEvent();
    }
    protected static void OnRefreshConfigFail()
    {
        if (RefreshConfigFailEvent != null)
            RefreshConfigFailEvent();
    }

    /*
     * Rate that app
    */
    protected static void OnRTAFail()
    {
        // The rate-this-app raisers take no arguments; fail, success and was-open are three
        // separate backend events.
        if (RateThisAppFailEvent != null)
            RateThisAppFailEvent();
    }
    protected static void OnRTASuccess()
    {
        if (RateThisAppSuccessEvent != null)
            RateThisAppSuccessEvent();
    }
    protected static void OnRTAWasOpen()
    {
        if (RateThisAppWasOpenEvent != null)
            RateThisAppWasOpenEvent();
    }
    /// <summary>
    /// Forwards the coordinates as two ints, in x then y order.
    /// </summary>
    protected static void OnInteractiveIconWasShow(int x, int y)
    {
        if (InteractiveIconWasShowEvent != null)
            InteractiveIconWasShowEvent(x, y);
    }
    protected static void OnInteractiveIconWasHide(int x, int y)
    {
        if (InteractiveIconWasHideEvent != null)
            InteractiveIconWasHideEvent(x, y);
    }

    /// <summary>
    /// The only raiser that is an instance method. It is bound through instance.LaunchAfterFBNotif,
    /// so the delegate keeps a reference to the adopted or created component.
    /// </summary>
    protected void LaunchAfterFBNotif()
    {
        if (LaunchAfterFBNotificationEvent != null)
            LaunchAfterFBNotificationEvent();
    }

    /// <summary>
    /// json and when are forwarded unchanged, in that order.
    /// </summary>
    protected static void OnRecivePush(string json, string when)
    {
        if (RecivePushEvent != null)
            RecivePushEvent(json, when);
    }
    /// <summary>
    /// Three strings are forwarded in order: text, additionalData, type.
    /// </summary>
    protected static void OnRecivePushWithParams(string text, string additionalData, string type)
    {
        if (RecivePushWithParamsEvent != null)
            RecivePushWithParamsEvent(text, additionalData, type);
    }

    /// <summary>
    /// The cash-play raisers forward the match id string, or nothing, on one line each, with the
    /// same null test.
    /// </summary>
    protected static void OnCashPlayGameStarted(string matchId)
    {
        if (CashPlayGameStartedEvent != null) CashPlayGameStartedEvent(matchId);
    }
    protected static void OnCashPlayGameFinished(string matchId)
    {
        if (CashPlayGameFinishedEvent != null) CashPlayGameFinishedEvent(matchId);
    }
    protected static void OnCashPlayCanceled()
    {
        if (CashPlayCanceledEvent != null) CashPlayCanceledEvent();
    }
    protected static void OnCashPlayError()
    {
        if (CashPlayErrorEvent != null) CashPlayErrorEvent();
    }
    protected static void OnCashPlayCancelAfterBackground()
    {
        if (CashPlayCancelAfterBackgroundEvent != null) CashPlayCancelAfterBackgroundEvent();
    }

    /// <summary>
    /// failCode is forwarded as the backend's string; this class does not interpret it.
    /// </summary>
    protected static void OnFailToGetReward(string failCode)
    {
        if (FailToGetRewardEvent != null) FailToGetRewardEvent(failCode);
    }
    protected static void OnGetRewardSuccess(string rewardType, int count)
    {
        if (GetRewardSuccessEvent != null) GetRewardSuccessEvent(rewardType, count);
    }

    #endregion
    #region Counstractors
    /// <summary>
    /// Lazy accessor used by every static wrapper. The first read after start-up builds the whole
    /// hierarchy. After OnDestroy it returns null, so wrappers fall back to their defaults instead
    /// of touching a destroyed object.
    /// </summary>
    public static PluginManager Instance
    {
        get
        {
            // Tested before instance: the static reference is not cleared on destroy, so without
            // this check a destroyed component would be returned.
            if (wasDestroyed)
                return null;

            if (instance == null)
            {
                StartPluginManager();
            }
            return instance;
        }
    }

    /// <summary>
    /// Set only in OnDestroy and never cleared in this class. After it turns true, Instance returns
    /// null and StartPluginManager returns at once.
    /// </summary>
    private static bool wasDestroyed = false;

    /// <summary>
    /// Markers that isKindleDevice looks for inside SystemInfo.deviceModel. The match ignores case
    /// and only needs the marker to appear somewhere in the model string, so one hit is enough.
    /// </summary>
    public static readonly string[] kindleDeviceTypes = { "KFSAWA", "KFSAWI", "KFASWI", "KFARWI", "KFTHWA", "KFTHWI", "KFAPWA", "KFAPWI", "KFSOWI", "KFJWA", "KFJWI", "KFTT", "KFOT", "Kindle Fire" };

    /// <summary>
    /// Unity calls this when the component is destroyed, including when the application shuts down.
    /// Setting the flag stops Instance from rebuilding a new manager afterwards.
    /// </summary>
    void OnDestroy()
    {
        wasDestroyed = true;
    }
    #endregion
    #region Variables
    /// <summary>
    /// The only PluginManager the static API talks to. It is assigned only inside
    /// StartPluginManager.
    /// </summary>
    private static PluginManager instance = null;

    public static List<InappProduct> InappProductList;
    #endregion
    #region Functions
    // GET-ERS
    public static bool IsBackgroundAdActive
    {
        // The default of 1 makes the flag true on a device where it was never set. Any stored
        // value other than 1 reads as false.
        get
        {
            return PlayerPrefs.GetInt("PM_BACKGROUND_AD_ACTIVE", 1) == 1;
        }
        // Stores 1 for true and 0 for false under the same PlayerPrefs key the getter reads.
        set
        {
            if (value)
                PlayerPrefs.SetInt("PM_BACKGROUND_AD_ACTIVE", 1);
            else
                PlayerPrefs.SetInt("PM_BACKGROUND_AD_ACTIVE", 0);
        }
    }

    /**
    * returns true if Plugin Manager is initialized and adds from Xml are already loaded
    */
    public static bool IsPluginManagerReady
    {
        // Reading Instance here may build the manager, so checking readiness is itself enough to
        // start the plugin manager. It returns false after destruction.
        get
        {
            if (Instance == null)
                return false;

            return Instance.isPluginManagerReady;
        }

    }

    /**
    * returns List of push tablets(this list is build while creating Plugin Manager)
    */
    public static List<PMPush> PMPushes
    {
        // Returns null after destruction. Otherwise it returns whatever list object the backend's
        // PMPushes exposes.
        get
        {
            if (Instance == null)
                return null;

            return Instance.pmPushes;
        }
    }

    /**
    * returns true if Plugin Manager optimization is on
    */
    public static bool IsOptimizationOn()
    {
        // Returns false when there is no instance, so off and unavailable look the same to the
        // caller.
        if (Instance == null)
            return false;

        return Instance.isOptimizationOn();
    }

    /**
	* initializes Plugin Manager Creators
	*/
    public static void StartPluginManager()
    {
        // Returns before any object is created once the component has been destroyed, so a
        // destroyed manager is never rebuilt.
        if (wasDestroyed) return;

        // Safe to call repeatedly; only the first call builds the hierarchy.
        if (instance != null)
        {   // plugin manager on uruchomiony
            return;
        }
        else
        {
            if (instance == null)
            {
                // A scene copy is adopted, and gets the hierarchy, backend and wiring below.
                if (isPluginManagerOnScene())
                {
                    // When several PluginManagers are on the scene, FindObjectOfType returns one
                    // of them. Only that one is adopted and given a backend.
                    instance = FindPluginManagerOnScene();
                }
            }
        }

        if (Logger.DEBUG) Logger.Log("Start Plugin Manager Initialization");

        // This root is created only on a call that gets past the early returns. instance is set a
        // few lines later, so later calls stop at the instance check.
        GameObject go = new GameObject("PluginManagerStuff");

        // Either the adopted scene object or a new GameObject. Passing typeof(PluginManager) to
        // the constructor attaches the component at creation.
        GameObject go2 = instance != null ? instance.gameObject : new GameObject("PluginManager", typeof(PluginManager));
        // The PluginManager object becomes a child of the new root, including an adopted one that
        // was placed elsewhere. The root is the object kept alive below.
        go2.transform.parent = go.transform;

        // For an adopted object this reads back the same component. For a new one it fetches the
        // component the constructor attached.
        instance = go2.GetComponent<PluginManager>();
        // DontDestroyOnLoad is applied to the root object, so the PluginManager, XmlLoader and
        // backend children all survive scene changes with it.
        DontDestroyOnLoad(go);

        // The XmlLoader is created and its Init runs before the backend exists. The backend's
        // Initialize therefore always comes after the loader's Init.
        go2 = new GameObject("XmlLoader", typeof(XmlLoader));
        go2.transform.parent = go.transform;
        go2.GetComponent<XmlLoader>().Init();

        // The only branch point: a model that matches any Kindle marker gets the Amazon backend.
        // Every other device gets the Android backend, since no other platform is checked.
        if (isKindleDevice())
        {
            Logger.Log("UNITY_AMAZON ON");
            go2 = new GameObject("AmazonPluginManager", typeof(AmazonPluginManager));
            instance.platformPluginManager = go2.GetComponent<AmazonPluginManager>();
        }
        else
        {
            Logger.Log("ODKOMENTOWANE?");
            go2 = new GameObject("AndroidPluginManager", typeof(AndroidPluginManager));
            instance.platformPluginManager = go2.GetComponent<AndroidPluginManager>();
        }

        // go2 now holds the backend's object. It is parented under the PluginManager object, not
        // under the root, so it moves with that object.
        go2.transform.parent = instance.transform;
        // Initialize runs before any subscription below. Only backend events raised after this
        // call returns reach the static events.
        instance.platformPluginManager.Initialize();

        // From here on, each += binds a static raiser (a method group with no target) to the
        // matching backend event. A backend event with no line here never reaches game code.
        instance.platformPluginManager.AdFailEvent += OnAdFail;
        instance.platformPluginManager.EndOfAdEvent += OnEndOfAd;
        instance.platformPluginManager.CheckAppsInstalledEvent += OnCheckAppsInstalled;

        instance.platformPluginManager.DisableAllTouchesEvent += OnDisableAllTouches;
        instance.platformPluginManager.EnableAllTouchesEvent += OnEnableAllTouches;

        instance.platformPluginManager.LoginInGCSuccessfullEvent += OnLoginInGCSuccessfull;
        instance.platformPluginManager.LoginInGCFailEvent += OnLoginInGCFail;
        instance.platformPluginManager.GetWorldRankFailEvent += OnGetWorldRankFail;
        // Binds the one-argument OnGetWorldRankSucesfull; the keyed two-argument overload is bound
        // separately to GetWorldRankWithLeaderboardKeyEvent.
        instance.platformPluginManager.GetWorldRankSucesfullEvent += OnGetWorldRankSucesfull;
        instance.platformPluginManager.GetBestRankFailEvent += OnGetBestRankFail;
        instance.platformPluginManager.GetBestRankSuccessEvent += OnGetBestRankSuccess;

        instance.platformPluginManager.CheckCloudSuccessEvent += OnCheckCloudSuccess;
        instance.platformPluginManager.CheckCloudFailEvent += OnCheckCloudFail;
        instance.platformPluginManager.LoadCloudSuccessEvent += OnLoadCloudSuccess;
        instance.platformPluginManager.LoadCloudFailEvent += OnLoadCloudFail;
        instance.platformPluginManager.SaveCloudSuccessEvent += OnSaveCloudSuccess;
        instance.platformPluginManager.SaveCloudFailEvent += OnSaveCloudFail;
        instance.platformPluginManager.SelectCloudSuccessEvent += OnSelectCloudSuccess;
        instance.platformPluginManager.SelectCloudFailEvent += OnSelectCloudFail;

        // The compiler resolves these to the two-string overloads of OnGetBestRankSuccess and
        // OnGetWorldRankSucesfull, because both backend delegates take two strings.
        instance.platformPluginManager.GetBestRankWithLeaderboardEvent += OnGetBestRankSuccess;
        instance.platformPluginManager.GetWorldRankWithLeaderboardKeyEvent += OnGetWorldRankSucesfull;


        instance.platformPluginManager.BackFromBackgroundEvent += OnBackFromBackground;
        instance.platformPluginManager.PluginManagerMakePauseEvent += OnPluginManagerMakePause;
        // The ready notification is wired like the others. Code that subscribes to
        // PluginManagerIsReadyEvent after it fires will not see it, so IsPluginManagerReady is the
        // polling alternative.
        instance.platformPluginManager.PluginManagerIsReadyEvent += OnPluginManagerIsReady;

        instance.platformPluginManager.PurchaseFailEvent += OnPurchaseFail;
        instance.platformPluginManager.PurchaseSucesfullEvent += OnPurchaseSucesfull;

        instance.platformPluginManager.RestoreInappsFailEvent += OnRestoreInappsFail;
        instance.platformPluginManager.RestoreInappsSuccessfullEvent += OnRestoreInappsSuccesssfull;

        instance.platformPluginManager.InitInappsSuccessfullEvent += OnInitInappsSuccessfull;
        instance.platformPluginManager.InitInappsFailEvent += OnInitInappsFail;

        instance.platformPluginManager.StoreIsOpenEvent += OnStoreIsOpen;
        instance.platformPluginManager.StoreFailToOpenEvent += OnStoreFailToOpen;
        instance.platformPluginManager.StoreWasClosedEvent += OnStoreWasClosed;

        instance.platformPluginManager.PopupButtonClickEvent += OnPopupClick;
        instance.platformPluginManager.PopupCancelledEvent += OnPopupCancelled;


        instance.platformPluginManager.PromptCancelledEvent += OnPromptCancelled;
        // Both prompt events use the overloaded OnPromptFinished. The compiler picks the overload
        // from the delegate signature: one string for a one-field prompt, two strings for a
        // two-field prompt.
        instance.platformPluginManager.PromptWithOneFieldFinishedEvent += OnPromptFinished;
        instance.platformPluginManager.PromptWithTwoFieldFinishedEvent += OnPromptFinished;

        // Video-for-coin results are forwarded to the three static video events: success with
        // points, failure, and cancel.
        instance.platformPluginManager.VideoWatchedWithSuccessEvent += OnVideoWatchedSuccess;
        instance.platformPluginManager.FailWhileWathchingVideoEvent += OnFailWhileWathchingVideo;
        instance.platformPluginManager.VideoWatchingCaneceledEvent += OnVideoWatchingCaneceled;


        // Five offer-wall events are wired. Earn, per-tag and all-points results go to separate
        // static events.
        instance.platformPluginManager.EarnPointsByOfferWallEvent += OnEarnPointsByOfferWall;
        instance.platformPluginManager.FailWhileShowingOfferWallEvent += OnFailWhileShowingOfferWall;
        instance.platformPluginManager.FailToGetOfferWallPointsEvent += OnFailToGetOfferWallPoints;
        instance.platformPluginManager.GetOfferWallPointsEvent += OnGetOfferWallPoints;
        instance.platformPluginManager.GetAllOfferWallPointsEvent += OnGetAllOfferWallPoints;


        // VideoManager
        instance.platformPluginManager.ThumbnailReadyAtFilePathEvent += OnThumbnailReadyAtFilePath;
        instance.platformPluginManager.ThumbnailLoadErrorEvent += OnThumbnailLoadError;
        instance.platformPluginManager.ThumbnailLoadSuccessEvent += OnThumbnailLoadSuccess;
        instance.platformPluginManager.StartRecordingVideoEvent += OnStartRecordingVideo;
        instance.platformPluginManager.StopRecordingVideoEvent += OnStopRecordingVideo;
        instance.platformPluginManager.UploadVideoDidStartEvent += OnUploadVideoDidStart;
        instance.platformPluginManager.UploadVideoDidProgressEvent += OnUploadVideoDidProgress;
        instance.platformPluginManager.UploadVideoDidCompleteEvent += OnUploadVideoDidComplete;
        instance.platformPluginManager.VideoManagerWasClosedEvent += OnVideoManagerWasClosed;

        // Configs
        instance.platformPluginManager.RefreshConfigSuccessEvent += OnRefreshConfigSuccess;
        instance.platformPluginManager.RefreshConfigFailEvent += OnRefreshConfigFail;

        // The local and remote launch paths use different raisers. The with-params remote event is
        // wired as a third, separate path.
        instance.platformPluginManager.LaunchAfterNotificationEvent += OnLaunchAfterNotification;
        instance.platformPluginManager.LaunchAfterRemoteNotificationEvent += OnLaunchAfterRemoteNotification;
        instance.platformPluginManager.LaunchAfterRemoteNotificationWithParamsEvent += OnLaunchAfterRemoteNotificationWithParams;

        // Rate That App
        instance.platformPluginManager.RateThisAppFailEvent += OnRTAFail;
        instance.platformPluginManager.RateThisAppSuccessEvent += OnRTASuccess;
        instance.platformPluginManager.RateThisAppWasOpenEvent += OnRTAWasOpen;

        instance.platformPluginManager.InteractiveIconWasShowEvent += OnInteractiveIconWasShow;
        instance.platformPluginManager.InteractiveIconWasHideEvent += OnInteractiveIconWasHide;

        //Facebook
        instance.platformPluginManager.FacebookIsInitializedEvent += OnFacebookIsInitialized;
        instance.platformPluginManager.FacebookInviteCompletedEvent += OnFacebookInviteCompleted;
        instance.platformPluginManager.FacebookInviteFailEvent += OnFacebookInviteFail;
        instance.platformPluginManager.FacebookLoginCompletedEvent += OnFacebookLoginCompleted;
        instance.platformPluginManager.FacebookLoginCompletedWithResultEvent += OnFacebookLoginCompletedWithResult;
        instance.platformPluginManager.FacebookLoginFailEvent += OnFacebookLoginFail;
        instance.platformPluginManager.FacebookShareCompletedEvent += OnFacebookShareCompleted;
        instance.platformPluginManager.FacebookShareFailEvent += OnFacebookShareFail;
        instance.platformPluginManager.FacebookAppRequestCompletedEvent += OnFacebookAppRequestCompleted;
        instance.platformPluginManager.FacebookAppRequestFailEvent += OnFacebookAppRequestFail;
        instance.platformPluginManager.FacebookDeepLinkingEvent += OnFacebookDeepLinking;

        //Facebook notifications
        instance.platformPluginManager.LaunchAfterFBNotificationEvent += instance.LaunchAfterFBNotif;
        instance.platformPluginManager.RecivePushEvent += OnRecivePush;
        instance.platformPluginManager.RecivePushWithParamsEvent += OnRecivePushWithParams;

        // Cash Play
        instance.platformPluginManager.CashPlayCanceledEvent += OnCashPlayCanceled;
        instance.platformPluginManager.CashPlayErrorEvent += OnCashPlayError;
        instance.platformPluginManager.CashPlayGameFinishedEvent += OnCashPlayGameFinished;
        instance.platformPluginManager.CashPlayGameStartedEvent += OnCashPlayGameStarted;
        instance.platformPluginManager.CashPlayCancelAfterBackgroundEvent += OnCashPlayCancelAfterBackground;

        // Daily Gifts
        instance.platformPluginManager.GetRewardSuccessEvent += OnGetRewardSuccess;
        instance.platformPluginManager.FailToGetRewardEvent += OnFailToGetReward;

        // Called only after every subscription above is in place.
        instance.platformPluginManager.IsInitialized();

        if (Logger.DEBUG) Logger.Log("Finish Plugin Manager Initialization");
    }

    /// <summary>
    /// rateIsAppAvaileable is forwarded as given; the parameterless overload below passes false.
    /// </summary>
    public static void ShowAdIfPossible(bool rateIsAppAvaileable)
    {
        if (Instance == null)
            return;

        Instance.showAdIfPossible(rateIsAppAvaileable);
    }
    public static void ShowAdIfPossible()
    {
        if (Instance == null)
            return;

        Instance.showAdIfPossible(false);
    }

    /// <summary>
    /// Concatenating the enum with an empty string gives its name, for example a member named abc
    /// becomes "abc". showAdWithVariant then upper-cases it to "ABC". alwaysShow is false on this
    /// path.
    /// </summary>
    public static void ShowAdWithVariant(AdVariant adVariant)
    {
        if (Instance == null)
            return;

        Instance.showAdWithVariant(adVariant + string.Empty, false);
    }

    /// <summary>
    /// Forwards the variant text with alwaysShow false. Upper-casing happens in showAdWithVariant,
    /// so "menu" and "MENU" reach the backend the same way.
    /// </summary>
    public static void ShowAdWithVariant(string adVariant)
    {
        if (Instance == null)
            return;

        Instance.showAdWithVariant(adVariant, false);
    }

    /// <summary>
    /// The only overload that lets the caller set alwaysShow.
    /// </summary>
    public static void ShowAdWithVariant(string adVariant, bool alwaysShow)
    {

        if (Instance == null)
            return;

        Instance.showAdWithVariant(adVariant, alwaysShow);
    }

    /// <summary>
    /// The variant goes to the backend as given. Only the show-with-variant path upper-cases, so a
    /// cached variant and a shown variant that differ only in case arrive as different strings.
    /// </summary>
    public static void CacheAdWithVariant(string adVariant)
    {

        if (Instance == null)
            return;

        Instance.cacheAdWithVariant(adVariant);
    }

    /// <summary>
    /// Passed unchanged, like CacheAdWithVariant, with no upper-casing.
    /// </summary>
    public static void ShowCachedAdWithVariant(string adVariant)
    {

        if (Instance == null)
            return;

        Instance.showCachedAdWithVariant(adVariant);
    }

    /// <summary>
    /// With no position given, the banner is requested at BannerPosition.bottom_center.
    /// </summary>
    public static void ShowBanner()
    {
        if (Instance == null)
            return;

        Instance.showBanner(BannerPosition.bottom_center);
    }
    public static void ShowBanner(BannerPosition bannerPosition)
    {
        if (Instance == null)
            return;

        Instance.showBanner(bannerPosition);
    }

    public static void ShowBannerWithVariant(string bannerVariant, BannerPosition bannerPosition)
    {
        if (Instance == null)
            return;

        Instance.showBannerWithVariant(bannerVariant, bannerPosition);
    }

    /// <summary>
    /// This overload also defaults the position to BannerPosition.bottom_center.
    /// </summary>
    public static void ShowBannerWithVariant(string bannerVariant)
    {
        if (Instance == null)
            return;

        Instance.showBannerWithVariant(bannerVariant, BannerPosition.bottom_center);
    }

    public static void HideBanner()
    {
        if (Instance == null)
            return;

        Instance.hideBanner();
    }

    public static void ShowMoreGames()
    {
        if (Instance == null)
            return;

        Instance.showMoreGames();
    }


    public static void ShowInteractiveAd()
    {
        if (Instance == null)
            return;

        Instance.showInteractiveAd();
    }

    public static void ShowInteractiveAdWithVariant(string variant)
    {
        if (Instance == null)
            return;

        Instance.showInteractiveAdWithVariant(variant);
    }

    public static void HideInteractiveAd()
    {
        if (Instance == null)
            return;

        Instance.hideInteractiveAd();
    }

    /// <summary>
    /// Forwarded to the backend's BlockAllAds; UnlockAllAds below forwards the reverse.
    /// </summary>
    public static void BlockAllAds()
    {
        if (Instance == null)
            return;

        Instance.blockAllAds();
    }

    public static void UnlockAllAds()
    {
        if (Instance == null)
            return;

        Instance.unlockAllAds();
    }

    /// <summary>
    /// The outcome comes back through CheckCloudSuccessEvent (with a count) or CheckCloudFailEvent,
    /// both wired to the backend.
    /// </summary>
    public static void CheckCloudSaves()
    {
        if (Instance == null)
            return;

        Instance.checkCloudSaves();
    }

    public static void ShowSelectUI()
    {
        if (Instance == null)
            return;

        Instance.showSelectUI();
    }

    /// <summary>
    /// The two-argument form calls the backend's two-argument SaveGame. It does not pass a null
    /// texture to the three-argument one.
    /// </summary>
    public static void SaveGame(string fileName, byte[] data)
    {
        if (Instance == null)
            return;

        Instance.saveGame(fileName, data);
    }
    public static void SaveGame(string fileName, byte[] data, byte[] texture)
    {
        if (Instance == null)
            return;

        Instance.saveGame(fileName, data, texture);
    }

    /// <summary>
    /// The loaded bytes come back through LoadCloudSuccessEvent; a failure comes back through
    /// LoadCloudFailEvent.
    /// </summary>
    public static void LoadGameData(string fileName)
    {
        if (Instance == null)
            return;

        Instance.loadGameData(fileName);
    }

    /// <summary>
    /// With no scope given, the leaderboard is shown for LeaderboardTimeScope.all.
    /// </summary>
    public static void ShowLeaderboard(string leaderboardId)
    {
        if (Instance == null)
            return;

        Instance.showLeaderboard(leaderboardId, LeaderboardTimeScope.all);
    }
    public static void ShowLeaderboard(string leaderboardId, LeaderboardTimeScope timeScope)
    {
        if (Instance == null)
            return;

        Instance.showLeaderboard(leaderboardId, timeScope);
    }
    public static void ShowLeaderboards(LeaderboardTimeScope timeScope)
    {
        if (Instance == null)
            return;

        Instance.showLeaderboards(timeScope);
    }

    /// <summary>
    /// Returns false when there is no instance, which callers cannot tell apart from an achievement
    /// that is not reached.
    /// </summary>
    public static bool IsAchievementReached(string achievementId)
    {
        if (Instance == null)
            return false;

        return Instance.isAchievementReached(achievementId);
    }

    /// <summary>
    /// percent is forwarded as given; its range is not checked on this side.
    /// </summary>
    public static void ReportAchievement(string achievemenetId, float percent)
    {
        if (Instance == null)
            return;

        Instance.reportAchievement(achievemenetId, percent);
    }

    public static void ResetAchievements()
    {
        if (Instance == null)
            return;

        Instance.resetAchievements();
    }

    public static void ShowAchievements()
    {
        if (Instance == null)
            return;

        Instance.showAchievements();
    }

    public static void ReportScore(int score, string leaderboardId)
    {
        if (Instance == null)
            return;

        Instance.reportScore(score, leaderboardId);
    }

    public static void GetWorldRank(string leaderboard)
    {
        if (Instance == null)
            return;

        Instance.getWorldRank(leaderboard);
    }

    /// <summary>
    /// Defaults the scope to LeaderboardTimeScope.all. The result arrives through the best-rank
    /// events.
    /// </summary>
    public static void GetLeaderboardBestScore(string leaderboardId)
    {
        if (Instance == null)
            return;

        Instance.getLeaderboardBestScore(leaderboardId, LeaderboardTimeScope.all);
    }
    public static void GetLeaderboardBestScore(string leaderboardId, LeaderboardTimeScope timeScope)
    {
        if (Instance == null)
            return;

        Instance.getLeaderboardBestScore(leaderboardId, timeScope);
    }

    /// <summary>
    /// Returns an empty string when there is no instance.
    /// </summary>
    public static string GetGameCenterPlayerName()
    {
        if (Instance == null)
            return string.Empty;

        return Instance.getGameCenterPlayerName();
    }

    /// <summary>
    /// An instance method that still goes through the static Instance, so calling it on any
    /// PluginManager reference reaches the singleton's backend.
    /// </summary>
    public void GameCenterLogIn()
    {
        if (Instance == null)
            return;

        Instance.gameCenterLogIn();
    }

    public void GameCenterLogOut()
    {
        if (Instance == null)
            return;

        Instance.gameCenterLogOut();
    }

    public static bool GameCenterIsSignedIn()
    {
        if (Instance == null)
            return false;

        return Instance.gameCenterIsSignedIn();
    }

    /// <summary>
    /// Public, and uses this object's own platformPluginManager rather than Instance, so it needs a
    /// component that StartPluginManager has set up.
    /// </summary>
    public void gameCenterLogIn()
    {
        platformPluginManager.GameCenterLogIn();
    }

    public void gameCenterLogOut()
    {
        platformPluginManager.GameCenterLogOut();
    }

    public bool gameCenterIsSignedIn()
    {
        return platformPluginManager.GameCenterIsSignedIn();
    }

    /// <summary>
    /// An empty result means no instance, no remote parameters, a missing key or the wrong value
    /// type; getRemoteParameter logs which one when debugging.
    /// </summary>
    public static string GetRemoteParameter(string key)
    {
        if (Instance == null)
            return string.Empty;

        return Instance.getRemoteParameter(key);
    }

    /// <summary>
    /// The out value is null whenever false is returned, including when there is no instance.
    /// </summary>
    public static bool TryGetRemoteStructure(string key, Type type, out PMXmlValue pmXmlValue)
    {
        if (Instance == null)
        {
            pmXmlValue = null;
            return false;
        }

        return Instance.tryGetRemoteStructure(key, type, out pmXmlValue);
    }

    /// <summary>
    /// Looks the key up in the backend's local string dictionary. A missing dictionary, a missing
    /// key or no instance all give an empty string.
    /// </summary>
    public static string GetLocalParameter(string key)
    {
        if (Instance == null)
            return string.Empty;

        return Instance.getLocalParameter(key);
    }

    /// <summary>
    /// A reverse lookup from value to key; see getLocalParameterKey for what happens when several
    /// keys share a value.
    /// </summary>
    public static string GetLocalParameterKey(string value)
    {
        if (Instance == null)
            return string.Empty;

        return Instance.getLocalParameterKey(value);
    }

    /// <summary>
    /// The backend's init success and fail events are wired to InitInappsSuccessfullEvent and
    /// InitInappsFailEvent, which both log as well.
    /// </summary>
    public static void InitInapps(string[] keys)
    {
        if (Instance == null)
            return;

        Instance.initInapps(keys);
    }

    /// <summary>
    /// Calls the backend's one-argument BuyInapp; the choice of consumable or not is left to that
    /// overload.
    /// </summary>
    public static void BuyInapp(string key)
    {
        if (Instance == null)
            return;

        Instance.buyInapp(key);
    }
    public static void BuyInapp(string key, bool isConsumable)
    {
        if (Instance == null)
            return;

        Instance.buyInapp(key, isConsumable);
    }

    public static void ConsumeInapp(string key)
    {
        if (Instance == null)
            return;

        Instance.consumeInapp(key);
    }

    /// <summary>
    /// The ownership, real-money and lock checks all return false when there is no instance.
    /// </summary>
    public static bool IsInappBought(string key)
    {
        if (Instance == null)
            return false;

        return Instance.isInappBought(key);
    }

    public static bool InappBoughtForRealMoney(string key)
    {
        if (Instance == null)
            return false;

        return Instance.inappBoughtForRealMoney(key);
    }

    public static bool IsInappLock(string key)
    {
        if (Instance == null)
            return false;

        return Instance.isInappLock(key);
    }

    /// <summary>
    /// The one-argument form calls the backend's own one-argument overload rather than passing a
    /// default banner.
    /// </summary>
    public static void DisplayAppInStore(string appId)
    {
        if (Instance == null)
            return;

        Instance.displayAppInStore(appId);
    }
    public static void DisplayAppInStore(string appId, string banner)
    {
        if (Instance == null)
            return;

        Instance.displayAppInStore(appId, banner);
    }

    public static void RestoreInapps()
    {
        if (Instance == null)
            return;

        Instance.restoreInapps();
    }

    public static void ShowUpdatePopup()
    {
        if (Instance == null)
            return;

        Instance.showUpdatePopup();
    }

    /// <summary>
    /// Wraps the single button in a one-element array, so both overloads reach the same backend
    /// call. For example, ("Title", "Msg", "OK") sends buttons {"OK"}.
    /// </summary>
    public static void ShowPopup(string title, string message, string button)
    {
        if (Instance == null)
            return;

        string[] buttons = new string[1];
        buttons[0] = button;
        Instance.showPopup(title, message, buttons);
    }

    public static void ShowPopup(string title, string message, string[] buttons)
    {
        if (Instance == null)
            return;

        Instance.showPopup(title, message, buttons);
    }

    /// <summary>
    /// The placeholder array has one entry here and two in the overload below; the answer comes
    /// back through the one-field or two-field finished event.
    /// </summary>
    public static void ShowPrompt(string title, string message, string placeHolder, bool autocomplete)
    {
        if (Instance == null)
            return;

        string[] placeHolders = new string[1];
        placeHolders[0] = placeHolder;
        Instance.showPrompt(title, message, placeHolders, autocomplete);
    }

    public static void ShowPrompt(string title, string message, string placeHolder1, string placeHolder2, bool autocomplete)
    {
        if (Instance == null)
            return;

        string[] placeHolders = new string[2];
        placeHolders[0] = placeHolder1;
        placeHolders[1] = placeHolder2;
        Instance.showPrompt(title, message, placeHolders, autocomplete);
    }

    /// <summary>
    /// The composer calls return the backend's bool, or false when there is no instance.
    /// </summary>
    public static bool ShowMailComposer(string toAddress, string subject, string text, bool isHTML)
    {
        if (Instance == null)
            return false;

        return Instance.showMailComposer(toAddress, subject, text, isHTML);
    }

    public static bool ShowMailComposer(string toAddress, string subject, string text, string imageUrl)
    {
        if (Instance == null)
            return false;

        return Instance.showMailComposer(toAddress, subject, text, imageUrl);
    }

    /// <summary>
    /// All seven arguments go to the backend in the same order; nothing is checked or filled in
    /// here.
    /// </summary>
    public static bool ShowMailComposerWithAttachment(string filePathToAttachment, string attachmentMimeType, string attachmentFilename, string toAddress, string subject, string body, bool isHTML)
    {
        if (Instance == null)
            return false;

        return Instance.showMailComposerWithAttachment(filePathToAttachment, attachmentMimeType, attachmentFilename, toAddress, subject, body, isHTML);
    }

    public static bool ShowSMSComposer(string body)
    {
        if (Instance == null)
            return false;

        return Instance.showSMSComposer(body);
    }
    public static bool ShowSMSComposer(string[] recipients, string body)
    {
        if (Instance == null)
            return false;

        return Instance.showSMSComposer(recipients, body);
    }

    /// <summary>
    /// The availability checks return false without an instance, the same as when the feature is
    /// unavailable.
    /// </summary>
    public static bool IsSMSAvaileable()
    {
        if (Instance == null)
            return false;

        return Instance.isSMSAvaileable();
    }

    public static bool IsEmailAvaileable()
    {
        if (Instance == null)
            return false;

        return Instance.isEmailAvaileable();
    }

    /// <summary>
    /// Asks for the unformatted price (false) and drops the symbol the backend returns.
    /// </summary>
    public static string GetInappPrice(string key)
    {
        if (Instance == null)
            return string.Empty;

        string priceSymbol;
        return Instance.getInappPrice(key, false, out priceSymbol);
    }

    /// <summary>
    /// With no instance, priceSymbol is set to null, to satisfy the out parameter, and an empty
    /// price is returned.
    /// </summary>
    public static string GetInappPrice(string key, out string priceSymbol)
    {
        if (Instance == null)
        {
            priceSymbol = null;
            return string.Empty;
        }

        return Instance.getInappPrice(key, false, out priceSymbol);
    }

    /// <summary>
    /// The same backend call with the formatted flag set to true; the symbol is dropped.
    /// </summary>
    public static string GetInappFormattedPrice(string key)
    {
        if (Instance == null)
            return string.Empty;

        string priceSymbol;
        return Instance.getInappPrice(key, true, out priceSymbol);
    }

    /// <summary>
    /// Unlike the other price wrappers, it returns "0" rather than an empty string when there is no
    /// instance.
    /// </summary>
    public static string GetInappPriceWithoutSpecialCharacters(string key)
    {
        if (Instance == null)
            return "0";

        return Instance.getInappPriceWithoutSpecialCharacters(key);
    }

    public static string GetAppLink()
    {
        if (Instance == null)
            return string.Empty;

        return Instance.getAppLink();
    }


    /// <summary>
    /// The parameterless form passes now = false.
    /// </summary>
    public static bool ShowValvitixPrompt()
    {
        if (Instance == null)
            return false;

        return Instance.showValvitixPrompt(false);
    }

    public static bool ShowValvitixPrompt(bool now)
    {
        if (Instance == null)
            return false;

        return Instance.showValvitixPrompt(now);
    }

    public static bool ShowValvitixPrompt(string variant, bool now)
    {
        if (Instance == null)
            return false;

        return Instance.showValvitixPrompt(variant, now);
    }

    /// <summary>
    /// The outcome is reported through RefreshConfigSuccessEvent or RefreshConfigFailEvent.
    /// </summary>
    public static void RefreshConfig()
    {
        if (Instance == null)
            return;

        Instance.refreshConfig();
    }

    /// <summary>
    /// Passes the given configUrl to the backend's one-argument RefreshConfig instead of the
    /// parameterless one.
    /// </summary>
    public static void RefreshConfig(string configUrl)
    {
        if (Instance == null)
            return;

        Instance.refreshConfig(configUrl);
    }

    /// <summary>
    /// Returns false when there is no instance.
    /// </summary>
    public static bool IsInReview()
    {
        if (Instance == null)
            return false;

        return Instance.isInReview();
    }

    public static void UnlockInapp(string key)
    {
        if (Instance == null)
            return;

        Instance.unlockInapp(key);
    }

    public static void ShowVideoManager()
    {
        if (Instance == null)
            return;

        Instance.showVideoManager();
    }
    /// <summary>
    /// Start and stop are also reported back through StartRecordingVideoEvent and
    /// StopRecordingVideoEvent, which the backend raises.
    /// </summary>
    public static void StartRecordingVideo()
    {
        if (Instance == null)
            return;

        Instance.startRecordingVideo();
    }
    public static void StopRecordingVideo()
    {
        if (Instance == null)
            return;

        Instance.stopRecordingVideo();
    }
    public static void PlayLastRecordingVideo()
    {
        if (Instance == null)
            return;

        Instance.playLastRecordingVideo();
    }
    public static void PauseRecordingVideo()
    {
        if (Instance == null)
            return;

        Instance.pauseRecordingVideo();
    }
    public static void ResumeRecordingVideo()
    {
        if (Instance == null)
            return;

        Instance.resumeRecordingVideo();
    }
    /// <summary>
    /// Both recording-state queries return false without an instance.
    /// </summary>
    public static bool IsRecordingVideoPaused()
    {
        if (Instance == null)
            return false;

        return Instance.isRecordingVideoPaused();
    }
    public static bool IsDuringRecordingVideo()
    {
        if (Instance == null)
            return false;

        return Instance.isDuringRecordingVideo();
    }
    /// <summary>
    /// TakeThumbnail and LoadThumbnailFromFile report back through the three thumbnail events: a
    /// file path, a Texture2D, or an error.
    /// </summary>
    public static void TakeThumbnail()
    {
        if (Instance == null)
            return;

        Instance.takeThumbnail();
    }
    public static void LoadThumbnailFromFile(string fileName)
    {
        if (Instance == null)
            return;

        Instance.loadThumbnailFromFile(fileName);
    }
    public static void VideoSharingModal()
    {
        if (Instance == null)
            return;

        Instance.videoSharingModal();
    }
    /// <summary>
    /// Reaches the backend's SetVideoManagerMetadata, whose name differs from this wrapper's.
    /// </summary>
    public static void SetVideoMetadata(VideoManagerMetadata metadataKey, string metadataValue)
    {
        if (Instance == null)
            return;

        Instance.setVideoMetadata(metadataKey, metadataValue);
    }
    public static bool IsRecordingSupported()
    {
        if (Instance == null)
            return false;

        return Instance.isRecordingSupported();
    }

    public static bool IsVideoManagerSupported()
    {
        if (Instance == null)
            return false;

        return Instance.isVideoManagerSupported();
    }

    public static void SetDisableCoreDevicesForVideoRecording(bool disabled)
    {
        if (Instance == null)
            return;

        Instance.setDisableCoreDevicesForVideoRecording(disabled);
    }

    public static void SetLowMemoryDeviceForVideoRecording(bool state)
    {
        if (Instance == null)
            return;

        Instance.setLowMemoryDeviceForVideoRecording(state);
    }

    /// <summary>
    /// Results come back through CheckAppsInstalledEvent; AppIsInstalled below returns its answer
    /// directly instead.
    /// </summary>
    public static void CheckThatAppsAreInstalled(string[] appIds)
    {
        if (Instance == null)
            return;

        Instance.checkThatAppsAreInstalled(appIds);
    }

    public static bool AppIsInstalled(string appId)
    {
        if (Instance == null)
            return false;

        return Instance.appIsInstalled(appId);
    }

    public static bool IsAnyVideoAdAvaileable(string variant)
    {
        if (Instance == null)
            return false;

        return Instance.isAnyVideoAdAvaileable(variant);
    }

    /// <summary>
    /// The one-argument form passes ignoreBlockAllAds = false.
    /// </summary>
    public static void ShowVideoForCoin(string variant)
    {
        if (Instance == null)
            return;

        Instance.showVideoForCoin(variant, false);
    }
    public static void ShowVideoForCoin(string variant, bool ignoreBlockAllAds)
    {
        if (Instance == null)
            return;

        Instance.showVideoForCoin(variant, ignoreBlockAllAds);
    }

    public static void ShowOfferWall(string variant)
    {
        if (Instance == null)
            return;

        Instance.showOfferWall(variant);
    }
    /// <summary>
    /// The points come back through GetOfferWallPointsEvent, GetAllOfferWallPointsEvent or
    /// FailToGetOfferWallPointsEvent.
    /// </summary>
    public static void GetOffferWallPoints(string variant)
    {
        if (Instance == null)
            return;

        Instance.getOfferWallPoints(variant);
    }
    /// <summary>
    /// Forwards a null parameter dictionary, not an empty one.
    /// </summary>
    public static void LogEvent(string eventName)
    {
        if (Instance == null)
            return;

        Instance.logEvent(eventName, null);
    }

    public static void LogEvent(string eventName, Dictionary<string, string> parameters)
    {
        if (Instance == null)
            return;

        Instance.logEvent(eventName, parameters);
    }

    public static bool IsOpenGL2Enabled()
    {
        if (Instance == null)
            return false;
        return Instance.isOpenGL2Enabled();
    }

    /// <summary>
    /// Returns PMDeviceType.Unknown when there is no instance; the string form returns an empty
    /// string.
    /// </summary>
    public static PMDeviceType GetDeviceType()
    {
        if (Instance == null)
            return PMDeviceType.Unknown;
        return Instance.getDeviceType();
    }

    public static string GetDeviceTypeString()
    {
        if (Instance == null)
            return string.Empty;
        return Instance.getDeviceTypeString();
    }

    /// <summary>
    /// Passes -1 as the icon size; the three-argument overload lets the caller choose it.
    /// </summary>
    public static void RegisterInteractiveIconPlace(int x, int y)
    {
        if (Instance == null)
            return;
        Instance.registerInteractiveIconPlace(x, y, -1);
    }

    public static void RegisterInteractiveIconPlace(int x, int y, int iconSize)
    {
        if (Instance == null)
            return;
        Instance.registerInteractiveIconPlace(x, y, iconSize);
    }


    /// <summary>
    /// timeToHide is forwarded as a float, unchanged.
    /// </summary>
    public static void UnregisterInteractiveIconPlace(int x, int y, float timeToHide)
    {
        if (Instance == null)
            return;
        Instance.unregisterInteractiveIconPlace(x, y, timeToHide);
    }

    public static void UnregisterAllInteractiveIconPlaces(float timeToHide)
    {
        if (Instance == null)
            return;
        Instance.unregisterAllInteractiveIconPlaces(timeToHide);
    }

    /// <summary>
    /// Returns false without an instance, so the rate prompt is treated as not showable.
    /// </summary>
    public static bool CanShowRateThisApp()
    {
        if (Instance == null)
            return false;
        return Instance.canShowRateThisApp();
    }

    public static void ShowRateThisApp()
    {
        if (Instance == null)
            return;
        Instance.showRateThisApp();
    }

    public static void CloseRateThisApp()
    {
        if (Instance == null)
            return;
        Instance.closeRateThisApp();
    }

    /// <summary>
    /// Both functionality checks return false when there is no instance.
    /// </summary>
    public static bool IsFunctionalityEnableInReview(PMFunctionality functionality)
    {
        if (Instance == null)
            return false;
        return Instance.isFunctionalityEnableInReview(functionality);
    }

    public static bool IsFunctionalityEnable(PMFunctionality functionality)
    {
        if (Instance == null)
            return false;
        return Instance.isFunctionalityEnable(functionality);
    }


    public static void OpenSharePanel(string[] items)
    {
        if (Instance == null)
            return;
        Instance.openSharePanel(items);
    }

    public static void OpenSharePanel(string[] items, string mailTitle)
    {
        if (Instance == null)
            return;
        Instance.openSharePanel(items, mailTitle);
    }

    public static void OpenSharePanel(string[] items, Vector2 position)
    {
        if (Instance == null)
            return;
        Instance.openSharePanel(items, position);
    }
    /// <summary>
    /// The only share overload that takes a single string and a Texture2D instead of a string
    /// array.
    /// </summary>
    public static void OpenSharePanel(string items, Texture2D tex, string mailTitle)
    {
        if (Instance == null)
            return;
        Instance.openSharePanel(items, tex, mailTitle);
    }
    
    public static void OpenSharePanel(string[] items, string mailTitle, Vector2 position)
    {
        if (Instance == null)
            return;
        Instance.openSharePanel(items, mailTitle, position);
    }

    public static void ChangeNotificationText(string text)
    {
        if (Instance == null)
            return;
        Instance.changeNotificationText(text);
    }

    /// <summary>
    /// The backend's login results reach FacebookLoginCompletedEvent,
    /// FacebookLoginCompletedWithResultEvent or FacebookLoginFailEvent.
    /// </summary>
    public static void FacebookLogin()
    {
        if (Instance == null)
            return;

        Instance.facebookLogin();
    }

    public static void FacebookInvite(string subject, string inviteMessage, string inviteLink)
    {
        if (Instance == null)
            return;

        Instance.facebookInvite(subject, inviteMessage, inviteLink);
    }

    /// <summary>
    /// Forwards the list of Facebook user ids as given, with the same three texts as the shorter
    /// overload.
    /// </summary>
    public static void FacebookInvite(string subject, string inviteMessage, string inviteLink, List<string> toFBUsers)
    {
        if (Instance == null)
            return;

        Instance.facebookInvite(subject, inviteMessage, inviteLink, toFBUsers);
    }

    public static void FacebookShare(string subject, string link, string picture, string shareMessage)
    {
        if (Instance == null)
            return;

        Instance.facebookShare(subject, link, picture, shareMessage);
    }

    /// <summary>
    /// Two overloads reach the backend's matching FacebookShareForMacOS overloads; the
    /// five-argument one adds a redirect link.
    /// </summary>
    public static void FacebookShareForMacOS(string shareMessage, string shareLink)
    {
        if (Instance == null)
            return;

        Instance.facebookShareForMacOS(shareMessage, shareLink);
    }
    public static void FacebookShareForMacOS(string subject, string link, string picture, string shareMessage, string redirectLink)
    {
        if (Instance == null)
            return;

        Instance.facebookShareForMacOS(subject, link, picture, shareMessage, redirectLink);
    }


    public static void FacebookLogout()
    {
        if (Instance == null)
            return;

        Instance.facebookLogout();
    }

    /// <summary>
    /// When there is no instance the call returns early and completionHandler is never called, so
    /// callers waiting on it get no reply.
    /// </summary>
    public static void FacebookGraphRequest(string path, HTTPMethod httpMethod, Dictionary<string, object> parameters, Action<string, object> completionHandler)
    {
        if (Instance == null)
            return;

        Instance.facebookGraphRequest(path, httpMethod, parameters, completionHandler);
    }
    /// <summary>
    /// Leaves out the parameter dictionary by calling the backend's three-argument overload rather
    /// than passing null.
    /// </summary>
    public static void FacebookGraphRequest(string path, HTTPMethod httpMethod, Action<string, object> completionHandler)
    {
        if (Instance == null)
            return;

        Instance.facebookGraphRequest(path, httpMethod, completionHandler);
    }
    public static void FacebookGraphRequest(string path, Action<string, object> completionHandler)
    {
        if (Instance == null)
            return;

        Instance.facebookGraphRequest(path, completionHandler);
    }

    /// <summary>
    /// As with the graph requests, a missing instance means completionHandler is never called.
    /// </summary>
    public static void FacebookAppRequest(string message, string[] to, string data, string title, string[] excludeIds, int maxRecipents, Action<string, object> completionHandler)
    {
        if (Instance == null)
            return;

        Instance.facebookAppRequest(message, to, data, title, excludeIds, maxRecipents, completionHandler);
    }

    /// <summary>
    /// The user id and access token wrappers return empty strings without an instance.
    /// </summary>
    public static string FacebookUserId()
    {
        if (Instance == null)
            return string.Empty;

        return Instance.facebookUserId();
    }

    public static bool IsFacebookLoggedIn()
    {
        if (Instance == null)
            return false;

        return Instance.isFacebookLoggedIn();
    }

    public static string FacebookAccessToken()
    {
        if (Instance == null)
            return string.Empty;

        return Instance.facebookAccessToken();
    }

    public static bool IsFacebookInitialized()
    {
        if (Instance == null)
            return false;

        return Instance.isFacebookInitialized();
    }

    /// <summary>
    /// Returns false when there is no instance.
    /// </summary>
    public static bool CanUserTweet()
    {
        if (Instance == null)
            return false;
        return Instance.canUserTweet();
    }

    public static void Tweet(string status)
    {
        if (Instance == null)
            return;
        Instance.tweet(status);
    }

    /// <summary>
    /// The tweet overloads call the backend overload with the same number of arguments; nothing is
    /// defaulted here.
    /// </summary>
    public static void Tweet(string status, string pathToImage)
    {
        if (Instance == null)
            return;
        Instance.tweet(status, pathToImage);
    }


    public static void Tweet(string status, string pathToImage, string link)
    {
        if (Instance == null)
            return;
        Instance.tweet(status, pathToImage, link);
    }

    public static void TweetWithUrlGraphic(string status, string url, string link)
    {
        if (Instance == null)
            return;
        Instance.tweetWithUrlGraphic(status, url, link);
    }

    public static void CopyToClipboard(string clipboard)
    {
        if (Instance == null)
            return;

        Instance.copyToClipboard(clipboard);
    }

    /// <summary>
    /// Returns an empty string when there is no instance.
    /// </summary>
    public static string PasteFromClipboard()
    {
        if (Instance == null)
            return string.Empty;

        return Instance.pasteFromClipboard();
    }

    /*
     * Push notifications
    */
    public static void SetPushNotificationAlert(bool enable)
    {
        if (Instance == null)
            return;

        Instance.setPushNotificationAlert(enable);
    }

    /*
     * Cash Play
    */


    public static void CashPlayStartGame()
    {
        if (Instance == null)
            return;

        Instance.cashPlayStartGame();
    }
    /// <summary>
    /// An int call such as CashPlayReportGame(5) picks this overload and sends 5.
    /// </summary>
    public static void CashPlayReportGame(int score)
    {
        if (Instance == null)
            return;

        Instance.cashPlayReportGame(score);
    }

    /// <summary>
    /// A float is multiplied by 1000 and the cast drops the fraction. For example, 12.3456f becomes
    /// 12345.6 and then 12345, and 5f becomes 5000.
    /// </summary>
    public static void CashPlayReportGame(float time)
    {
        if (Instance == null)
            return;

        Instance.cashPlayReportGame((int)(time * 1000));
    }

    public static void CashPlayForfeitGame()
    {
        if (Instance == null)
            return;

        Instance.cashPlayForfeitGame();
    }

    /// <summary>
    /// Returns false when there is no instance.
    /// </summary>
    public static bool CashPlayIsGameInProgress()
    {
        if (Instance == null)
            return false;
        return Instance.cashPlayIsGameInProgress();
    }

    public static void CashPlaySetEnablePause(bool enable)
    {
        if (Instance == null)
            return;

        Instance.cashPlaySetEnablePause(enable);
    }

    /*
     * Social Connect
    */

    public static bool IsWhatsAppAvailable()
    {
        // Returns false when there is no instance.
        if (Instance == null)
            return false;
        return Instance.isWhatsAppAvailable();
    }
    public static void SendWhatsAppMessage(string message)
    {
        if (Instance == null)
            return;

        Instance.sendWhatsAppMessage(message);
    }

    /// <summary>
    /// Despite its name this reports a state to the backend; it returns nothing.
    /// </summary>
    public static void IsInGameplay(bool inGameplay)
    {
        if (Instance == null)
            return;

        Instance.isInGameplay(inGameplay);
    }

    /// <summary>
    /// Forwarded to the backend's BlockAdsAfterBuyingInapp.
    /// </summary>
    public static void BlockAdsAfterBuyingInapp()
    {
        if (Instance == null)
            return;

        Instance.blockAdsAfterBuyingInapp();
    }

    /*
     * Daily bonus
     */
    public static void ScheduleNotificationForDailyBonus(string message, System.DateTime fireDate, PMCalendarUnit repeatInterval)
    {
        if (Instance == null)
            return;
        Instance.scheduleNotificationForDailyBonus(message, fireDate, repeatInterval);
    }

    public static void ClearNotificationForDailyBonus()
    {
        if (Instance == null)
            return;
        Instance.clearNotificationForDailyBonus();
    }

    /// <summary>
    /// The result comes back through GetRewardSuccessEvent or FailToGetRewardEvent.
    /// </summary>
    public static void GetRewardForCode()
    {
        if (Instance == null)
            return;
        Instance.getRewardForCode();
    }

    /// <summary>
    /// Returns 0 when there is no instance.
    /// </summary>
    public static int GetAvaileableIconsCount()
    {
        if (Instance == null)
            return 0;
        return Instance.getAvaileableIconsCount();
    }

    #region PlatformCalls
    /// <summary>
    /// The private forwarders below dereference platformPluginManager directly. They are reached
    /// only after Instance has returned a set-up component.
    /// </summary>
    private void showUpdatePopup()
    {
        platformPluginManager.ShowUpdatePopup();
    }

    private void showPopup(string title, string message, string[] buttons)
    {
        platformPluginManager.ShowPopup(title, message, buttons);
    }

    private void showPrompt(string title, string message, string[] placeHolders, bool autocomplete)
    {
        platformPluginManager.ShowPrompt(title, message, placeHolders, autocomplete);
    }

    /// <summary>
    /// Checks in order: a dictionary exists, the key is present, and the value type is standard or
    /// sequence. Only then does it return the value's ToString; each failed check logs under
    /// Logger.DEBUG and returns an empty string.
    /// </summary>
    private string getRemoteParameter(string key)
    {
        if (platformPluginManager.RemoteParameters == null)
        {
            if (Logger.DEBUG) Logger.Log("WARNING: Plugin Manager dont have any parameters from server,probably connections problem, parameters are not readed in xml");
            return string.Empty;
        }

        if (!platformPluginManager.RemoteParameters.ContainsKey(key))
        {
            if (Logger.DEBUG) Logger.Log("WARNING: Plugin Manager dont have parameter with key=" + key + " in server xml");
            return string.Empty;
        }

        // Values of any type other than standard or sequence are refused here;
        // tryGetRemoteStructure is the way to read them.
        if (platformPluginManager.RemoteParameters[key].Type != PMXmlValueType.standard && platformPluginManager.RemoteParameters[key].Type != PMXmlValueType.sequence)
        {
            if (Logger.DEBUG) Logger.Log("WARNING: Plugin Manager have parameter with key=" + key + " but this parameter is not just standard string");
            return string.Empty;
        }

        return platformPluginManager.RemoteParameters[key].ToString();
    }

    /// <summary>
    /// pmXmlValue is set to null first, so every false return leaves it null.
    /// </summary>
    private bool tryGetRemoteStructure(string key, Type type, out PMXmlValue pmXmlValue)
    {
        pmXmlValue = null;
        if (platformPluginManager.RemoteParameters == null)
        {
            if (Logger.DEBUG) Logger.Log("WARNING: Plugin Manager dont have any parameters from server,probably connections problem, parameters are not readed in xml");
            return false;
        }

        if (!platformPluginManager.RemoteParameters.ContainsKey(key))
        {
            if (Logger.DEBUG) Logger.Log("WARNING: Plugin Manager dont have parameter with key=" + key + " in server xml");
            return false;
        }

        // Compares runtime types exactly with ==. A value whose type derives from the requested
        // type does not match, so passing a base type finds nothing unless the value is exactly
        // that type.
        if (platformPluginManager.RemoteParameters[key].GetType() == type)
        {
            pmXmlValue = platformPluginManager.RemoteParameters[key];
            return true;
        }
        return false;
    }

    /// <summary>
    /// No type check is needed here: the local dictionary holds plain strings.
    /// </summary>
    private string getLocalParameter(string key)
    {
        if (platformPluginManager.LocalParameters == null)
        {
            if (Logger.DEBUG) Logger.Log("WARNING: Plugin Manager dont have any parameters");
            return string.Empty;
        }

        if (!platformPluginManager.LocalParameters.ContainsKey(key))
        {
            if (Logger.DEBUG) Logger.Log("WARNING: Plugin Manager dont have parameter with key=" + key);
            return string.Empty;
        }

        return platformPluginManager.LocalParameters[key];
    }

    private string getLocalParameterKey(string value)
    {
        if (platformPluginManager.LocalParameters == null)
        {
            if (Logger.DEBUG) Logger.Log("WARNING: Plugin Manager dont have any parameters");
            return string.Empty;
        }

        // This check scans the values once, and the loop below scans them again to find the key.
        if (!platformPluginManager.LocalParameters.ContainsValue(value))
        {
            if (Logger.DEBUG) Logger.Log("WARNING: Plugin Manager dont have parameter with value=" + value);
            return string.Empty;
        }

        // If several keys share the value, the key returned is whichever the dictionary enumerates
        // first; Dictionary does not promise an order.
        foreach (KeyValuePair<string, string> pair in platformPluginManager.LocalParameters)
        {
            if (pair.Value == value)
                return pair.Key;
        }
        return string.Empty;
    }

    private void showAdIfPossible(bool rateIsAppAvaileable)
    {
        platformPluginManager.ShowAdIfPossible(rateIsAppAvaileable);
    }

    /// <summary>
    /// ToUpper uses the current culture, so "menu" becomes "MENU". A null variant throws here,
    /// because ToUpper is called on it.
    /// </summary>
    private void showAdWithVariant(string adVariant, bool alwaysShow)
    {
        platformPluginManager.ShowAdWithVariant(adVariant.ToUpper(), alwaysShow);
    }

    private void cacheAdWithVariant(string adVariant)
    {
        platformPluginManager.CacheAdWithVariant(adVariant);
    }

    private void showCachedAdWithVariant(string adVariant)
    {
        platformPluginManager.ShowCachedAdWithVariant(adVariant);
    }

    private void showBanner(BannerPosition bannerPosition)
    {
        platformPluginManager.ShowBanner(bannerPosition);
    }

    private void showBannerWithVariant(string bannerVariant, BannerPosition bannerPosition)
    {
        platformPluginManager.ShowBannerWithVariant(bannerVariant, bannerPosition);
    }

    private void hideBanner()
    {
        platformPluginManager.HideBanner();
    }

    private void showInteractiveAd()
    {
        platformPluginManager.ShowInteractiveAd();
    }

    private void showInteractiveAdWithVariant(string variant)
    {
        platformPluginManager.ShowInteractiveAdWithVariant(variant);
    }

    private void hideInteractiveAd()
    {
        platformPluginManager.HideInteractiveAd();
    }

    private void blockAllAds()
    {
        platformPluginManager.BlockAllAds();
    }

    private void unlockAllAds()
    {
        platformPluginManager.UnlockAllAds();
    }

    private void showMoreGames()
    {
        platformPluginManager.ShowMoreGames();
    }

    private void checkCloudSaves()
    {
        platformPluginManager.CheckCloudSaves();
    }

    private void showSelectUI()
    {
        platformPluginManager.ShowSelectUI();
    }

    /// <summary>
    /// Two separate backend overloads are used, one without and one with a texture byte array.
    /// </summary>
    private void saveGame(string fileName, byte[] data)
    {
        platformPluginManager.SaveGame(fileName, data);
    }

    private void saveGame(string fileName, byte[] data, byte[] texture)
    {
        platformPluginManager.SaveGame(fileName, data, texture);
    }

    private void loadGameData(string fileName)
    {
        platformPluginManager.LoadGameData(fileName);
    }

    private void showLeaderboard(string leaderboard, LeaderboardTimeScope timeScope)
    {
        platformPluginManager.ShowLeaderboard(leaderboard, timeScope);
    }

    private void showLeaderboards(LeaderboardTimeScope timeScope)
    {
        platformPluginManager.ShowLeaderboards(timeScope);
    }

    private bool isAchievementReached(string achievementId)
    {
        return platformPluginManager.IsAchievementReached(achievementId);
    }

    private void reportAchievement(string achievementId, float percent)
    {
        platformPluginManager.ReportAchievement(achievementId, percent);
    }

    private void resetAchievements()
    {
        platformPluginManager.ResetAchievements();
    }

    private void showAchievements()
    {
        platformPluginManager.ShowAchievements();
    }

    private void reportScore(int score, string leaderboard)
    {
        platformPluginManager.ReportScore(score, leaderboard);
    }

    private void getWorldRank(string leaderboard)
    {
        platformPluginManager.GetWorldRank(leaderboard);
    }

    private void getLeaderboardBestScore(string leaderboardId, LeaderboardTimeScope timeScope)
    {
        platformPluginManager.GetLeaderboardBestScore(leaderboardId, timeScope);
    }

    private string getGameCenterPlayerName()
    {
        return platformPluginManager.GetGameCenterPlayerName();
    }

    private void initInapps(string[] keys)
    {
        platformPluginManager.InitInapps(keys);
    }

    private void buyInapp(string key)
    {
        platformPluginManager.BuyInapp(key);
    }

    private void buyInapp(string key, bool isConsumable)
    {
        platformPluginManager.BuyInapp(key, isConsumable);
    }

    private void consumeInapp(string key)
    {
        platformPluginManager.ConsumeInapp(key);
    }

    private bool isInappBought(string key)
    {
        return platformPluginManager.IsInappBought(key);
    }

    private bool inappBoughtForRealMoney(string key)
    {
        return platformPluginManager.InappBoughtForRealMoney(key);
    }

    private void restoreInapps()
    {
        platformPluginManager.RestoreInapps();
    }

    private bool isInappLock(string key)
    {
        return platformPluginManager.IsInappLock(key);
    }

    private void displayAppInStore(string appId)
    {
        platformPluginManager.DisplayAppInStore(appId);
    }

    private void displayAppInStore(string appId, string banner)
    {
        platformPluginManager.DisplayAppInStore(appId, banner);
    }

    private bool showMailComposer(string toAddress, string subject, string text, bool isHTML)
    {
        return platformPluginManager.ShowMailComposer(toAddress, subject, text, isHTML);
    }

    private bool showMailComposer(string toAddress, string subject, string text, string imageUrl)
    {
        return platformPluginManager.ShowMailComposer(toAddress, subject, text, imageUrl);
    }

    private bool showMailComposerWithAttachment(string filePathToAttachment, string attachmentMimeType, string attachmentFilename, string toAddress, string subject, string body, bool isHTML)
    {
        return platformPluginManager.ShowMailComposerWithAttachment(filePathToAttachment, attachmentMimeType, attachmentFilename, toAddress, subject, body, isHTML);
    }

    private bool showSMSComposer(string body)
    {
        return platformPluginManager.ShowSMSComposer(body);
    }

    private bool showSMSComposer(string[] recipients, string body)
    {
        return platformPluginManager.ShowSMSComposer(recipients, body);
    }

    private bool isSMSAvaileable()
    {
        return platformPluginManager.IsSMSAvaileable();
    }

    private bool isEmailAvaileable()
    {
        return platformPluginManager.IsEmailAvaileable();
    }

    /// <summary>
    /// The getFormattedPrice flag and the out symbol come straight from the public price wrappers.
    /// </summary>
    private string getInappPrice(string key, bool getFormattedPrice, out string priceSymbol)
    {
        return platformPluginManager.GetInappPrice(key, getFormattedPrice, out priceSymbol);
    }

    private string getInappPriceWithoutSpecialCharacters(string key)
    {
        return platformPluginManager.GetInappPriceWithoutSpecialCharacters(key);
    }

    private string getAppLink()
    {
        return platformPluginManager.GetAppLink();
    }

    private bool showValvitixPrompt(bool now)
    {
        return platformPluginManager.ShowValvitixPrompt(now);
    }

    private bool showValvitixPrompt(string variant, bool now)
    {
        return platformPluginManager.ShowValvitixPrompt(variant, now);
    }

    private void refreshConfig()
    {
        platformPluginManager.RefreshConfig();
    }

    private void refreshConfig(string configUrl)
    {
        platformPluginManager.RefreshConfig(configUrl);
    }

    private bool isInReview()
    {
        return platformPluginManager.IsInReview();
    }

    private void unlockInapp(string key)
    {
        platformPluginManager.UnlockInapp(key);
    }

    private void showVideoManager()
    {
        platformPluginManager.ShowVideoManager();
    }

    private void startRecordingVideo()
    {
        platformPluginManager.StartRecordingVideo();
    }

    private void stopRecordingVideo()
    {
        platformPluginManager.StopRecordingVideo();
    }

    private void playLastRecordingVideo()
    {
        platformPluginManager.PlayLastRecordingVideo();
    }

    private void pauseRecordingVideo()
    {
        platformPluginManager.PauseRecordingVideo();
    }

    private void resumeRecordingVideo()
    {
        platformPluginManager.ResumeRecordingVideo();
    }

    private bool isRecordingVideoPaused()
    {
        return platformPluginManager.IsRecordingVideoPaused();
    }

    private bool isDuringRecordingVideo()
    {
        return platformPluginManager.IsDuringRecordingVideo();
    }

    private void takeThumbnail()
    {
        platformPluginManager.TakeThumbnail();
    }

    private void loadThumbnailFromFile(string fileName)
    {
        platformPluginManager.LoadThumbnailFromFile(fileName);
    }

    private void videoSharingModal()
    {
        platformPluginManager.VideoSharingModal();
    }

    private void setVideoMetadata(VideoManagerMetadata metadataKey, string metadataValue)
    {
        platformPluginManager.SetVideoManagerMetadata(metadataKey, metadataValue);
    }

    private bool isRecordingSupported()
    {
        return platformPluginManager.IsRecordingSupported();
    }

    private bool isVideoManagerSupported()
    {
        return platformPluginManager.IsVideoManagerSupported();
    }

    private void setDisableCoreDevicesForVideoRecording(bool disabled)
    {
        platformPluginManager.SetDisableCoreDevicesForVideoRecording(disabled);
    }

    private void setLowMemoryDeviceForVideoRecording(bool state)
    {
        platformPluginManager.SetLowMemoryDeviceForVideoRecording(state);
    }

    private void checkThatAppsAreInstalled(string[] appIds)
    {
        platformPluginManager.CheckThatAppsAreInstalled(appIds);
    }

    private bool appIsInstalled(string appId)
    {
        return platformPluginManager.AppIsInstalled(appId);
    }

    private bool isAnyVideoAdAvaileable(string variant)
    {
        return platformPluginManager.IsAnyVideoAdAvaileable(variant);
    }

    private void showVideoForCoin(string variant, bool ignoreBlockAllAds)
    {
        platformPluginManager.ShowVideoForCoin(variant, ignoreBlockAllAds);
    }

    private void showOfferWall(string variant)
    {
        platformPluginManager.ShowOfferWall(variant);
    }

    private void getOfferWallPoints(string variant)
    {
        platformPluginManager.GetOfferWallPoints(variant);
    }

    private void logEvent(string eventName, Dictionary<string, string> parameters)
    {
        platformPluginManager.LogEvent(eventName, parameters);
    }

    private bool isOpenGL2Enabled()
    {
        return platformPluginManager.IsOpenGL2Enabled();
    }

    private PMDeviceType getDeviceType()
    {
        return platformPluginManager.GetDeviceType();
    }

    private string getDeviceTypeString()
    {
        return platformPluginManager.GetDeviceTypeString();
    }

    private void registerInteractiveIconPlace(int x, int y, int iconSize)
    {
        platformPluginManager.RegisterInteractiveIconPlace(x, y, iconSize);
    }

    private void unregisterInteractiveIconPlace(int x, int y, float timeToHide)
    {
        platformPluginManager.UnregisterInteractiveIconPlace(x, y, timeToHide);
    }

    private void unregisterAllInteractiveIconPlaces(float timeToHide)
    {
        platformPluginManager.UnregisterAllInteractiveIconPlaces(timeToHide);
    }

    private bool canShowRateThisApp()
    {
        return platformPluginManager.CanShowRateThisApp();
    }

    private void showRateThisApp()
    {
        platformPluginManager.ShowRateThisApp();
    }

    private void closeRateThisApp()
    {
        platformPluginManager.CloseRateThisApp();
    }

    private bool isFunctionalityEnableInReview(PMFunctionality functionality)
    {
        return platformPluginManager.IsFunctionalityEnableInReview(functionality);
    }

    private bool isFunctionalityEnable(PMFunctionality functionality)
    {
        return platformPluginManager.IsFunctionalityEnable(functionality);
    }

    private void openSharePanel(string[] items)
    {
        platformPluginManager.OpenSharePanel(items);
    }

    private void openSharePanel(string shareMsg, Texture2D tex, string mailTitle)
    {
        platformPluginManager.OpenSharePanel(shareMsg, tex, mailTitle);
    }

    private void openSharePanel(string[] items, string mailTitle)
    {
        platformPluginManager.OpenSharePanel(items, mailTitle);
    }

    private void openSharePanel(string[] items, Vector2 position)
    {
        platformPluginManager.OpenSharePanel(items, position);
    }

    private void openSharePanel(string[] items, string mailTitle, Vector2 position)
    {
        platformPluginManager.OpenSharePanel(items, mailTitle, position);
    }

    private void changeNotificationText(string text)
    {
        platformPluginManager.ChangeNotificationText(text);
    }

    private void facebookLogin()
    {
        platformPluginManager.FacebookLogin();
    }

    private void facebookInvite(string subject, string inviteMessage, string inviteLink)
    {
        platformPluginManager.FacebookInvite(subject, inviteMessage, inviteLink);
    }

    private void facebookInvite(string subject, string inviteMessage, string inviteLink, List<string> toFBUsers)
    {
        platformPluginManager.FacebookInvite(subject, inviteMessage, inviteLink, toFBUsers);
    }

    private void facebookShare(string subject, string link, string picture, string shareMessage)
    {
        platformPluginManager.FacebookShare(subject, link, picture, shareMessage);
    }

    private void facebookShareForMacOS(string shareMessage, string shareLink)
    {
        platformPluginManager.FacebookShareForMacOS(shareMessage, shareLink);
    }

    private void facebookShareForMacOS(string subject, string link, string picture, string shareMessage, string redirectUrl)
    {
        platformPluginManager.FacebookShareForMacOS(subject, link, picture, shareMessage, redirectUrl);
    }

    private void facebookLogout()
    {
        platformPluginManager.FacebookLogout();
    }

    private void facebookGraphRequest(string path, HTTPMethod httpMethod, Dictionary<string, object> parameters, Action<string, object> completionHandler)
    {
        platformPluginManager.FacebookGraphRequest(path, httpMethod, parameters, completionHandler);
    }

    private void facebookGraphRequest(string path, HTTPMethod httpMethod, Action<string, object> completionHandler)
    {
        platformPluginManager.FacebookGraphRequest(path, httpMethod, completionHandler);
    }

    private void facebookGraphRequest(string path, Action<string, object> completionHandler)
    {
        platformPluginManager.FacebookGraphRequest(path, completionHandler);
    }

    private void facebookAppRequest(string message, string[] to, string data, string title, string[] excludeIds, int maxRecipents, Action<string, object> completionHandler)
    {
        platformPluginManager.FacebookAppRequest(message, to, data, title, excludeIds, maxRecipents, completionHandler);
    }

    private string facebookUserId()
    {
        return platformPluginManager.FacebookUserId();
    }

    private bool isFacebookLoggedIn()
    {
        return platformPluginManager.IsFacebookLoggedIn();
    }

    private string facebookAccessToken()
    {
        return platformPluginManager.FacebookAccessToken();
    }

    private bool isFacebookInitialized()
    {
        return platformPluginManager.IsFacebookInitialized();
    }

    /// <summary>
    /// Public and, unlike the static CanUserTweet, not guarded by Instance, so it needs a component
    /// that already has a backend. The tweet methods below are the same.
    /// </summary>
    public bool canUserTweet()
    {
        return platformPluginManager.CanUserTweet();
    }

    public void tweet(string status)
    {
        platformPluginManager.Tweet(status);
    }

    public void tweet(string status, string pathToImage)
    {
        platformPluginManager.Tweet(status, pathToImage);
    }

    public void tweet(string status, string pathToImage, string link)
    {
        platformPluginManager.Tweet(status, pathToImage, link);
    }

    public void tweetWithUrlGraphic(string status, string url, string link)
    {
        platformPluginManager.TweetWithUrlGraphic(status, url, link);
    }

    private void copyToClipboard(string clipboard)
    {
        platformPluginManager.CopyToClipboard(clipboard);
    }

    private string pasteFromClipboard()
    {
        return platformPluginManager.PasteFromClipboard();
    }

    private void setPushNotificationAlert(bool enable)
    {
        platformPluginManager.SetPushNotificationAlert(enable);
    }

    private void cashPlayStartGame()
    {
        platformPluginManager.CashPlayStartGame();
    }

    private void cashPlayReportGame(int score)
    {
        platformPluginManager.CashPlayReportGame(score);
    }

    private void cashPlayForfeitGame()
    {
        platformPluginManager.CashPlayForfeitGame();
    }

    private bool cashPlayIsGameInProgress()
    {
        return platformPluginManager.CashPlayIsGameInProgress();
    }

    private void cashPlaySetEnablePause(bool enable)
    {
        platformPluginManager.CashPlaySetEnablePause(enable);
    }

    private bool isWhatsAppAvailable()
    {
        return platformPluginManager.IsWhatsAppAvailable();
    }

    private void sendWhatsAppMessage(string message)
    {
        platformPluginManager.SendWhatsAppMessage(message);
    }

    private void isInGameplay(bool inGameplay)
    {
        platformPluginManager.IsInGameplay(inGameplay);
    }

    private void blockAdsAfterBuyingInapp()
    {
        platformPluginManager.BlockAdsAfterBuyingInapp();
    }

    private void scheduleNotificationForDailyBonus(string message, System.DateTime fireDate, PMCalendarUnit repeatInterval)
    {
        platformPluginManager.ScheduleNotificationForDailyBonus(message, fireDate, repeatInterval);
    }

    private void clearNotificationForDailyBonus()
    {
        platformPluginManager.ClearNotificationForDailyBonus();
    }

    private void getRewardForCode()
    {
        platformPluginManager.GetRewardForCode();
    }

    private int getAvaileableIconsCount()
    {
        return platformPluginManager.GetAvaileableIconsCount();
    }
    #endregion

    #region AwakeFunctions
    /// <summary>
    /// FindObjectsOfType returns only active loaded objects, so an inactive PluginManager on the
    /// scene is not found and a new one is created instead.
    /// </summary>
    private static bool isPluginManagerOnScene()
    {
        UnityEngine.Object[] pms = UnityEngine.Object.FindObjectsOfType(typeof(PluginManager));
        if (pms.Length == 0)
            return false;
        else
            return true;
    }
    /// <summary>
    /// Returns one active PluginManager when there are several.
    /// </summary>
    private static PluginManager FindPluginManagerOnScene()
    {
        return (PluginManager)FindObjectOfType(typeof(PluginManager));
    }
    #endregion

    /// <summary>
    /// Returns on the first marker found inside the upper-cased device model. For example, a model
    /// string containing "kfthwi" in any case matches "KFTHWI" and gives true.
    /// </summary>
    public static bool isKindleDevice()
    {
        string androidDeviceModel = SystemInfo.deviceModel;
        foreach (string kindle in kindleDeviceTypes)
        {
            string marker = kindle.ToUpper();
            // The model is upper-cased again on every pass through the loop; the result does not
            // change between passes.
            string model = androidDeviceModel.ToUpper();
            if (model.Contains(marker))
            {
                Logger.Log("DISCOVERED KINDLE: " + model);
                return true;
            }
        }
        // Logs the model on every call, not only under Logger.DEBUG, whichever way the check comes
        // out.
        Logger.Log("DISCOVERED NOT KINDLE: " + androidDeviceModel);
        return false;
    }


#endregion
}
#pragma warning restore 618
