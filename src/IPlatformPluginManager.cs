using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// All interfaces:
/// - IPopupWithImg
/// - IVideoAds
/// - ITouchesDisablingPossible
/// - IPopupWithIcon
/// - IProvider
/// </summary>
public interface IPlatformPluginManager
{
	/// <summary>
	/// There is set a list of application IDs which represent the apps installed on the current device.
	/// </summary>
	event AdActionStrings CheckAppsInstalledEvent;
	
	event AdAction DisableAllTouchesEvent;	// This event is invoked when any event in plugin disable user touches.
	event AdAction EnableAllTouchesEvent;	// This event is invoked when any event in plugin enable user touches.
	event AdAction EndOfAdEvent;			// This event is invoked when any events in plugin close the previous shown event.
	event AdAction AdFailEvent;				// This event is invoked when any events in plugin failed.
	
	// Leaderboards
	event AdActionDoubleString GetWorldRankWithLeaderboardKeyEvent; 	// string - rank of the user, string - key of the leaderboard
	event AdActionDoubleString GetBestRankWithLeaderboardEvent; 		// string - value of the score, string - key of the leaderboard
	event AdActionString GetWorldRankSucesfullEvent;		// This event is invoked when the player enters the name of a seleceted leaderboard and gets his world rank on this leaderboard successfully.
	event AdAction GetWorldRankFailEvent;					// This event is invoked when the player terminates entering the name of a chosen leaderboard or fails to get his world rank on this leaderboard.	
	event AdAction LoginInGCSuccessfullEvent;				// This event is invoked when the player logins in Google Play successfully.
	event AdAction LoginInGCFailEvent;						// This event is invoked when the player fails to login in Google Play.
	event AdAction LoggedOutGCEvent;						// This event is invoked when the player logs out in Google Play successfully.
	event AdActionString GetBestRankSuccessEvent;			// This event is invoked when the player gets the world rank of the current leaderboard successfully
	event AdAction GetBestRankFailEvent;					// This event is invoked when the player fails to get the world rank of the current leaderboard.
	
	// Cloud events
	/// <summary>
	/// You can use CheckCloudSuccessEvent in the following SDksaves inside the Cloud:
	/// FB
	/// PG
	/// </summary>
	event AdActionInt CheckCloudSuccessEvent;                       // This event is invoked when the player checked amount of saves in Cloud successfully
    event AdAction CheckCloudFailEvent;                             // This event is invoked when the player failed to check amount of saves in Cloud
    /// <summary>
	/// You can use LoadCloudSuccessEvent in the following SDk:
	/// FB
	/// </summary>
	event AdAction<byte[]> LoadCloudSuccessEvent;                   // This event is invoked when the player loaded choosed save file from Cloud successfully. It will be return a byte array of all saved data
    event AdAction LoadCloudFailEvent;                              // This event is invoked when the player failed to load any save from Cloud
    event AdAction SaveCloudSuccessEvent;                           // This event is invoked when the player saved any data in Cloud successfully
    event AdAction SaveCloudFailEvent;                              // This event is invoked when the player failed to save any data in Cloud
    event AdActionString SelectCloudSuccessEvent;                   // This event is invoked when the player selected any save from Cloud \string is a file name of selected save
    event AdAction SelectCloudFailEvent;                            // This event is invoked when the player failed to select any save from Cloud	
	
	// General events
	event AdAction BackFromBackgroundEvent;		// This event is invoked when the application will be enter to foreground again.
	event AdAction PluginManagerMakePauseEvent;	// This event is invoked when the application is not active.
	
	event AdAction PluginManagerIsReadyEvent;						// This event make stuff with Plugin Manager when it's ready to use.

	// InApps
	event AdActionString StoreFailToOpenEvent;				// This event is invoked when the device fails to connect to iTunesConnect.
	event AdActionString StoreIsOpenEvent;					// This event is invoked when the iTunesConnect was open successfully.
	event AdActionString StoreWasClosedEvent;				// This event is invoked when the player close the store windows in the application.
	event AdActionString PurchaseSucesfullEvent;			// This event is invoked when the player buys an InApp successfully.
	event AdActionString PurchaseFailEvent;					// This event is invoked when the player fails to buy an InApp.
	event AdAction RestoreInappsSuccessfullEvent;			// This event is invoked when the player restores all his previous InApps purchased.
	event AdAction RestoreInappsFailEvent;					// This event is invoked when the player fails to restore all his previous purchases.
	event AdAction InitInappsSuccessfullEvent;				// This event is invoked when all the inapps are initialised successfully.
	event AdAction InitInappsFailEvent;						// This event is invoked when any inappp from the array failed to be initialised.

	// The Popup Views
	event AdActionString PopupButtonClickEvent;					// This event is invokes when a button from the popup is clicked.
	event AdAction PopupCancelledEvent;							// This event is invoked when the popup is cancelled.
	event AdActionString PromptWithOneFieldFinishedEvent;		// This event is invoked when the prompt with a single field is finished.
	event AdActionDoubleString PromptWithTwoFieldFinishedEvent;	// This event is invoked when the prompt with two fields is finished.
	event AdAction PromptCancelledEvent;						// This event is invoked when the prompt is cancelled.
	
	// The Update Popup
	event AdAction UpdatePopupFinnishedEvent;					// This event is invoked when the player finishes the interaction with the update popup.


