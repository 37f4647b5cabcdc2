using System;
using System.IO;
using UnityEngine;
using Xunit;

// ValvitixBanner's banners and the bubble ads, on a scene built as the Unity scene would hold it.
public class BannerBubblesTests : EngineTest
{
	ValvitixBanner banner;
	BubblesManager manager;
	Camera cam;
	int endsOfAd;

	static GameObject Make(string name, Transform parent, float x, float y, float z, float scale, int layer, params Type[] types)
	{
		GameObject g = new GameObject(name, types);
		g.transform.parent = parent;
		g.transform.localPosition = new Vector3(x, y, z);
		g.transform.localScale = new Vector3(scale, scale, 1);
		g.layer = layer;
		return g;
	}

	// The banner scene (camera, screen, lights, the fullscreen banner with the close button, the small banner under
	// its top-left point at the screen's top left corner, taps on layer 31), its BubblesManager with a camera, the
	// bubble prefab and the config.
	public BannerBubblesTests()
	{
		GameObject root = new GameObject("ValvitixBanner");
		root.SetActive(false);
		banner = root.AddComponent<ValvitixBanner>();
		banner.ValvitixCamera = Make("BannerCamera", null, 100, 0, -10, 1, 0, typeof(Camera)).GetComponent<Camera>();
		banner.ValvitixScreen = Make("Screen", null, 100, 0, 2, 3, 0, typeof(Renderer));
		banner.Lights = Make("Lights", null, 100, 0, 3, 3, 0, typeof(Renderer));
		banner.ValvitixFullScreenBanner = Make("FullScreen", null, 100, 0, 1, 2, 31, typeof(Renderer), typeof(Collider));
		banner.ValvitixCloseButton = Make("Close", banner.ValvitixFullScreenBanner.transform, 0.45f, 0.45f, -0.5f, 0.1f, 31, typeof(Renderer), typeof(Collider));
		Transform topLeft = Make("TopLeft", banner.ValvitixScreen.transform, -0.5f, 0.5f, 0, 1, 0).transform;
		banner.ValvitixSmallBannerTopLeftPoint = Make("SmallBannerPoint", topLeft, 0, 0, 0, 1, 31, typeof(Collider));
		banner.ValvitixSmallBanner = Make("SmallBanner", banner.ValvitixSmallBannerTopLeftPoint.transform, 0.5f, -0.5f, 0, 1, 31, typeof(Renderer));
		manager = Make("Bubbles", null, 0, 0, 0, 1, 0, typeof(BubblesManager)).GetComponent<BubblesManager>();
		manager.bubbleCamera = cam = Make("BubbleCamera", null, 0, 0, -10, 1, 0, typeof(Camera)).GetComponent<Camera>();
		banner.bubbleManager = manager;
		root.SetActive(true);
		GameObject bubble = Make("Bubble", null, 0, 0, 0, 1, 0, typeof(Renderer), typeof(Collider), typeof(BubbleAd));
		bubble.GetComponent<BubbleAd>().icon = Make("Icon", bubble.transform, 0, 0, -0.1f, 0.7f, 0, typeof(Renderer));
		EngineHost.RegisterAsset("PluginManager/Bubble", bubble);
		Directory.CreateDirectory(XmlLoader.GetXmlDirectoryPath());
		File.WriteAllText(Path.Combine(XmlLoader.GetXmlDirectoryPath(), "iospluginmanager.xml"),
			"<pluginmanager><parameter key=\"BUBBLES_SEQUENCE\" type=\"sequence\">2;default_0;default_1</parameter></pluginmanager>");
	}

	void CountEndOfAd() { endsOfAd++; }

	// Started by the program's call, the first bubble out and shown.
	void StartSession()
	{
		PluginManager.StartPluginManager();
		PluginManager.ShowInteractiveAd();
		Assert.True(EngineHost.Until(() => manager.bubbles.Count == 1));
		EngineHost.Seconds(1);
	}

