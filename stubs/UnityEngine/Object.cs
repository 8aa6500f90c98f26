// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform), which can't be had outside Unity: an object tree with components,
// Find, Instantiate, DestroyImmediate and Unity's null for destroyed objects. Frames and scene
// loading are in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objName = "";

		public virtual string name { get { return objName; } set { objName = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static Object Instantiate(Object original) { return Engine.Clone(original); }

		/// <summary>
		/// No OnDisable or OnDestroy is called on the removed components, unlike Unity, which calls
		/// them before the object goes away.
		/// </summary>
		public static void DestroyImmediate(Object obj)
		{
			if (obj == null) return;
			GameObject go = obj as GameObject;
			if (go != null) { go.DestroyTree(); return; }
			Component c = obj as Component;
			if (c != null) { c.gameObject.components.Remove(c); }
			obj.destroyed = true;
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject;
			if (go == null && obj is Component) go = ((Component)obj).gameObject;
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keepOnLoad, isPrefab;
		bool active = true;
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			isPrefab = Engine.buildingPrefab;
			transform = new Transform();
			transform.owner = this;
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		/// <summary>
		/// Only the flag changes: no OnEnable or OnDisable runs and the object's coroutines keep
		/// stepping, whereas Unity calls those methods and stops the coroutines of a deactivated
		/// object.
		/// </summary>
		public void SetActive(bool value) { active = value; }
		public void SetActiveRecursively(bool value)
		{
			active = value;
			foreach (Transform child in transform.children.ToArray()) child.gameObject.SetActiveRecursively(value);
		}

		public T GetComponent<T>()
		{
			if (typeof(T) == typeof(Transform)) return (T)(object)transform;
			foreach (Component c in components) if (c is T) return (T)(object)c;
			return default(T);
		}

		public T AddComponent<T>() where T : Component
		{
			T c = (T)Activator.CreateInstance(typeof(T), true);
			Attach(c);
			Engine.Created(c);
			return c;
		}

		internal void Attach(Component c)
		{
			c.owner = this;
			components.Add(c);
		}

		/// <summary>Calls the named method, public or not, on every component, with the argument when it takes one.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
			{
				MethodInfo m = Engine.FindMethod(c.GetType(), methodName, value);
				if (m == null) continue;
				received = true;
				object[] args = m.GetParameters().Length == 1 ? new object[] { value } : new object[0];
				Engine.Call(c, m, args);
			}
			if (!received) Engine.Log("SendMessage " + methodName + " has no receiver on " + name + "!");
		}

		/// <summary>
		/// The whole name is compared, so a path such as "a/b" finds nothing here, unlike Unity,
		/// which follows it down the hierarchy.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.objects)
			{
				if (!go.isPrefab && go.name == name && go.activeInHierarchy) return go;
			}
			return null;
		}

		internal void DestroyTree()
		{
			foreach (Transform child in transform.children.ToArray()) child.gameObject.DestroyTree();
			if (transform.parent != null) transform.parent.children.Remove(transform);
			foreach (Component c in components) c.destroyed = true;
			transform.destroyed = true;
			destroyed = true;
			Engine.objects.Remove(this);
		}
	}

	public class Component : Object
	{
		internal GameObject owner;
		internal bool started;
		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public T GetComponent<T>() { return owner.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

		public static void print(object message) { Engine.Log(message == null ? "Null" : message.ToString()); }
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentT;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 localEulerAngles;

		/// <summary>
		/// The local position, rotation and scale are kept as they are, whereas Unity's parent
		/// setter keeps the world position and recomputes the local values.
		/// </summary>
		public Transform parent
		{
			get { return parentT; }
			set
			{
				if (parentT != null) parentT.children.Remove(this);
				parentT = value;
				if (value != null) value.children.Add(this);
			}
		}

		public Transform root { get { return parentT == null ? this : parentT.root; } }

		/// <summary>
		/// Only direct children are searched, by their whole name, unlike Unity, which also accepts
		/// a path such as "a/b".
		/// </summary>
		public Transform Find(string name)
		{
			foreach (Transform child in children) if (child.gameObject.name == name) return child;
			return null;
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;
		internal double resumeAt;
		internal int lastFrame;
		internal bool done;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }
}
