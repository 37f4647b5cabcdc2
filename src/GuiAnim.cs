using UnityEngine;
using System.Collections;

/// <summary>
/// Shows and hides its object: animated, it grows from nothing to its own scale or shrinks away;
/// at once, it just turns on or off.
/// </summary>
public class GuiAnim : MonoBehaviour
{
	public float duration = 0.25f;
	private Transform trans;
	private Vector3 shownScale;
	private bool initialized;

	void Awake()
	{
		if (!initialized)
			Init();
	}

	void Init()
	{
		initialized = true;
		trans = transform;
		shownScale = trans.localScale;
	}

	public void Show()
	{
		if (!initialized)
			Init();
		if (!gameObject.activeSelf)
			trans.localScale = Vector3.zero;
		gameObject.SetActive(true);
		Animate(true);
	}

	public void ShowWithoutAnim()
	{
		if (!initialized)
			Init();
		StopCoroutine("AnimCor");
		trans.localScale = shownScale;
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		if (!initialized)
			Init();
		Animate(false);
	}

	public void HideImmediately()
	{
		if (!initialized)
			Init();
		StopCoroutine("AnimCor");
		trans.localScale = shownScale;
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Coroutines cannot run on an inactive object, so there the end state is set at once.
	/// </summary>
	void Animate(bool show)
	{
		StopCoroutine("AnimCor");
		if (gameObject.activeInHierarchy)
			StartCoroutine("AnimCor", show);
		else if (show)
			ShowWithoutAnim();
		else
			HideImmediately();
	}

	IEnumerator AnimCor(bool show)
	{
		Vector3 from = trans.localScale;
		Vector3 to = show ? shownScale : Vector3.zero;
		for (float t = 0; t < duration; t += Time.deltaTime)
		{
			trans.localScale = Vector3.Lerp(from, to, t / duration);
			yield return null;
		}
		if (show)
			trans.localScale = shownScale;
		else
			HideImmediately();
	}
}
