// Stand-in for ex2D's exSpriteFont (the ex2D plugin's sprite-font text): it keeps the text and its gradient
// colours; Commit builds a one-line quad as wide as the text on the object's MeshFilter (added with a Renderer,
// as ex2D requires them), so the renderer's bounds follow the text. It draws no glyphs.
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(Renderer))]
public class exSpriteFont : MonoBehaviour
{
	public string text = string.Empty;
	public Color topColor;
	public Color botColor;
	// Width of one letter and height of the line, in local units.
	const float LetterWidth = 0.5f;
	const float LineHeight = 1.0f;

	public void Commit()
	{
		float x = text.Length * LetterWidth * 0.5f;
		float y = LineHeight * 0.5f;
		Mesh mesh = new Mesh();
		mesh.vertices = new Vector3[] { new Vector3(-x, -y, 0), new Vector3(x, -y, 0), new Vector3(-x, y, 0), new Vector3(x, y, 0) };
		mesh.triangles = new int[] { 0, 2, 1, 2, 3, 1 };
		GetComponent<MeshFilter>().mesh = mesh;
	}
}
