// Stand-in of the Unity engine: objects, components, transforms and messages.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum Space { World, Self }

	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

		public static void Destroy(Object obj) { if (obj) Engine.doomed.Add(obj); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject go = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = Engine.Clone(go, null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			if (original is GameObject) return copy;
			return copy.components[go.components.IndexOf((Component)original)];
		}

		public override string ToString() { return name; }
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		internal bool active = true;
		internal readonly List<Component> components = new List<Component>();
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>
		/// This only sets the flag, while Unity's SetActive also runs OnEnable or OnDisable on the
		/// object's scripts.
		/// </summary>
		public void SetActive(bool value) { active = value; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		/// <summary>
		/// No Awake or OnEnable runs here, unlike Unity's AddComponent, which calls Awake on a new
		/// MonoBehaviour at once.
		/// </summary>
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			c.name = name;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components)
				if (!c.destroyed && c is T t) return t;
			return null;
		}

		public T[] GetComponents<T>() where T : class { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }

		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }
		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindWithTag(string tag) { return Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }

		public void SendMessage(string method, SendMessageOptions options) { Send(method, null, false, options); }
		public void SendMessage(string method, object value, SendMessageOptions options) { Send(method, value, true, options); }
		public void SendMessage(string method, object value) { Send(method, value, true, SendMessageOptions.RequireReceiver); }

		void Send(string method, object value, bool hasValue, SendMessageOptions options)
		{
			bool received = false;
			foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList())
				if (!mb.destroyed) received |= Engine.Call(mb, method, hasValue ? new[] { value } : new object[0]);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + method + " has no receiver!");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public void SendMessage(string method, SendMessageOptions options) { gameObject.SendMessage(method, options); }
		public void SendMessage(string method, object value, SendMessageOptions options) { gameObject.SendMessage(method, value, options); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine(string methodName) { StartCoroutine(methodName, null); }
		public void StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Engine.Method(GetType(), methodName, value == null ? 0 : 1);
			object[] args = value == null ? new object[0] : new[] { Convert.ChangeType(value, m.GetParameters()[0].ParameterType) };
			StartCoroutine((System.Collections.IEnumerator)m.Invoke(this, args));
		}
		public void StartCoroutine(System.Collections.IEnumerator routine)
		{
			Engine.Coroutine c = new Engine.Coroutine { owner = this, routine = routine };
			Engine.coroutines.Add(c);
			Engine.Step(c);
		}
	}

	public sealed class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();

		public Transform parent {
			get { return parentT; }
			// Local values are kept, so the world pose moves with the new parent, while Unity's
			// parent setter keeps the world pose.
			set {
				if (parentT != null) parentT.children.Remove(this);
				parentT = value;
				if (value != null) value.children.Add(this);
			}
		}

		public Vector3 position {
			get { return parentT == null ? localPosition : parentT.position + parentT.rotation * localPosition; }
			set { localPosition = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * (value - parentT.position); }
		}
		public Quaternion rotation {
			get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
			set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale { get { return parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public int childCount { get { return children.Count; } }

		/// <summary>
		/// This matches direct children by exact name only, while Unity's Find also takes a
		/// slash-separated path.
		/// </summary>
		public Transform Find(string name) { return children.FirstOrDefault(c => c.gameObject.name == name); }
		public Transform FindChild(string name) { return Find(name); }

		public void Translate(Vector3 t) { Translate(t, Space.Self); }
		public void Translate(Vector3 t, Space relativeTo) { position += relativeTo == Space.Self ? rotation * t : t; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }

		public void Rotate(Vector3 euler) { Rotate(euler, Space.Self); }
		public void Rotate(Vector3 euler, Space relativeTo)
		{
			if (relativeTo == Space.Self) localRotation = localRotation * Quaternion.Euler(euler);
			else rotation = Quaternion.Euler(euler) * rotation;
		}
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }

		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
		public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position); }
	}
}