	// This is the VIDEOS section. It has integration with all Ad providers.
	event AdActionInt VideoWatchedWithSuccessEvent;							// This event is invoked when the player watches successfully a video.
	event AdAction FailWhileWathchingVideoEvent;							// This event is invoked when there is an error while watching a video.
	event AdAction VideoWatchingCaneceledEvent;								// This event is invoked when the player closes a video ad without watching it entirely.

	// This is the OFFER WALL section
	event AdAction FailWhileShowingOfferWallEvent;							// This event is invoked when the offer wall can't be showned
	event AdActionInt EarnPointsByOfferWallEvent;							// This event is invoked when the player earns a given number of points
	event AdAction<int, string> GetOfferWallPointsEvent;					// This event is invoked when the offer wall is complete charged and the offer wall points are received
	event AdActionInt GetAllOfferWallPointsEvent;							// This event is invoked when we get all points available to the user for this offer wall
	event AdAction FailToGetOfferWallPointsEvent;							// This event is invoked when the player cannot get all offer wall points
	
	//This is the NATIVE VIDEO
	event AdActionString ThumbnailReadyAtFilePathEvent;						// This event is invoked when thumbnail is ready at the given file path
	event AdAction ThumbnailLoadErrorEvent;									// This event is invoked when th thumbnail cannot be loaded
	event AdAction<Texture2D> ThumbnailLoadSuccessEvent;					// This event is invoked when the thumbnail is succesfuly loaded
	event AdAction StartRecordingVideoEvent;								// This event is invoked when th videorecording is started
	event AdAction StopRecordingVideoEvent;									// This event is invoked when the video recording is stoped
	event AdActionInt UploadVideoDidStartEvent;								// This event is invoked when the video upload started
	event AdAction<int, float> UploadVideoDidProgressEvent;					// This event is invoked when the video upload waiting the webserver response
	event AdActionInt UploadVideoDidCompleteEvent;							// This event is invoked when the video has finished upload
	event AdAction VideoManagerWasClosedEvent;								// This event is invoked when the video manager interface was hidden
		
	// Notifications
	event AdAction LaunchAfterNotificationEvent;				// This event is invoked when the player launches the app after selecting a notification.
	event AdAction LaunchAfterRemoteNotificationEvent;			// This event is invoked when the player launches the app after selecting a remote notification.
	event AdAction<IDictionary> LaunchAfterRemoteNotificationWithParamsEvent;	// Со параметри
	
	//Refresh config
	event AdAction RefreshConfigSuccessEvent;					// This event is invoked when the remote config refreshed successfully.
	event AdAction RefreshConfigFailEvent;						// This event is invoked when the remote config has not refreshed successfully.
	
	// Rate this app
	event AdAction RateThisAppSuccessEvent;						// This event is invoked when the rate this app is closed from the Thanks button
	event AdAction RateThisAppFailEvent;						// This event is invoked when the rate this app is closed e from Fail button
	event AdAction RateThisAppWasOpenEvent;						// This event is invoked when the rate this app populu is opened
	
	// Interactive icon
	event AdAction<int, int> InteractiveIconWasShowEvent;		// This event is invoked when the icon is completely showned on screen
	event AdAction<int, int> InteractiveIconWasHideEvent;		// This event is invoked when the icon is compeletely hided from the screen
		
	#region Facebook Integration
	event AdAction FacebookIsInitializedEvent;			// This event is invoked when the player initializes the FB successfully.

	event AdAction<PMFacebookInfo> FacebookLoginCompletedEvent;	// This event is invoked when the player logins in the FB app successfullly.

	
	/// <summary>
	/// This event returns an instance of FBResult, FBError, if user cancel the request, FBResult.Json== false
	/// </summary>
	event AdAction<FBResult> FacebookLoginCompletedWithResultEvent;	// This event is invoked when the player logins in the FB app successfullly. It returns extra  results.
	event AdAction FacebookLoginFailEvent;						// This event is invoked when the player fails to login in the FB app.
	event AdAction FacebookInviteCompletedEvent;				// This event is invoked when the player successfully invites friends through FB app.
	event AdAction FacebookInviteFailEvent;						// This event is invoked when the player fails to invite friends through FB app.
	event AdAction FacebookShareCompletedEvent;					// This event is invoked when the player successfully shares from FB app.
	event AdAction FacebookShareFailEvent;						// This event is invoked when the player failed to share from FB app.
	event AdAction FacebookAppRequestCompletedEvent;			// This event is invoked when the application request has succesfully finished
	event AdAction FacebookAppRequestFailEvent;					// This event is invoked when the application request has failed
	
	event AdActionString FacebookDeepLinkingEvent;				// This event is invoked when the player launches the app after following an https://developers.facebook.com/docs/ios/deep-linking for IOS or https://developers.facebook.com/docs/android/deep-linking for Android
	event AdAction LaunchAfterFBNotificationEvent;				// This event is invoked when the player launches the app after selecting a FB notification.

	#endregion //Facebook


	#region Push Notifications 
	// Push notification events
	event AdActionDoubleString RecivePushEvent;		// This event is invoked whenever the application receives a remote notification AND the app was working in background.
	event AdActionTripleString RecivePushWithParamsEvent;		// This event is invoked whenever the application receives a remote notification AND the app was working in background. It returns also the additionalData.
	#endregion //Push Notification


