// Stand-in for the engine's object model (UnityEngine.Object, GameObject, Component, Behaviour):
// a plain registry of game objects with components, in the engine's Unity 3.x semantics
// (`active` is the object's own flag; a destroyed object compares equal to null).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string _name;
		internal bool destroyed;
		public virtual string name { get { return _name; } set { _name = value; } }

		public static bool operator ==(Object x, Object y)
		{
			bool xn = (object)x == null || x.destroyed, yn = (object)y == null || y.destroyed;
			if (xn || yn) return xn && yn;
			return ReferenceEquals(x, y);
		}
		public static bool operator !=(Object x, Object y) { return !(x == y); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return o is Object other ? this == other : (o == null && destroyed); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		/// <summary>
		/// Only the short type name goes in the parentheses, as in "Cube (Transform)". Unity's
		/// ToString puts the namespace-qualified name there, as in "Cube (UnityEngine.Transform)".
		/// </summary>
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		/// <summary>Removes the object at the end of the current frame.</summary>
		public static void Destroy(Object obj) { if ((object)obj != null) Engine.pendingDestroy.Add(obj); }
		/// <summary>
		/// Unity sends OnDisable and OnDestroy to the removed components; this stub sends neither.
		/// A Transform passed on its own is only marked destroyed and stays in the component list
		/// here, whereas Unity refuses to destroy a Transform and logs an error.
		/// </summary>
		public static void DestroyImmediate(Object obj)
		{
			if ((object)obj == null || obj.destroyed) return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyImmediate(child.gameObject);
				Transform p = go.transform._parent;
				if ((object)p != null) p.children.Remove(go.transform);
				go.transform._parent = null;
				foreach (Component c in go.components) c.destroyed = true;
				Engine.objects.Remove(go);
			}
			else if (obj is Component comp && !(obj is Transform))
				comp.go.components.Remove(comp);
			obj.destroyed = true;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			var list = new List<Object>();
			foreach (GameObject go in Engine.objects.ToArray())
			{
				if (!go.active) continue;
				if (type.IsInstanceOfType(go)) list.Add(go);
				foreach (Component c in go.components) if (type.IsInstanceOfType(c)) list.Add(c);
			}
			return list.ToArray();
		}
		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }

		/// <summary>Copies a game object (or a component's game object) with its whole tree. Fields of the
		/// components are copied (public and [SerializeField] ones as the engine serializes them; all fields of
		/// engine components); references to objects inside the copied tree point at the copies.</summary>
		public static Object Instantiate(Object original)
		{
			if (!(original is GameObject) && !(original is Component))
			{
				var copy = (Object)original.MemberwiseClone();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			var pairs = new List<KeyValuePair<Component, Component>>();
			GameObject root = CloneTree(src.transform, null, map, pairs);
			root.name = src.name + "(Clone)";
			root.transform.position = src.transform.position;
			root.transform.rotation = src.transform.rotation;
			foreach (var p in pairs)
			{
				for (Type t = p.Key.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (Copied(f)) f.SetValue(p.Value, Remap(f.GetValue(p.Key), map));
				if (p.Key is Behaviour b) ((Behaviour)p.Value).enabled = b.enabled;
				p.Value.Cloned(map);
			}
			foreach (var p in pairs) if (p.Value is MonoBehaviour mb) Engine.Awake(mb);
			return map[original];
		}
		static GameObject CloneTree(Transform t, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			var go = new GameObject(t.gameObject.name);
			go.tag = t.gameObject.tag; go.layer = t.gameObject.layer; go.active = t.gameObject.active;
			map[t.gameObject] = go; map[t] = go.transform;
			if ((object)parent != null) { go.transform._parent = parent; parent.children.Add(go.transform); }
			go.transform.localPosition = t.localPosition; go.transform.localRotation = t.localRotation; go.transform.localScale = t.localScale;
			foreach (Component c in t.gameObject.components)
			{
				if (c is Transform) continue;
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.go = go; go.components.Add(copy);
				map[c] = copy; pairs.Add(new KeyValuePair<Component, Component>(c, copy));
			}
			foreach (Transform child in t.children.ToArray()) CloneTree(child, go.transform, map, pairs);
			return go;
		}
		static bool Copied(FieldInfo f)
		{
			if (f.DeclaringType.Namespace == "UnityEngine") return true;
			if (f.IsInitOnly || f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) return false;
			if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) return false;
			return !f.FieldType.IsGenericType || f.FieldType.GetGenericTypeDefinition() == typeof(List<>);
		}
		static object Remap(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o) return map.TryGetValue(o, out Object m) ? m : v;
			if (v is Array a && a.Rank == 1)
			{
				var c = (Array)a.Clone();
				for (int i = 0; i < c.Length; i++) c.SetValue(Remap(c.GetValue(i), map), i);
				return c;
			}
			if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				var n = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in l) n.Add(Remap(e, map));
				return n;
			}
			return v;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public readonly Transform transform;
		bool _active = true;
		/// <summary>The object's own flag; switching it off ends the coroutines of its components, as the engine does.</summary>
		public bool active
		{
			get { return _active; }
			set { _active = value; if (!value) Engine.EndCoroutines(this); }
		}
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			transform = new Transform { go = this };
			this.components.Add(transform);
			Engine.objects.Add(this);
			foreach (Type t in components) AddComponent(t);
		}

		public GameObject gameObject { get { return this; } }
		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (Transform child in transform.children.ToArray()) child.gameObject.SetActiveRecursively(state);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(string className)
		{
			Type t = Engine.FindType(className);
			if (t == null) { Debug.LogError("AddComponent: no component type named '" + className + "'"); return null; }
			return AddComponent(t);
		}
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type need in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
					if (need != null && GetComponent(need) == null) AddComponent(need);
			var c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			components.Add(c);
			// Only Awake is sent here. Unity follows it with OnEnable on an enabled behaviour of
			// an active object, and no OnEnable call follows in this stub.
			if (c is MonoBehaviour mb) Engine.Awake(mb);
			return c;
		}

		public Component GetComponent(Type type) { foreach (Component c in components) if (type.IsInstanceOfType(c)) return c; return null; }
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		/// <summary>By type name: the component whose class (or a base class) has that simple name.</summary>
		public Component GetComponent(string type)
		{
			foreach (Component c in components)
				for (Type t = c.GetType(); t != null; t = t.BaseType) if (t.Name == type || t.FullName == type) return c;
			return null;
		}
		public Component GetComponentInChildren(Type type) { return GetComponentsInChildren(type).FirstOrDefault(); }
		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }
		/// <summary>This object and its descendants, depth first; objects whose own active flag is off only when asked.</summary>
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			var list = new List<Component>();
			Collect(type, includeInactive, list);
			return list.ToArray();
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }
		void Collect(Type type, bool includeInactive, List<Component> list)
		{
			if (active || includeInactive) foreach (Component c in components) if (type.IsInstanceOfType(c)) list.Add(c);
			foreach (Transform child in transform.children) child.gameObject.Collect(type, includeInactive, list);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		/// <summary>Calls the method of that name (private ones too) on every component of this object; a method
		/// returning IEnumerator is started as a coroutine.</summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool found = false;
			foreach (Component c in components.ToArray()) found |= Engine.Call(c, methodName, value, true, out _);
			if (!found && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>The first active object of that name; "a/b/c" walks from an object named a.</summary>
		public static GameObject Find(string name)
		{
			string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
			foreach (GameObject go in Engine.objects.ToArray())
			{
				if (!go.active || go.name != parts[0] || (name.StartsWith("/") && (object)go.transform._parent != null)) continue;
				if (parts.Length == 1) return go;
				Transform t = go.transform.Find(parts[1]);
				if (t != null && t.gameObject.active) return t.gameObject;
			}
			return null;
		}
		/// <summary>
		/// An undefined tag gives an empty array in this stub. Unity throws a UnityException for a
		/// tag that is not defined in its tag manager.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.objects.Where(g => g.active && g.tag == tag).ToArray(); }
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }

		public Renderer renderer { get { return go.renderer; } }
		public Collider collider { get { return go.collider; } }
		public Rigidbody rigidbody { get { return go.rigidbody; } }
		public Animation animation { get { return go.animation; } }
		public Camera camera { get { return go.camera; } }

		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(string type) { return go.GetComponent(type); }
		public Component GetComponentInChildren(Type type) { return go.GetComponentInChildren(type); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return go.GetComponentsInChildren(type, includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }

		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }

		/// <summary>Called on a copy made by Instantiate after its fields were copied.</summary>
		internal virtual void Cloned(Dictionary<Object, Object> map) { }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// This is a plain field, so switching it off sends no OnDisable, and switching it back on
		/// sends no OnEnable; it only stops the per-frame messages. In Unity, enabled is a property
		/// that sends both.
		/// </summary>
		public bool enabled = true;
	}

	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
}
