using UnityEngine;

/// <summary>
/// The text of its object's TextMesh.
/// </summary>
[RequireComponent(typeof(TextMesh))]
public class TextMeshWrapper : MonoBehaviour
{
	public string Text
	{
		get { return base.GetComponent<TextMesh>().text; }
		set { base.GetComponent<TextMesh>().text = value; }
	}
}