	#region CashPlay
	/// <summary>
	/// This event is invoked when the players starts a CashPlay game. The returned string represent the CashPlay sponsor
	/// </summary>
	event AdActionString CashPlayGameStartedEvent;
	event AdActionString CashPlayGameFinishedEvent;				// This event is invoked when the players finished a CashPlay game. The returned string represent the CashPlay sponsor
	event AdAction CashPlayCanceledEvent;						// This event is invoked when the player cancels a CashPlay game
	event AdAction CashPlayErrorEvent;							// This event is invoked when there is an error while trying to start a cashplay game.
	event AdAction CashPlayCancelAfterBackgroundEvent;			// This event is invoked when the player returned from background while still in cashplay.
	event AdActionString FailToGetRewardEvent;					// This event is invoked when the rewards are unclaimed. The returned string is formated as follows: "SKU" + " & " + "quantity". If the rewards cannot be obtained, the string is "NO_INTERNET_CONNECTION".
	event AdAction<string, int> GetRewardSuccessEvent;			// This event is invoked when the rewards are sucessfully claimed. The first parameter represents the rewardsCode, the second parameter the quantity
	#endregion //CashPlay
	
	
	/// <summary>
	/// The parameters set from the remote config.
	/// Each parameter is represented by the name a value, where value it's an instance of PMXmlValue
	/// </summary>
	Dictionary<string, PMXmlValue> RemoteParameters
	{
		// Read-only to callers; each entry maps a remote config parameter name to its PMXmlValue,
		// so lookups by name depend on the keys the config file supplies.
		get;
	}
	
	/// <summary>
	/// This is the list of PMPush pushes.
	/// </summary>
	List<PMPush> PMPushes
	{
		// Read-only list of PMPush entries; the list itself can still be changed through the
		// returned reference.
		get;
	}

	/// <summary>
	/// Read-only map of string names to string values, kept apart from RemoteParameters, which
	/// holds PMXmlValue entries.
	/// </summary>
	Dictionary<string, string> LocalParameters
	{
		get;
	}
	
	// Plugin Manager
	
	/// <summary>
	/// Is true if the plugin manager is initilized and the object is ready to use from start.
	/// </summary>
	bool IsPluginManagerReady
	{
		// Check this before calling other members, or subscribe to PluginManagerIsReadyEvent so
		// work starts once the manager is ready.
		get;
	}
	
	/// <summary>
	/// Call this method if you want to check if optimization for games is on or off
	/// </summary>
	bool IsOptimizationOn();
	
	/// <summary>
	/// Initialize the plugin manager.
	/// </summary>
	void Initialize();
	
	/// <summary>
	/// Is true if the plugin manager is initialized and ready to use or would you subscribe to an event.
	/// </summary>
	void IsInitialized();
	
	/// <param name="rateIsAppAvaileable">If true a Rate Popup will show if there is any possibility. If false a Rate Popup won't show for sure.</param>
	/// <summary>
	/// Show any advertisement banner depending on situation:
	/// 1) Show adBanner if adBanner capped by idle interval, started idle and has lode-ed Ad banner (both default banner and idle banner)
	/// 2) Show default Ad banner if pefore 1 check failed, has default Ad banner loaded and standard action capped
	/// 3) Show interstitial if everything before failed, interstitial is loaded and standard action capped
	/// 4) Show RateMyApp popup if rateIsAppAvaileable true and RateMyApp is cooled down
	/// 5) Show my games( games from cross promo ) adBanner if my games loaded and all other theings failed and standard action capped
	/// </param>
	void ShowAdIfPossible(bool rateIsAppAvaileable);

	/// <summary>
	/// Show interstitial 
	/// </summary>
	/// <param name="adVariant">Ad variant.</param>
	/// <param name="alwaysShow">If set to <c>true</c> always show.</param>
	void ShowAdWithVariant(string adVariant, bool alwaysShow);
	
	/// <summary>
	/// Cache interstitial by given variant
	/// </summary>
	void CacheAdWithVariant(string adVariant);
	
	/// <summary>
	/// Show cached interstitial by given variant
	/// </summary>
	void ShowCachedAdWithVariant(string adVariant);
	
	/// <summary>
	/// Show banner
	/// </summary>
	/// <param name="bannerPosition">Banner position.</param>
	void ShowBanner(BannerPosition bannerPosition);
	
	/// <summary>
	/// Show banner by provided variant
	/// </summary>
	/// <param name="bannerVariant">Banner variant.</param>
	void ShowBannerWithVariant(string bannerVariant, BannerPosition bannerPosition);
	
	/// <summary>
	/// Hide banner
	/// </summary>
	void HideBanner();
	
	/// <summary>
	/// The show crosspromo banner.
	/// </summary>
	/// <returns>
	/// True if nextad is Cross-promotion banner.
	/// false if nextad is any other type, like Admob.
	/// </returns>
	bool ShowInteractiveAd();
	
	/// <summary>
	/// Same as ShowInteractiveAd, but for the given variant, and it reports no bool result.
	/// </summary>
	void ShowInteractiveAdWithVariant(string variant);

	/// <summary>
	/// Pairs with the ShowInteractiveAd calls; InteractiveIconWasHideEvent reports when an icon has
	/// finished hiding.
	/// </summary>
	void HideInteractiveAd();

	/// <summary>
	/// Pairs with UnlockAllAds; ShowVideoForCoin can skip this block when its ignoreBlockAllAds
	/// flag is true.
	/// </summary>
	void BlockAllAds();

