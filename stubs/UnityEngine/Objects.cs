// A stand-in for part of the Unity engine: objects, components, scripts and the transform hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal virtual bool destroyed { get { return false; } }
		public virtual string name { get; set; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		// As in Unity, a destroyed object equals null.
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object ob ? this == ob : o == null && IsNull(this); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		public static void Destroy(Object obj)
		{
			// Queues the whole GameObject even when given a Component, so destroying a script or
			// collider removes its object, whereas Unity destroys only that component.
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (!IsNull(go) && !Engine.pendingDestroy.Contains(go)) Engine.pendingDestroy.Add(go);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = src.Copy(null, map);
			foreach (var pair in map)
			{
				var c = pair.Value as Component;
				if (c == null) continue;
				for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component) && t != null; t = t.BaseType)
				{
					// MemberwiseClone has already copied every field, private and unserialized
					// ones included, and only fields holding an Object or an Object[] are pointed
					// at the copies here. Lists and other arrays stay shared with the original,
					// whereas Unity copies only serialized fields and gives the clone its own
					// collections.
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object v = f.GetValue(c);
						if (v is Object o && !ReferenceEquals(o, null) && map.TryGetValue(o, out Object n)) f.SetValue(c, n);
						else if (v is Object[] arr)
						{
							var a = (Object[])arr.Clone();
							for (int i = 0; i < a.Length; i++)
								if (!ReferenceEquals(a[i], null) && map.TryGetValue(a[i], out Object m)) a[i] = m;
							f.SetValue(c, a);
						}
					}
				}
			}
			copy.name = src.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (var pair in map)
				if (pair.Value is MonoBehaviour mb && mb.gameObject.activeInHierarchy) mb.DoAwake();
			return copy;
		}
	}

	public class MissingReferenceException : Exception
	{
		public MissingReferenceException(string message) : base(message) { }
	}

	public class SerializeField : Attribute { }
	public class HideInInspector : Attribute { }

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool isDestroyed;
		internal override bool destroyed { get { return isDestroyed; } }
		/// <summary>
		/// Accepts any string, unlike Unity, where setting a tag that is not defined in the project
		/// throws.
		/// </summary>
		public string tag = "Untagged";
		public int layer;
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>
		/// Only flips the flag, sending no OnEnable, OnDisable or Awake as Unity would.
		/// </summary>
		public void SetActive(bool value) { active = value; }
		public GameObject gameObject { get { return this; } }

		public T GetComponent<T>() where T : Component
		{
			// As in Unity, a destroyed object's components can no longer be reached.
			if (isDestroyed) throw new MissingReferenceException("The object of type 'GameObject' has been destroyed but you are still trying to access it.");
			foreach (Component c in components) if (c is T t) return t;
			return null;
		}
		public T[] GetComponents<T>() where T : Component
		{
			var list = new List<T>();
			foreach (Component c in components) if (c is T t) list.Add(t);
			return list.ToArray();
		}
		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.go = this;
			Serializer.Defaults(c);
			components.Add(c);
			return c;
		}
		public bool CompareTag(string t) { return tag == t; }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public static GameObject Find(string name)
		{
			foreach (GameObject g in Engine.scene)
				if (g.name == name && g.activeInHierarchy) return g;
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			var list = new List<GameObject>();
			foreach (GameObject g in Engine.scene)
				if (g.tag == tag && g.activeInHierarchy) list.Add(g);
			return list.ToArray();
		}

		public void SendMessage(string methodName) { SendMessage(methodName, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options)
		{
			if (!Message(methodName, null) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
		}
		internal bool Message(string methodName, object arg)
		{
			bool found = false;
			foreach (Component c in components.ToArray())
			{
				if (!(c is MonoBehaviour)) continue;
				MethodInfo m = Engine.FindMethod(c.GetType(), methodName);
				if (m == null) continue;
				found = true;
				m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
			}
			return found;
		}

		internal GameObject Copy(Transform parent, Dictionary<Object, Object> map)
		{
			var g = new GameObject(name) { tag = tag, layer = layer, active = active };
			map[this] = g;
			g.components.Clear();
			foreach (Component c in components)
			{
				Component n = c.Clone();
				n.go = g;
				g.components.Add(n);
				map[c] = n;
			}
			Transform t = g.transform;
			t.children.Clear();
			t.parentT = parent;
			if (parent != null) parent.children.Add(t);
			foreach (Transform child in transform.children) child.gameObject.Copy(t, map);
			return g;
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		internal override bool destroyed { get { return ReferenceEquals(go, null) || go.isDestroyed; } }
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public bool CompareTag(string t) { return go.tag == t; }
		public Renderer renderer { get { return go.renderer; } }
		public Collider collider { get { return go.collider; } }
		public Rigidbody rigidbody { get { return go.rigidbody; } }
		public Animation animation { get { return go.animation; } }
		public AudioSource audio { get { return go.audio; } }
		internal virtual Component Clone() { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		internal override Component Clone()
		{
			var c = (MonoBehaviour)base.Clone();
			c.awoken = c.started = false;
			return c;
		}
		internal void DoAwake() { awoken = true; Call("Awake"); }
		internal void Call(string method)
		{
			MethodInfo m = Engine.FindMethod(GetType(), method);
			if (m != null && m.GetParameters().Length == 0) m.Invoke(this, null);
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var c = new Coroutine { owner = this, routine = routine };
			c.Step();
			if (!c.done) Engine.coroutines.Add(c);
			return c;
		}
		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine((IEnumerator)Engine.FindMethod(GetType(), methodName).Invoke(this, null));
		}
	}

	public class YieldInstruction { }
	public class WaitForEndOfFrame : YieldInstruction { }
	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done, endOfFrame;
		internal float resumeAt;
		internal int resumeFrame;

		internal void Step()
		{
			if (!routine.MoveNext()) { done = true; return; }
			object y = routine.Current;
			endOfFrame = y is WaitForEndOfFrame;
			resumeAt = y is WaitForSeconds w ? Time.time + w.seconds : 0;
			resumeFrame = Engine.frameCount + 1;
		}
	}

	public class Transform : Component
	{
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		internal override Component Clone()
		{
			var t = (Transform)base.Clone();
			t.children = new List<Transform>();
			return t;
		}

		public Transform parent
		{
			get { return parentT; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentT != null) parentT.children.Remove(this);
				parentT = value;
				if (value != null) value.children.Add(this);
				position = p;
				rotation = r;
			}
		}
		public Vector3 position
		{
			get { return parentT == null ? localPosition : parentT.rotation * localPosition + parentT.position; }
			set { localPosition = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * (value - parentT.position); }
		}
		public Quaternion rotation
		{
			get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
			set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Matrix4x4 localToWorldMatrix { get { return new Matrix4x4 { rotation = rotation, translation = position }; } }

		public void Translate(Vector3 translation) { position = position + rotation * translation; }
		public void LookAt(Transform target) { LookAt(target, Vector3.up); }
		public void LookAt(Transform target, Vector3 worldUp)
		{
			Vector3 d = target.position - position;
			if (d != Vector3.zero) rotation = Quaternion.LookRotation(d, worldUp);
		}
	}

	static class Serializer
	{
		// What Unity's serializer gives a script on a scene object: "" for a null string field and an
		// empty array for a null array field.
		internal static void Defaults(Component c)
		{
			if (!(c is MonoBehaviour)) return;
			for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					if (f.GetValue(c) != null) continue;
					if (f.FieldType == typeof(string)) f.SetValue(c, "");
					else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
				}
		}
	}
}
