// Stand-in for the Unity engine (Unity 4 shapes): objects, GameObjects, components, behaviours and transforms.
// It runs scripts and draws nothing; EngineHost drives it.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string objName = "";
		internal bool destroyed;

		public string name
		{
			get { Component c = this as Component; return c != null && (object)c.go != null ? c.go.name : objName; }
			set { Component c = this as Component; if (c != null && (object)c.go != null) c.go.name = value; else objName = value; }
		}

		static bool Dead(Object o) { return (object)o == null || o.destroyed; }

		// Unity's ==: a destroyed object equals null.
		public static bool operator ==(Object x, Object y) { return Dead(x) || Dead(y) ? Dead(x) && Dead(y) : (object)x == (object)y; }
		public static bool operator !=(Object x, Object y) { return !(x == y); }
		public override bool Equals(object o) { return (o == null || o is Object) && this == (Object)o; }
		public override int GetHashCode() { return base.GetHashCode(); }

		internal Object Copy() { Object o = (Object)MemberwiseClone(); o.destroyed = false; return o; }

		public static Object FindObjectOfType(Type type) { Object[] all = FindObjectsOfType(type); return all.Length > 0 ? all[0] : null; }

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = EngineHost.FindAll(type);
			Object[] a = typeof(Object).IsAssignableFrom(type) ? (Object[])Array.CreateInstance(type, found.Count) : new Object[found.Count];
			found.CopyTo(a);
			return a;
		}

		public static Object Instantiate(Object original) { return EngineHost.Clone(original); }
		public static void Destroy(Object obj) { if ((object)obj != null) EngineHost.doomed.Add(obj); }
		/// <summary>
		/// This stub does nothing here, whereas Unity keeps the target alive when a new scene
		/// loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		internal bool inScene, self = true;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, new Type[0]) { }

		public GameObject(string name, params Type[] components) : this(name, true)
		{
			foreach (Type t in components) Add(t);
		}

		internal GameObject(string name, bool scene)
		{
			this.name = name;
			Transform t = new Transform();
			t.go = this;
			comps.Add(t);
			if (scene) { inScene = true; EngineHost.objects.Add(this); }
		}

		public Transform transform { get { return (Transform)comps[0]; } }
		public GameObject gameObject { get { return this; } }
		public int layer { get; set; }
		public bool activeSelf { get { return self; } }
		public bool activeInHierarchy { get { return self && !destroyed && (transform.parentTransform == null ? inScene : transform.parentTransform.go.activeInHierarchy); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public void SetActive(bool value)
		{
			EngineHost.ChangeActivity(this, delegate { self = value; });
		}

		public void SetActiveRecursively(bool state)
		{
			EngineHost.ChangeActivity(this, delegate { foreach (GameObject g in EngineHost.Tree(this)) g.self = state; });
		}

		internal Component Add(Type t)
		{
			foreach (RequireComponent r in t.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.type) == null) Add(r.type);
			Component c = (Component)Activator.CreateInstance(t, true);
			c.go = this;
			comps.Add(c);
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && activeInHierarchy) EngineHost.Wake(b);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)Add(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in comps) if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in comps) if (c.GetType().Name == type) return c;
			return null;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public T[] GetComponents<T>() where T : Component { return comps.FindAll(c => c is T).ConvertAll(c => (T)c).ToArray(); }

		// Components of this object and of children active in themselves (Unity's includeInactive = false).
		internal T[] InChildren<T>() where T : Component
		{
			List<T> found = new List<T>();
			Collect(transform, found);
			return found.ToArray();
		}

		static void Collect<T>(Transform t, List<T> found) where T : Component
		{
			foreach (Component c in t.go.comps) if (c is T) found.Add((T)c);
			foreach (Transform k in t.kids) if (k.go.self) Collect(k, found);
		}

		// Calls the method of that name (private ones too) on the object's behaviours, as UnitySendMessage does.
		public void SendMessage(string methodName, object value)
		{
			bool got = false;
			if (activeInHierarchy)
				foreach (Component c in comps.ToArray())
					if (c is MonoBehaviour && (EngineHost.Call((MonoBehaviour)c, methodName, 1, value) || EngineHost.Call((MonoBehaviour)c, methodName, 0, null))) got = true;
			if (!got) Debug.Log("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			// Names are compared whole, so a path containing '/' does not walk the hierarchy as
			// Unity's Find does. The first active match in EngineHost.objects is returned.
			foreach (GameObject g in EngineHost.objects) if (g.name == name && g.activeInHierarchy) return g;
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public Renderer renderer { get { return go.GetComponent<Renderer>(); } }
		public Camera camera { get { return go.GetComponent<Camera>(); } }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public T[] GetComponents<T>() where T : Component { return go.GetComponents<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return go.InChildren<T>(); }
		internal virtual void Cloned() { }
	}

	public class Behaviour : Component
	{
		bool on = true;

		public bool enabled
		{
			get { return on; }
			set
			{
				if (on == value) return;
				on = value;
				MonoBehaviour b = this as MonoBehaviour;
				if (b != null && b.awoken && go.activeInHierarchy) EngineHost.Call(b, value ? "OnEnable" : "OnDisable", 0, null);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.Run(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartNamed(methodName, 0, null); }
		public Coroutine StartCoroutine(string methodName, object value) { return StartNamed(methodName, 1, value); }

		Coroutine StartNamed(string methodName, int count, object value)
		{
			IEnumerator e = EngineHost.Invoke(this, methodName, count, value) as IEnumerator;
			if (e == null) { Debug.Log("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return EngineHost.Run(this, e, methodName);
		}

		// Stops the coroutines of this behaviour that were started by that name.
		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in EngineHost.routines.ToArray()) if (c.owner == this && c.method == methodName) EngineHost.Stop(c);
		}
	}

	public class Transform : Component
	{
		internal Vector3 lp, ls = new Vector3(1f, 1f, 1f);
		internal Quaternion lr = Quaternion.identity;
		internal Transform parentTransform;
		internal readonly List<Transform> kids = new List<Transform>();

		internal Transform() { }

		// Setting the parent keeps the world position, rotation and scale, as in Unity.
		public Transform parent { get { return parentTransform; } set { EngineHost.Reparent(this, value); } }
		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Quaternion localRotation { get { return lr; } set { lr = value; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }
		public Vector3 position { get { return parentTransform == null ? lp : parentTransform.TransformPoint(lp); } set { lp = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); } }
		public Quaternion rotation
		{
			get { return parentTransform == null ? lr : Quaternion.Mul(parentTransform.rotation, lr); }
			set { lr = parentTransform == null ? value : Quaternion.Mul(Quaternion.Inverse(parentTransform.rotation), value); }
		}
		internal Vector3 lossyScale { get { return parentTransform == null ? ls : Vector3.Scale(parentTransform.lossyScale, ls); } }

		internal Vector3 TransformPoint(Vector3 p)
		{
			Vector3 r = lr * Vector3.Scale(ls, p) + lp;
			return parentTransform == null ? r : parentTransform.TransformPoint(r);
		}

		internal Vector3 InverseTransformPoint(Vector3 w)
		{
			if (parentTransform != null) w = parentTransform.InverseTransformPoint(w);
			return Vector3.Unscale(Quaternion.Inverse(lr) * (w - lp), ls);
		}

		public void Rotate(float xAngle, float yAngle, float zAngle) { lr = Quaternion.Mul(lr, Quaternion.Euler(xAngle, yAngle, zAngle)); }

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = Quaternion.Mul(q, rotation);
		}
	}
}
