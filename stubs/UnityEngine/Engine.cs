// Stand-in of the Unity engine: the frame loop that Unity runs, and scene loading through the host.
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
		public static List<GameObject> objects = new List<GameObject>();
		internal static HashSet<Object> doomed = new HashSet<Object>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		/// <summary>Builds the named scene's objects; set by the host.</summary>
		public static Action<string> builder;
		public static TextWriter Out = Console.Out;
		public static string pending;
		public static bool quit;
		public static int frame;

		internal class Coroutine
		{
			public MonoBehaviour owner;
			public IEnumerator routine;
			public float until;
			public int frame;
		}

		public static void Reset(int seed)
		{
			PlayerPrefs.prefs.Clear(); Input.Clear();
			Random.seed = seed;
			Time.time = 0; frame = 0; pending = null; quit = false;
			Application.platform = RuntimePlatform.WindowsPlayer;
		}

		public static void Load(string scene)
		{
			objects.Clear(); doomed.Clear(); coroutines.Clear(); Physics.Clear();
			pending = null;
			Out.WriteLine("load " + scene);
			builder(scene);
			Application.loaded = scene;
		}

		/// <summary>Removes a template from the scene, for Instantiate to copy.</summary>
		public static GameObject Prefab(GameObject go)
		{
			foreach (Transform t in go.Tree()) objects.Remove(t.gameObject);
			return go;
		}

		static IEnumerable<Transform> Tree(this GameObject go)
		{
			yield return go.transform;
			foreach (Transform c in go.transform.children.ToList())
				foreach (Transform t in c.gameObject.Tree()) yield return t;
		}

		internal static GameObject Clone(GameObject src, Transform parent)
		{
			GameObject copy = new GameObject(src.name) { tag = src.tag, layer = src.layer, active = src.active };
			copy.transform.parent = parent;
			foreach (Component c in src.components)
			{
				Component n = c is Transform ? copy.transform : copy.AddComponent(c.GetType());
				// Field values are copied as they are, so a copied field that points at an object
				// inside the source still points at the source. Unity's Instantiate points such
				// references at the matching copies.
				for (Type t = c.GetType(); t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.Name != "children" && f.Name != "parentT" && f.Name != "started") f.SetValue(n, f.GetValue(c));
			}
			foreach (Transform child in src.transform.children) Clone(child.gameObject, copy.transform);
			return copy;
		}

		internal static MethodInfo Method(Type type, string name, int args)
		{
			for (Type t = type; t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == args) return m;
			return args > 0 ? Method(type, name, 0) : null;
		}

		internal static bool Call(MonoBehaviour mb, string name, object[] args)
		{
			MethodInfo m = Method(mb.GetType(), name, args.Length);
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			object[] a = ps.Select((p, i) => p.ParameterType.IsInstanceOfType(args[i]) ? args[i] : Convert.ChangeType(args[i], p.ParameterType)).ToArray();
			try { m.Invoke(mb, a); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
			return true;
		}

		static bool Live(MonoBehaviour mb) { return mb && mb.enabled && mb.gameObject.activeInHierarchy; }

		internal static void Step(Coroutine c)
		{
			if (!c.routine.MoveNext()) { coroutines.Remove(c); return; }
			c.frame = frame;
			c.until = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
		}

		static List<MonoBehaviour> StartNew()
		{
			List<MonoBehaviour> all = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour mb in all.Where(m => !m.started).ToList())
				if (Live(mb) && !mb.started && pending == null) { mb.started = true; Call(mb, "Start", new object[0]); }
			return all;
		}

		/// <summary>One frame of Unity's loop.</summary>
		public static void Frame()
		{
			frame++;
			Time.time += Time.deltaTime;
			List<MonoBehaviour> all = StartNew();
			// Once a scene load is pending, the scripts not yet run skip Update and LateUpdate for
			// the rest of the frame. Unity finishes the frame before a LoadLevel takes effect.
			foreach (MonoBehaviour mb in all) if (Live(mb) && pending == null) Call(mb, "Update", new object[0]);
			foreach (MonoBehaviour mb in all) if (Live(mb) && pending == null) Call(mb, "LateUpdate", new object[0]);
			foreach (Coroutine c in coroutines.ToList())
				if (c.frame < frame && Time.time + 1e-4f >= c.until && Live(c.owner) && pending == null) Step(c);
			coroutines.RemoveAll(c => !c.owner);
			StartNew();
			// Physics runs here after the frame's scripts and coroutines, whereas Unity steps it
			// before Update.
			Physics.Simulate();
			foreach (Object o in doomed.ToList()) Kill(o);
			doomed.Clear();
			Input.EndFrame();
			if (pending != null) Load(pending);
		}

		static void Kill(Object o)
		{
			o.destroyed = true;
			if (o is Component c) { c.gameObject.components.Remove(c); return; }
			GameObject go = (GameObject)o;
			foreach (Transform t in go.Tree().ToList())
			{
				t.gameObject.destroyed = true;
				foreach (Component k in t.gameObject.components) k.destroyed = true;
				objects.Remove(t.gameObject);
			}
			go.transform.parent = null;
		}
	}
}
