/*
 * Covers the device and online services that PluginManager hands to its Android backend. Each call
 * shows up as a call on the backend's Java class, and each answer sent back by method name becomes
 * one of PluginManager's events or callbacks. An answer with several values joins them with "|",
 * and the kit splits it into separate arguments. Queries such as sign-in or achievement state also
 * go to the Java side and read as false or an empty string in these tests. Calls builds the
 * expected call texts, so each test lists only method names and arguments.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

/// <summary>
/// The services of the Android device and outside: calls reach the backend's Java class, answers come
/// back as the events.
/// </summary>
public class KitServicesTests : PluginManagerTest
{
	/// <summary>
	/// Prefixes each method text with the backend's class name, so "tweet(hi,,)" becomes
	/// "AndroidPluginManager.tweet(hi,,)".
	/// </summary>
	private static string[] Calls(params string[] methods)
	{
		return Array.ConvertAll(methods, m => "AndroidPluginManager." + m);
	}

	[Fact]
	public void GameServices()
	{
		Listen("LoginInGCSuccessfullEvent", "LoginInGCFailEvent", "GetWorldRankSucesfullEvent", "GetWorldRankWithLeaderboardKeyEvent", "GetWorldRankFailEvent",
			"GetBestRankSuccessEvent", "GetBestRankWithLeaderboardEvent", "GetBestRankFailEvent");
		Start();
		// Sign-in and sign-out are called on the instance; the other services go through static
		// methods.
		PluginManager.Instance.GameCenterLogIn();
		// A leaderboard shown without a time scope is sent with "all".
		PluginManager.ShowLeaderboard("lb");
		PluginManager.ShowLeaderboards(LeaderboardTimeScope.week);
		PluginManager.ReportScore(10, "lb");
		PluginManager.GetWorldRank("lb");
		PluginManager.GetLeaderboardBestScore("lb", LeaderboardTimeScope.today);
		// The achievement percent 50f is sent as "50".
		PluginManager.ReportAchievement("ach", 50f);
		Assert.False(PluginManager.IsAchievementReached("ach") || PluginManager.GameCenterIsSignedIn());
		Assert.Equal("", PluginManager.GetGameCenterPlayerName());
		PluginManager.ShowAchievements();
		PluginManager.ResetAchievements();
		PluginManager.Instance.GameCenterLogOut();
		Assert.Equal(Calls("gameCenterLogIn()", "showLeaderboard(lb,all)", "showLeaderboards(week)", "reportScore(10,lb)", "getWorldRank(lb)",
			"getLeaderboardBestScore(lb,today)", "reportAchievement(ach,50)", "isAchievementReached(ach)", "gameCenterIsSignedIn()", "getGameCenterPlayerName()",
			"showAchievements()", "resetAchievements()", "gameCenterLogOut()"), TakeCalls());

		// Each answer's values are given as one text. "7|lb" arrives as two arguments, the world
		// rank and the leaderboard key.
		Answer("OnLoginInGCSuccessfull");
		Answer("OnLoginInGCFail");
		Answer("OnGetWorldRankSucesfull", "7");
		Answer("OnGetWorldRankWithLeaderboardKey", "7|lb");
		Answer("OnGetWorldRankFail");
		Answer("OnGetBestRankSuccess", "120");
		Answer("OnGetBestRankWithLeaderboard", "120|lb");
		Answer("OnGetBestRankFail");
		Assert.Equal(new[] { "LoginInGCSuccessfullEvent()", "LoginInGCFailEvent()", "GetWorldRankSucesfullEvent(7)", "GetWorldRankWithLeaderboardKeyEvent(7,lb)",
			"GetWorldRankFailEvent()", "GetBestRankSuccessEvent(120)", "GetBestRankWithLeaderboardEvent(120,lb)", "GetBestRankFailEvent()" }, Heard);
	}

	[Fact]
	public void CloudSaves()
	{
		Listen("CheckCloudSuccessEvent", "CheckCloudFailEvent", "SelectCloudSuccessEvent", "SelectCloudFailEvent", "SaveCloudSuccessEvent", "SaveCloudFailEvent",
			"LoadCloudSuccessEvent", "LoadCloudFailEvent");
		Start();
		PluginManager.CheckCloudSaves();
		PluginManager.ShowSelectUI();
		PluginManager.SaveGame("slot1", Encoding.UTF8.GetBytes("data"));
		// Game data is sent as Base64 text, so the UTF-8 bytes of "data" go as "ZGF0YQ==" and the
		// one-byte screenshot goes as "AQ==". Passing a screenshot switches the call to
		// saveGameWithScreenshot.
		PluginManager.SaveGame("slot1", Encoding.UTF8.GetBytes("data"), new byte[] { 1 });
		PluginManager.LoadGameData("slot1");
		Assert.Equal(Calls("checkCloudSaves()", "showSelectUI()", "saveGame(slot1,ZGF0YQ==)", "saveGameWithScreenshot(slot1,ZGF0YQ==,AQ==)", "loadGameData(slot1)"), TakeCalls());

		// Each entry holds an answer name and its value separated by "|". Answers that carry
		// nothing get an empty value.
		foreach (string answer in new[] { "OnCheckCloudSuccess|3", "OnCheckCloudFail|", "OnSelectCloudSuccess|slot1", "OnSelectCloudFail|", "OnSaveCloudSuccess|",
			"OnSaveCloudFail|", "OnLoadCloudSuccess|ZGF0YQ==", "OnLoadCloudFail|" })
		{
			Answer(answer.Split('|')[0], answer.Split('|')[1]);
		}
		// The load answer's Base64 text is decoded back into bytes, which the event shows as the
		// text "data".
		Assert.Equal(new[] { "CheckCloudSuccessEvent(3)", "CheckCloudFailEvent()", "SelectCloudSuccessEvent(slot1)", "SelectCloudFailEvent()", "SaveCloudSuccessEvent()",
			"SaveCloudFailEvent()", "LoadCloudSuccessEvent(bytes data)", "LoadCloudFailEvent()" }, Heard);
	}

	[Fact]
	public void Facebook()
	{
		Start();
		// Listening starts after Start here, which is enough because no event is expected before
		// the first Answer.
		Listen("FacebookIsInitializedEvent", "FacebookLoginCompletedEvent", "FacebookLoginCompletedWithResultEvent", "FacebookLoginFailEvent", "FacebookInviteCompletedEvent",
			"FacebookShareFailEvent", "FacebookAppRequestCompletedEvent", "FacebookDeepLinkingEvent", "LaunchAfterFBNotificationEvent");
		List<string> handled = new List<string>();
		PluginManager.FacebookLogin();
		PluginManager.FacebookInvite("Join", "Play with me", "http://link", new List<string> { "u1" });
		PluginManager.FacebookShare("Score", "http://link", "pic", "I scored 10");
		// The macOS share is sent as an ordinary share with an empty title and picture and the
		// text last.
		PluginManager.FacebookShareForMacOS("Hi", "http://link");
		// A graph request with no method given is sent as GET with no parameters; a parameter
		// dictionary is sent as key=value.
		PluginManager.FacebookGraphRequest("me", (path, result) => handled.Add(path + ":" + result));
		PluginManager.FacebookGraphRequest("me/friends", HTTPMethod.POST, new Dictionary<string, object> { { "limit", 5 } }, (path, result) => handled.Add(path + ":" + result));
		PluginManager.FacebookAppRequest("Help me", new[] { "u1" }, "d", "Lives", new string[0], 3, (text, ok) => handled.Add(text + ":" + ok));
		Assert.Equal("", PluginManager.FacebookUserId() + PluginManager.FacebookAccessToken());
		Assert.False(PluginManager.IsFacebookLoggedIn() || PluginManager.IsFacebookInitialized());
		PluginManager.FacebookLogout();
		Assert.Equal(Calls("facebookLogin()", "facebookInvite(Join,Play with me,http://link,[u1])", "facebookShare(Score,http://link,pic,I scored 10)",
			"facebookShare(,http://link,,Hi)", "facebookGraphRequest(me,GET,)", "facebookGraphRequest(me/friends,POST,limit=5)",
			"facebookAppRequest(Help me,[u1],d,Lives,[],3)", "facebookUserId()", "facebookAccessToken()", "isFacebookLoggedIn()", "isFacebookInitialized()",
			"facebookLogout()"), TakeCalls());

		Answer("OnFacebookIsInitialized");
		Answer("OnFacebookLoginCompleted", "42|Ann");
		Answer("OnFacebookLoginCompletedWithResult", "{}|denied");
		Answer("OnFacebookLoginFail");
		Answer("OnFacebookInviteCompleted");
		Answer("OnFacebookShareFail");
		// Graph answers reach the callbacks in the order the requests were made: the first goes to
		// "me", the second to "me/friends".
		Answer("OnFacebookGraphRequestCompleted", "{\"id\":42}");
		Answer("OnFacebookGraphRequestCompleted", "[]");
		// The app-request answer goes to its callback with the request id and True, and it also
		// raises FacebookAppRequestCompletedEvent with no arguments.
		Answer("OnFacebookAppRequestCompleted", "req1");
		// The deep-link text is also kept in FacebookDeepLingingMessage so it can be read later.
		Answer("OnFacebookDeepLinking", "level=3");
		Answer("OnLaunchAfterFBNotification");
		Assert.Equal(new[] { "me:{\"id\":42}", "me/friends:[]", "req1:True" }, handled);
		Assert.Equal("level=3", PluginManager.FacebookDeepLingingMessage);
		Assert.Equal(new[] { "FacebookIsInitializedEvent()", "FacebookLoginCompletedEvent(42 Ann)", "FacebookLoginCompletedWithResultEvent({} denied)",
			"FacebookLoginFailEvent()", "FacebookInviteCompletedEvent()", "FacebookShareFailEvent()", "FacebookAppRequestCompletedEvent()",
			"FacebookDeepLinkingEvent(level=3)", "LaunchAfterFBNotificationEvent()" }, Heard);
	}

	[Fact]
	public void DeviceAndSocial()
	{
		Listen("CheckAppsInstalledEvent");
		// Starting with a model name sets the device model. This model is reported back as text
		// but maps to PMDeviceType.Unknown.
		Start("GT-I9300");
		// The clipboard and device-type reads make no Java call, since the call list starts with
		// isOpenGL2Enabled.
		PluginManager.CopyToClipboard("code 123");
		Assert.Equal("code 123", PluginManager.PasteFromClipboard());
		Assert.Equal("GT-I9300", PluginManager.GetDeviceTypeString());
		Assert.Equal(PMDeviceType.Unknown, PluginManager.GetDeviceType());
		Assert.False(PluginManager.IsOpenGL2Enabled() || PluginManager.CanUserTweet() || PluginManager.IsWhatsAppAvailable() || PluginManager.AppIsInstalled("com.x"));
		PluginManager.Tweet("hi");
		// A plain Tweet sends its url and graphic as empty values.
		PluginManager.TweetWithUrlGraphic("hi", "http://pic", "http://link");
		PluginManager.SendWhatsAppMessage("hi");
		PluginManager.ShowMailComposer("a@b.c", "Subject", "Body", false);
		PluginManager.ShowSMSComposer(new[] { "123" }, "hi");
		// Event parameters are sent as key=value.
		PluginManager.LogEvent("level_end", new Dictionary<string, string> { { "level", "3" } });
		PluginManager.CheckThatAppsAreInstalled(new[] { "com.a", "com.b" });
		// The answer lists the installed package names; here only com.b of the two asked about.
		Answer("OnCheckAppsInstalled", "com.b");
		Assert.Equal(Calls("isOpenGL2Enabled()", "canUserTweet()", "isWhatsAppAvailable()", "appIsInstalled(com.x)", "tweet(hi,,)", "tweetWithUrlGraphic(hi,http://pic,http://link)",
			"sendWhatsAppMessage(hi)", "showMailComposer(a@b.c,Subject,Body,False)", "showSMSComposer([123],hi)", "logEvent(level_end,level=3)",
			"checkThatAppsAreInstalled([com.a,com.b])"), TakeCalls());
		Assert.Equal(new[] { "CheckAppsInstalledEvent([com.b])" }, Heard);
	}

	[Fact]
	public void VideoForCoinAndOfferWallRespectTheAdBlock()
	{
		Listen("VideoWatchedWithSuccessEvent", "FailWhileWathchingVideoEvent", "VideoWatchingCaneceledEvent", "FailWhileShowingOfferWallEvent",
			"EarnPointsByOfferWallEvent", "GetOfferWallPointsEvent", "GetAllOfferWallPointsEvent", "FailToGetOfferWallPointsEvent");
		Start();
		PluginManager.IsAnyVideoAdAvaileable("coins");
		PluginManager.ShowVideoForCoin("coins");
		PluginManager.ShowOfferWall("wall");
		PluginManager.GetOffferWallPoints("wall");
		// Once all ads are blocked, the video check returns false without a Java call, and showing
		// a video or the offer wall fails at once with its fail event. Passing true to
		// ShowVideoForCoin still sends the call.
		PluginManager.BlockAllAds();
		Assert.False(PluginManager.IsAnyVideoAdAvaileable("coins"));
		PluginManager.ShowVideoForCoin("coins");
		PluginManager.ShowOfferWall("wall");
		PluginManager.ShowVideoForCoin("coins", true);
		Assert.Equal(Calls("isAnyVideoAdAvaileable(coins)", "showVideoForCoin(coins)", "showOfferWall(wall)", "getOfferWallPoints(wall)", "showVideoForCoin(coins)"), TakeCalls());

		Answer("OnVideoWatchedWithSuccess", "25");
		Answer("OnVideoWatchingCaneceled");
		Answer("OnEarnPointsByOfferWall", "5");
		Answer("OnGetOfferWallPoints", "5|tapjoy");
		Answer("OnGetAllOfferWallPoints", "9");
		Answer("OnFailToGetOfferWallPoints");
		// The two immediate failures come first because they were raised during the calls, before
		// any answer arrived.
		Assert.Equal(new[] { "FailWhileWathchingVideoEvent()", "FailWhileShowingOfferWallEvent()", "VideoWatchedWithSuccessEvent(25)", "VideoWatchingCaneceledEvent()",
			"EarnPointsByOfferWallEvent(5)", "GetOfferWallPointsEvent(5,tapjoy)", "GetAllOfferWallPointsEvent(9)", "FailToGetOfferWallPointsEvent()" }, Heard);
	}

	[Fact]
	public void NotificationsAndPushes()
	{
		Listen("LaunchAfterNotificationEvent", "LaunchAfterLocalNotificationEvent", "LaunchAfterRemoteNotificationEvent", "LaunchAfterRemoteNotificationWithParamsEvent",
			"RecivePushEvent", "RecivePushWithParamsEvent");
		Start();
		PluginManager.ChangeNotificationText("Come back!");
		PluginManager.SetPushNotificationAlert(true);
		// The date is sent as milliseconds since the Unix epoch, so one day after it gives
		// 86400000.
		PluginManager.ScheduleNotificationForDailyBonus("Bonus!", new DateTime(1970, 1, 2, 0, 0, 0, DateTimeKind.Utc), PMCalendarUnit.Day);
		PluginManager.ClearNotificationForDailyBonus();
		Assert.Equal(Calls("changeNotificationText(Come back!)", "setPushNotificationAlert(True)", "scheduleNotificationForDailyBonus(Bonus!,86400000,16)",
			"clearNotificationForDailyBonus()"), TakeCalls());
		// Scheduling also records one PMPush whose time is the same moment in seconds, 86400, with
		// the text and additional data shown in the assertion.
		PMPush push = Assert.Single(PluginManager.PMPushes);
		Assert.Equal("86400 Your daily bonus is waiting! daily_bonus", push.when + " " + push.text + " " + push.additionalData);

		// This answer raises both the general and the local launch event; the remote answers raise
		// only their remote events.
		Answer("OnLaunchAfterNotification");
		Answer("OnLaunchAfterRemoteNotification");
		Answer("OnLaunchAfterRemoteNotificationWithParams", "gift=coins");
		Answer("OnRecivePush", "{}|now");
		Answer("OnRecivePushWithParams", "Hi|gift|local");
		Assert.Equal(new[] { "LaunchAfterNotificationEvent()", "LaunchAfterLocalNotificationEvent()", "LaunchAfterRemoteNotificationEvent()",
			"LaunchAfterRemoteNotificationWithParamsEvent(gift=coins)", "RecivePushEvent({},now)", "RecivePushWithParamsEvent(Hi,gift,local)" }, Heard);
	}

	[Fact]
	public void VideoRecordingAndManager()
	{
		Listen("StartRecordingVideoEvent", "StopRecordingVideoEvent", "ThumbnailReadyAtFilePathEvent", "ThumbnailLoadSuccessEvent", "ThumbnailLoadErrorEvent",
			"UploadVideoDidStartEvent", "UploadVideoDidProgressEvent", "UploadVideoDidCompleteEvent", "VideoManagerWasClosedEvent");
		Start();
		PluginManager.StartRecordingVideo();
		PluginManager.PauseRecordingVideo();
		PluginManager.ResumeRecordingVideo();
		PluginManager.StopRecordingVideo();
		PluginManager.PlayLastRecordingVideo();
		PluginManager.TakeThumbnail();
		PluginManager.LoadThumbnailFromFile("thumb.png");
		PluginManager.SetVideoMetadata(VideoManagerMetadata.score, "10");
		PluginManager.ShowVideoManager();
		PluginManager.VideoSharingModal();
		Assert.False(PluginManager.IsRecordingVideoPaused() || PluginManager.IsDuringRecordingVideo() || PluginManager.IsRecordingSupported() || PluginManager.IsVideoManagerSupported());
		Assert.Equal(Calls("startRecordingVideo()", "pauseRecordingVideo()", "resumeRecordingVideo()", "stopRecordingVideo()", "playLastRecordingVideo()", "takeThumbnail()",
			"loadThumbnailFromFile(thumb.png)", "setVideoManagerMetadata(score,10)", "showVideoManager()", "videoSharingModal()", "isRecordingVideoPaused()",
			"isDuringRecordingVideo()", "isRecordingSupported()", "isVideoManagerSupported()"), TakeCalls());

		// The thumbnail file is written under persistentDataPath so the load answer has a real
		// file to read.
		string thumb = Path.Combine(Application.persistentDataPath, "thumb.png");
		File.WriteAllBytes(thumb, new byte[] { 137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82, 0, 0, 0, 4, 0, 0, 0, 3 });
		Answer("OnStartRecordingVideo");
		Answer("OnStopRecordingVideo");
		Answer("OnThumbnailReadyAtFilePath", thumb);
		Answer("OnThumbnailLoadSuccess", thumb);
		// Loading the thumbnail takes frames; after two, the success event carries a 4x3 texture.
		EngineHost.Frames(2);
		Answer("OnThumbnailLoadError");
		Answer("OnUploadVideoDidStart", "5");
		// "5|0.5" arrives as two values: the upload id and the progress.
		Answer("OnUploadVideoDidProgress", "5|0.5");
		Answer("OnUploadVideoDidComplete", "5");
		Answer("OnVideoManagerWasClosed");
		Assert.Equal(new[] { "StartRecordingVideoEvent()", "StopRecordingVideoEvent()", "ThumbnailReadyAtFilePathEvent(" + thumb + ")", "ThumbnailLoadSuccessEvent(texture 4x3)",
			"ThumbnailLoadErrorEvent()", "UploadVideoDidStartEvent(5)", "UploadVideoDidProgressEvent(5,0.5)", "UploadVideoDidCompleteEvent(5)", "VideoManagerWasClosedEvent()" }, Heard);
	}

	[Fact]
	public void CashPlayAndRewardCodes()
	{
		Listen("CashPlayGameStartedEvent", "CashPlayGameFinishedEvent", "CashPlayCanceledEvent", "CashPlayErrorEvent", "CashPlayCancelAfterBackgroundEvent",
			"GetRewardSuccessEvent", "FailToGetRewardEvent");
		Start();
		PluginManager.CashPlayStartGame();
		// The reported value 1.5 is sent multiplied by 1000, as 1500.
		PluginManager.CashPlayReportGame(1.5f);
		PluginManager.CashPlayForfeitGame();
		PluginManager.CashPlaySetEnablePause(false);
		Assert.False(PluginManager.CashPlayIsGameInProgress());
		PluginManager.GetRewardForCode();
		Assert.Equal(Calls("cashPlayStartGame()", "cashPlayReportGame(1500)", "cashPlayForfeitGame()", "cashPlaySetEnablePause(False)", "cashPlayIsGameInProgress()",
			"getRewardForCode()"), TakeCalls());

		Answer("OnCashPlayGameStarted", "m1");
		Answer("OnCashPlayGameFinished", "m1");
		Answer("OnCashPlayCanceled");
		Answer("OnCashPlayError");
		Answer("OnCashPlayCancelAfterBackground");
		// "coins|50" arrives as the reward name and the amount.
		Answer("OnGetRewardSuccess", "coins|50");
		Answer("OnFailToGetReward", "NO_INTERNET_CONNECTION");
		Assert.Equal(new[] { "CashPlayGameStartedEvent(m1)", "CashPlayGameFinishedEvent(m1)", "CashPlayCanceledEvent()", "CashPlayErrorEvent()",
			"CashPlayCancelAfterBackgroundEvent()", "GetRewardSuccessEvent(coins,50)", "FailToGetRewardEvent(NO_INTERNET_CONNECTION)" }, Heard);
	}

	[Fact]
	public void RateThisAppAndTheValvitixPrompt()
	{
		Listen("RateThisAppWasOpenEvent", "RateThisAppSuccessEvent", "RateThisAppFailEvent");
		Start();
		Assert.False(PluginManager.CanShowRateThisApp());
		PluginManager.ShowRateThisApp();
		PluginManager.CloseRateThisApp();
		// With no arguments, the prompt is sent with an empty placement and False.
		PluginManager.ShowValvitixPrompt();
		PluginManager.ShowValvitixPrompt("menu", true);
		Assert.Equal(Calls("canShowRateThisApp()", "showRateThisApp()", "closeRateThisApp()", "showValvitixPrompt(,False)", "showValvitixPrompt(menu,True)"), TakeCalls());

		Answer("OnRateThisAppWasOpen");
		Answer("OnRateThisAppSuccess");
		Answer("OnRateThisAppFail");
		Assert.Equal(new[] { "RateThisAppWasOpenEvent()", "RateThisAppSuccessEvent()", "RateThisAppFailEvent()" }, Heard);
	}
}