	void UnlockAllAds();

	
	/// <summary>
	/// Show leaderboard by provided leaderboard and time scope provided.
	/// </summary>
	/// <param name="leaderboardId">Leaderboard identifier.</param>
	/// <param name="timeScope">Time scope.</param>
	void ShowLeaderboard(string leaderboardId, LeaderboardTimeScope timeScope);
	
	/// <summary>
	/// Show all leaderboards
	/// </summary>
	/// <param name="timeScope">Time scope.</param>
	void ShowLeaderboards(LeaderboardTimeScope timeScope);
	
	/// <summary>
	/// Returns true if achievement is reached and false if not
	/// </summary>
	/// <param name="achievementId">Achievement id.</param>
	bool IsAchievementReached(string achievementId);
	
	/// <summary>
	/// Report the achievement to Game Center
	/// </summary>
	/// <param name="achievementId">Achievement identifier.</param>
	/// <param name="percent">Percent.</param>
	void ReportAchievement(string achievementId, float percent);
	
	/// <summary>
	/// Resets achievements on Game Center
	/// </summary>
	void ResetAchievements();
	
	/// <summary>
	/// Show all achievements
	/// </summary>
	void ShowAchievements();
	
	/// <summary>
	/// Reports the score to the given leaderboard
	/// </summary>
	/// <param name="score">Score.</param>
	/// <param name="leaderboardId">Leaderboard identifier.</param>
	void ReportScore(int score, string leaderboardId);
	
	/// <summary>
	/// Get the world rank of given user on the leaderboard requested.
	/// </summary>
	/// <param name="leaderboard">The Id of the Leaderboard</param>
	void GetWorldRank(string leaderboard);
	
	/// <summary>
	/// Get the score of the current user on the leaderboard requested.
	/// </summary>
	/// <param name="leaderboardId">Leaderboard identifier.</param>
	/// <param name="timeScope">Time scope.</param>
	void GetLeaderboardBestScore(string leaderboardId, LeaderboardTimeScope timeScope);
	
	/// <summary>
	/// Gets player name from game center
	/// </summary>
	/// <returns></returns>
	string GetGameCenterPlayerName();
	
	/// <summary>
	/// Log in to Game Center.
	/// </summary>
	void GameCenterLogIn();
	
	/// <summary>
	/// Log out from Game Center.
	/// </summary>
	void GameCenterLogOut();

	/// <summary>
	/// Sign-in state for the leaderboard service that the GameCenterLogIn and GameCenterLogOut
	/// calls above control.
	/// </summary>
	bool GameCenterIsSignedIn();

	
	/// <summary>
	/// Initialize all the inapps on the basis of keys array containing the inapp prices.
	/// </summary>
	/// <param name="keys">Keys.</param>
	void InitInapps(string[] keys);
	
	/// <summary>
	/// Buy the inapp represented by the key provided.
	/// </summary>
	/// <param name="key">Key.</param>

	void BuyInapp(string key);

	/// <summary>
	/// Buy inapp with consumable or non consumable property
	/// </summary>
	/// <param name="key">Key.</param>
	/// <param name="isConsumable">If set to <c>true</c> is consumable.</param>
	void BuyInapp(string key, bool isConsumable);

	/// <summary>
	/// Consumes inapp that is non consumable.
	/// </summary>
	/// <param name="key">Key.</param>
	void ConsumeInapp(string key);

	/// <summary>
	/// Determines if inapp is bought by real money or not
	/// </summary>
	/// <returns><c>true</c> if real money; otherwise, <c>false</c>.</returns>
	/// <param name="key">Key.</param>
	bool InappBoughtForRealMoney(string key);
	
	/// <summary>
	/// Determines if inapp is locked.
	/// </summary>
	/// <returns><c>true</c> if is lockedz; otherwise, <c>false</c>.</returns>
	/// <param name="key">Key.</param>
	bool IsInappLock(string key);
	
	/// <summary>
	/// Return true(purchased) or false(not purchased) to represent the inapp state of the inapp corresponding to the key provided.
	/// </summary>
	/// <returns>
	/// 	<c>true</c> if the inapp is bought; otherwise, <c>false</c>.
	/// </returns>
	/// <param name='key'>
	/// Key.
	/// </param>
	bool IsInappBought(string key);
	
	
	/// <summary>
	/// Restores all the previous usercahses.
	/// </summary>
	void RestoreInapps();
	
	/// <summary>
	/// Opens AppStore with app for a given appId
	/// </summary>
	/// <param name="appId"> Id of the user an app for which we want to open app store</param>
	void DisplayAppInStore(string appId);
	
	/// <summary>
	/// Opens app store , displays app with specified appId and shows promo banner
	/// </summary>
	/// <param name="appId". Id of the user an app for which we want to open app store</param>
	/// <param name="banner">promo banner</param>
	void DisplayAppInStore(string appId, string banner);
	
	/// <summary>
	/// Show a list of popular games made by the developer inside the game through the PMSaver plugin.
	/// </summary>
	void ShowMoreGames();
		
	/// <summary>
	/// Show popup by title, message, and the array
	/// of buttons. 
	/// </summary>
	/// <param name='title'>
	/// Title.
	/// </param>
	/// <param name='message'>
	/// Message.
	/// </param>
	/// <param name='buttons'>
	/// Buttons.
	/// </param>
	void ShowPopup(string title, string message, string[] buttons);
	
