// Stand-in of the Unity engine: time, input, screen, application, saved prefs, log, random, cameras,
// animators, audio and text. Nothing is rendered or played: audio and logs are printed.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>
		/// Every frame lasts exactly 0.02 seconds here, so time after n frames is 0.02 n; Unity
		/// measures the real frame time.
		/// </summary>
		public static float deltaTime { get { return 0.02f; } }
		public static float smoothDeltaTime { get { return 0.02f; } }
		public static float fixedDeltaTime { get { return 0.02f; } }
		public static float time { get; internal set; }
	}

	public enum KeyCode { None, Space, Escape, A, D, E, F, G, Q, R, S, T, W, UpArrow, DownArrow, LeftArrow, RightArrow }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>();
		static bool fire;
		static List<Touch> touches = new List<Touch>();
		public static Vector3 mousePosition;

		internal static void Clear() { held.Clear(); down.Clear(); up.Clear(); pressed.Clear(); touches.Clear(); fire = false; mousePosition = Vector3.zero; }

		/// <summary>The host's keys: a press is down for the next frame and up on the one after.</summary>
		public static void Press(KeyCode k) { Hold(k); pressed.Add(k); }
		public static void Hold(KeyCode k) { held.Add(k); down.Add(k); }
		public static void Release(KeyCode k) { held.Remove(k); up.Add(k); }
		public static void Click(Vector3 at) { mousePosition = at; fire = true; }
		public static void SetTouch(int i, Vector2 pos, TouchPhase phase)
		{
			Touch t = new Touch { fingerId = i, position = pos, phase = phase };
			int k = touches.FindIndex(x => x.fingerId == i);
			if (k < 0) touches.Add(t); else touches[k] = t;
			mousePosition = touches[0].position;
			// As in Unity, the first touch acts as the mouse: its beginning is a click.
			if (phase == TouchPhase.Began && touches[0].fingerId == i) fire = true;
		}

		internal static void EndFrame()
		{
			down.Clear(); up.Clear();
			foreach (KeyCode k in pressed) Release(k);
			pressed.Clear();
			fire = false;
			touches.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
			for (int i = 0; i < touches.Count; i++) { Touch t = touches[i]; t.phase = TouchPhase.Stationary; touches[i] = t; }
		}

		public static bool GetKey(KeyCode k) { return held.Contains(k); }
		public static bool GetKeyDown(KeyCode k) { return down.Contains(k); }
		public static bool GetKeyUp(KeyCode k) { return up.Contains(k); }
		/// <summary>
		/// Any button other than Fire1 gives false here, and Fire1 answers only to a click or the
		/// start of the first touch. Unity throws for a button not set up in its input settings.
		/// </summary>
		public static bool GetButtonDown(string button) { return button == "Fire1" && fire; }
		public static float GetAxis(string axis)
		{
			if (axis == "Horizontal") return (GetKey(KeyCode.D) || GetKey(KeyCode.RightArrow) ? 1 : 0) - (GetKey(KeyCode.A) || GetKey(KeyCode.LeftArrow) ? 1 : 0);
			if (axis == "Vertical") return (GetKey(KeyCode.W) || GetKey(KeyCode.UpArrow) ? 1 : 0) - (GetKey(KeyCode.S) || GetKey(KeyCode.DownArrow) ? 1 : 0);
			// An unknown axis gives 0 here, where Unity throws, and keys switch the value straight
			// between -1, 0 and 1 without Unity's smoothing.
			return 0;
		}
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int i) { return touches[i]; }
	}

	public enum ScreenOrientation { Unknown, LandscapeLeft }
	public static class SleepTimeout { public const int NeverSleep = -1; }

	public static class Screen
	{
		public static int width = 1280, height = 720;
		public static ScreenOrientation orientation;
		public static int sleepTimeout;
	}

	public enum RuntimePlatform { WindowsPlayer, Android, IPhonePlayer }

	public class AsyncOperation
	{
		internal string scene;
		public bool isDone { get { return Application.loaded == scene && Engine.pending == null; } }
	}

	public static class Application
	{
		public static RuntimePlatform platform;
		internal static string loaded;
		public static void LoadLevel(string name) { Engine.pending = name; }
		public static AsyncOperation LoadLevelAsync(string name) { Engine.pending = name; return new AsyncOperation { scene = name }; }
		public static void Quit() { Engine.Out.WriteLine("quit"); Engine.quit = true; }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Prefs live only in memory and are emptied by Engine.Reset, whereas Unity keeps them on
		/// disk between runs.
		/// </summary>
		internal static Dictionary<string, int> prefs = new Dictionary<string, int>();
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { int v; return prefs.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Out.WriteLine(message); }
		public static void LogError(object message) { Engine.Out.WriteLine("error: " + message); }
	}

	public static class Random
	{
		static System.Random rng = new System.Random(0);
		public static int seed { set { rng = new System.Random(value); } }
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		public static Camera main { get { GameObject g = Engine.objects.FirstOrDefault(o => o.tag == "MainCamera" && o.activeInHierarchy && o.GetComponent<Camera>() != null && o.GetComponent<Camera>().enabled); return g == null ? null : g.GetComponent<Camera>(); } }

		float Tan { get { return (float)Math.Tan(fieldOfView * Math.PI / 360); } }
		float Aspect { get { return (float)Screen.width / Screen.height; } }

		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 d = new Vector3((p.x / Screen.width * 2 - 1) * Tan * Aspect, (p.y / Screen.height * 2 - 1) * Tan, 1);
			return new Ray(transform.position, transform.rotation * d);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			return new Vector3((l.x / (l.z * Tan * Aspect) + 1) / 2 * Screen.width, (l.y / (l.z * Tan) + 1) / 2 * Screen.height, l.z);
		}
	}

	public class Animator : Behaviour
	{
		public Dictionary<string, object> values = new Dictionary<string, object>();
		public void SetBool(string name, bool value) { values[name] = value; }
		public void SetFloat(string name, float value) { values[name] = value; }
		public void SetInteger(string name, int value) { values[name] = value; }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Engine.Out.WriteLine("play " + (clip == null ? "(none)" : clip.name) + " at " + position); }
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class GUISkin : Object { }
}
