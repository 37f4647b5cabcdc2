using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Jobs 5 and 6: ValvitixBanner's banners and the bubble ads, on a scene built as the Unity scene would hold it.
public class BannerBubblesTests
{
	ValvitixBanner banner;
	BubblesManager manager;

	static GameObject Make(string name, float x, float y, float z, float scale, int layer, params Type[] types)
	{
		GameObject g = new GameObject(name, types);
		g.transform.position = new Vector3(x, y, z);
		g.transform.localScale = new Vector3(scale, scale, 1);
		g.layer = layer;
		return g;
	}

	// The banner scene (its camera, screen, lights, fullscreen banner with the close button, small banner under its
	// top-left point, all taps on layer 31), its BubblesManager with a camera, the bubble prefab, a BubbleStarter.
	public BannerBubblesTests()
	{
		EngineHost.Reset();
		GameObject root = new GameObject("ValvitixBanner");
		root.SetActive(false);
		banner = root.AddComponent<ValvitixBanner>();
		banner.ValvitixCamera = Make("ValvitixCamera", 100, 0, -10, 1, 0, typeof(Camera)).GetComponent<Camera>();
		banner.ValvitixCamera.orthographicSize = 1;
		banner.ValvitixScreen = Make("Screen", 100, 0, 2, 1, 0, typeof(Renderer));
		banner.Lights = Make("Lights", 100, 0, 3, 1, 0, typeof(Renderer));
		banner.ValvitixFullScreenBanner = Make("FullScreen", 100, 0, 1, 2, 31, typeof(Renderer), typeof(Collider));
		banner.ValvitixCloseButton = Make("Close", 100.9f, 0.9f, 0, 0.2f, 31, typeof(Renderer), typeof(Collider));
		banner.ValvitixCloseButton.transform.parent = banner.ValvitixFullScreenBanner.transform;
		banner.ValvitixSmallBannerTopLeftPoint = Make("SmallBannerPoint", 100, -0.8f, 1, 1, 31, typeof(Collider));
		banner.ValvitixSmallBanner = Make("SmallBanner", 100, -0.8f, 1, 1, 31, typeof(Renderer));
		banner.ValvitixSmallBanner.transform.parent = banner.ValvitixSmallBannerTopLeftPoint.transform;
		manager = Make("Bubbles", 0, 0, 0, 1, 0, typeof(BubblesManager)).GetComponent<BubblesManager>();
		manager.bubbleCamera = Make("BubbleCamera", 0, 0, -10, 1, 0, typeof(Camera)).GetComponent<Camera>();
		banner.bubbleManager = manager;
		root.SetActive(true);
		new GameObject("BannerGUI", typeof(ValvitixBannerGUI));
		GameObject bubble = Make("Bubble", 0, 0, 0, 1, 0, typeof(Renderer), typeof(Collider), typeof(BubbleAd));
		GameObject icon = Make("Icon", 0, 0, 0, 0.7f, 0, typeof(Renderer));
		icon.transform.parent = bubble.transform;
		bubble.GetComponent<BubbleAd>().icon = icon;
		EngineHost.RegisterAsset("PluginManager/Bubble", bubble);
	}

	void StartBubbles()
	{
		PMResourcesManager.TryLoadResourceFromPath(PMResourceType.bubbles, "default_0", "PluginManager/BubbleIcon/default_0");
		PMResourcesManager.TryLoadResourceFromPath(PMResourceType.bubbles, "default_1", "PluginManager/BubbleIcon/default_1");
		manager.chartboost = new GameObject("cb", typeof(ChartboostCustomAdsProvider)).GetComponent<ChartboostCustomAdsProvider>();
		manager.InitParameters(2, new Queue<string>(new[] { "default_0", "default_1" }));
		manager.StartBubbles();
		Assert.True(EngineHost.Until(() => manager.bubbles.Count == 1));
		EngineHost.Seconds(1);
	}

	void Press(Vector3 screen, int frames)
	{
		EngineHost.MousePosition = screen;
		EngineHost.SetMouseButton(0, true);
		EngineHost.Frames(frames);
		EngineHost.SetMouseButton(0, false);
		EngineHost.Frame();
	}

	Vector3 Screen(BubbleAd b) { return manager.bubbleCamera.WorldToScreenPoint(b.transform.position); }

	string Shown(GameObject g) { return g.activeInHierarchy ? g.renderer.material.mainTexture.name : "hidden"; }

