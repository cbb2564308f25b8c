// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform, with Unity's messages (Awake, OnEnable, OnDisable, Start, Update,
// OnGUI, OnApplicationQuit) called by reflection, and coroutines. The world they live in is World.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool m_destroyed;
		string m_name = "";

		public virtual string name { get { return m_name; } set { m_name = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_destroyed; }

		// A destroyed object equals null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object other ? this == other : o == null && IsNull(this); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		internal Object CloneShallow() { return (Object)MemberwiseClone(); }

		public static void Destroy(Object obj, float t = 0f) { World.Destroy(obj, t); }

		// One scene only: everything survives.
		public static void DontDestroyOnLoad(Object target) { }

		public static T Instantiate<T>(T original) where T : Object { return (T)World.Instantiate(original); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object o = World.Instantiate(original);
			World.GameObjectOf(o).transform.position = position;
			return o;
		}

		public static T FindObjectOfType<T>(bool includeInactive = false) where T : Object
		{
			foreach (GameObject go in World.AllObjects())
			{
				if (!includeInactive && !go.activeInHierarchy) continue;
				foreach (Component c in go.m_components)
					if (c is T t && !c.m_destroyed) return t;
			}
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		internal bool m_activeSelf = true;
		internal bool m_asset;
		readonly Transform m_transform;

		public int layer;

		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool in_scene)
		{
			this.name = name;
			m_transform = new Transform { m_go = this };
			m_components.Add(m_transform);
			if (in_scene) World.s_roots.Add(this);
		}

		public Transform transform { get { return m_transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return m_activeSelf; } }
		public bool activeInHierarchy
		{
			get
			{
				if (m_destroyed || m_asset || !m_activeSelf) return false;
				Transform p = m_transform.m_parent;
				return p == null || p.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (m_activeSelf == value || m_destroyed) return;
			bool was = activeInHierarchy;
			m_activeSelf = value;
			if (activeInHierarchy != was) World.OnActiveChanged(this, !was);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_go = this;
			m_components.Add(c);
			if (activeInHierarchy) World.Wake(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in m_components)
				if (c is T t && !c.m_destroyed) return t;
			return default(T);
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			List<T> l = GetComponentsInChildren<T>(includeInactive);
			return l.Count > 0 ? l[0] : default(T);
		}

		public List<T> GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> l = new List<T>();
			World.Collect(this, includeInactive, l);
			return l;
		}

		public void SendMessage(string methodName)
		{
			foreach (Component c in m_components.ToArray())
				if (c is MonoBehaviour && !c.m_destroyed) World.Call(c, methodName);
		}
	}

	public class Component : Object
	{
		internal GameObject m_go;

		public GameObject gameObject { get { return m_go; } }
		public Transform transform { get { return m_go.transform; } }
		public override string name { get { return m_go.name; } set { m_go.name = value; } }

		public T GetComponent<T>() { return m_go.GetComponent<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return m_go.GetComponentInChildren<T>(includeInactive); }
		public void SendMessage(string methodName) { m_go.SendMessage(methodName); }
	}

	public class Behaviour : Component
	{
		internal bool m_enabled = true;
		internal bool m_awoken;
		internal bool m_started;

		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled == value) return;
				m_enabled = value;
				if (m_awoken && !m_destroyed && gameObject.activeInHierarchy)
					World.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}

		public bool isActiveAndEnabled { get { return m_enabled && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return World.StartCoroutine(this, routine); }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform m_parent;
		internal readonly List<Transform> m_children = new List<Transform>();

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 localEulerAngles;

		public Transform parent { get { return m_parent; } set { SetParent(value); } }

		public Vector3 position
		{
			get { return m_parent == null ? localPosition : m_parent.position + localPosition; }
			set { localPosition = m_parent == null ? value : value - m_parent.position; }
		}

		public void SetParent(Transform p, bool worldPositionStays = true)
		{
			GameObject go = gameObject;
			bool was = go.activeInHierarchy;
			Vector3 world = position;
			if (m_parent != null) m_parent.m_children.Remove(this);
			else World.s_roots.Remove(go);
			m_parent = p;
			if (p != null) p.m_children.Add(this);
			else if (!go.m_asset) World.s_roots.Add(go);
			if (worldPositionStays) position = world;
			if (go.activeInHierarchy != was) World.OnActiveChanged(go, !was);
		}

		public int childCount { get { return m_children.Count; } }
		public Transform GetChild(int index) { return m_children[index]; }

		// Iterates over a copy, so children may be moved while iterating.
		public IEnumerator GetEnumerator() { return m_children.ToArray().GetEnumerator(); }

		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				t = t.m_children.Find(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public Transform FindChild(string n) { return Find(n); }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_seconds;
		public WaitForSeconds(float seconds) { m_seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_owner;
		internal IEnumerator m_routine;
		internal object m_wait;
		internal float m_until;
		internal int m_frame;
		internal bool m_done;
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	/// <summary>
	/// The one scene: its root objects, the frame's phases, pending destroys and coroutines.
	/// </summary>
	internal static class World
	{
		internal static readonly List<GameObject> s_roots = new List<GameObject>();
		static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> s_destroys = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo> s_methods = new Dictionary<string, MethodInfo>();

		internal static IEnumerable<GameObject> AllObjects()
		{
			foreach (GameObject root in s_roots.ToArray())
				foreach (GameObject go in Tree(root)) yield return go;
		}

		internal static IEnumerable<GameObject> Tree(GameObject go)
		{
			yield return go;
			foreach (Transform child in go.transform.m_children.ToArray())
				foreach (GameObject g in Tree(child.gameObject)) yield return g;
		}

		internal static void Collect<T>(GameObject go, bool includeInactive, List<T> l)
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			foreach (Component c in go.m_components)
				if (c is T t && !c.m_destroyed) l.Add(t);
			foreach (Transform child in go.transform.m_children)
				Collect(child.gameObject, includeInactive, l);
		}

		internal static GameObject GameObjectOf(Object o) { return o as GameObject ?? ((Component)o).gameObject; }

		static MethodInfo Method(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			if (s_methods.TryGetValue(key, out MethodInfo m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			return s_methods[key] = m;
		}

		internal static void Call(Component c, string message)
		{
			MethodInfo m = Method(c.GetType(), message);
			if (m == null) return;
			try
			{
				object r = m.Invoke(c, null);
				if (r is IEnumerator e && c is MonoBehaviour mb) StartCoroutine(mb, e);
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}

		// Awake once, then OnEnable when enabled, as the object becomes active in the hierarchy.
		internal static void Wake(Component c)
		{
			if (!(c is Behaviour b) || b.m_destroyed || !b.gameObject.activeInHierarchy) return;
			if (!b.m_awoken)
			{
				b.m_awoken = true;
				Call(b, "Awake");
			}
			if (b.m_enabled && !b.m_destroyed && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
		}

		internal static void OnActiveChanged(GameObject go, bool active)
		{
			if (go.m_destroyed) return;
			foreach (Component c in go.m_components.ToArray())
			{
				if (go.activeInHierarchy != active) return;
				if (active) Wake(c);
				else if (c is Behaviour b && b.m_awoken && b.m_enabled)
				{
					if (b is MonoBehaviour mb) StopCoroutines(mb);
					Call(b, "OnDisable");
				}
			}
			foreach (Transform child in go.transform.m_children.ToArray())
				if (go.activeInHierarchy == active && child.gameObject.m_activeSelf) OnActiveChanged(child.gameObject, active);
		}

		internal static List<Behaviour> ActiveBehaviours()
		{
			List<Behaviour> l = new List<Behaviour>();
			foreach (GameObject root in s_roots.ToArray()) Collect(root, false, l);
			return l.FindAll(b => b.m_enabled);
		}

		internal static void Destroy(Object obj, float t)
		{
			if (obj == null) return;
			s_destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject go)
			{
				if (go.activeInHierarchy) go.SetActive(false);
				if (go.transform.m_parent != null) go.transform.m_parent.m_children.Remove(go.transform);
				s_roots.Remove(go);
				foreach (GameObject g in Tree(go))
				{
					foreach (Component c in g.m_components) c.m_destroyed = true;
					g.m_destroyed = true;
				}
			}
			else if (obj is Component c)
			{
				if (c is Behaviour b) b.enabled = false;
				c.gameObject.m_components.Remove(c);
				c.m_destroyed = true;
			}
			else obj.m_destroyed = true;
		}

		internal static void RunDestroys()
		{
			foreach (KeyValuePair<Object, float> d in s_destroys.ToArray())
			{
				if (d.Value > Time.time + 1e-4f) continue;
				s_destroys.Remove(d);
				DestroyNow(d.Key);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { m_owner = owner, m_routine = routine };
			if (!owner.gameObject.activeInHierarchy)
			{
				// As in Unity, an inactive object runs no coroutine.
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				co.m_done = true;
				return co;
			}
			s_coroutines.Add(co);
			Step(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine co in s_coroutines) if (co.m_owner == (object)owner) co.m_done = true;
		}

		static void Step(Coroutine co)
		{
			if (co.m_done) return;
			if (co.m_owner.m_destroyed || !co.m_routine.MoveNext())
			{
				co.m_done = true;
				return;
			}
			co.m_wait = co.m_routine.Current;
			co.m_frame = Time.frameCount;
			if (co.m_wait is WaitForSeconds w) co.m_until = Time.time + w.m_seconds;
		}

		// After Update: yield null resumes the next frame, WaitForSeconds when its game time passed.
		internal static void RunCoroutines(bool end_of_frame)
		{
			foreach (Coroutine co in s_coroutines.ToArray())
			{
				if (co.m_done) continue;
				object w = co.m_wait;
				if (end_of_frame ? w is WaitForEndOfFrame
					: w is WaitForSeconds ? Time.time + 1e-4f >= co.m_until
					: !(w is WaitForEndOfFrame) && co.m_frame < Time.frameCount)
					Step(co);
			}
			s_coroutines.RemoveAll(co => co.m_done);
		}

		internal static Object Instantiate(Object original)
		{
			GameObject src = GameObjectOf(original);
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject clone = CloneTree(src, map);
			clone.name = src.name + "(Clone)";
			foreach (object c in map.Values)
				if (c is Component comp && !(c is Transform)) Remap(comp, map);
			s_roots.Add(clone);
			if (clone.activeInHierarchy) OnActiveChanged(clone, true);
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(src.name, false) { layer = src.layer };
			go.m_activeSelf = src.m_activeSelf;
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localScale = src.transform.localScale;
			go.transform.localEulerAngles = src.transform.localEulerAngles;
			foreach (Component c in src.m_components)
			{
				if (c is Transform || c.m_destroyed) continue;
				Component copy = (Component)c.CloneShallow();
				copy.m_go = go;
				if (copy is Behaviour b) { b.m_awoken = false; b.m_started = false; }
				go.m_components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in src.transform.m_children)
			{
				GameObject cg = CloneTree(child.gameObject, map);
				cg.transform.m_parent = go.transform;
				go.transform.m_children.Add(cg.transform);
			}
			return go;
		}

		// Fields that point inside the original point into the clone; lists are copied.
		static void Remap(Component c, Dictionary<object, object> map)
		{
			for (Type t = c.GetType(); t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(c);
					if (v is Array arr)
					{
						Array copy = (Array)arr.Clone();
						for (int i = 0; i < arr.Length; i++) copy.SetValue(RemapValue(arr.GetValue(i), map), i);
						f.SetValue(c, copy);
					}
					else if (v is IList list && v.GetType().IsGenericType)
					{
						IList copy = (IList)Activator.CreateInstance(v.GetType());
						foreach (object item in list) copy.Add(RemapValue(item, map));
						f.SetValue(c, copy);
					}
					else if (v != null && !f.FieldType.IsValueType) f.SetValue(c, RemapValue(v, map));
				}
			}
		}

		static object RemapValue(object v, Dictionary<object, object> map)
		{
			if (v != null && map.TryGetValue(v, out object mapped)) return mapped;
			if (v is EventDelegate ed) return ed.CloneFor(map);
			return v;
		}

		internal static void Clear()
		{
			foreach (GameObject root in s_roots.ToArray())
				foreach (GameObject g in Tree(root))
				{
					foreach (Component c in g.m_components) c.m_destroyed = true;
					g.m_destroyed = true;
				}
			s_roots.Clear();
			s_coroutines.Clear();
			s_destroys.Clear();
		}
	}
}
