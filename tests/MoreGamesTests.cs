using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MoreGamesTests : PluginManagerTest
{
	private float smallest;

	// The more-games screen as a scene holds it: a camera of one unit a pixel, the touch observer, the list
	// view with its clipping, the button prefab (a 200x100 mesh, icon and name below it) and the list manager
	// (its pool kept off screen) with three apps whose icons are loaded.
	private static ValvitixMoreGamesListManager Scene(ListViewPMGUI.Alignment alignment, float width, float height)
	{
		Camera cam = new GameObject("Camera", typeof(Camera)).GetComponent<Camera>();
		cam.orthographicSize = 384f;
		cam.transform.position = new Vector3(0f, 0f, -10f);
		new GameObject("DragObserverPMGUI", typeof(DragObserverPMGUI)).GetComponent<DragObserverPMGUI>().Cam = cam;
		GameObject prefab = new GameObject("Button", typeof(MeshFilter), typeof(Renderer), typeof(Collider), typeof(ExtendedObserverColliderPMGUI), typeof(BoundsObjectPMGUI), typeof(ValvitixMoreGamesButton));
		prefab.GetComponent<MeshFilter>().mesh = new Mesh { vertices = new[] { new Vector3(-100f, -50f, 0f), new Vector3(100f, 50f, 0f) } };
		ValvitixMoreGamesButton button = prefab.GetComponent<ValvitixMoreGamesButton>();
		button.icon = new GameObject("Icon", typeof(Renderer));
		button.applicationDisplayName = new GameObject("Name", typeof(TextMeshWrapper)).GetComponent<TextMeshWrapper>();
		button.icon.transform.parent = button.applicationDisplayName.transform.parent = prefab.transform;
		EngineHost.RegisterAsset("MoreGames/Button", prefab);
		ListViewPMGUI list = new GameObject("List", typeof(ListViewPMGUI), typeof(ListClippingPMGUI)).GetComponent<ListViewPMGUI>();
		list.alignment = alignment;
		list.VisibleArea = new Vector2(width, height);
		GameObject screen = new GameObject("MoreGames");
		screen.transform.position = new Vector3(0f, -2000f, 0f);
		ValvitixMoreGamesListManager manager = screen.AddComponent<ValvitixMoreGamesListManager>();
		manager.list = list;
		manager.listElement = prefab.GetComponent<BoundsObjectPMGUI>();
		manager.mgApps = new List<MGApp>();
		foreach (string app in new[] { "puzzle", "racer", "words" })
		{
			PMNewResourceManager.AddResourceFromUnity(PMNResourceType.texture, "MG_" + app, "InteractiveIcons/Icons/" + app);
			manager.mgApps.Add(new MGApp { Appid = "com.example." + app, Name = app.ToUpper(), Tag = "MG_" + app });
		}
		return manager;
	}

	// Presses the object's middle, moves by dragX pixels, lets go and runs half a second, noting the smallest
	// scale it took; the store page opened, if any.
	private string Tap(Transform target, float dragX = 0f)
	{
		int opened = EngineHost.OpenedUrls.Count;
		EngineHost.MousePosition = Camera.main.WorldToScreenPoint(target.position);
		EngineHost.SetMouseButton(0, true);
		EngineHost.Frame();
		EngineHost.MousePosition += new Vector3(dragX, 0f, 0f);
		EngineHost.Frame();
		EngineHost.SetMouseButton(0, false);
		this.smallest = 1f;
		for (int i = 0; i < 30; i++)
		{
			EngineHost.Frame();
			this.smallest = Math.Min(this.smallest, target.localScale.x);
		}
		Assert.Equal(Vector3.one, target.localScale);
		return EngineHost.OpenedUrls.Skip(opened).SingleOrDefault();
	}

	[Fact]
	public void ListShowsItsAppsAsButtonsAndATapPlaysThePressThenOpensTheStoreOfAnAppNotInstalled()
	{
		ValvitixMoreGamesListManager manager = Scene(ListViewPMGUI.Alignment.Vertical, 400f, 300f);
		Start();
		EngineHost.AndroidAnswer = (call) => call.Method == "appIsInstalled" && "com.example.words".Equals(call.Args[0]);
		EngineHost.Frame();
		ValvitixMoreGamesButton[] buttons = manager.listElements.Take(3).ToArray();
		Assert.Equal(new[] { "PUZZLE", "RACER", "WORDS" }, buttons.Select(b => b.GetComponentsInChildren<TextMesh>()[0].text));
		UnityEngine.Object icon;
		Assert.True(PMNewResourceManager.TryGetLoadedResource("MG_racer", out icon));
		Assert.Same(icon, buttons[1].icon.renderer.material.mainTexture);
		// Lines 100 high from the top of the 400 wide area, two buttons a line.
		Assert.Equal(new[] { new Vector3(-100f, 100f, 0f), new Vector3(100f, 100f, 0f), new Vector3(-100f, 0f, 0f) }, buttons.Select(b => b.transform.position));

		TakeCalls();
		Assert.Equal("market://details?id=com.example.racer", Tap(buttons[1].transform));
		Assert.Equal(0.9f, this.smallest, 3);
		Assert.Null(Tap(buttons[2].transform));
		Assert.Equal(0.9f, this.smallest, 3);
		Assert.Equal(new[] { "AndroidPluginManager.appIsInstalled(com.example.racer)", "AndroidPluginManager.appIsInstalled(com.example.words)" }, TakeCalls());
		// A button closed in the middle of its press leaves the other buttons their presses.
		EngineHost.MousePosition = Camera.main.WorldToScreenPoint(buttons[0].transform.position);
		EngineHost.SetMouseButton(0, true);
		EngineHost.Frame();
		EngineHost.SetMouseButton(0, false);
		EngineHost.Frame();
		UnityEngine.Object.Destroy(buttons[0].gameObject);
		Assert.Equal("market://details?id=com.example.racer", Tap(buttons[1].transform));
	}

	[Fact]
	public void HorizontalListFillsColumnsScrollsByADragThatIsNoTapAndReloadsAtTheStart()
	{
		ValvitixMoreGamesListManager manager = Scene(ListViewPMGUI.Alignment.Horizontal, 300f, 200f);
		EngineHost.Frame();
		Transform[] buttons = manager.listElements.Take(3).Select(b => b.transform).ToArray();
		// Columns 200 wide from the left of the 300 wide area, two buttons a column.
		Assert.Equal(new[] { new Vector3(-50f, 50f, 0f), new Vector3(-50f, -50f, 0f), new Vector3(150f, 50f, 0f) }, buttons.Select(b => b.position));
		// 150 to the left scrolls as far as the last column's end, 100.
		Assert.Null(Tap(buttons[0], -150f));
		Assert.Equal(1f, this.smallest);
		Assert.Equal(new Vector3(-150f, 50f, 0f), buttons[0].position);

		manager.mgApps.RemoveAt(0);
		manager.ReloadList();
		Assert.Equal("RACER", buttons[0].name);
		Assert.Equal(new[] { new Vector3(-50f, 50f, 0f), new Vector3(-50f, -50f, 0f), new Vector3(0f, -2000f, 0f) }, buttons.Select(b => b.position));
		// More apps than the pool has buttons: the list shows as many as it has.
		for (int i = 0; i < 20; i++) manager.mgApps.Add(new MGApp { Appid = "com.example.more" + i, Name = "MORE" + i, Tag = "MG_more" + i });
		manager.ReloadList();
		Assert.Equal("MORE17", manager.listElements[19].name);
	}
}
