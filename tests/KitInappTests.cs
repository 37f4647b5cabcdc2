/*
 * Tests the in-app purchase flow. Game keys are turned into store ids before they reach the
 * backend, and the backend's text answers are turned back into keys, prices and ownership.
 * Ownership changes only when a purchase answer, a restore or an unlock arrives. Keys without a
 * store id fail at once, with no backend call. The last test drives MacOSStoreKitProvider
 * directly; its unlocks can also be read through PluginManager.
 */
using UnityEngine;
using Xunit;

public class KitInappTests : PluginManagerTest
{
	[Fact]
	public void NothingIsBoughtUntilTheAndroidSideAnswersAPurchase()
	{
		Listen("InitInappsSuccessfullEvent", "PurchaseInappSucesfullEvent", "PurchaseInappFailEvent", "RestoreInappsSuccessfullEvent", "RestoreInappsFailEvent");
		Start();
		PluginManager.InitInapps(new[] { "CoinPack1", "UnlockAll" });
		PluginManager.BuyInapp("CoinPack1");
		PluginManager.BuyInapp("EasyMode", true);
		// Ten frames pass with no answer, so a purchase is never assumed from the call alone.
		// Before the init answer, a price reads "0".
		EngineHost.Frames(10);
		Assert.False(PluginManager.IsInappBought("CoinPack1"));
		Assert.Equal("0", PluginManager.GetInappPriceWithoutSpecialCharacters("CoinPack1"));
		Assert.Equal(new[] { "AndroidPluginManager.initInapps([com.valvitix.game.coinpack1,com.valvitix.game.unlockall])",
			"AndroidPluginManager.buyInapp(com.valvitix.game.coinpack1,False)", "AndroidPluginManager.buyInapp(com.valvitix.game.easymode,True)" }, TakeCalls());

		// The init answer lists store id=price pairs separated by "|". "1,99 €" loses its currency
		// sign to give "1,99", while "$2.99" splits into the price "2.99" and the symbol "$".
		Answer("OnInitInappsSuccessfull", "com.valvitix.game.coinpack1=1,99 €|com.valvitix.game.unlockall=$2.99");
		Answer("OnPurchaseSucesfull", "com.valvitix.game.coinpack1");
		Answer("OnPurchaseFail", "com.valvitix.game.easymode");
		Assert.True(PluginManager.IsInappBought("CoinPack1") && PluginManager.InappBoughtForRealMoney("CoinPack1"));
		Assert.False(PluginManager.IsInappBought("EasyMode"));
		string symbol;
		Assert.Equal("1,99", PluginManager.GetInappPriceWithoutSpecialCharacters("CoinPack1"));
		Assert.Equal("$2.99", PluginManager.GetInappFormattedPrice("UnlockAll"));
		Assert.Equal("2.99", PluginManager.GetInappPrice("UnlockAll", out symbol));
		Assert.Equal("$", symbol);

		PluginManager.RestoreInapps();
		Answer("OnRestoreInappsSuccessfull", "com.valvitix.game.unlockall");
		// The restore answer names the store ids that become owned, and consuming CoinPack1
		// afterwards clears its ownership.
		Answer("OnRestoreInappsFail");
		Assert.True(PluginManager.IsInappBought("UnlockAll"));
		PluginManager.ConsumeInapp("CoinPack1");
		Assert.False(PluginManager.IsInappBought("CoinPack1"));
		Assert.Equal(new[] { "AndroidPluginManager.restoreInapps()", "AndroidPluginManager.consumeInapp(com.valvitix.game.coinpack1)" }, TakeCalls());
		Assert.Equal(new[] { "InitInappsSuccessfullEvent()", "PurchaseInappSucesfullEvent(CoinPack1)", "PurchaseInappFailEvent(EasyMode)",
			"RestoreInappsSuccessfullEvent()", "RestoreInappsFailEvent()" }, Heard);
	}

	[Fact]
	public void KeysWithoutAStoreIdFailAtOnceAndUnlockingSetsOwnershipOnceUntilCleared()
	{
		Listen("InitInappsFailEvent", "PurchaseInappSucesfullEvent", "PurchaseInappFailEvent");
		Start();
		// NoSuchKey has no store id, so init fails and nothing is sent. Buying it fails at once,
		// and unlocking it does nothing and raises no event.
		PluginManager.InitInapps(new[] { "CoinPack1", "NoSuchKey" });
		PluginManager.BuyInapp("NoSuchKey");
		PluginManager.UnlockInapp("NoSuchKey");
		Assert.Empty(TakeCalls());
		Assert.False(PluginManager.IsInappBought("NoSuchKey"));

		PluginManager.UnlockInapp("EasyMode");
		// A second unlock of a key that is already unlocked raises no second success event. An
		// unlock counts as owned, but neither as bought for real money nor as locked.
		PluginManager.UnlockInapp("EasyMode");
		Assert.True(PluginManager.IsInappBought("EasyMode"));
		Assert.False(PluginManager.InappBoughtForRealMoney("EasyMode") || PluginManager.IsInappLock("EasyMode"));
		Assert.Equal(new[] { "InitInappsFailEvent()", "PurchaseInappFailEvent(NoSuchKey)", "PurchaseInappSucesfullEvent(EasyMode)" }, Heard);

		((IPlatformPluginManager)Backend).DisableInappUnlocking("EasyMode");
		// Once unlocking is disabled through the backend, the key reports locked, and ConsumeInapp
		// still clears its ownership.
		Assert.True(PluginManager.IsInappLock("EasyMode"));
		PluginManager.UnlockInapp("EasyMode");
		PluginManager.ConsumeInapp("EasyMode");
		Assert.False(PluginManager.IsInappBought("EasyMode"));
	}

	[Fact]
	public void MacOSStoreKitProviderFailsOffOSXAndKeepsUnlocksInPlayerPrefs()
	{
		Start();
		MacOSStoreKitProvider store = new GameObject("MacOSStoreKitProvider").AddComponent<MacOSStoreKitProvider>();
		string events = "";
		store.InitInappsFailEvent += () => events += "init fail;";
		store.RestoreInappsFailEvent += () => events += "restore fail;";
		store.PurchaseSucesfullEvent += key => events += "bought " + key + ";";
		store.FalseBackFromBackgroundEvent += () => events += "false back;";
		store.Initialize(Backend.transform);

		// Off OS X, init and restore fail at once, as the first two entries of the event string
		// show.
		store.InitInapps(new[] { "CoinPack1" });
		store.RestoreInapps();
		store.UnlockInapp("NoSuchKey");
		store.UnlockInapp("CoinPack1");
		store.UnlockInapp("CoinPack1");
		// The unlock can also be read through PluginManager, and disabling unlocking makes the
		// provider report the key as not bought.
		Assert.True(store.IsInappBought("CoinPack1") && PluginManager.IsInappBought("CoinPack1"));
		store.DisableInappUnlocking("CoinPack1");
		Assert.False(store.IsInappBought("CoinPack1"));
		// A store page is opened as an iTunes app URL built from the id. It also raises
		// FalseBackFromBackgroundEvent, the last entry in the event string.
		store.DisplayAppInStore("42", "banner");
		Assert.Equal("https://itunes.apple.com/app/id42", Assert.Single(EngineHost.OpenedUrls));
		Assert.Equal("init fail;restore fail;bought CoinPack1;false back;", events);
	}
}