	void Tap(Vector3 screen, int frames)
	{
		EngineHost.MousePosition = screen;
		EngineHost.SetMouseButton(0, true);
		EngineHost.Frames(frames);
		EngineHost.SetMouseButton(0, false);
		EngineHost.Frame();
	}

	Vector3 OnScreen(Component c) { return cam.WorldToScreenPoint(c.transform.position); }

	bool AtCorner(BubbleAd b, Vector3 corner) { return Math.Abs(OnScreen(b).x - corner.x) < 1 && Math.Abs(OnScreen(b).y - corner.y) < 1; }

	static string Shown(GameObject g) { return g.activeInHierarchy ? g.renderer.material.mainTexture.name : "hidden"; }

	[Fact]
	public void BannersShowAndHide()
	{
		// On a device, where the editor's asset loading answers nothing.
		EngineHost.IsEditor = false;
		int ends = 0;
		banner.EndOfFullscreenAdEvent += () => ends++;
		new GameObject("BannerGUI", typeof(ValvitixBannerGUI));
		PluginManager.ShowBanner();
		Assert.Equal("Banner_1", Shown(banner.ValvitixSmallBanner));
		// At the iPad landscape place, in pixels from the top left of the 1024x768 screen.
		Vector3 corner = banner.ValvitixSmallBannerTopLeftPoint.transform.position, size = banner.ValvitixSmallBanner.renderer.bounds.size;
		Vector3 topLeft = banner.ValvitixCamera.WorldToScreenPoint(corner), bottomRight = banner.ValvitixCamera.WorldToScreenPoint(corner + new Vector3(size.x, -size.y, 0));
		Assert.Equal("20 350 728 90", $"{topLeft.x:0} {Screen.height - topLeft.y:0} {bottomRight.x - topLeft.x:0} {topLeft.y - bottomRight.y:0}");
		PluginManager.HideBanner();
		Assert.Equal("hidden", Shown(banner.ValvitixSmallBanner));
		PluginManager.BlockAllAds();
		PluginManager.ShowBanner();
		Assert.Equal("hidden", Shown(banner.ValvitixSmallBanner));
		PluginManager.UnlockAllAds();
		EngineHost.Frame();
		Press("ValvitixFullScreen");
		Assert.Equal("FullScreen_1", Shown(banner.ValvitixFullScreenBanner));
		Tap(banner.ValvitixCamera.WorldToScreenPoint(banner.ValvitixCloseButton.transform.position), 1);
		Assert.Equal("hidden", Shown(banner.ValvitixFullScreenBanner));
		Assert.Equal(1, ends);
		// A tap on the fullscreen banner ends it too; one on the small banner hides it without the event.
		Press("ValvitixFullScreen");
		Tap(banner.ValvitixCamera.WorldToScreenPoint(new Vector3(99.5f, -0.5f, 0)), 1);
		Assert.Equal("hidden", Shown(banner.ValvitixFullScreenBanner));
		Press("ValvitixSmallBanner");
		Assert.Equal("Banner_2", Shown(banner.ValvitixSmallBanner));
		Tap(banner.ValvitixCamera.WorldToScreenPoint(banner.ValvitixSmallBannerTopLeftPoint.transform.position), 1);
		Assert.Equal("hidden", Shown(banner.ValvitixSmallBanner));
		Assert.Equal(2, ends);
	}

