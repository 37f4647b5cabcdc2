using UnityEngine;
using Xunit;

public class PopupTests : EngineTest
{
	[Fact]
	public void TwoButtonPopupBlocksTouchesUntilAButtonIsClicked()
	{
		PMPopup popup = new GameObject("PMPopup").AddComponent<PMPopup>();
		string clicked = null;
		bool touches = true;
		popup.ClickButtonEvent += b => clicked = b;
		popup.DisableAllTouchesEvent += () => touches = false;
		popup.EnableAllTouchesEvent += () => touches = true;
		popup.Initialize(null);

		popup.ShowPMPopup("Rate us", "Do you like the game?", new[] { "No", "Yes" });
		EngineHost.Frame();
		Assert.False(touches);
		Assert.True(Drew("Box", "Rate us") && Drew("Label", "Do you like the game?") && Drew("Button", "No"));

		Press("Yes");
		Assert.Equal("Yes", clicked);
		Assert.True(touches);
		EngineHost.Frame();
		Assert.Empty(EngineHost.Drawn);
	}

	[Fact]
	public void EditorPopupShowsWithoutIconOfflineAndReportsTheClick()
	{
		EditorPopupWithIcon popup = new GameObject("EditorPopup").AddComponent<EditorPopupWithIcon>();
		string clicked = null;
		popup.ClickButtonEvent += b => clicked = b;
		popup.Initialize(null, new[] { "123" });
		EngineHost.Frame();

		popup.ShowPopup("123", "New game", "Try it", new[] { "Get", "Later" });
		EngineHost.Frame();
		Assert.True(Drew("Box", "New game") && Drew("Label", "Try it") && Drew("Button", "Get"));
		Assert.DoesNotContain(EngineHost.Drawn, r => r.Kind == "DrawTexture");

		Press("Later");
		Assert.Equal("Later", clicked);
		EngineHost.Frame();
		Assert.Empty(EngineHost.Drawn);
	}
}
