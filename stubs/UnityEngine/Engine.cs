// Stand-in for the Unity engine's player loop, which can't be had outside Unity: frames on an engine
// clock (1/60 s each, never sleeping), Awake/Start, coroutines, SendMessage, Instantiate's copy and
// Application.LoadLevel through the host, which builds each scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const double frameSeconds = 1.0 / 60;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		/// <summary>The live objects of the scene and those kept across loads, in creation order.</summary>
		public static IEnumerable<GameObject> sceneObjects { get { return objects.Where(g => !g.isPrefab && !g.destroyed).ToArray(); } }
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Component> awakeLater = new List<Component>();
		static bool building;
		internal static bool buildingPrefab;
		internal static string pendingLevel;

		public static int frameCount { get; private set; }
		public static double time { get { return frameCount * frameSeconds; } }
		/// <summary>The host builds the named scene's objects.</summary>
		public static Action<string> sceneBuilder;
		/// <summary>Called once a frame, after Update (the tweens).</summary>
		public static event Action frameUpdate;
		public static TextWriter output = Console.Out;
		/// <summary>Exceptions the scripts threw; Unity logs them and goes on.</summary>
		public static readonly List<Exception> errors = new List<Exception>();
		public static bool quit;

		public static void Log(string line) { output.WriteLine(line); }

		/// <summary>Builds prefabs (outside every scene: not found, not run) while the action runs.</summary>
		public static void BuildPrefabs(Action build)
		{
			bool wasBuilding = building;
			buildingPrefab = true; building = true;
			try { build(); } finally { buildingPrefab = false; building = wasBuilding; }
		}

		/// <summary>Destroys what isn't kept, builds the scene through the host, then wakes its objects.</summary>
		public static void LoadLevel(string name)
		{
			pendingLevel = null;
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.destroyed && !go.isPrefab && go.transform.parent == null && !go.keepOnLoad) go.DestroyTree();
			}
			Application.loadedLevelName = name;
			building = true;
			try { sceneBuilder(name); } finally { building = false; }
			Component[] toWake = awakeLater.ToArray();
			awakeLater.Clear();
			foreach (Component c in toWake) Awake(c);
		}

		/// <summary>Every component: Unity's serializer leaves public strings "" and arrays empty on scene and prefab objects.</summary>
		internal static void Created(Component c)
		{
			if (!building) { Awake(c); return; }
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				if (f.GetValue(c) != null) continue;
				if (f.FieldType == typeof(string)) f.SetValue(c, "");
				else if (f.FieldType.IsArray && f.FieldType.GetArrayRank() == 1 && Serialized(f.FieldType.GetElementType()))
					f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
			}
			if (!buildingPrefab) awakeLater.Add(c);
		}

		static void Awake(Component c)
		{
			if (c.destroyed || c.gameObject.isPrefab) return;
			MethodInfo m = FindMethod(c.GetType(), "Awake", null);
			if (m != null) Call(c, m, new object[0]);
		}

		public static void Frame()
		{
			frameCount++;
			foreach (GameObject go in objects.ToArray())
			{
				if (go.destroyed || go.isPrefab || !go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || mb.started || !mb.enabled || mb.destroyed) continue;
					mb.started = true;
					MethodInfo m = FindMethod(c.GetType(), "Start", null);
					if (m != null) Call(c, m, new object[0]);
				}
			}
			if (frameUpdate != null) frameUpdate();
			// Coroutines whose wait is over; one that waited on another goes on in the frame that one ends.
			bool moved = true;
			while (moved)
			{
				moved = false;
				foreach (Coroutine co in coroutines.ToArray())
				{
					if (co.done || !Ready(co)) continue;
					moved = true;
					Step(co);
				}
			}
			coroutines.RemoveAll(co => co.done);
			if (pendingLevel != null) LoadLevel(pendingLevel);
		}

		/// <summary>Runs frames for the given engine seconds (or until Application.Quit).</summary>
		public static void Run(double seconds)
		{
			int frames = (int)Math.Round(seconds / frameSeconds);
			for (int i = 0; i < frames && !quit; i++) Frame();
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(co);
			Step(co);
			return co;
		}

		static bool Ready(Coroutine co)
		{
			if (co.owner.destroyed) { co.done = true; return false; }
			if (co.wait is Coroutine) return ((Coroutine)co.wait).done;
			if (co.wait is WWW) return ((WWW)co.wait).Finish();
			if (co.lastFrame == frameCount) return false;
			if (co.wait is WaitForSeconds) return time >= co.resumeAt - 1e-6;
			return true;
		}

		static void Step(Coroutine co)
		{
			co.lastFrame = frameCount;
			try
			{
				if (co.owner.destroyed || !co.routine.MoveNext()) { co.done = true; return; }
			}
			catch (Exception e) { co.done = true; Report(e); return; }
			co.wait = co.routine.Current;
			if (co.wait is WaitForSeconds) co.resumeAt = time + ((WaitForSeconds)co.wait).seconds;
		}

		internal static MethodInfo FindMethod(Type type, string name, object arg)
		{
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name) continue;
					ParameterInfo[] p = m.GetParameters();
					if (p.Length == 0 || (p.Length == 1 && (arg == null || p[0].ParameterType.IsInstanceOfType(arg)))) return m;
				}
			}
			return null;
		}

		/// <summary>Calls a script method as Unity does: an IEnumerator result runs as a coroutine, an exception is logged.</summary>
		internal static void Call(Component c, MethodInfo m, object[] args)
		{
			try
			{
				IEnumerator routine = m.Invoke(c, args) as IEnumerator;
				if (routine != null && c is MonoBehaviour) StartCoroutine((MonoBehaviour)c, routine);
			}
			catch (TargetInvocationException e) { Report(e.InnerException); }
		}

		static void Report(Exception e)
		{
			errors.Add(e);
			Log("Exception: " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		// ---- Instantiate: the copy with its children and components, references into the tree pointed at the copy.
		internal static Object Clone(Object original)
		{
			GameObject src = original as GameObject;
			if (src == null) throw new NotSupportedException("Instantiate takes a GameObject here");
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			bool wasPrefab = buildingPrefab;
			buildingPrefab = false;
			GameObject copy = CopyTree(src, null, map);
			buildingPrefab = wasPrefab;
			copy.name = src.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				Component from = pair.Key as Component;
				if (from != null && !(from is Transform)) CopyFields(from, pair.Value, map);
			}
			foreach (Object o in map.Values)
			{
				Component c = o as Component;
				if (c == null || c is Transform) continue;
				if (building) awakeLater.Add(c); else Awake(c);
			}
			return copy;
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(src.name);
			copy.SetActive(src.activeSelf);
			map[src] = copy;
			map[src.transform] = copy.transform;
			copy.transform.localPosition = src.transform.localPosition;
			copy.transform.localScale = src.transform.localScale;
			copy.transform.localEulerAngles = src.transform.localEulerAngles;
			copy.transform.parent = parent;
			foreach (Component c in src.components)
			{
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.Attach(cc);
				map[c] = cc;
			}
			foreach (Transform child in src.transform.children) CopyTree(child.gameObject, copy.transform, map);
			return copy;
		}

		/// <summary>Unity copies what it serializes: public fields of plain, engine and [Serializable] types.</summary>
		static bool Serialized(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.Namespace == "UnityEngine" && t.IsValueType) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && Serialized(t.GetElementType());
			return t.IsClass && t.IsDefined(typeof(SerializableAttribute), false);
		}

		static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in from.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				if (f.IsInitOnly || !Serialized(f.FieldType)) continue;
				f.SetValue(to, CopyValue(f.GetValue(from), map));
			}
		}

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			if (value == null) return null;
			Object o = value as Object;
			if (o != null) return map.ContainsKey(o) ? map[o] : o;
			Array a = value as Array;
			if (a != null)
			{
				Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
				return copy;
			}
			Type t = value.GetType();
			if (t.IsClass && t != typeof(string))
			{
				object copy = Activator.CreateInstance(t, true);
				CopyFields(value, copy, map);
				return copy;
			}
			return value;
		}

		/// <summary>Drops every object, coroutine and tween, for a fresh start (tests).</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) go.DestroyTree();
			objects.Clear(); coroutines.Clear(); awakeLater.Clear(); errors.Clear();
			pendingLevel = null; quit = false; frameCount = 0;
		}
	}
}
