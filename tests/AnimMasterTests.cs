/*
 * Checks AnimMaster's timed animations by starting them on new objects and advancing engine time
 * with EngineHost. The tests then assert the end values, and which of the static stop, interrupt
 * and lost-object events fired with each returned id. Each start call returns an int id, and that
 * same id is what the events carry and what StopCoroutine and CoroutineStillAlive take.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class AnimMasterTests : EngineTest
{
	[Fact]
	public void AnimationsReachTheirEndValuesAndRaiseTheirIds()
	{
		List<int> stopped = new List<int>();
		AnimMaster.stopAnimationEvent += stopped.Add;
		GameObject a = new GameObject("a", typeof(Renderer));
		GameObject b = new GameObject("b");
		int scale = AnimMaster.ScaleTo(a, new Vector3(2f, 2f, 2f), 0.5f);
		int alpha = AnimMaster.ChangeAlphaTo(a, 0f, 0.5f);
		int rotate = AnimMaster.Rotate(a, Quaternion.Euler(0f, 0f, 90f), 0.5f);
		int curve = AnimMaster.CurveMove(b, new Vector3(0f, 4f, 0f), 0.5f, 1f, new Vector3(1f, 0f, 0f));
		// Without waitOnStart the wait comes at the end: it moves for 0.6 s and stops at 1 s.
		GameObject c = new GameObject("c");
		int waitAtEnd = AnimMaster.MoveTo(c, new Vector3(3f, 0f, 0f), 1f, 0.4f, false);

		EngineHost.Seconds(0.25f);
		// Halfway through the 0.5 s curve, y is half of 4 and x is at the full side offset of 1.
		Assert.Equal(new Vector3(1f, 2f, 0f), b.transform.position);
		EngineHost.Seconds(0.25f);

		Assert.Equal(new Vector3(2f, 2f, 2f), a.transform.localScale);
		Assert.Equal(0f, a.renderer.material.color.a);
		Assert.Equal(90f, a.transform.localRotation.eulerAngles.z, 3);
		Assert.Equal(new Vector3(0f, 4f, 0f), b.transform.position);
		// Animations that end on the same frame report in the order they were started.
		Assert.Equal(new[] { scale, alpha, rotate, curve }, stopped);
		Assert.False(AnimMaster.CoroutineStillAlive(scale));
		EngineHost.Seconds(0.25f);
		Assert.Equal(new Vector3(3f, 0f, 0f), c.transform.position);
		Assert.DoesNotContain(waitAtEnd, stopped);
		EngineHost.Seconds(0.3f);
		// The wait-at-end move reports fifth, and only once its full 1 s is up.
		Assert.Equal(waitAtEnd, stopped[4]);
	}

	[Fact]
	public void StoppedOrDestroyedAnimationsEndWithoutStopEvent()
	{
		List<int> stopped = new List<int>(), interrupted = new List<int>(), lost = new List<int>();
		AnimMaster.stopAnimationEvent += stopped.Add;
		AnimMaster.interruptAnimationEvent += interrupted.Add;
		AnimMaster.animatedObjectIsNullEvent += lost.Add;
		GameObject a = new GameObject("a");
		GameObject b = new GameObject("b");
		int move = AnimMaster.MoveTo(a, new Vector3(4f, 0f, 0f), 1f);
		int scale = AnimMaster.ScaleTo(b, new Vector3(3f, 3f, 3f), 1f);
		GameObject c = new GameObject("c");
		int waitAtEnd = AnimMaster.MoveTo(c, new Vector3(4f, 0f, 0f), 1f, 0.4f, false);
		EngineHost.Seconds(0.25f);

		// Stopping an animation raises the interrupt event, and destroying its object raises the
		// lost-object event, even for a move that is only waiting at its end.
		AnimMaster.StopCoroutine(move);
		Object.Destroy(b);
		Object.Destroy(c);
		EngineHost.Frames(2);
		float x = a.transform.position.x;
		EngineHost.Seconds(1f);

		Assert.Equal(new[] { move }, interrupted);
		Assert.Equal(new[] { scale, waitAtEnd }, lost);
		Assert.Empty(stopped);
		Assert.Equal(x, a.transform.position.x);
		// After 0.25 s the move is about a quarter of the way to 4, with room for frame steps, and
		// it stays frozen once stopped.
		Assert.InRange(x, 0.9f, 1.2f);
		Assert.False(AnimMaster.CoroutineStillAlive(move));
	}
}