	[Fact]
	public void DigitSequencesWrapAndFullscreenCounterCycles()
	{
		EngineHost.Click(10, 4 * 90 + 10);
		EngineHost.Frame();
		Assert.Equal("FullScreen_1", Shown(banner.ValvitixFullScreenBanner));
		// "122333444455555": on the main menu 1 and 4 show a fullscreen (four more), then the sequence wraps to its 1.
		for (int i = 1; i < 15; i++) banner.SeqAction(ValvitixBanner.SEQ_TYPE.MAIN_MENU);
		Assert.Equal("FullScreen_5", Shown(banner.ValvitixFullScreenBanner));
		banner.SeqAction(ValvitixBanner.SEQ_TYPE.MAIN_MENU);
		Assert.Equal("FullScreen_6", Shown(banner.ValvitixFullScreenBanner));
		// On the more screen only 1 shows one; each type keeps its own place.
		for (int i = 0; i < 15; i++) banner.SeqAction(ValvitixBanner.SEQ_TYPE.MORE_SCREEN);
		Assert.Equal("FullScreen_7", Shown(banner.ValvitixFullScreenBanner));
		banner.ShowFullScreen();
		banner.ShowFullScreen();
		Assert.Equal("FullScreen_9", Shown(banner.ValvitixFullScreenBanner));
		banner.ShowFullScreen();
		Assert.Equal("FullScreen_1", Shown(banner.ValvitixFullScreenBanner));
		banner.interestitialProvider = ValvitixBanner.InterestitialProvider.CB;
		banner.ShowFullScreen();
		Assert.Equal("FullScreen_3", Shown(banner.ValvitixFullScreenBanner));
	}

	[Fact]
	public void BubbleBouncesOffTheWall()
	{
		StartBubbles();
		BubbleAd b = manager.bubbles[0];
		float left = b.transform.position.x;
		b.BubbleBounce(0.2f, new Vector3(-1, 0, 0));
		EngineHost.Frame();
		Assert.Equal(left, b.transform.position.x, 3);
		Assert.Equal(1f, b.Direction.x);
		EngineHost.Frames(5);
		Assert.True(b.transform.position.x > left + 0.5f);
	}

	[Fact]
	public void OverlappingBubblesArePushedApart()
	{
		StartBubbles();
		manager.bubbles[0].transform.position = new Vector3(0, 0, 0);
		Assert.True(EngineHost.Until(() => manager.bubbles.Count == 2));
		EngineHost.Seconds(1);
		BubbleAd a = manager.bubbles[0], b = manager.bubbles[1];
		b.transform.position = new Vector3(0.3f, 0, 0);
		a.BubbleBounce(0.01f, new Vector3(0, 1, 0));
		EngineHost.Frame();
		Assert.Equal(a.renderer.bounds.size.x, Vector3.Distance(a.transform.position, b.transform.position), 2);
		Assert.True(b.Direction.x > 0.9f && a.Direction.x < -0.9f);
	}

	[Fact]
	public void DraggedBubbleFollowsAndKeepsMovingOnlyWhenReleasedAway()
	{
		StartBubbles();
		BubbleAd b = manager.bubbles[0];
		Vector3 start = b.transform.position;
		// Held on the bubble, moved slowly: it follows; released on it: it stays and is no tap.
		EngineHost.MousePosition = Screen(b);
		EngineHost.SetMouseButton(0, true);
		for (int i = 0; i < 20; i++) { EngineHost.MousePosition += new Vector3(5, -5, 0); EngineHost.Frame(); }
		EngineHost.Seconds(0.5f);
		Assert.True(b.IsFollow);
		EngineHost.SetMouseButton(0, false);
		EngineHost.Frames(30);
		Vector3 rest = b.transform.position;
		Assert.True(rest.x > start.x + 0.5f && !b.IsBubbleMoving() && manager.bubbles.Contains(b));
		// Dragged fast and released ahead of it: it goes on moving.
		EngineHost.MousePosition = Screen(b);
		EngineHost.SetMouseButton(0, true);
		EngineHost.Frame();
		for (int i = 0; i < 5; i++) { EngineHost.MousePosition += new Vector3(60, 0, 0); EngineHost.Frame(); }
		EngineHost.SetMouseButton(0, false);
		EngineHost.Frame();
		float x = b.transform.position.x;
		EngineHost.Frames(5);
		Assert.True(b.IsBubbleMoving() && b.transform.position.x > x + 0.5f);
	}

	[Fact]
	public void OnlyAQuickTapBesideTheBubblesEndsTheSession()
	{
		StartBubbles();
		int finished = 0;
		manager.WasFinishedEvent += () => finished++;
		Press(new Vector3(512, 100, 0), 20);
		Assert.Equal(0, finished);
		Press(new Vector3(512, 100, 0), 1);
		Assert.Equal(1, finished);
	}
}
