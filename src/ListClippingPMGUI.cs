using UnityEngine;

/// <summary>
/// Beside a list view: the materials of its elements, which are drawn clipped at the list's
/// visible area.
/// </summary>
public class ListClippingPMGUI : MonoBehaviour
{
	public Material[] elementMaterials = new Material[0];
}
