/*
 * Drives several small behaviours through EngineHost's simulated frames, seconds and key states,
 * then checks the transforms and render settings they leave. Each test builds its own GameObjects.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// TimerScript, PulseScript, RotateScript, BubbleMovment and DisableFogPerCamera.
/// </summary>
public class SmallScriptsTests : EngineTest
{
	/// <summary>
	/// Without revert, the face is near 240° after one second and its z moves from 0 to 0.1. With
	/// revert, it is near 120° and the z values swap.
	/// </summary>
	[Theory]
	[InlineData(false, 240f, 0f, 0.1f)]
	[InlineData(true, 120f, 0.1f, 0f)]
	public void TimerTurnsItsFaceAFullTurn(bool revert, float halfwayAngle, float halfwayZ, float endZ)
	{
		GameObject timer = new GameObject("Timer");
		GameObject face = new GameObject("Face");
		face.transform.parent = timer.transform;
		timer.SetActive(false);
		TimerScript script = timer.AddComponent<TimerScript>();
		script.timerFace = face.transform;

		script.StartTimer(0.65f, revert);
		EngineHost.Seconds(1f);
		Assert.InRange(face.transform.localRotation.eulerAngles.z, halfwayAngle - 5f, halfwayAngle + 5f);
		Assert.Equal(halfwayZ, face.transform.localPosition.z);

		// After four seconds in all, the face is back at a full turn. eulerAngles wraps to [0,
		// 360), so values just below 360 count too.
		EngineHost.Seconds(3f);
		float angle = face.transform.localRotation.eulerAngles.z;
		Assert.True(angle < 0.01f || angle > 359.99f);
		Assert.Equal(endZ, face.transform.localPosition.z);
	}

	[Fact]
	public void PulseScalesBetweenItsSizesAndStopsAtRest()
	{
		GameObject go = new GameObject("Pulse");
		go.SetActive(false);
		go.AddComponent<PulseScript>().startWithEnable = true;
		go.SetActive(true);
		// min starts above and max below any expected scale, so the first sample replaces both.
		float min = 2f, max = 0f;
		for (int i = 0; i < 300; i++)
		{
			EngineHost.Frame();
			min = Math.Min(min, go.transform.localScale.x);
			max = Math.Max(max, go.transform.localScale.x);
		}
		Assert.Equal(1f, min, 3);
		Assert.Equal(1.2f, max, 3);

		// Disabling the object must restore the scale to exactly one.
		go.SetActive(false);
		Assert.Equal(Vector3.one, go.transform.localScale);
	}

	[Fact]
	public void RotateScriptTurnsByItsSpeed()
	{
		GameObject go = new GameObject("Rotate", typeof(RotateScript));
		EngineHost.Frames(6);
		// The expected angle is 180 / (2π) × 40 × 0.1 ≈ 114.59 degrees, checked to two decimals.
		Assert.Equal(180f / (2f * Mathf.PI) * 40f * 0.1f, go.transform.localRotation.eulerAngles.z, 2);
	}

	[Fact]
	public void ArrowKeysMoveTheBubble()
	{
		BubbleMovment bubble = new GameObject("Bubble").AddComponent<BubbleMovment>();
		EngineHost.SetKey(KeyCode.RightArrow, true);
		EngineHost.Frames(10);
		EngineHost.SetKey(KeyCode.RightArrow, false);
		EngineHost.Frames(5);
		// Ten frames with the right arrow held, then five without, must leave the bubble at
		// exactly x = 1.
		Assert.Equal(new Vector3(1f, 0f, 0f), bubble.transform.position);
	}

	[Fact]
	public void FogIsOffWhileThatCameraRenders()
	{
		// Fog is switched on globally. It must read off during this camera's render and be back on
		// afterwards.
		RenderSettings.fog = true;
		GameObject cam = new GameObject("Camera", typeof(DisableFogPerCamera));
		FogProbe probe = cam.AddComponent<FogProbe>();
		EngineHost.Frame();
		Assert.False(probe.fogSeen);
		Assert.True(RenderSettings.fog);
	}

	/// <summary>
	/// Notes the fog setting when the camera renders, after DisableFogPerCamera's OnPreRender.
	/// </summary>
	public class FogProbe : MonoBehaviour
	{
		/// <summary>
		/// This is nullable so that a probe whose camera never rendered stays null, which
		/// Assert.False rejects instead of reading it as fog off.
		/// </summary>
		public bool? fogSeen;

		void OnPreRender()
		{
			fogSeen = RenderSettings.fog;
		}
	}
}