	/// <summary>
	/// Shows the prompt by title, message, an arrayt of placeholders and the flag for boolean which is setting the autocomplete for that prompt.
	/// </summary>
	/// <param name='title'>
	/// Title.
	/// </param>
	/// <param name='message'>
	/// Message.
	/// </param>
	/// <param name='placeHolders'>
	/// Place holders.
	/// </param>
	/// <param name='autocomplete'>
	/// Autocomplete flag.
	/// </param>
	void ShowPrompt(string title, string message, string[] placeHolders, bool autocomplete);
	
	/// <summary>
	/// Shows the "Update Popup" which is predefined with a message, a title and a URL to App Store for the user and the most popular developer games if he decides to update existing game.
	/// </summary>
	void ShowUpdatePopup();
	
	bool ShowMailComposer(string toAddress, string subject, string text, bool isHTML);								// Method to open mail client.
	bool ShowMailComposer(string toAddress, string subject, string text, string imageUrl);							// Method to open mail client.
	bool ShowMailComposerWithAttachment(string filePathToAttachment, string attachmentMimeType, string attachmentFilename, string toAddress, string subject, string body, bool isHTML);			// Method to open mail client with attachment.
	
	bool ShowSMSComposer(string body);																				// Method to open SMS client without recepients.
	bool ShowSMSComposer(string[] recipients, string body);															// Method to open SMS client with recepients.
	
	/// <summary>
	/// Is the iPhone capable to send SMS.
	/// </summary>
	bool IsSMSAvaileable();																							// Check the device if it is capable to send SMS.
	
	/// <summary>
	/// Is the iPhone capable to send email
	/// </summary>
	bool IsEmailAvaileable();																						// Check the device is capable to send email
	
	/// <summary>
	/// Get the price of the inapp represented by key.
	/// </summary>
	/// <returns>
	/// The inapp price.
	/// </returns>
	/// <param name='key'>
	/// Key.
	/// </param>
	/// <param name='getFormattedPrice'>
	/// Get formatted price.
	/// </param>
	/// <param name='priceSymbol'>
	/// Get the price symbol in inaap represented by the key.
	/// </param>
	string GetInappPrice(string key,  bool getFormattedPrice, out string priceSymbol);
	
	/// <summary>
	/// Get the price of the inapp represented by key (without special characters).
	/// </summary>
	/// <param name='key'>
	/// Key.
	/// </param>
	string GetInappPriceWithoutSpecialCharacters(string key);

	/// <summary>
	/// Gets link to app
	/// </summary>
	/// <returns></returns>
	string GetAppLink();
	
	/// <summary>
	/// Shows the valvitix status prompt.
	/// </summary>
	/// <param name='now'>
	/// Now.
	/// </param>
	bool ShowValvitixPrompt(bool now);

	/// <summary>
	/// Shows the valvitix status prompt.
	/// </summary>
	/// <param name='now'>
	/// Now
	/// </param>
	/// <param name='variant'>
	/// Variant.
	/// </param>
	bool ShowValvitixPrompt(string variant, bool now);
	
	// REMOTE CONFIG
	
	/// <summary>
	/// Refreshs the configuration and update the remote parameters with the ones from the same file.
	/// </summary>
	void RefreshConfig();
	
	/// <summary>
	/// Refreshs the configuration and update the remote parameters with the ones from the same file from the provided url.
	/// </summary>
	void RefreshConfig(string configUrl);
	
	/// <summary>
	/// Return true if the game is in review and false it's not.
	/// </summary>
	bool IsInReview();

	// IAP
	void UnlockInapp(string key);
	/// <summary>
	/// Pairs with UnlockInapp for the same key.
	/// </summary>
	void DisableInappUnlocking(string key);

	// RECORDING, VIDEO SHARING AND VIDEO MANAGER

	void ShowVideoManager();														// This method show video manager interface
	
	void StartRecordingVideo();														// This method start video recording
	
	void StopRecordingVideo();														// This method stop video recording
	
	void PlayLastRecordingVideo();													// This method start video play back

	void TakeThumbnail();															// This method take screenshot at current frame

	void LoadThumbnailFromFile(string fileName);									// This method load thumbnail from file

	void VideoSharingModal();														// This method mange video sharing to the web server


	void PauseRecordingVideo();														// This method pause video recording (available after iOS 7.x) 
	
	void ResumeRecordingVideo();													// This method resume video recording (available after iOS 7.x)

	bool IsRecordingVideoPaused();													// This method returns TRUE if the video recording is paused

	bool IsDuringRecordingVideo();													// This method returns TRUE if "1" if the device is during recording the animation

	/// <summary>
	/// Each metadata key is one VideoManagerMetadata value, which are level, level_name and score;
	/// the value is always passed as a string.
	/// </summary>
	void SetVideoManagerMetadata(VideoManagerMetadata metadataKey, string metadataValue);

	bool IsRecordingSupported();													// This method checks if the platform and device support recording and video manager

	bool IsVideoManagerSupported();													// This method checks if the platform and device support video manager
	
	void SetDisableCoreDevicesForVideoRecording(bool disabled);						// This method prohibits recording video on CORE Devices

	void SetLowMemoryDeviceForVideoRecording(bool state);							// This method enables video recording for low memory devices (currently there is a limitation to 64MB)

	//Apps installed

