using UnityEngine;
using Xunit;

/// <summary>
/// Base of every test: a fresh engine (no objects, time 0, 1024x768, editor platform) before each test.
/// </summary>
public abstract class EngineTest
{
	protected EngineTest()
	{
		EngineHost.Reset();
	}

	/// <summary>
	/// Clicks the GUI button of that text drawn in the last frame, then runs the frame whose OnGUI takes the click.
	/// </summary>
	protected static void Press(string button)
	{
		GuiRecord drawn = EngineHost.Drawn.Find(r => r.Kind == "Button" && r.Text == button);
		Assert.NotNull(drawn);
		EngineHost.Click(drawn.Rect.x + 1f, drawn.Rect.y + 1f);
		EngineHost.Frame();
	}

	protected static bool Drew(string kind, string text)
	{
		return EngineHost.Drawn.Exists(r => r.Kind == kind && r.Text == text);
	}
}
