/*
 * Runs at editor time while gizmos are drawn. It assigns fixed UVs to a six-vertex mesh once, and
 * when pixelPerfect is switched on it scales the object so the texture spans the same share of the
 * orthographic camera's view as it does of the reference resolution.
 */
using UnityEngine;

public class MeshMaster : MonoBehaviour {
	public Camera mainCamera;
	private bool isSetUVMapping = false;
	public bool pixelPerfect = false;
	private bool isSetPixelPerfect = false;

	public Vector2 SizeForPixelPerfect = new Vector2(1024, 768);

	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Needs at least six vertices, or the fixed index writes throw. Any vertices past index 5 keep
	/// zero UVs.
	/// </summary>
	private void SetMesh () {
		Mesh mesh = ((MeshFilter)gameObject.GetComponent("MeshFilter")).mesh;
		Vector3[] vertices = mesh.vertices;
		Vector2[] uvs = new Vector2[vertices.Length];
		Debug.Log("Vertcies Count=" + vertices.Length);
		uvs[0] = new Vector2(1,0);
		uvs[1] = new Vector2(0,0);
		uvs[2] = new Vector2(0,1);
		uvs[3] = new Vector2(1,0);
		uvs[5] = new Vector2(1,1);
		uvs[4] = new Vector2(0,1);
		mesh.uv = uvs;
	}

	/// <summary>
	/// Example: a 512 by 384 texture with a reference of 1024 by 768 and orthographic size 5 gives
	/// w = h = 0.5, scale.x = 5 × 2 × 1.333 × 0.5 ≈ 6.67 and scale.y = 5.
	/// </summary>
	private void makePixelPerfect () {
		float w = renderer.sharedMaterial.mainTexture.width / SizeForPixelPerfect.x;
		float h = renderer.sharedMaterial.mainTexture.height / SizeForPixelPerfect.y;
		Vector3 scale;
		scale.z = 1;
		float referenceAspect = SizeForPixelPerfect.x / SizeForPixelPerfect.y;
		scale.x = mainCamera.orthographicSize * 2 * referenceAspect * w;
		scale.y = mainCamera.orthographicSize * 2 * h;
		transform.localScale = scale;
	}

	void OnDrawGizmos () {
		if (!isSetUVMapping) {
			SetMesh();
			isSetUVMapping = true;
		}
		// Acts only when the toggle changes. Turning it off only records the state and keeps the
		// current scale.
		if (isSetPixelPerfect != pixelPerfect) {
			isSetPixelPerfect = pixelPerfect;
			if (pixelPerfect) {
				SetMesh();
				makePixelPerfect();
			}
		}
	}
}