	//This method take a list of appSchema names(fox example "com.google." + appId) and check if any application is installed. If so, it return the app on CheckAppsInstalledEvent event.
	void CheckThatAppsAreInstalled(string[] appIds);
	
	//This method takes an appSchema name("com.google." + appId) and checks if the current application is installed on the device.
	bool AppIsInstalled(string appId);

	// VIDEOS
	bool IsAnyVideoAdAvaileable(string variant);
	/// <summary>
	/// Completion arrives through VideoWatchedWithSuccessEvent, FailWhileWathchingVideoEvent or
	/// VideoWatchingCaneceledEvent; call IsAnyVideoAdAvaileable with the same variant first.
	/// </summary>
	void ShowVideoForCoin(string variant, bool ignoreBlockAllAds);

	// Offer Wall
	void ShowOfferWall(string variant);
	
	/// <summary>
	// Takes the offer wall points in normal priority from all the providers
	/// </summary>
	/// <param name='variant'>
	/// Variant.
	/// </param>
	void GetOfferWallPoints(string variant);

	// Plugin Manager settings
	void LogEvent(string eventName, Dictionary<string, string> parameters);										// Log event with a coresponding name
	
	/// <summary>
	/// Determines whether this instance is open GL2 enabled.
	/// </summary>
	/// <returns>
	/// <c>true</c> if this instance is open GL2 enabled; otherwise, <c>false</c>.
	/// </returns>
	bool IsOpenGL2Enabled();
	
	PMDeviceType GetDeviceType();													// This method returns a specific device name
	
	/// <summary>
	/// Gets the type of the device string.
	/// </summary>
	/// <returns>
	/// The device type string.
	/// </returns>
	string GetDeviceTypeString();
	
	/// <summary>
	/// Registers the interactive icon place.
	/// </summary>
	/// <param name='x'>
	/// X.
	/// </param>
	/// <param name='y'>
	/// Y.
	/// </param>
	void RegisterInteractiveIconPlace(int x, int y, int iconSize);
	
	/// <summary>
	/// Unregisters the interactive icon place.
	/// </summary>
	/// <param name='x'>
	/// X.
	/// </param>
	/// <param name='y'>
	/// Y.
	/// </param>
	/// <param name='timeToHide'>
	/// Time to hide.
	/// </param>
	void UnregisterInteractiveIconPlace(int x, int y, float timeToHide);
	
	/// <summary>
	/// Unregisters the all interactive icon places.
	/// </summary>
	/// <param name='timeToHide'>
	/// Time to hide.
	/// </param>
	void UnregisterAllInteractiveIconPlaces(float timeToHide);
	
	// Rate This app
	bool CanShowRateThisApp();
	void ShowRateThisApp();
	void CloseRateThisApp();
	
	// Check functionality if enabled in review (added because Microsoft technology)
	bool IsFunctionalityEnableInReview(PMFunctionality functionality);
	
	/*
		In order to disable the following features, added iOS only feature
		which is featuring bool array:
	*/
	bool IsFunctionalityEnable(PMFunctionality functionality);
	
	// SHARING
	
	/// <summary>
	/// Opens the share panel with the any items you like (string - for sharing a text, Texture2D - for sharing as jpeg, Mp3File - for sharing as mp3).
	/// </summary>
	/// <param name='items'>
	/// Items.
	/// </param>
	void OpenSharePanel(string[] items);
	
	/// <summary>
	/// Opens the share panel with specific share message, texture and mail title.
	/// </summary>
	/// <param name='shareMsg'>
	/// Share message.
	/// </param>
	/// <param name='tex'>
	/// Texture.
	/// </param>
	/// <param name='mailTitle'>
	/// Mail title.
	/// </param>
	void OpenSharePanel(string shareMsg, Texture2D tex, string mailTitle);	// Standard Unity integration of Social sharing for both iOS and Android. In order this function to work you must have applied changed on AndroidManifest.xml file in Android Studio.
	
	/// <summary>
	/// Opens the share panel with sharing items and mail title.
	/// </summary>
	/// <param name='items'>
	/// Items.
	/// </param>
	/// <param name='mailTitle'>
	/// Mail title.
	/// </param>
	void OpenSharePanel(string[] items, string mailTitle);
	
	/// <summary>
	/// Opens the share panel with sharing item and position
	/// </summary>
	/// <param name='items'>
	/// Items.
	/// </param>
	/// <param name='position'>
	/// Position.
	/// </param>
	void OpenSharePanel(string[] items, Vector2 position);					// This method should be used for iPad. It has a position. position = Vector 2 (x,y) presents a point on the screen where to open the share sheet. Note that this method is bugged and won't open the share panel at the exact position you want to 
	
	/// <summary>
	/// Opens the share panel with the items you like, a mailTitle and the position where you want the share panel to open.
	/// </summary>
	/// <param name='items'>
	/// Items.
	/// </param>
	/// <param name='mailTitle'>
	/// Mail title.
	/// </param>
	/// <param name='position'>
	/// Position.
	/// </param>
	void OpenSharePanel(string[] items, string mailTitle, Vector2 position);
	
	/// <summary>
	/// Changes the notification text.
	/// </summary>
	/// <param name='text'>
	/// Text.
	/// </param>
	void ChangeNotificationText(string text);
	
	/// <summary>
	/// Logins to FB without redirectiing to the Safari.
	/// </summary>
	void FacebookLogin();

