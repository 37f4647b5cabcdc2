// Stand-in for the Unity engine (Unity 4 shapes): cameras, renderers, colliders, meshes, materials, textures and
// other assets, the script attributes and the coroutine yield instructions.
using System;
using System.Collections;

namespace UnityEngine
{
	// Orthographic only: it looks along +z from its position, orthographicSize is half the view height.
	public sealed class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5f;
		public bool isOrthoGraphic { get { return true; } }
		public float far { get { return 1000f; } }
		public int cullingMask { get; set; } = -1;

		// The first enabled camera on an active object.
		public static Camera main { get { Camera[] all = allCameras; return all.Length > 0 ? all[0] : null; } }

		public static Camera[] allCameras
		{
			get { return EngineHost.FindAll(typeof(Camera)).ConvertAll(c => (Camera)c).FindAll(c => c.enabled).ToArray(); }
		}

		float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (position.x / Screen.width * 2f - 1f) * HalfWidth, c.y + (position.y / Screen.height * 2f - 1f) * orthographicSize, c.z + position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			return new Vector3(((position.x - c.x) / HalfWidth + 1f) / 2f * Screen.width, ((position.y - c.y) / orthographicSize + 1f) / 2f * Screen.height, position.z - c.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0f)), new Vector3(0f, 0f, 1f));
		}
	}

	public class Renderer : Component
	{
		Material mat = new Material();
		bool own;

		public bool enabled { get; set; } = true;

		// The renderer's own copy, made on first use.
		public Material material { get { if (!own) { mat = (Material)mat.Copy(); own = true; } return mat; } }
		public Material sharedMaterial { get { return mat; } }
		public Bounds bounds { get { return EngineHost.BoundsOf(gameObject); } }
		internal override void Cloned() { own = false; }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public sealed class MeshFilter : Component
	{
		public Mesh mesh { get; set; }
	}

	public sealed class Mesh : Object
	{
		Vector3[] verts = new Vector3[0];
		Vector2[] uv0 = new Vector2[0], uv2s = new Vector2[0];
		int[] tris = new int[0];

		public Vector3[] vertices { get { return (Vector3[])verts.Clone(); } set { verts = (Vector3[])value.Clone(); } }
		public Vector2[] uv { get { return (Vector2[])uv0.Clone(); } set { uv0 = (Vector2[])value.Clone(); } }
		// In Unity 4 uv1 and uv2 are both the second texture coordinate set.
		public Vector2[] uv1 { get { return (Vector2[])uv2s.Clone(); } set { uv2s = (Vector2[])value.Clone(); } }
		public Vector2[] uv2 { get { return (Vector2[])uv2s.Clone(); } }
		public int[] triangles { get { return (int[])tris.Clone(); } set { tris = (int[])value.Clone(); } }
		public void Optimize() { }
	}

	public class Material : Object
	{
		internal Material() { }

		public Texture mainTexture { get; set; }
		public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
		public Vector2 mainTextureOffset { get; set; }
		public Vector2 mainTextureScale { get; set; } = new Vector2(1f, 1f);
	}

	public class Texture : Object
	{
		internal int w, h;

		internal Texture() { }

		public virtual int width { get { return w; } }
		public virtual int height { get { return h; } }
	}

	public sealed class Texture2D : Texture
	{
		public Texture2D(int width, int height) { w = width; h = height; }
	}

	public class ScriptableObject : Object
	{
		internal ScriptableObject() { }
	}

	public class GUISkin : ScriptableObject
	{
		internal GUISkin() { }
	}

	public class TextAsset : Object
	{
		string content;

		internal TextAsset(string text) { content = text; }

		public string text { get { return content; } }
	}

	public sealed class Sprite : Object
	{
		internal Sprite() { }
	}

	public class AudioSource : Behaviour
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal Type type;

		public RequireComponent(Type requiredComponent) { type = requiredComponent; }
	}

	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	public class YieldInstruction
	{
		internal YieldInstruction() { }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string method;
		internal object wait;
		internal int frame;
		internal double until;
		internal bool done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}
}
