/*
 * Checks that the editor popup, given a null first Initialize argument, draws its title, text and
 * buttons without a texture, and reports the pressed label through ClickButtonEvent.
 */
using UnityEngine;
using Xunit;

public class PopupTests : EngineTest
{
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
		// On the frame after the click, nothing is drawn at all.
		EngineHost.Frame();
		Assert.Empty(EngineHost.Drawn);
	}
}
