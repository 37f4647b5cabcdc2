using System;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Base of every test: a fresh engine (no objects, time 0, 1024x768, editor platform) before each test, and the
/// scripts' static events and flags as a new process has them.
/// </summary>
public abstract class EngineTest
{
	protected EngineTest()
	{
		EngineHost.Reset();
		foreach (Type type in new[] { typeof(PluginManager), typeof(AnimMaster), typeof(PlayTestVideoScript), typeof(ValvitixMoreGamesButton) })
		{
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (typeof(Delegate).IsAssignableFrom(field.FieldType)) field.SetValue(null, null);
				else if (field.Name == "wasDestroyed" || field.Name == "clickRegistered") field.SetValue(null, false);
			}
		}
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
