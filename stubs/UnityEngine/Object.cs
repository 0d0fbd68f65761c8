// Stand-in for Unity: objects, components and behaviours with the lifecycle the scripts rely on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;
		internal object Clone() { return MemberwiseClone(); }

		public static implicit operator bool(Object o) { return (object)o != null && !o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (!a || !b) return !a && !b;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		/// <summary>
		/// With no delay this stub tears the object down within the call, running OnDisable and
		/// OnDestroy at once, unlike Unity, which delays the actual destruction until after the
		/// current Update loop.
		/// </summary>
		public static void Destroy(Object o, float t = 0)
		{
			if (t > 0) Host.Later(t, () => Destroy(o));
			else if (o is GameObject g) g.Kill();
			else if (o is Component c && c) { c.gameObject.comps.Remove(c); c.Kill(); }
			else if (o) o.destroyed = true;
		}

		public static void DontDestroyOnLoad(Object o)
		{
			GameObject g = o as GameObject ?? (o as Component).gameObject;
			g.transform.root.gameObject.keep = true;
		}

		public static Object FindObjectOfType(Type t)
		{
			Object[] all = FindObjectsOfType(t);
			return all.Length > 0 ? all[0] : null;
		}

		public static Object[] FindObjectsOfType(Type t)
		{
			var found = new List<Object>();
			foreach (GameObject g in Host.Live())
				foreach (Component c in g.comps)
					if (t.IsInstanceOfType(c)) found.Add(c);
			Array a = Array.CreateInstance(t, found.Count);
			for (int i = 0; i < found.Count; i++) a.SetValue(found[i], i);
			return (Object[])a;
		}

		/// <summary>
		/// Only a GameObject can be cloned in this stub, and passing a component throws an
		/// InvalidCastException, whereas Unity clones the component's GameObject and returns the
		/// copied component.
		/// </summary>
		public static Object Instantiate(Object o)
		{
			var map = new Dictionary<object, object>();
			GameObject copy = ((GameObject)o).Copy(map, null);
			foreach (object k in map.Values)
				for (Type t = k.GetType(); t != typeof(object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object v = f.GetValue(k);
						if (v is Object && map.ContainsKey(v)) f.SetValue(k, map[v]);
					}
			copy.Wake();
			return copy;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal List<Component> comps = new List<Component>();
		internal bool active = true, asset, keep;
		public Transform transform;

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			transform = (Transform)Add(typeof(Transform), false);
			Host.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get { return active && !asset && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			if (activeInHierarchy) Wake();
			else if (was) Each(c => c.Sleep());
		}

		internal void Each(Action<Component> a)
		{
			foreach (Component c in comps.ToArray()) a(c);
			foreach (Transform t in transform.children.ToArray()) if (t.gameObject.active) t.gameObject.Each(a);
		}

		internal void Wake()
		{
			if (activeInHierarchy) Each(c => c.Wake());
		}

		internal Component Add(Type t, bool wake)
		{
			foreach (RequireComponent r in t.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.type) == null) Add(r.type, wake);
			var c = (Component)Activator.CreateInstance(t);
			c.gameObject = this;
			c.name = name;
			comps.Add(c);
			if (wake && activeInHierarchy) c.Wake();
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)Add(typeof(T), true); }
		public Component AddComponent(Type t) { return Add(t, true); }

		public Component GetComponent(Type t) { return comps.Find(t.IsInstanceOfType); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public T[] GetComponents<T>() where T : Component { return comps.FindAll(c => c is T).ConvertAll(c => (T)c).ToArray(); }

		public void SendMessage(string method, object value = null)
		{
			foreach (Component c in comps.ToArray()) Host.Send(c, method, value);
		}

		public static GameObject Find(string name) { return Host.Live().Find(g => g.name == name); }
		public static GameObject FindGameObjectWithTag(string tag) { return Host.Live().Find(g => g.tag == tag); }

		internal GameObject Copy(Dictionary<object, object> map, Transform parent)
		{
			var g = (GameObject)Clone();
			map[this] = g;
			g.asset = g.keep = false;
			g.comps = new List<Component>();
			foreach (Component c in comps)
			{
				var k = (Component)c.Clone();
				k.awake = k.started = false;
				map[c] = k;
				g.comps.Add(k);
			}
			g.transform = (Transform)map[transform];
			g.transform.children = new List<Transform>();
			g.transform.parent = parent;
			Host.objects.Add(g);
			foreach (Transform t in transform.children) t.gameObject.Copy(map, g.transform);
			return g;
		}

		internal void Kill()
		{
			if (destroyed) return;
			bool was = activeInHierarchy;
			destroyed = true;
			if (was) Each(c => c.Sleep());
			foreach (Transform t in transform.children.ToArray()) t.gameObject.Kill();
			foreach (Component c in comps.ToArray()) c.Kill();
			transform.parent = null;
			Host.objects.Remove(this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool awake, started;

		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		internal void Wake()
		{
			if (!awake) { awake = true; Host.Send(this, "Awake"); }
			if (this is Behaviour b && b.enabled) Host.Send(this, "OnEnable");
		}

		internal void Sleep()
		{
			if (this is Behaviour b && b.enabled) Host.Send(this, "OnDisable");
		}

		internal void Kill()
		{
			if (destroyed) return;
			if (gameObject.activeInHierarchy) Sleep();
			if (awake) Host.Send(this, "OnDestroy");
			destroyed = true;
		}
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
				if (awake && gameObject.activeInHierarchy) Host.Send(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Host.Run(this, routine, null); }

		public Coroutine StartCoroutine(string method, object value = null)
		{
			MethodInfo m = Host.Method(GetType(), method);
			return Host.Run(this, (IEnumerator)m.Invoke(this, value == null ? null : new[] { value }), method);
		}

		public void StopCoroutine(string method)
		{
			foreach (Coroutine c in Host.routines)
				if (c.owner == this && c.name == method) c.done = true;
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string name;
		internal bool done;
		internal object wait;
		internal int frame;
		internal float until;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame { }

	public class Transform : Component
	{
		Transform up;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 eulerAngles;

		public Transform parent
		{
			get { return up; }
			set
			{
				if (up != null) up.children.Remove(this);
				up = value;
				if (up != null) up.children.Add(this);
			}
		}

		public Transform root { get { return up == null ? this : up.root; } }

		/// <summary>
		/// World position here is the parent's position plus the local offset, ignoring the
		/// parent's rotation and scale, unlike Unity, which applies the parent's full transform.
		/// </summary>
		public Vector3 position
		{
			get { return up == null ? localPosition : up.position + localPosition; }
			set { localPosition = up == null ? value : value - up.position; }
		}

		/// <summary>
		/// eulerAngles is a plain stored field here, so neither it nor rotation changes when a
		/// parent turns, unlike Unity, where both are world values.
		/// </summary>
		public Quaternion rotation
		{
			get { return Quaternion.Euler(eulerAngles); }
			set { eulerAngles = value.eulerAngles; }
		}

		/// <summary>
		/// Only a direct child with exactly this name matches, whereas Unity also accepts a
		/// slash-separated path to a deeper descendant.
		/// </summary>
		public Transform FindChild(string name) { return children.Find(t => t.name == name); }
	}
}
