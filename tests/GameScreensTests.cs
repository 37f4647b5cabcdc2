/*
 * Builds small scenes in code and checks the game screens and managers against them. Objects are
 * assembled inactive and switched on only once their fields are set, so their wake-up code sees a
 * finished scene. Time and frames move only through EngineHost, so every animated value is
 * asserted after an explicit number of frames or seconds.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The game screens on scenes built in code, and the rules they rest on.
/// </summary>
public class GameScreensTests : EngineTest
{
	/// <summary>
	/// Board fills hud, background and circles so the tests can check what Show and Hide did to
	/// them.
	/// </summary>
	GameObject hud;
	Renderer background;
	CircleScript[] circles;

	static GameObject Obj(string name, GameObject parent = null)
	{
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		return g;
	}

	static T Add<T>(string name, GameObject parent = null) where T : Component
	{
		return Obj(name, parent).AddComponent<T>();
	}

	/// <summary>
	/// Wires the collider and scaled transform onto the circle's own object, since no scene
	/// supplies them.
	/// </summary>
	static CircleScript Circle(string name, GameObject parent, int id)
	{
		CircleScript c = Add<CircleScript>(name, parent);
		c.circleCollider = c.gameObject.AddComponent<Collider>();
		c.scalledTrans = c.transform;
		c.id = id;
		return c;
	}

	// A board with a HUD animation, a background, a coin and circles of these ids, woken as a scene loads.
	BoardScript Board(params int[] ids)
	{
		// The managers are added to active objects, so they wake before the board parts below.
		Add<CircleManager>("Circles");
		Add<TouchObserver>("Touches");
		Add<DeviceQuality>("Quality");
		Add<GameManager>("Game").backgroundColor = Color.red;
		GameObject root = Obj("Board");
		// Keeping root inactive defers the Awake and OnEnable of everything added under it until
		// it is activated at the end, after toDisable and background are set.
		root.SetActive(false);
		BoardScript board = root.AddComponent<BoardScript>();
		board.toDisable = Obj("Play", root);
		hud = Add<GuiAnim>("Hud", root).gameObject;
		board.background = background = Add<Renderer>("Background", root);
		Add<CoinScript>("Coin", root);
		circles = Array.ConvertAll(ids, id => Circle("Circle" + id, root, id));
		root.SetActive(true);
		return board;
	}

	[Fact]
	public void BoardShowRegistersCirclesAndShowsHudAndBackgroundHideUndoesIt()
	{
		BoardScript board = Board(1, 2);
		EngineHost.Seconds(1f);
		// After loading, the board starts hidden: the HUD, the play part and the background are
		// all off, and no circle is registered.
		Assert.False(hud.activeSelf || board.toDisable.activeSelf || background.enabled);
		Assert.Empty(CircleManager.Instance.circles);

		// Show registers the board's circles with CircleManager in child order and fades the
		// background in from a low alpha up to 0.75.
		board.Show();
		Assert.Equal(circles, CircleManager.Instance.circles);
		Assert.True(board.toDisable.activeSelf && hud.activeSelf && background.enabled);
		Assert.InRange(background.material.color.a, 0.01f, 0.5f);
		EngineHost.Seconds(1f);
		Assert.Equal(0.75f, background.material.color.a);
		Assert.Equal(Vector3.one, hud.transform.localScale);

		// Hide undoes Show and also switches off the circles' colliders.
		board.Hide();
		EngineHost.Seconds(1f);
		Assert.Empty(CircleManager.Instance.circles);
		Assert.False(hud.activeSelf || board.toDisable.activeSelf || background.enabled || circles[0].circleCollider.enabled);

		// With low device quality, Show(true) puts the background straight at 0.75 with no frame
		// run, and re-enables the colliders that Hide turned off.
		DeviceQuality.Instance.deviceQualityType = DeviceQuality.DeviceQualityType.lowlevel;
		board.Show(true);
		Assert.Equal(0.75f, background.material.color.a);
		Assert.True(hud.activeSelf && circles[0].circleCollider.enabled);
	}

	[Fact]
	public void VisitedCirclesSkipsIdsMinus2AndMinus3()
	{
		BoardScript board = Board(1, 2, -2, -3, 3);
		board.Show();
		for (int i = 0; i < 4; i++) circles[i].itWasVisited = true;
		// Ids -2 and -3 are not counted among the four visited circles, so ids 1 and 2 give 2; the
		// unvisited id 3 adds nothing.
		Assert.Equal(2, board.VisitedCircles());
	}

	[Fact]
	public void SwitchAnimatesToTheOnPoseAndJumpsToOffWhenAsked()
	{
		GameObject root = Obj("Switch");
		root.SetActive(false);
		ButtonSwitchController sw = root.AddComponent<ButtonSwitchController>();
		sw.rotateObject = Obj("Knob", root).transform;
		// The knob starts at 90°, which is also where the ON pose leaves it.
		sw.rotateObject.localRotation = Quaternion.Euler(0f, 0f, 90f);
		sw.moveObject = Obj("Slider", root).transform;
		sw.positionON = new Vector3(1f, 0f, 0f);
		sw.positionOFF = new Vector3(-1f, 0f, 0f);
		sw.txtON = Add<exSpriteFont>("On", root);
		sw.txtOFF = Add<exSpriteFont>("Off", root);
		sw.txtColorON = Color.red;
		sw.txtColorOFF = Color.black;
		root.SetActive(true);

		// Switch(true, false) animates: after five frames the slider is between the two poses, and
		// after a second it is at positionON.
		sw.Switch(true, false);
		EngineHost.Frames(5);
		Assert.InRange(sw.moveObject.localPosition.x, -0.9f, 0.9f);
		EngineHost.Seconds(1f);
		Assert.Equal(sw.positionON, sw.moveObject.localPosition);
		Assert.Equal(90f, sw.rotateObject.localRotation.eulerAngles.z, 3);
		// The ON label gets the ON colour at its top, and the OFF label gets the OFF colour at its
		// bottom.
		Assert.Equal(Color.red, sw.txtON.topColor);
		Assert.Equal(Color.black, sw.txtOFF.botColor);

		// Switch(false, true) jumps with no frame run: the slider is at positionOFF at once and
		// the knob reads 270°.
		sw.Switch(false, true);
		Assert.Equal(sw.positionOFF, sw.moveObject.localPosition);
		Assert.Equal(270f, sw.rotateObject.localRotation.eulerAngles.z, 3);
		Assert.Equal(Color.red, sw.txtOFF.topColor);
	}

	[Fact]
	public void CameraFollowsItsTargetZoomsAndTurns()
	{
		Add<DeviceQuality>("Quality");
		Camera cam = Add<Camera>("Camera");
		CameraFollow follow = cam.gameObject.AddComponent<CameraFollow>();
		follow.speed = 5f;
		Transform target = Obj("Player").transform;
		target.position = new Vector3(10f, 0f, 0f);
		follow.SetTarget(target);
		// In the default follow type, the camera closes on the target to within 0.001 units in 3
		// s.
		follow.EnableFollow(false);
		EngineHost.Seconds(3f);
		Assert.True(Vector3.Distance(target.position, cam.transform.position) < 0.001f);

		follow.cameraFollowType = CameraFollow.CameraFollowType.linear;
		target.position = new Vector3(0f, 10f, 0f);
		follow.SetTarget(target);
		// In linear mode the camera lands exactly on the target on the 14th frame and not before;
		// this count is pinned by the asserts, so changing speed or the frame time moves it.
		EngineHost.Frames(13);
		Assert.NotEqual(target.position, cam.transform.position);
		EngineHost.Frame();
		Assert.Equal(target.position, cam.transform.position);

		follow.SwitchCameraSize(10f);
		// SwitchAngle turns the target rotation to ±45° about z; eulerAngles gives 0..360, so the
		// target is mapped into that range: -45 becomes (-45 + 360) % 360 = 315.
		follow.SwitchAngle();
		EngineHost.Seconds(3f);
		Assert.Equal(10f, cam.orthographicSize);
		Assert.Equal(45f, Mathf.Abs(follow.GetTargetRotation().z));
		Assert.Equal((follow.GetTargetRotation().z + 360f) % 360f, cam.transform.rotation.eulerAngles.z, 1);
		// Zoomed while not following, and following again before the zoom ends: it goes on following.
		follow.DisableFollow(false);
		follow.SwitchCameraSize(20f);
		follow.EnableFollow(false);
		EngineHost.Seconds(3f);
		target.position = new Vector3(5f, 5f, 0f);
		follow.SetTarget(target);
		EngineHost.Seconds(1f);
		// The zoom still reaches 20, and the camera sits on the new target after a second.
		Assert.Equal(20f, cam.orthographicSize);
		Assert.Equal(target.position, cam.transform.position);
	}

	[Fact]
	public void CoinsButtonSwapsWhenAllCoinsAreTakenWhileTurningAndCounterShowsCoins()
	{
		GameObject root = Obj("CoinsButton");
		root.SetActive(false);
		CoinsButtonScript button = root.AddComponent<CoinsButtonScript>();
		CircleScript circle = button.whenCircleIsRotating = Circle("Circle", root, 0);
		GameObject parent = Obj("Coins", root);
		button.coinsParentToCheck = parent.transform;
		CoinScript[] coins = { Add<CoinScript>("Coin1", parent), Add<CoinScript>("Coin2", parent) };
		button.withCoinsObject = Obj("With", root);
		button.withOutCoinsObject = Obj("Without", root);
		root.SetActive(true);
		button.ResetButton();

		// Taking every coin before the circle rotates does not swap the button: a frame later,
		// with rotation on and a coin back, it still shows the with-coins object; it swaps only
		// when every coin is taken while rotating.
		coins[0].isTaked = coins[1].isTaked = true;
		EngineHost.Frame();
		circle.isRotate = true;
		coins[1].isTaked = false;
		EngineHost.Frame();
		Assert.True(button.withCoinsObject.activeSelf && !button.withOutCoinsObject.activeSelf);
		coins[1].isTaked = true;
		EngineHost.Frame();
		Assert.True(!button.withCoinsObject.activeSelf && button.withOutCoinsObject.activeSelf);

		CoinsManager manager = Add<CoinsManager>("CoinsManager");
		exSpriteFont counter = Add<exSpriteFont>("Counter");
		counter.gameObject.AddComponent<CoinsCounterScript>();
		manager.Coins = 12345;
		// The counter formats with N0 in the current culture, so the expected text is built the
		// same way.
		Assert.Equal(12345.ToString("N0"), counter.text);
	}

	[Fact]
	public void ColorManagerCyclesAndGivesThePlayerColourEarlyInARandomGame()
	{
		// gray, halfway between red and black, is the player colour, so it cannot be mistaken for
		// either circle colour.
		Color gray = Color.Lerp(Color.red, Color.black, 0.5f);
		GameManager game = Add<GameManager>("Game");
		Add<CircleManager>("Circles");
		Add<PlayerManager>("Player").playerColor = gray;
		ColorManager colors = Add<ColorManager>("Colors");
		colors.circlesColors = new[] { Color.red, Color.black };
		// SwitchColor moves currentIndex from 0 to 1, and SwitchColor(0) sets it back.
		colors.SwitchColor();
		Assert.Equal(Color.black, colors.GetActuallyColor());
		colors.SwitchColor(0);
		Assert.Equal(Color.red, colors.GetActuallyColor());

		// With random colours on, the player colour is given while no game is playing (even at
		// score 20) and while the score is below 10; from 10 up, the colour at randomIndex is
		// given.
		colors.randomColors = true;
		game.Score = 20;
		Assert.Equal(gray, colors.GetActuallyColor());
		game.isPlaying = true;
		game.Score = 9;
		Assert.Equal(gray, colors.GetActuallyColor());
		game.Score = 10;
		Assert.Equal(colors.circlesColors[colors.randomIndex], colors.GetActuallyColor());
	}

	[Fact]
	public void ColorSwitchWrapsAndPicksAnotherRandomColour()
	{
		ColorManager colors = Add<ColorManager>("Colors");
		colors.circlesColors = new Color[3];
		// Over 20 switches among three colours, randomIndex changes every time and stays in 0..2,
		// while currentIndex steps and wraps, ending at 20 % 3 = 2.
		for (int i = 0; i < 20; i++)
		{
			int last = colors.randomIndex;
			colors.SwitchColor();
			Assert.NotEqual(last, colors.randomIndex);
			Assert.InRange(colors.randomIndex, 0, 2);
		}
		Assert.Equal(20 % 3, colors.currentIndex);

		// With a single colour there is nothing else to pick: both indices stay at 0 and the
		// switch still returns.
		colors.circlesColors = new Color[1];
		colors.currentIndex = 0;
		colors.SwitchColor();
		Assert.Equal(0, colors.currentIndex);
		Assert.Equal(0, colors.randomIndex);
	}

	[Fact]
	public void CreditsTypeLettersSwapMarkersRevealTheirObjectsAndStopOnHide()
	{
		GameObject root = Obj("Credits");
		root.SetActive(false);
		CreditsScript credits = root.AddComponent<CreditsScript>();
		exSpriteFont text = Add<exSpriteFont>("Text", root);
		// '*' is listed in exceptions, paired with the star object; the finished text shows '+' in
		// its place.
		text.text = "A*B";
		GameObject star = Obj("Star", root);
		credits.credits = new[] { text };
		credits.exceptions = new[] { "*-+" };
		credits.exceptionsObjects = new[] { star };
		root.SetActive(true);

		// ShowCredits clears the text and types it letter by letter, so after 0.27 s only "A" is
		// there.
		credits.ShowCredits();
		Assert.Equal("", text.text);
		EngineHost.Seconds(0.27f);
		Assert.Equal("A", text.text);
		// HideCredits stops the typing where it is and leaves the marker's object hidden.
		credits.HideCredits();
		EngineHost.Seconds(1f);
		Assert.Equal("A", text.text);
		Assert.False(star.activeSelf);

		// Showing again types from the start, finishes within a second, swaps the marker and
		// reveals star.
		credits.ShowCredits();
		EngineHost.Seconds(1f);
		Assert.Equal("A+B", text.text);
		Assert.True(star.activeSelf);
	}

	[Fact]
	public void IndicatorsShowTheGameModeAndFollowItsSwitch()
	{
		GameManager game = Add<GameManager>("Game");
		GameObject on = Obj("HardOn"), off = Obj("HardOff");
		GameObject root = Obj("Indicators");
		root.SetActive(false);
		GameModeIndicatorsChanger changer = root.AddComponent<GameModeIndicatorsChanger>();
		changer.gameModeStateOn = on;
		changer.gameModeStateOff = off;
		root.SetActive(true);
		// On wake the indicators show the current mode, which is not hard mode by default.
		Assert.True(!on.activeSelf && off.activeSelf);

		game.gameMode = GameModeType.HardMode;
		// Setting gameMode switches the indicators at once, without a frame.
		Assert.True(on.activeSelf && !off.activeSelf);
	}

	// An inactive label: sprite font, size adjuster with a 1x1 box, and the script.
	static T Label<T>(string name) where T : Component
	{
		GameObject g = new GameObject(name);
		g.SetActive(false);
		g.AddComponent<exSpriteFont>();
		g.AddComponent<ObjectSizeAdjuster>().boundingBox = new Vector2(1f, 1f);
		return g.AddComponent<T>();
	}

	[Fact]
	public void LabelsShowStorePriceRemoteAmountAndPackCapacityFittedToTheirBoxes()
	{
		EngineHost.Platform = RuntimePlatform.Android;
		EngineHost.IsEditor = false;
		Add<PluginsBinding>("Plugins");
		Add<SaveMeManager>("SaveMe").Price = 300;
		Add<CoinsManager>("Coins").coinsPacksCapacity = new[] { 100, 250, 600, 1500 };
		GetProductPriceScript price = Label<GetProductPriceScript>("Price");
		price.product = ProductName.CoinPack2;
		price.defaultPrice = "0.99";
		GetRemoteAmountScript rate = Label<GetRemoteAmountScript>("Rate");
		rate.type = GetRemoteAmountScript.AmountType.RateMeAmount;
		rate.prefix = "+";
		GetRemoteAmountScript saveMe = Label<GetRemoteAmountScript>("SaveMe");
		saveMe.type = GetRemoteAmountScript.AmountType.SaveMe;
		GetCoinsCapacityScript pack = Label<GetCoinsCapacityScript>("Pack");
		// CoinPack4 reads the fourth capacity, 1500, formatted with N0.
		pack.coinsPack = CoinsPackType.CoinPack4;
		Func<Component, string> text = c => c.GetComponent<exSpriteFont>().text;

		PluginManager.StartPluginManager();
		foreach (Component c in new Component[] { price, rate, saveMe, pack }) c.gameObject.SetActive(true);
		// Until the store answers, the price label shows defaultPrice.
		Assert.Equal("0.99", text(price));
		Assert.True(EngineHost.Until(() => PluginManager.IsPluginManagerReady));
		EngineHost.Frames(3);
		Assert.Equal("0.99", text(price));
		// Remote amounts come from the plugin config once it is ready: the rate label puts its
		// prefix before 50, and the save-me label shows SaveMeManager's price of 300.
		Assert.Equal("+50", text(rate));
		Assert.Equal("300", text(saveMe));
		Assert.Equal(1500.ToString("N0"), text(pack));

		// A store init message carrying the pack's price: once re-enabled, the label shows 1.99
		// without the currency sign, and the adjuster scales it to half so it fits the 1x1 box.
		GameObject.Find("AndroidPluginManager").SendMessage("OnInitInappsSuccessfull", "com.valvitix.game.coinpack2=$1.99");
		price.gameObject.SetActive(false);
		price.gameObject.SetActive(true);
		EngineHost.Frames(3);
		Assert.Equal("1.99", text(price));
		Assert.Equal(new Vector3(0.5f, 0.5f, 1f), price.transform.localScale);
	}

	[Fact]
	public void RemoteAmountShownBeforeTheKitIsReadyIsFilledOnceItIs()
	{
		// The cached config is no config: the kit waits for a refresh.
		Directory.CreateDirectory(XmlLoader.GetXmlDirectoryPath());
		File.WriteAllText(Path.Combine(XmlLoader.GetXmlDirectoryPath(), "iospluginmanager.xml"), "");
		GetRemoteAmountScript rate = Label<GetRemoteAmountScript>("Rate");
		rate.type = GetRemoteAmountScript.AmountType.RateMeAmount;
		rate.gameObject.SetActive(true);
		EngineHost.Frame();
		// A label woken before the kit is ready shows 0.
		Assert.Equal("0", rate.GetComponent<exSpriteFont>().text);

		// Refreshing from the bundled config makes the kit ready, and within three frames the same
		// label shows the remote 50 without being re-enabled.
		PluginManager.RefreshConfig("file://" + Path.Combine(Application.dataPath, "Resources/PluginManager/iospluginmanager.xml"));
		EngineHost.Frames(3);
		Assert.Equal("50", rate.GetComponent<exSpriteFont>().text);
	}

	[Fact]
	public void SizeAdjusterTakesTheSmallerRatio()
	{
		GameObject label = new GameObject("Label", typeof(exSpriteFont), typeof(ObjectSizeAdjuster));
		exSpriteFont font = label.GetComponent<exSpriteFont>();
		ObjectSizeAdjuster adjust = label.GetComponent<ObjectSizeAdjuster>();
		// In a 4x1 box, four letters fit at scale 1 and sixteen are scaled to 0.5, the smaller
		// ratio; z stays 1 in both.
		adjust.boundingBox = new Vector2(4f, 1f);
		adjust.Adjust(font, "ABCD");
		Assert.Equal(new Vector3(1f, 1f, 1f), label.transform.localScale);
		adjust.Adjust(font, "ABCDEFGHIJKLMNOP");
		Assert.Equal(new Vector3(0.5f, 0.5f, 1f), label.transform.localScale);
		// A zero box resets the scale to one.
		adjust.boundingBox = Vector2.zero;
		adjust.Adjust();
		Assert.Equal(Vector3.one, label.transform.localScale);
	}

	// An obstacle manager whose pool of this size hangs under it, made from a prefab built in code.
	static ObstaclesManager Obstacles(int count)
	{
		GameObject prefab = new GameObject("Obstacle", typeof(ObstacleScript));
		// Registered as an asset so the manager can create its pool from it.
		EngineHost.RegisterAsset("Obstacle", prefab);
		GameObject root = Obj("Obstacles");
		root.SetActive(false);
		ObstaclesManager manager = root.AddComponent<ObstaclesManager>();
		manager.obstaclePrefab = prefab;
		manager.obstaclesParent = root.transform;
		// The pool of this size is created under root when the manager wakes, named Obstacle_0,
		// Obstacle_1 and so on.
		manager.obstaclesCount = count;
		root.SetActive(true);
		return manager;
	}

	[Fact]
	public void ObstacleIsPlacedOnACircleAtItsAngleInOrOut()
	{
		ObstaclesManager manager = Obstacles(2);
		CircleScript circle = Circle("Circle", null, 0);
		circle.transform.position = new Vector3(1f, 1f, 0f);
		circle.Init(5f, 0, false);
		circle.circleBorder = 1f;
		manager.SpawnObstacle(circle, 90f, false, ObstacleType.NONE);
		// NONE spawns nothing; GetComponentsInChildren skips inactive objects, so an empty result
		// shows no pooled obstacle was switched on.
		Assert.Empty(manager.GetComponentsInChildren<ObstacleScript>());

		manager.SpawnObstacle(circle, 90f, false, ObstacleType.NORMAL);
		ObstacleScript obstacle = Assert.Single(manager.GetComponentsInChildren<ObstacleScript>());
		Assert.True(obstacle.isUsed);
		Assert.Equal(ObstacleType.NORMAL, obstacle.obstacleType);
		// At 90° the obstacle sits 4.5 units from the circle centre (1, 1) toward -x, the way a
		// 90° z rotation turns the up axis, and it carries that rotation with unit scale.
		Assert.Equal(new Vector3(-3.5f, 1f, 0f), obstacle.trans.position);
		Assert.Equal(90f, obstacle.trans.rotation.eulerAngles.z, 3);
		Assert.Equal(Vector3.one, obstacle.trans.localScale);

		circle.rotateOppositeSpeed = 1f;
		// At 0° with inside set, it sits 4.5 units straight up from the centre; with
		// rotateOppositeSpeed also set, its scale is flipped on x and y.
		manager.SpawnObstacle(circle, 0f, true, ObstacleType.ROTATED);
		obstacle = manager.GetComponentsInChildren<ObstacleScript>()[1];
		Assert.Equal(new Vector3(1f, 5.5f, 0f), obstacle.trans.position);
		Assert.Equal(new Vector3(-1f, -1f, 1f), obstacle.trans.localScale);
	}

	[Fact]
	public void ObstaclePoolGrowsWhenAllAreUsedAndReusesFreedOnes()
	{
		ObstaclesManager manager = Obstacles(1);
		CircleScript circle = Circle("Circle", null, 0);
		circle.Init(5f, 0, false);
		// Two spawns from a pool of one: the second creates Obstacle_1 instead of failing.
		manager.SpawnObstacle(circle, 0f, false, ObstacleType.NORMAL);
		manager.SpawnObstacle(circle, 0f, false, ObstacleType.NORMAL);
		ObstacleScript[] used = manager.GetComponentsInChildren<ObstacleScript>();
		Assert.Equal(new[] { "Obstacle_0", "Obstacle_1" }, Array.ConvertAll(used, o => o.name));
		Assert.All(used, o => Assert.True(o.isUsed));

		// Calling Init again frees and switches off the circle's obstacles, and the next spawn
		// reuses Obstacle_0 first.
		circle.Init(5f, 0, false);
		Assert.Empty(manager.GetComponentsInChildren<ObstacleScript>());
		manager.SpawnObstacle(circle, 0f, false, ObstacleType.NORMAL);
		Assert.Equal("Obstacle_0", Assert.Single(manager.GetComponentsInChildren<ObstacleScript>()).name);
	}
}
