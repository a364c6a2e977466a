// The host's part: starts a scene and runs the typed commands against the engine stand-in's frames.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Host
{
	/// <summary>
	/// The invariant culture keeps "1.5" parsing as 1.5, and floats printing with a dot, whatever
	/// the machine's locale.
	/// </summary>
	static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

	/// <summary>Builds the scene, runs the commands, and returns all that was printed.</summary>
	public static string Run(string scene, string commands)
	{
		StringWriter w = new StringWriter();
		Run(scene, new StringReader(commands), w);
		return w.ToString();
	}

	/// <summary>
	/// Every mutable static field in the game's assembly, with its value as first seen; it is
	/// filled on the first run only, so each later run gets those first values back.
	/// </summary>
	static FieldInfo[] statics;
	static object[] initial;

	// Each run starts the game's static flags as a new program would.
	static void ResetStatics()
	{
		if (statics == null)
		{
			statics = typeof(Player).Assembly.GetTypes().SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)).Where(f => !f.IsLiteral && !f.IsInitOnly).ToArray();
			initial = statics.Select(f => f.GetValue(null)).ToArray();
		}
		for (int i = 0; i < statics.Length; i++) statics[i].SetValue(null, initial[i]);
	}

	public static void Run(string scene, TextReader input, TextWriter output)
	{
		ResetStatics();
		// Output is set before Load, which prints "load scene", and builder before Load, which
		// calls it. Reset(0) also seeds Random with 0, so each run starts from the same seed.
		Engine.Out = output;
		Engine.Reset(0);
		Engine.builder = Scenes.Build;
		Engine.Load(scene);
		string line;
		while (!Engine.quit && (line = input.ReadLine()) != null)
		{
			int hash = line.IndexOf('#');
			// Text after '#' is dropped, and a null separator splits on any whitespace, so "press
			// Space  # jump" gives press and Space; blank lines do nothing.
			string[] a = (hash < 0 ? line : line.Substring(0, hash)).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (a.Length > 0) Do(a);
		}
	}

	static float F(string s) { return float.Parse(s, Inv); }
	static KeyCode K(string s) { return (KeyCode)Enum.Parse(typeof(KeyCode), s, true); }

	static GameObject Obj(string name)
	{
		// An active object beats an inactive one of the same name; the sort is stable, so ties
		// keep scene order.
		GameObject g = Engine.objects.Where(o => o.name == name).OrderBy(o => o.activeInHierarchy ? 0 : 1).FirstOrDefault();
		if (g == null) Engine.Out.WriteLine("no object " + name);
		return g;
	}

	static void Do(string[] a)
	{
		GameObject g;
		switch (a[0])
		{
			// frames N stops early if the game quits; zero or a negative N runs no frames.
			case "frames": for (int i = int.Parse(a[1]); i > 0 && !Engine.quit; i--) Engine.Frame(); break;
			case "press": Input.Press(K(a[1])); break;
			case "hold": Input.Hold(K(a[1])); break;
			case "release": Input.Release(K(a[1])); break;
			case "click":
				// Two numbers are a screen point; one word names an object, which is clicked where
				// its position projects through the current main camera.
				if (a.Length > 2) { Input.Click(new Vector3(F(a[1]), F(a[2]), 0)); break; }
				if ((g = Obj(a[1])) == null) break;
				Input.Click(Camera.main.WorldToScreenPoint(g.transform.position));
				break;
			case "touch": Input.SetTouch(int.Parse(a[1]), new Vector2(F(a[2]), F(a[3])), (TouchPhase)Enum.Parse(typeof(TouchPhase), a[4], true)); break;
			case "platform": Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), a[1], true); break;
			case "move": if ((g = Obj(a[1])) != null) g.transform.position = new Vector3(F(a[2]), F(a[3]), F(a[4])); break;
			case "turn": if ((g = Obj(a[1])) != null) g.transform.eulerAngles = new Vector3(F(a[2]), F(a[3]), F(a[4])); break;
			case "send":
				if ((g = Obj(a[1])) == null) break;
				// A fourth word goes to the method as a float; without one, the method is called
				// with no value and a receiver is required.
				if (a.Length > 3) g.SendMessage(a[2], F(a[3]));
				else g.SendMessage(a[2], SendMessageOptions.RequireReceiver);
				break;
			case "pref": PlayerPrefs.SetInt(a[1], int.Parse(a[2])); break;
			case "seed": UnityEngine.Random.seed = int.Parse(a[1]); break;
			case "show": if ((g = Obj(a[1])) != null) Show(g); break;
			case "load": Engine.Load(a[1]); break;
			default: Engine.Out.WriteLine("unknown command " + a[0]); break;
		}
	}

	static void Show(GameObject g)
	{
		Transform t = g.transform;
		Engine.Out.WriteLine(g.name + " active=" + g.activeInHierarchy + " tag=" + g.tag + " pos=" + t.position + " rot=" + t.eulerAngles + " scale=" + t.localScale);
		foreach (Component c in g.GetComponents<Component>())
		{
			if (c is Transform) continue;
			string s = "  " + c.GetType().Name + ":";
			// Walks up from the component's own class and stops before Component or MonoBehaviour,
			// so fields declared by the game's base classes show too; DeclaredOnly lists each
			// field once.
			for (Type ty = c.GetType(); ty != typeof(Component) && ty != typeof(MonoBehaviour) && ty != null; ty = ty.BaseType)
				foreach (FieldInfo f in ty.GetFields(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral) s += " " + f.Name + "=" + Text(f.GetValue(c));
			Engine.Out.WriteLine(s);
		}
	}

	static string Text(object v)
	{
		if (v == null) return "null";
		if (v is UnityEngine.Object o) return o ? o.name : "null";
		// At most three decimals are kept: 1.23456 prints 1.235 and 2 prints 2.
		if (v is float f) return f.ToString("0.###", Inv);
		// Keys are sorted by text for a stable order, so Animator values speed 1 and run true
		// print as {run:True,speed:1}.
		if (v is IDictionary d) return "{" + string.Join(",", d.Keys.Cast<object>().OrderBy(k => k.ToString()).Select(k => k + ":" + Text(d[k]))) + "}";
		return Convert.ToString(v, Inv);
	}
}