	[Fact]
	public void BubbleAdSessionFromTheStarter()
	{
		PluginManager.EndOfAdEvent += CountEndOfAd;
		BubbleStarter starter = new GameObject("BubbleStarter", typeof(BubbleStarter)).GetComponent<BubbleStarter>();
		starter.spawnPoint = BubbleCorner.right_bottom;
		PluginManager.StartPluginManager();
		EngineHost.Seconds(1);
		BubbleAd first = starter.GetComponentsInChildren<BubbleAd>()[0];
		Assert.Equal("default_0", first.icon.renderer.material.mainTexture.name);
		Vector3 corner = OnScreen(first);
		Assert.True(corner.x > 950 && corner.y < 80);
		Tap(corner, 1);
		Assert.False(starter.gameObject.activeSelf);
		Assert.True(EngineHost.Until(() => manager.bubbles != null && manager.bubbles.Count == 1));
		BubbleAd b = manager.bubbles[0];
		Assert.True(AtCorner(b, corner));
		EngineHost.Seconds(1);
		// Dragged toward the middle and let go ahead of it: it moves on and bounces off a border.
		EngineHost.MousePosition = OnScreen(b);
		EngineHost.SetMouseButton(0, true);
		EngineHost.Frame();
		for (int i = 0; i < 6; i++) { EngineHost.MousePosition += new Vector3(-60, 40, 0); EngineHost.Frame(); }
		EngineHost.SetMouseButton(0, false);
		EngineHost.Frame();
		Vector3 away = b.Direction;
		Assert.True(b.IsBubbleMoving() && away.x < 0 && away.y > 0);
		Assert.True(EngineHost.Until(() => b.Direction.x > 0 || b.Direction.y < 0, 200));
		// The corner is free: the second bubble comes from it; a quick tap on it hides it.
		Assert.True(EngineHost.Until(() => manager.bubbles.Count == 2));
		BubbleAd second = manager.bubbles[1];
		Assert.True(AtCorner(second, corner));
		EngineHost.Seconds(1);
		Tap(OnScreen(second), 1);
		Assert.True(EngineHost.Until(() => second == null));
		Assert.DoesNotContain(second, manager.bubbles);
		// A quick tap on empty screen ends the session: EndOfAdEvent, every bubble hides.
		Vector3 empty = Array.Find(new[] { new Vector3(512, 384, 10), new Vector3(200, 600, 10), new Vector3(800, 600, 10), new Vector3(200, 150, 10) },
			p => manager.bubbles.TrueForAll(x => Vector3.Distance(cam.ScreenToWorldPoint(p), x.transform.position) > 1.5f));
		Tap(empty, 1);
		Assert.Equal(1, endsOfAd);
		Assert.True(EngineHost.Until(() => manager.bubbles.Count == 0));
	}

	[Fact]
	public void DigitSequencesWrapAndFullscreenCounterCycles()
	{
		new GameObject("BannerGUI", typeof(ValvitixBannerGUI));
		EngineHost.Frame();
		Press("Sequence test (122333444455555)");
		Assert.Equal("FullScreen_1", Shown(banner.ValvitixFullScreenBanner));
		// On the main menu 1 and 4 show a fullscreen (four more), 2, 3 and 5 none; then the sequence wraps to its 1.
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
		// A chosen provider picks its own picture.
		banner.interestitialProvider = ValvitixBanner.InterestitialProvider.CB;
		banner.ShowFullScreen();
		Assert.Equal("FullScreen_3", Shown(banner.ValvitixFullScreenBanner));
	}

	[Fact]
	public void BubbleBouncesOffTheWall()
	{
		StartSession();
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
		StartSession();
		manager.bubbles[0].transform.position = new Vector3(0, 0, 0);
		Assert.True(EngineHost.Until(() => manager.bubbles.Count == 2));
		EngineHost.Seconds(1);
		BubbleAd a = manager.bubbles[0], b = manager.bubbles[1];
		b.transform.position = new Vector3(0.3f, 0, 0);
		a.BubbleBounce(0.01f, new Vector3(0, 1, 0));
		b.BubbleBounce(0.01f, new Vector3(-1, 0, 0));
		EngineHost.Frame();
		Assert.Equal(a.renderer.bounds.size.x, Vector3.Distance(a.transform.position, b.transform.position), 2);
		Assert.True(b.Direction.x > 0.9f && a.Direction.x < -0.9f);
		// Met on a diagonal, the one coming down keeps its sideways part and loses its part toward the other.
		a.transform.position = Vector3.zero;
		b.transform.position = new Vector3(0.3f, 0.3f, 0);
		a.BubbleBounce(0.01f, new Vector3(0, 1, 0));
		b.BubbleBounce(0.01f, new Vector3(0, -1, 0));
		EngineHost.Frame();
		Assert.True(b.Direction.x > 0.95f && Math.Abs(b.Direction.y) < 0.2f);
	}