	/// <summary>
	/// Invites the facebook user with a specific subject, inviteMessage and inviteLink.
	/// </summary>
	/// <param name='subject'>
	/// Subject.
	/// </param>
	/// <param name='inviteMessage'>
	/// Invite message.
	/// </param>
	/// <param name='inviteLink'>
	/// Invite link.
	/// </param>
	void FacebookInvite(string subject, string inviteMessage, string inviteLink);
	
	/// <summary>
	/// Invites the facebook user with a specific subject, inviteMessage and inviteLink, adn a certain users to which we want to send an invite.
	/// </summary>
	/// <param name='subject'>
	/// Subject.
	/// </param>
	/// <param name='inviteMessage'>
	/// Invite message.
	/// </param>
	/// <param name='inviteLink'>
	/// Invite link.
	/// </param>
	/// <param name='toFBUsers'>
	/// To FB users.
	/// </param>
	void FacebookInvite(string subject, string inviteMessage, string inviteLink, List<string> toFBUsers);
	
	/// <summary>
	/// Share text on the user wall, with image, link and title.
	/// </summary>
	/// <param name='subject'>
	/// Subject.
	/// </param>
	/// <param name='link'>
	/// Link.
	/// </param>
	/// <param name='picture'>
	/// Picture.
	/// </param>
	/// <param name='shareMessage'>
	/// Share message.
	/// </param>
	void FacebookShare(string subject, string link, string picture, string shareMessage);
	
	/// <summary>
	/// Shares the text and the link for MacOS platforms
	/// </summary>
	/// <param name='shareMessage'>
	/// Share message.
	/// </param>
	/// <param name='shareLink'>
	/// Share link.
	/// </param>
	void FacebookShareForMacOS(string shareMessage, string shareLink);
	
	/// <summary>
	/// Shares the specified data on Facebook for MacOS platforms.
	/// </summary>
	/// <param name='subject'>
	/// Subject.
	/// </param>
	/// <param name='link'>
	/// Link.
	/// </param>
	/// <param name='picture'>
	/// Picture.
	/// </param>
	/// <param name='shareMessage'>
	/// Share message.
	/// </param>
	/// <param name='redirectUrl'>
	/// Redirect URL.
	/// </param>
	void FacebookShareForMacOS(string subject, string link, string picture, string shareMessage, string redirectUrl);
	
	/// <summary>
	/// Logout from the FB app.
	/// </summary>
	void FacebookLogout();													// Logout from the FB app.
	
	/// <summary>
	/// Submit a graph request for a certain path, position of HTTP method, parameters and completion block.
	/// </summary>
	/// <param name='path'>
	/// Path.
	/// </param>
	/// <param name='httpMethod'>
	/// Http method.
	/// </param>
	/// <param name='parameters'>
	/// Parameters.
	/// </param>
	/// <param name='completionHandler'>
	/// Completion handler.
	/// </param>
	void FacebookGraphRequest(string path, HTTPMethod httpMethod, Dictionary<string, object> parameters, Action<string, object> completionHandler);
	
	/// <summary>
	/// Submit a graph request for a certain path, position of HTTP method and completion block.
	/// </summary>
	/// <param name='path'>
	/// Path.
	/// </param>
	/// <param name='httpMethod'>
	/// Http method.
	/// </param>
	/// <param name='completionHandler'>
	/// Completion handler.
	/// </param>
	void FacebookGraphRequest(string path, HTTPMethod httpMethod, Action<string, object> completionHandler);
	
	/// <summary>
	/// Submit a graph request for a certain path and completion block.
	/// </summary>
	/// <param name='path'>
	/// Path.
	/// </param>
	/// <param name='completionHandler'>
	/// Completion handler.
	/// </param>
	void FacebookGraphRequest(string path, Action<string, object> completionHandler);
	
	/// <summary>
	/// Submit an app request with message, type of users to where we want to send the app message, title, maximum recipients and completion block with the callback to the true or false.
	/// </summary>
	/// <param name='message'>
	/// Message.
	/// </param>
	/// <param name='to'>
	/// To.
	/// </param>
	/// <param name='data'>
	/// Data.
	/// </param>
	/// <param name='title'>
	/// Title.
	/// </param>
	/// <param name='excludeIds'>
	/// Exclude identifiers.
	/// </param>
	/// <param name='maxRecipents'>
	/// Max recipents.
	/// </param>
	/// <param name='completionHandler'>
	/// Completion handler.
	/// </param>
	void FacebookAppRequest(string message, string[] to, string data, string title, string[] excludeIds, int maxRecipents, Action<string, object> completionHandler);	// Return the status of outcome from the Facebook App Request. If friends aren't yet using the app, he blocks the app or he deletes the request, the action will return false.
	
	/// <summary>
	/// Returns the current user Id.
	/// </summary>
	/// <returns>
	/// The user identifier.
	/// </returns>
	string FacebookUserId();												// Returns the current user id
	
	/// <summary>
	/// Returns the access token given on the login.
	/// </summary>
	/// <returns>
	/// The access token.
	/// </returns>
	string FacebookAccessToken();												// Returns the current access token.
	
	/// <summary>
	/// Determines whether this instance is FB logged in.
	/// </summary>
	/// <returns>
	/// <c>true</c> if this instance is FB logged in; otherwise, <c>false</c>.
	/// </returns>
	bool IsFacebookLoggedIn();

