/*
 * Drives the plugin manager through one scripted session on a simulated Android device. It waits
 * for the ready event, reads a remote and a local parameter, and shows an interstitial. It then
 * clicks a popup button, buys an in-app item and delivers the device's purchase answer by hand.
 * Every event that reaches the game's subscribers is recorded in a list, which is printed at the
 * end.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The start: does the host's part around the kit. It plays Unity (the frames, the clicks) and the
/// Android device (its answers, sent with SendMessage to the backend's GameObject as UnitySendMessage
/// would), and prints what the game's subscribers received.
/// </summary>
public static class Program
{
	public static void Main()
	{
		// The simulated host is reset and set up as a non-editor Android device before anything
		// starts.
		EngineHost.Reset();
		EngineHost.Platform = RuntimePlatform.Android;
		EngineHost.IsEditor = false;
		EngineHost.DeviceModel = "Nexus 5";

		List<string> received = new List<string>();
		PluginManager.PluginManagerIsReadyEvent += () => received.Add("PluginManagerIsReadyEvent");
		PluginManager.EndOfAdEvent += () => received.Add("EndOfAdEvent");
		PluginManager.DisableAllTouchesEvent += () => received.Add("DisableAllTouchesEvent");
		PluginManager.EnableAllTouchesEvent += () => received.Add("EnableAllTouchesEvent");
		PluginManager.PopupButtonClickEvent += (button) => received.Add("PopupButtonClickEvent: " + button);
		PluginManager.PurchaseInappSucesfullEvent += (key) => received.Add("PurchaseInappSucesfullEvent: " + key);

		bool ready = false;
		// A second subscriber only sets the flag that EngineHost.Until waits on; the first one
		// records the event.
		PluginManager.PluginManagerIsReadyEvent += () => ready = true;
		PluginManager.StartPluginManager();
		EngineHost.Until(() => ready);
		GameObject backend = GameObject.Find("AndroidPluginManager");
		Console.WriteLine("Device " + SystemInfo.deviceModel + ": backend " + backend.name + ", ready " + PluginManager.IsPluginManagerReady);
		Console.WriteLine("Remote BUBBLES_SEQUENCE = " + PluginManager.GetRemoteParameter("BUBBLES_SEQUENCE"));
		Console.WriteLine("Local CoinPack1 = " + PluginManager.GetLocalParameter("CoinPack1"));

		bool adEnded = false;
		PluginManager.EndOfAdEvent += () => adEnded = true;
		PluginManager.ShowAdIfPossible();
		EngineHost.Until(() => adEnded);
		Console.WriteLine("Interstitial: AdBuddiz showed " + AdBuddizBinding.ShownAds + " ad(s), ended at " + Time.time.ToString("0.00") + " s");

		PluginManager.ShowPopup("Rate us", "Do you like the game?", new string[] { "Later", "Yes" });
		// A frame has to pass before the popup appears in EngineHost.Drawn.
		EngineHost.Frame();
		GuiRecord yes = EngineHost.Drawn.Find((record) => record.Kind == "Button" && record.Text == "Yes");
		Console.WriteLine("Popup drawn: " + EngineHost.Drawn.Count + " items; clicking \"" + yes.Text + "\"");
		// Clicks just inside the Yes button's top-left corner, and another frame follows so the
		// click is handled.
		EngineHost.Click(yes.Rect.x + 1f, yes.Rect.y + 1f);
		EngineHost.Frame();

		PluginManager.BuyInapp("CoinPack1");
		// BuyInapp only calls the Java side, so the last recorded call is buyInapp, with the store
		// id as its first argument.
		AndroidCall buy = EngineHost.AndroidCalls[EngineHost.AndroidCalls.Count - 1];
		Console.WriteLine("Android side asked: " + buy.ClassName + "." + buy.Method + "(" + string.Join(", ", buy.Args) + ")");
		Console.WriteLine("Before the answer, IsInappBought(CoinPack1) = " + PluginManager.IsInappBought("CoinPack1"));
		// Plays the device's answer: the store id goes to OnPurchaseSucesfull, which marks the key
		// bought, so the check before prints False and the check after prints True.
		backend.SendMessage("OnPurchaseSucesfull", (string)buy.Args[0]);
		Console.WriteLine("After the answer, IsInappBought(CoinPack1) = " + PluginManager.IsInappBought("CoinPack1"));

		Console.WriteLine("The game's subscribers received:");
		foreach (string line in received)
		{
			Console.WriteLine("  " + line);
		}
	}
}