	[Fact]
	public void StarterWithoutABubbleIgnoresTapsWhenTouchesComeBack()
	{
		File.WriteAllText(Path.Combine(XmlLoader.GetXmlDirectoryPath(), "iospluginmanager.xml"), "<pluginmanager><parameter key=\"IN_REVIEW\">1</parameter>"
			+ "<parameter key=\"BUBBLES_SEQUENCE\" type=\"sequence\">2;default_0;default_1</parameter></pluginmanager>");
		new GameObject("BubbleStarter", typeof(BubbleStarter));
		EngineHost.Frame();
		PluginManager.ShowPopup("Rate us", "Do you like it?", new[] { "No", "Yes" });
		EngineHost.Frame();
		Press("Yes");
		StringWriter log = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(log);
		try { Tap(new Vector3(512, 384, 0), 2); }
		finally { Console.SetOut(console); }
		Assert.DoesNotContain("Exception", log.ToString());
	}

	[Fact]
	public void DraggedBubbleKeepsMovingOnlyWhenReleasedAwayFromIt()
	{
		StartSession();
		BubbleAd b = manager.bubbles[0];
		Vector3 start = b.transform.position;
		// Held on it and moved slowly, it follows; let go on it, it stays, and a long press is no tap.
		EngineHost.MousePosition = OnScreen(b);
		EngineHost.SetMouseButton(0, true);
		for (int i = 0; i < 20; i++) { EngineHost.Frame(); EngineHost.MousePosition += new Vector3(5, -5, 0); }
		EngineHost.Seconds(0.5f);
		Assert.True(b.IsFollow);
		EngineHost.SetMouseButton(0, false);
		EngineHost.Frames(30);
		Assert.True(b.transform.position.x > start.x + 0.5f && !b.IsBubbleMoving() && b != null);
		// Dragged fast and let go ahead of it, it goes on.
		EngineHost.MousePosition = OnScreen(b);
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
	public void LongPressBesideTheBubblesKeepsThemAndHideInteractiveAdEndsThem()
	{
		PluginManager.EndOfAdEvent += CountEndOfAd;
		StartSession();
		Tap(new Vector3(512, 100, 0), 20);
		EngineHost.Seconds(1);
		Assert.Equal(0, endsOfAd);
		Assert.Single(manager.bubbles);
		PluginManager.HideInteractiveAd();
		PluginManager.HideInteractiveAd();
		Assert.Equal(1, endsOfAd);
		Assert.True(EngineHost.Until(() => manager.bubbles.Count == 0));
		// The next session takes each hidden bubble's tag back once: default_1 then default_0 come out, and with
		// default_1 tapped away default_1 comes again, not a second default_0.
		PluginManager.ShowInteractiveAd();
		Assert.True(EngineHost.Until(() => manager.bubbles.Count == 1));
		EngineHost.Seconds(1);
		BubbleAd first = manager.bubbles[0];
		first.transform.position = Vector3.zero;
		Assert.True(EngineHost.Until(() => manager.bubbles.Count == 2));
		EngineHost.Seconds(1);
		manager.bubbles[1].transform.position = new Vector3(2, 0, 0);
		Tap(OnScreen(first), 1);
		Assert.True(EngineHost.Until(() => first == null && manager.bubbles.Count == 2));
		Assert.Equal(new[] { "default_0", "default_1" }, manager.bubbles.ConvertAll(x => x.Tag));
	}
}
