/*
 * Drives PluginManager's ad, popup, sharing and store-page calls through a started kit and checks
 * what reaches AdBuddizBinding, the engine-drawn GUI, the Android backend and the listened events.
 * Each test first names the events to record with Listen and then calls Start, so Heard lists only
 * those events, in the order they were raised. Time and pauses advance only when EngineHost is
 * told to, which is how the five-second ad end and the returns from background are timed.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class KitAdsPopupsSharingTests : PluginManagerTest
{
	[Fact]
	public void InterstitialsAndMoreGamesReachAdBuddizAndEndFiveSecondsLater()
	{
		// AdFailEvent is recorded too, so any failed show would break the exact Heard comparisons
		// below.
		Listen("EndOfAdEvent", "AdFailEvent");
		Start();
		int shown = AdBuddizBinding.ShownAds;
		PluginManager.ShowAdIfPossible();
		// 4.9 seconds stays just under the ad length, so no end may be heard yet; the next 0.2
		// seconds crosses five and brings exactly one EndOfAdEvent.
		EngineHost.Seconds(4.9f);
		Assert.Empty(Heard);
		EngineHost.Seconds(0.2f);
		Assert.Equal(new[] { "EndOfAdEvent()" }, Heard);

		// Each show is followed by 5.1 seconds so that its end is heard before the next one
		// starts. Counting the first ad, five shows are expected: the plain ad, the enum variant,
		// "menu", the cached "PAUSE" ad and more games.
		PluginManager.ShowAdWithVariant(AdVariant.GameOver);
		EngineHost.Seconds(5.1f);
		PluginManager.ShowAdWithVariant("menu");
		EngineHost.Seconds(5.1f);
		PluginManager.CacheAdWithVariant("PAUSE");
		PluginManager.ShowCachedAdWithVariant("PAUSE");
		EngineHost.Seconds(5.1f);
		PluginManager.ShowMoreGames();
		EngineHost.Seconds(5.1f);
		Assert.Equal(shown + 5, AdBuddizBinding.ShownAds);
		Assert.Equal(Enumerable.Repeat("EndOfAdEvent()", 5), Heard);
	}

	[Fact]
	public void BlockedAdsFailUnlessAlwaysShownAndTheInappBlockEnds()
	{
		Listen("AdFailEvent");
		Start();
		int shown = AdBuddizBinding.ShownAds;
		// Four failures are expected: a variant that was never cached, the plain ad and more games
		// while all ads are blocked, and "menu" during the in-app block. Only the call passing
		// true gets through, giving one shown ad.
		PluginManager.ShowCachedAdWithVariant("NEVER_CACHED");
		PluginManager.BlockAllAds();
		PluginManager.ShowAdIfPossible();
		PluginManager.ShowMoreGames();
		PluginManager.ShowAdWithVariant("menu", true);
		PluginManager.UnlockAllAds();
		PluginManager.BlockAdsAfterBuyingInapp();
		PluginManager.ShowAdWithVariant("menu");
		Assert.Equal(Enumerable.Repeat("AdFailEvent()", 4), Heard);
		Assert.Equal(shown + 1, AdBuddizBinding.ShownAds);

		// Rewriting the stored block end as invariant-culture ticks one second in the past makes
		// the in-app block lapse, so the next plain ad is shown.
		PlayerPrefs.SetString("PM_ADS_BLOCKED_UNTIL", DateTime.Now.AddSeconds(-1).Ticks.ToString(CultureInfo.InvariantCulture));
		PluginManager.ShowAdIfPossible();
		Assert.Equal(shown + 2, AdBuddizBinding.ShownAds);
	}

	[Fact]
	public void TwoButtonPopupIsDrawnOtherPopupsAndPromptsAreTheAndroidSides()
	{
		Listen("DisableAllTouchesEvent", "EnableAllTouchesEvent", "PopupButtonClickEvent", "PopupCancelledEvent",
			"PromptWithOneFieldFinishedEvent", "PromptWithTwoFieldFinishedEvent", "PromptCancelledEvent");
		Start();
		// A two-button popup is drawn by the kit itself. Touches are disabled while it is up, and
		// pressing "Yes" enables them again and reports that button.
		PluginManager.ShowPopup("Rate us", "Do you like it?", new[] { "No", "Yes" });
		EngineHost.Frame();
		Assert.True(Drew("Box", "Rate us") && Drew("Button", "No"));
		Press("Yes");

		// These popups and prompts are handed to the Android side, and their results arrive only
		// through the Answer calls below. The two-field answer "ann|secret" is split into two
		// values.
		PluginManager.ShowPopup("Saved", "Progress saved", "OK");
		PluginManager.ShowPrompt("Name", "Your name?", "name", false);
		PluginManager.ShowPrompt("Login", "", "user", "password", true);
		PluginManager.ShowUpdatePopup();
		Answer("OnPopupButtonClick", "OK");
		Answer("OnPopupCancelled");
		Answer("OnPromptWithOneFieldFinished", "Ann");
		Answer("OnPromptWithTwoFieldFinished", "ann|secret");
		Answer("OnPromptCancelled");

		Assert.Equal(new[] { "AndroidPluginManager.showPopup(Saved,Progress saved,[OK])", "AndroidPluginManager.showPrompt(Name,Your name?,[name],False)",
			"AndroidPluginManager.showPrompt(Login,,[user,password],True)", "AndroidPluginManager.showUpdatePopup()" }, TakeCalls());
		Assert.Equal(new[] { "DisableAllTouchesEvent()", "EnableAllTouchesEvent()", "PopupButtonClickEvent(Yes)", "PopupButtonClickEvent(OK)", "PopupCancelledEvent()",
			"PromptWithOneFieldFinishedEvent(Ann)", "PromptWithTwoFieldFinishedEvent(ann,secret)", "PromptCancelledEvent()" }, Heard);
	}

	[Fact]
	public void ShareOverloadsHandTheJoinedTextOverAndTheirReturnIsNoBackFromBackground()
	{
		Listen("PluginManagerMakePauseEvent", "BackFromBackgroundEvent");
		Start();
		Texture2D picture = new Texture2D(8, 8);
		// The text parts are joined with no separator ("Best " + "score"). A missing app name is
		// sent as empty, the Vector2 is not forwarded, and "Sharing" always comes last.
		PluginManager.OpenSharePanel(new[] { "Best ", "score" });
		PluginManager.OpenSharePanel(new[] { "a", "b" }, "Mail");
		PluginManager.OpenSharePanel(new[] { "c" }, new Vector2(1f, 2f));
		PluginManager.OpenSharePanel(new[] { "d" }, "Mail", new Vector2(1f, 2f));
		PluginManager.OpenSharePanel("pic", picture, "Mail");
		Assert.Equal(new[] { "ValvitixAndroidNative.openSharePanel(Best score,,Sharing)", "ValvitixAndroidNative.openSharePanel(ab,Mail,Sharing)",
			"ValvitixAndroidNative.openSharePanel(c,,Sharing)", "ValvitixAndroidNative.openSharePanel(d,Mail,Sharing)",
			"ValvitixAndroidNative.openSharePanelWithImage(pic,Mail,texture 8x8,Sharing)" }, TakeCalls());

		// Each pause raises the pause event, but the first return after the share panel does not
		// count as coming back. Only the second return raises BackFromBackgroundEvent.
		EngineHost.Pause(true);
		EngineHost.Pause(false);
		EngineHost.Pause(true);
		EngineHost.Pause(false);
		Assert.Equal(new[] { "PluginManagerMakePauseEvent()", "PluginManagerMakePauseEvent()", "BackFromBackgroundEvent()" }, Heard);
	}

	[Fact]
	public void StorePagesOpenAndOnlyAReturnAfterAPauseOtherThanTheStoreTripCounts()
	{
		Listen("BackFromBackgroundEvent");
		Start();
		PluginManager.DisplayAppInStore("com.valvitix.other");
		PluginManager.DisplayAppInStore("com.valvitix.third", "banner");
		// The default backend opens other apps' store pages as market URLs.
		Assert.Equal(new[] { "market://details?id=com.valvitix.other", "market://details?id=com.valvitix.third" }, EngineHost.OpenedUrls);

		EngineHost.Pause(true);
		EngineHost.Pause(false);
		// A resume with no pause before it raises nothing, and the first pause and resume after
		// the store trip do not count either.
		EngineHost.Pause(false);
		Assert.Empty(Heard);
		EngineHost.Pause(true);
		EngineHost.Pause(false);
		Assert.Equal(new[] { "BackFromBackgroundEvent()" }, Heard);
	}
}
