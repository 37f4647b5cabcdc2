/*
 * Scales an object so its renderer fits a bounding box. Each adjustment restores the scale
 * captured at first init and measures the renderer. It then scales x and y by the smaller fit
 * ratio times fulfillmentFactor. The font overload commits the new text first, so the new bounds
 * are the ones measured.
 */
using UnityEngine;

[AddComponentMenu ("SizeAssigning/ObjectSizeAdjuster")]
public class ObjectSizeAdjuster : MonoBehaviour
{
	public float fulfillmentFactor = 1.0f;
	public bool useReferenceRenderer;
	public Renderer referenceRenderer;
	public Vector2 boundingBox;
	public Transform trans;
	private Renderer rend;
	private float proportion;
	private Vector3 destScale;
	private Vector3 one;
	private Vector3 startScale;
	public bool adjustNow;
	public bool adjustEveryFrame;
	private bool initialized;

	void Awake ()
	{
		if (!initialized)
			Init ();
	}

	void OnDrawGizmosSelected ()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawWireCube (transform.position, boundingBox);
	}

	void Init ()
	{
		initialized = true;
		trans = transform;
		rend = renderer;
		one = Vector3.one;
		startScale = trans.localScale;
	}

	public Vector3 AdjustCalculateVector ()
	{
		if (!initialized)
			Init ();

		// Resetting first makes the ratio relative to the start scale, so repeated calls don't
		// compound.
		trans.localScale = startScale;

		if (useReferenceRenderer && referenceRenderer != null)
			boundingBox = referenceRenderer.bounds.size;

		if (boundingBox == Vector2.zero)
			return startScale;

		float ratioX = (boundingBox.x / rend.bounds.size.x) * fulfillmentFactor;
		float ratioY = (boundingBox.y / rend.bounds.size.y) * fulfillmentFactor;

		// For example, a 4 by 2 box, an 8 by 1 renderer and factor 1 give ratios 0.5 and 2, so
		// both axes scale by 0.5.
		proportion = (ratioX < ratioY ? ratioX : ratioY);
		// Infinity remains only when both renderer sizes are zero; then the proportion falls back
		// to 1.
		proportion = float.IsInfinity (proportion) ? 1 : proportion;
		destScale = new Vector3 (proportion * trans.localScale.x, proportion * trans.localScale.y, 1);

		return destScale;
	}

	public void Adjust ()
	{
		if (!initialized)
			Init ();

		if (gameObject.activeSelf) {
			trans.localScale = AdjustCalculateVector ();
		}
	}

	public void Adjust (exSpriteFont font, string text)
	{
		if (!initialized)
			Init ();
		
		font.text = text;
		font.Commit ();

		if (gameObject.activeSelf) {
			trans.localScale = AdjustCalculateVector ();
		}
	}
}
