/*
 * Checks the plugin kit's interactive icons end to end. An icon is shown at each registered screen
 * place; a tap opens the store page of the app it shows and brings up the next one, and
 * unregistering releases the places. Scene sets up the kit's camera, the icon prefab and
 * optionally a config, then starts the kit through the base class and listens for the show and
 * hide events that Heard collects. Tap drives the mouse through EngineHost frame by frame and
 * reads the URLs recorded during it.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class InteractiveIconsTests : PluginManagerTest
{
	private const string Show = "InteractiveIconWasShowEvent(100,200)", Hide = "InteractiveIconWasHideEvent(100,200)";

	// The scene data: the kit's camera and the icon prefab (animation, tap collider on layer 31, renderer).
	private void Scene(string config = null)
	{
		// The camera sits 10 units in front of the z = 0 plane, which is why a placed icon reads a
		// depth of 10 in WorldToScreenPoint.
		new GameObject("ValvitixCamera", typeof(Camera)).transform.position = new Vector3(0f, 0f, -10f);
		GameObject icon = new GameObject("InteractiveIcon", typeof(GameObjectAnimationPMGUI), typeof(ExtendedObserverColliderPMGUI), typeof(Renderer), typeof(Collider));
		icon.layer = 31;
		icon.transform.localScale = new Vector3(20f, 20f, 1f);
		EngineHost.RegisterAsset("PluginManager/InteractiveIcons/InteractiveIcon", icon);
		if (config != null)
		{
			Directory.CreateDirectory(XmlLoader.GetXmlDirectoryPath());
			// config holds parameter elements that go inside the root element of the cached plugin
			// config.
			File.WriteAllText(Path.Combine(XmlLoader.GetXmlDirectoryPath(), "iospluginmanager.xml"), "<pluginmanager>" + config + "</pluginmanager>");
		}
		Listen("InteractiveIconWasShowEvent", "InteractiveIconWasHideEvent");
		Start();
		EngineHost.Frame();
	}

	// Press, move by dragX pixels, release; returns the store page it opened, if any.
	private static string Tap(float x, float y, float dragX = 0f)
	{
		// Only URLs opened after this count belong to this tap; SingleOrDefault fails the test if
		// one tap opened more than one.
		int opened = EngineHost.OpenedUrls.Count;
		EngineHost.MousePosition = new Vector3(x, y, 0f);
		EngineHost.SetMouseButton(0, true);
		EngineHost.Frame();
		EngineHost.MousePosition = new Vector3(x + dragX, y, 0f);
		EngineHost.Frame();
		EngineHost.SetMouseButton(0, false);
		EngineHost.Frame();
		string url = EngineHost.OpenedUrls.Skip(opened).SingleOrDefault();
		// The extra second lets the hide and show animations after a tap finish before the next
		// step.
		EngineHost.Seconds(1f);
		return url;
	}

	[Fact]
	public void PlaceShowsTheListedAppsInTurnTapByTapUntilUnregistered()
	{
		Scene();
		Assert.Equal(3, PluginManager.GetAvaileableIconsCount());
		// An app the device reports as installed is not counted, so words drops out and leaves 2.
		EngineHost.AndroidAnswer = call => call.Method == "appIsInstalled" && "com.example.words".Equals(call.Args[0]);
		Assert.Equal(2, PluginManager.GetAvaileableIconsCount());
		EngineHost.AndroidAnswer = null;
		PluginManager.RegisterInteractiveIconPlace(100, 200);
		EngineHost.Seconds(0.5f);
		Assert.Equal(new[] { Show }, Heard);
		GameObject icon = GameObject.Find("InteractiveIcon(Clone)");
		Assert.Equal(new Vector3(100f, 200f, 10f), Camera.allCameras[0].WorldToScreenPoint(icon.transform.position));
		Assert.Equal(8, icon.renderer.material.mainTexture.width);

		// Each tap opens the shown app and then swaps in the next one: puzzle, then racer.
		Assert.Equal("market://details?id=com.example.puzzle", Tap(100, 200));
		Assert.Equal(new[] { Show, Hide, Show }, Heard);
		Assert.Equal("market://details?id=com.example.racer", Tap(100, 200));
		PluginManager.UnregisterAllInteractiveIconPlaces(0.2f);
		EngineHost.Seconds(1f);
		Assert.Equal(new[] { Show, Hide, Show, Hide, Show, Hide }, Heard);
		// After unregistering, the icon object is gone and a tap at the same place opens nothing.
		Assert.Null(GameObject.Find("InteractiveIcon(Clone)"));
		Assert.Null(Tap(100, 200));
	}

	[Fact]
	public void DragObserverTurnsPressesOnMaskedCollidersIntoTouchesAndADragIsNoTap()
	{
		Camera cam = new GameObject("Camera", typeof(Camera)).GetComponent<Camera>();
		cam.transform.position = new Vector3(0f, 0f, -10f);
		DragObserverPMGUI observer = new GameObject("DragObserverPMGUI", typeof(DragObserverPMGUI)).GetComponent<DragObserverPMGUI>();
		observer.Cam = cam;
		// Only colliders on layer 8 are observed, so Other at x = 3 (742 pixels) gets no touch.
		observer.LayerMask = 1 << 8;
		List<string> touches = new List<string>();
		foreach (string name in new[] { "Button", "Other" })
		{
			GameObject go = new GameObject(name, typeof(Collider), typeof(ExtendedObserverColliderPMGUI));
			go.layer = name == "Button" ? 8 : 0;
			go.transform.position = new Vector3(name == "Button" ? 0f : 3f, 0f, 0f);
			go.GetComponent<ObserverColliderPMGUI>().TouchDown += (t) => touches.Add("down " + name);
			go.GetComponent<ObserverColliderPMGUI>().TouchUp += (t) => touches.Add("up " + name + " " + (t.worldPosition - t.startWorldPosition).x);
		}
		// 76.8 pixels a world unit: 10 pixels stay a tap, 400 pixels (5.2 units) are a drag.
		Tap(512f, 384f);
		Tap(512f, 384f, 10f);
		Tap(512f, 384f, 400f);
		Tap(742f, 384f);
		// The 400-pixel drag gives a down on Button but no up, so it does not count as a tap.
		Assert.Equal(new[] { "down Button", "up Button 0", "down Button", "up Button " + 10f / 76.8f, "down Button" }, touches);
	}

	[Fact]
	public void RemoteListQueuesByPriorityAndADragOnTheIconOpensNothing()
	{
		Scene();
		string list = Path.Combine(Application.persistentDataPath, "icons.csv");
		// Each line becomes app id, two icon paths, 0 and the priority: puzzle 8, racer 6, words
		// 2.
		File.WriteAllText(list, string.Join("\n", new[] { "puzzle,8", "racer,6", "words,2" }.Select(a => "com.example." + a.Replace(",", ",InteractiveIcons/Icons/x,InteractiveIcons/Icons/x,0,") + ",")));
		((PMInteractiveIconsManager)Object.FindObjectOfType(typeof(PMInteractiveIconsManager))).LoadRemoteIconsList("file://" + list);
		EngineHost.Frame();
		PluginManager.RegisterInteractiveIconPlace(100, 200);
		PluginManager.RegisterInteractiveIconPlace(300, 200);
		EngineHost.Seconds(0.5f);
		// A 60-pixel drag on the icon at (300, 200) opens nothing.
		Assert.Null(Tap(300, 200, 60f));
		// Lowest priority first; a tapped app of priority 3 or lower comes back first, the others go last.
		string[] opened = { Tap(300, 200), Tap(300, 200), Tap(100, 200), Tap(100, 200) };
		Assert.Equal(new[] { "racer", "puzzle", "words", "words" }, opened.Select(u => u.Substring(u.LastIndexOf('.') + 1)));
	}

	[Fact]
	public void ConfigLimitCapsPlacesAShownPlaceIsFreedOnceItsIconHidAndBlockedAdsTakeNone()
	{
		// A limit of 1 lets only one place show an icon at a time.
		Scene("<parameter key=\"PM_INTERACTIVE_ICONS_LIMIT\" type=\"standard\">1</parameter>");
		PluginManager.RegisterInteractiveIconPlace(100, 200);
		PluginManager.RegisterInteractiveIconPlace(500, 200);
		EngineHost.Seconds(0.5f);
		Assert.Equal(new[] { Show }, Heard);

		// The place at 100 is freed only when its 0.5 s hide ends; the place at 500, registered
		// while the hide runs, is not shown even afterwards, so it is registered again.
		PluginManager.UnregisterInteractiveIconPlace(100, 200, 0.5f);
		PluginManager.RegisterInteractiveIconPlace(500, 200);
		EngineHost.Seconds(0.4f);
		Assert.Equal(new[] { Show }, Heard);
		EngineHost.Seconds(0.2f);
		Assert.Equal(new[] { Show, Hide }, Heard);
		PluginManager.RegisterInteractiveIconPlace(500, 200);
		EngineHost.Seconds(0.5f);
		Assert.Equal(new[] { Show, Hide, "InteractiveIconWasShowEvent(500,200)" }, Heard);
		Assert.Equal("market://details?id=com.example.puzzle", Tap(500, 200));
		PluginManager.UnregisterAllInteractiveIconPlaces(0f);
		EngineHost.Frames(2);
		PluginManager.BlockAdsAfterBuyingInapp();
		PluginManager.RegisterInteractiveIconPlace(100, 200);
		EngineHost.Seconds(0.5f);
		// Three shows: one at 100, one at 500, and the next icon after the tap at 500; the place
		// registered after blocking ads shows none.
		Assert.Equal(3, Heard.Count(h => h.StartsWith("InteractiveIconWasShowEvent")));
	}
}
