using AnimationContainersPMGUI;
using UnityEngine;

/// <summary>
/// Animates its object in (growing from nothing to its size) and out (shrinking to nothing), then
/// calls back. A new animation replaces the running one and its callback. Real time by default, so
/// it also plays while the game is paused.
/// </summary>
public class GameObjectAnimationPMGUI : MonoBehaviour
{
	public float showTime = 0.35f;
	public TimeMode timeMode = TimeMode.RealTime;

	private Vector3 size;
	private Vector3 fromScale;
	private Vector3 toScale;
	private float startTime;
	private float duration;
	private PMAction animationEnd;

	private void Awake()
	{
		this.size = base.transform.localScale;
	}

	/// <summary>
	/// Grows to the object's own size, or to the given width (world units) when above zero.
	/// </summary>
	public void Show(float width, PMAction shown)
	{
		this.Play(Vector3.zero, (width > 0f) ? new Vector3(width, width, this.size.z) : this.size, this.showTime, shown);
	}

	public void Hide(float time, PMAction hidden)
	{
		this.Play(base.transform.localScale, Vector3.zero, time, hidden);
	}

	private void Play(Vector3 from, Vector3 to, float time, PMAction end)
	{
		this.fromScale = from;
		this.toScale = to;
		this.duration = time;
		this.startTime = this.Now();
		this.animationEnd = end;
		base.transform.localScale = from;
	}

	private float Now()
	{
		return (this.timeMode == TimeMode.RealTime) ? Time.realtimeSinceStartup : Time.time;
	}

	private void Update()
	{
		if (this.animationEnd == null)
		{
			return;
		}
		float elapsed = this.Now() - this.startTime;
		if (elapsed < this.duration)
		{
			base.transform.localScale = Vector3.Lerp(this.fromScale, this.toScale, elapsed / this.duration);
			return;
		}
		base.transform.localScale = this.toScale;
		PMAction end = this.animationEnd;
		this.animationEnd = null;
		end();
	}
}
