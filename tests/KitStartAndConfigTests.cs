/*
 * Tests how the kit comes into being and how it reads its configuration. The first read of a
 * PluginManager static builds the manager, its XmlLoader and a backend chosen by device model, all
 * under one root object. Once that root is destroyed, static reads return defaults. Remote
 * parameters come from the loaded XML and can be replaced by RefreshConfig, which loads from a URL
 * over several frames and keeps the old values if the load fails. Local parameters map game keys
 * to store ids in both directions.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class KitStartAndConfigTests : PluginManagerTest
{
	[Fact]
	public void FirstUseBuildsTheKitOnceAndAfterItsDestroyCallsGiveDefaults()
	{
		Listen("PluginManagerIsReadyEvent");
		// The model is set before the first access because the backend is chosen from it when the
		// kit is built.
		EngineHost.DeviceModel = "Nexus 5";
		// Reading IsPluginManagerReady is the first access and builds the kit. Calling
		// StartPluginManager afterwards keeps the same instance, and the ready event is raised
		// only once.
		Assert.True(PluginManager.IsPluginManagerReady);
		PluginManager manager = PluginManager.Instance;
		PluginManager.StartPluginManager();

		Assert.Same(manager, PluginManager.Instance);
		Assert.Equal(new[] { "PluginManagerIsReadyEvent()" }, Heard);
		GameObject root = GameObject.Find("PluginManagerStuff");
		Assert.Same(root.transform, manager.transform.parent);
		Assert.Same(root.transform, GameObject.Find("XmlLoader").transform.parent);
		Assert.Same(manager.transform, Backend.transform.parent);
		Assert.IsType<AndroidPluginManager>(Backend);

		Object.Destroy(root);
		// Destroyed objects go away at the end of the frame, so one frame passes before the
		// statics are read.
		EngineHost.Frame();
		Assert.Null(PluginManager.Instance);
		Assert.False(PluginManager.IsPluginManagerReady);
		Assert.Equal("", PluginManager.GetRemoteParameter("IN_REVIEW"));
		Assert.Equal("0", PluginManager.GetInappPriceWithoutSpecialCharacters("CoinPack1"));
		Assert.Null(PluginManager.PMPushes);
		Assert.Null(GameObject.Find("PluginManager"));
	}

	[Fact]
	public void AManagerPlacedOnTheSceneIsTakenWithTheBackend()
	{
		// A manager added to a scene object becomes the instance and gets the backend as its
		// child, with no separate start call.
		PluginManager placed = new GameObject("PluginManager", typeof(PluginManager)).GetComponent<PluginManager>();
		Assert.True(PluginManager.IsPluginManagerReady);
		Assert.Same(placed, PluginManager.Instance);
		Assert.Same(placed.transform, Backend.transform.parent);
	}

	[Theory]
	[InlineData("kfthwi", true)]
	[InlineData("Nexus 5", false)]
	public void KindleModelsGetTheAmazonBackendItsJavaClassAndItsStore(string model, bool kindle)
	{
		// "kfthwi" selects AmazonPluginManager, which opens amzn store URLs and sends purchases to
		// its own Java class. "Nexus 5" keeps the Android backend and market URLs.
		Start(model);
		PluginManager.DisplayAppInStore("123");
		PluginManager.BuyInapp("CoinPack1");

		Assert.Equal(kindle, Backend is AmazonPluginManager);
		Assert.Equal(kindle ? "amzn://apps/android?p=123" : "market://details?id=123", Assert.Single(EngineHost.OpenedUrls));
		Assert.Equal((kindle ? "Amazon" : "Android") + "PluginManager.buyInapp(com.valvitix.game.coinpack1,False)", Assert.Single(TakeCalls()));
	}

	[Fact]
	public void RemoteConfigAnswersAndARefreshFromAUrlReplacesIt()
	{
		Listen("RefreshConfigSuccessEvent", "RefreshConfigFailEvent");
		Start();
		PMXmlValue prompt;
		Assert.Equal("Bubbles", PluginManager.GetRemoteParameter("INTERACTIVE_ADS_SEQUENCE"));
		Assert.Equal("", PluginManager.GetRemoteParameter("NO_SUCH_KEY"));
		// A structured parameter can be read only as the type PMXmlValue; asking for any other
		// type fails.
		Assert.True(PluginManager.TryGetRemoteStructure("VALVITIX_PROMPT", typeof(PMXmlValue), out prompt));
		Assert.Equal(PMXmlValueType.valvitix_prompt, prompt.Type);
		Assert.False(PluginManager.TryGetRemoteStructure("VALVITIX_PROMPT", typeof(object), out prompt));
		Assert.False(PluginManager.IsInReview());
		Assert.True(PluginManager.IsOptimizationOn());
		Assert.False(PluginManager.IsFunctionalityEnable(PMFunctionality.cash_play));
		Assert.True(PluginManager.IsFunctionalityEnable(PMFunctionality.banners));
		Assert.True(PluginManager.IsFunctionalityEnableInReview(PMFunctionality.banners));

		string other = Path.Combine(Application.persistentDataPath, "other.xml");
		File.WriteAllText(other, "<c><parameter key=\"IN_REVIEW\">1</parameter><parameter key=\"INTERACTIVE_ADS_SEQUENCE\" type=\"sequence\">Banner</parameter>"
			+ "<parameter key=\"FUNCTIONALITY_IN_REVIEW_BANNERS\">0</parameter></c>");
		// The refresh file puts the game in review, changes the sequence and turns banners off
		// while in review. After the refresh, optimization also reads as off.
		PluginManager.RefreshConfig("file://" + other);
		// The load completes over frames, so two frames pass before the event and the new values
		// are checked.
		EngineHost.Frames(2);
		Assert.Equal(new[] { "RefreshConfigSuccessEvent()" }, Heard);
		Assert.Equal("Banner", PluginManager.GetRemoteParameter("INTERACTIVE_ADS_SEQUENCE"));
		Assert.True(PluginManager.IsInReview());
		Assert.False(PluginManager.IsOptimizationOn());
		Assert.False(PluginManager.IsFunctionalityEnableInReview(PMFunctionality.banners));

		PluginManager.RefreshConfig("file://" + other + ".missing");
		EngineHost.Frames(2);
		// A missing file raises the fail event, and the values from the earlier refresh stay in
		// place.
		Assert.Equal("RefreshConfigFailEvent()", Heard[1]);
		Assert.True(PluginManager.IsInReview());
	}

	[Fact]
	public void OnlyStandardAndSequenceParametersReadAsText()
	{
		Start();
		Assert.Equal("0", PluginManager.GetRemoteParameter("IN_REVIEW"));
		Assert.Equal("3;default_0;default_1;default_2", PluginManager.GetRemoteParameter("BUBBLES_SEQUENCE"));
		// Structured parameters such as the prompt and more games read as empty text, while a
		// sequence gives its whole text.
		Assert.Equal("", PluginManager.GetRemoteParameter("VALVITIX_PROMPT"));
		Assert.Equal("", PluginManager.GetRemoteParameter("MORE_GAMES"));
	}

	[Fact]
	public void LocalParametersGiveStoreIdsAndKeysBack()
	{
		Start();
		// Lookups work both ways between key and store id, and a missing entry in either direction
		// gives an empty string.
		Assert.Equal("com.valvitix.game.coinpack1", PluginManager.GetLocalParameter("CoinPack1"));
		Assert.Equal("CoinPack1", PluginManager.GetLocalParameterKey("com.valvitix.game.coinpack1"));
		Assert.Equal("false", PluginManager.GetLocalParameter("isLandscape"));
		Assert.Equal("", PluginManager.GetLocalParameter("NoSuchKey"));
		Assert.Equal("", PluginManager.GetLocalParameterKey("com.valvitix.game.none"));
	}
}