	/// <summary>
	/// Determines whether this instance is FB initialized.
	/// </summary>
	/// <returns>
	/// <c>true</c> if this instance is FB initialized; otherwise, <c>false</c>.
	/// </returns>
	bool IsFacebookInitialized();
	
	// TWEETING
	/// <summary>
	/// Determines whether this instance can user tweet.
	/// </summary>
	/// <returns>
	/// <c>true</c> if this instance can user tweet; otherwise, <c>false</c>.
	/// </returns>
	bool CanUserTweet();
	
	/// <summary>
	/// Tweets the specific status.
	/// </summary>
	/// <param name='status'>
	/// Status.
	/// </param>
	void Tweet(string status);
	
	/// <summary>
	/// Tweets the specific status and path to the image you want share.
	/// </summary>
	/// <param name='status'>
	/// Status.
	/// </param>
	/// <param name='pathToImage'>
	/// Path to image.
	/// </param>
	void Tweet(string status, string pathToImage);
	
	/// <summary>
	/// Tweets the specific status the path to the image you want to share and a url link.
	/// </summary>
	/// <param name='status'>
	/// Status.
	/// </param>
	/// <param name='pathToImage'>
	/// Path to image.
	/// </param>
	/// <param name='link'>
	/// Link.
	/// </param>
	void Tweet(string status, string pathToImage, string link);
	
	/// <summary>
	/// Tweets the with URL graphic.
	/// </summary>
	/// <param name='status'>
	/// Status.
	/// </param>
	/// <param name='url'>
	/// URL.
	/// </param>
	/// <param name='link'>
	/// Link.
	/// </param>
	void TweetWithUrlGraphic(string status, string url, string link);
	
	/// <summary>
	/// Copies to clipboard.
	/// </summary>
	/// <param name='clipboard'>
	/// Clipboard.
	/// </param>
	void CopyToClipboard(string clipboard);
	
	/// <summary>
	/// Pastes from clipboard.
	/// </summary>
	/// <returns>
	/// The from clipboard.
	/// </returns>
	string PasteFromClipboard();
	
	

    /// <summary>
    /// Sets the push notification alert.
    /// </summary>
    /// <param name='enable'>
    /// If set to <c>true</c> enable push notification alert.
    /// </param>
    void SetPushNotificationAlert(bool enable);						// If the game started a local notification and it's in background the plugin manager will cancel all notifications while the game will re-enter foreground. In order to re-schedule local notifications back you have to call SetPushNotificationAlert(true). Vise-versa you can disable anytime your push notifications by the same method(false).

	
	/// <summary>
	/// Starts the CashPlay game. Important: Call this method within OnControllerColliderHit(ControllerColliderHit) for the point on the screen where you want to display the CashPlay icon
	/// </summary>
	void CashPlayStartGame();
	
	/// <summary>
	/// Method to call to report the game score.
	/// </summary>
	void CashPlayReportGame(int score);
	
	/// <summary>
	/// Forfeits the game.
	/// </summary>
	void CashPlayForfeitGame();
	
	/// <summary>
	/// Determines whether this instance is a cashplay game in progress.
	/// </summary>
	/// <returns>
	/// <c>true</c> if this instance is a cash play game in progress; otherwise, <c>false</c>.
	/// </returns>
	bool CashPlayIsGameInProgress();
	
	/// <summary>
	/// Sets the enable pausing while in a CashPlay game.
	/// </summary>
	/// <param name='enable'>
	/// If set to <c>true</c> enable.
	/// </param>
	void CashPlaySetEnablePause(bool enable);
	
	/// <summary>
	/// Check this before SendWhatsAppMessage.
	/// </summary>
	bool IsWhatsAppAvailable();		// Method that returns a boolean if the device has WhatsApp app installed or not.

	void SendWhatsAppMessage(string message);

	/** SAVES METHODS */

	void CheckCloudSaves();							// This method checks a number of saves inside the Cloud
	/// <summary>
	/// The chosen save comes back through SelectCloudSuccessEvent as a file name, which can then be
	/// passed to LoadGameData.
	/// </summary>
	void ShowSelectUI();							// This method shows the select pop-up to start loading process
	/// <summary>
	/// The result is reported through SaveCloudSuccessEvent or SaveCloudFailEvent.
	/// </summary>
	void SaveGame(string fileName, byte[] data);				// This method saves a game to cloud
	void SaveGame(string fileName, byte[] data, byte[] texture); // This method saves a game to cloud with a screenshot which is represent this save
	/// <summary>
	/// The loaded bytes arrive through LoadCloudSuccessEvent; a failure raises LoadCloudFailEvent.
	/// </summary>
	void LoadGameData(string fileName);							// This method loads a game from cloud by fileName

	/** SAVES METHODS */

	void IsInGameplay(bool inGameplay);

	/// <summary>
	/// This method blocks banners, interstitials and interactive icons for 24 hours after users buy any inapp product
	/// </summary>
	void BlockAdsAfterBuyingInapp();
	
	//Schedule Daily Bonus Notification
	void ScheduleNotificationForDailyBonus(string message, DateTime fireDate, PMCalendarUnit repeatInterval);
	
	//Clear Daily Bonus Notification
	void ClearNotificationForDailyBonus();

	//Get Reward for code
	void GetRewardForCode();

	//amazon
	/// <summary>
	/// Returns total number of icons
	/// </summary>
	/// <returns>The availeable icons count.</returns>
	int GetAvaileableIconsCount();
}
