// Stand-in for Unity's engine (UnityEngine, 4.x API): objects and components, the scene and its
// frame, coroutines, input, time, terrain and Physics.Raycast on it, trigger boxes, sound and level
// loading, as far as the scripts in src/ call them. The renderer, the window and the audio device
// are not rebuilt: what would reach them is noted in Engine.events. Members marked "Host side" are
// not Unity's: the example and the tests build scenes, set input and step frames with them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		static readonly MethodInfo clone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		public static implicit operator bool(Object o) { return o != null; }

		/// <summary>Copies a GameObject with its children and components; fields that pointed inside the
		/// original point at the copy. The copy joins the scene and is awoken inside the call.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<object, object>();
			var copy = Copy((GameObject)original, map);
			foreach (var c in map.Values.OfType<Component>())
				for (var t = c.GetType(); t != typeof(Object); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object to;
						var v = f.GetValue(c);
						if (v != null && map.TryGetValue(v, out to))
							f.SetValue(c, to);
					}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.objects.AddRange(map.Values.OfType<GameObject>());
			foreach (var b in map.Values.OfType<MonoBehaviour>().ToList())
				Engine.Awake(b);
			return copy;
		}

		static GameObject Copy(GameObject original, Dictionary<object, object> map)
		{
			var copy = new GameObject(original.name, false) { tag = original.tag };
			map[original] = copy;
			map[original.transform] = copy.transform;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			foreach (var c in original.components.Skip(1))
			{
				var k = (Component)clone.Invoke(c, null);
				k.awoken = k.started = false;
				map[c] = k;
				copy.components.Add(k);
			}
			foreach (var child in original.transform.children)
				Copy(child.gameObject, map).transform.Attach(copy.transform);
			return copy;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public string tag = "Untagged";

		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool join)
		{
			this.name = name;
			Add(new Transform());
			if (join)
				Engine.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public T AddComponent<T>() where T : Component, new()
		{
			foreach (RequireComponent r in typeof(T).GetCustomAttributes(typeof(RequireComponent), true))
				if (!components.Any(r.type.IsInstanceOfType))
					Add((Component)Activator.CreateInstance(r.type));
			return (T)Add(new T());
		}

		Component Add(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			return c;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		internal bool awoken, started;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(IEnumerator routine) { Engine.Run(this, routine); }
		public void StopAllCoroutines() { Engine.Stop(this); }
	}

	/// <summary>Position and rotation, local to the parent; scale is not modelled.</summary>
	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		internal void Attach(Transform to)
		{
			if (parentTransform != null)
				parentTransform.children.Remove(this);
			parentTransform = to;
			if (to != null)
				to.children.Add(this);
		}

		public Transform parent
		{
			get { return parentTransform; }
			set { Vector3 p = position; Quaternion r = rotation; Attach(value); position = p; rotation = r; }
		}
		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}
		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
		public void LookAt(Vector3 target) { rotation = Quaternion.LookRotation(target - position); }
		public Transform Find(string childName) { return children.FirstOrDefault(c => c.gameObject.name == childName); }
		public Transform FindChild(string childName) { return Find(childName); }
	}

	public class WaitForSeconds
	{
		public float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>Host side: the running scene and its frame.</summary>
	public static class Engine
	{
		class Routine { public MonoBehaviour owner; public IEnumerator body; public int frame; public float time; }

		public static List<GameObject> objects = new List<GameObject>();
		/// <summary>Level loads, sounds, screenshots and quits, in order; the host reads and clears it.</summary>
		public static List<string> events = new List<string>();
		/// <summary>The levels in build order, and the host's builder for each by name.</summary>
		public static string[] levels;
		public static Action<string> loader;
		internal static string pendingLevel;
		static List<Routine> routines = new List<Routine>();
		static HashSet<Tuple<BoxCollider, CharacterController>> inside = new HashSet<Tuple<BoxCollider, CharacterController>>();
		static Dictionary<Tuple<Type, string>, MethodInfo> messages = new Dictionary<Tuple<Type, string>, MethodInfo>();
		static int frame;

		/// <summary>Takes a built object and its children out of the scene: it gets no calls and is found
		/// by nothing, but can be instantiated.</summary>
		public static GameObject Prefab(GameObject o)
		{
			objects.Remove(o);
			foreach (var child in o.transform.children)
				Prefab(child.gameObject);
			return o;
		}

		/// <summary>Every object leaves the scene, running coroutines end, and the loader builds the level.</summary>
		public static void Load(string level)
		{
			objects.Clear();
			routines.Clear();
			inside.Clear();
			pendingLevel = null;
			Application.loadedLevel = Array.IndexOf(levels, level);
			events.Add("load " + level);
			loader(level);
		}

		public static void Step(float deltaTime)
		{
			frame++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			foreach (var b in All<MonoBehaviour>().Where(b => !b.awoken))
				Awake(b);
			foreach (var b in All<MonoBehaviour>().Where(b => b.enabled && !b.started))
			{
				b.started = true;
				Send(b, "Start");
			}
			Triggers();
			Each("Update");
			foreach (var r in routines.ToList())
				if (r.frame < frame && Time.time >= r.time && routines.Contains(r))
					Resume(r);
			Each("LateUpdate");
			foreach (var b in All<MonoBehaviour>().Where(b => b.enabled && b.started && b.camera && b.camera.enabled))
				Send(b, "OnPreRender");
			Input.last = new HashSet<string>(Input.held);
			if (pendingLevel != null)
				Load(pendingLevel);
		}

		internal static void Awake(MonoBehaviour b)
		{
			b.awoken = true;
			Send(b, "Awake");
		}

		internal static void Run(MonoBehaviour owner, IEnumerator body)
		{
			var r = new Routine { owner = owner, body = body };
			routines.Add(r);
			Resume(r);
		}

		internal static void Stop(MonoBehaviour owner) { routines.RemoveAll(r => r.owner == owner); }

		static void Resume(Routine r)
		{
			r.frame = frame;
			if (!r.body.MoveNext())
				routines.Remove(r);
			else
				r.time = r.body.Current is WaitForSeconds ? Time.time + ((WaitForSeconds)r.body.Current).seconds : 0;
		}

		/// <summary>Every component of type T on the objects of the scene.</summary>
		internal static List<T> All<T>() { return objects.SelectMany(o => o.components.OfType<T>()).ToList(); }

		static void Each(string message)
		{
			foreach (var b in All<MonoBehaviour>().Where(b => b.enabled && b.started))
				Send(b, message);
		}

		static void Send(MonoBehaviour b, string message)
		{
			MethodInfo method;
			var key = Tuple.Create(b.GetType(), message);
			if (!messages.TryGetValue(key, out method))
				messages[key] = method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (method != null)
				method.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		/// <summary>A CharacterController's position entering or leaving a trigger box messages every
		/// MonoBehaviour on the box's object, disabled ones included.</summary>
		static void Triggers()
		{
			var controllers = All<CharacterController>();
			foreach (var box in All<BoxCollider>().Where(c => c.isTrigger))
				foreach (var controller in controllers)
				{
					var d = controller.transform.position - box.transform.position;
					var key = Tuple.Create(box, controller);
					var within = Math.Abs(d.x) <= box.size.x / 2 && Math.Abs(d.y) <= box.size.y / 2 && Math.Abs(d.z) <= box.size.z / 2;
					if (within ? inside.Add(key) : inside.Remove(key))
						foreach (var b in box.gameObject.components.OfType<MonoBehaviour>())
							Send(b, within ? "OnTriggerEnter" : "OnTriggerExit");
				}
		}
	}

	public static class Time
	{
		public static float time, deltaTime;
	}

	public enum KeyCode { Escape, LeftShift, R }

	public static class Input
	{
		/// <summary>Host side: what is held (KeyCode names, "Jump", "Mouse0") and the axes, set before a frame.</summary>
		public static HashSet<string> held = new HashSet<string>();
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static HashSet<string> last = new HashSet<string>();

		public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0; }
		public static bool GetButton(string buttonName) { return held.Contains(buttonName); }
		public static bool GetKeyDown(KeyCode key) { return Down(key.ToString()); }
		public static bool GetKeyUp(KeyCode key) { return last.Contains(key.ToString()) && !held.Contains(key.ToString()); }
		public static bool GetMouseButtonDown(int button) { return Down("Mouse" + button); }
		static bool Down(string name) { return held.Contains(name) && !last.Contains(name); }
	}

	public static class Screen
	{
		public static bool showCursor = true, lockCursor;
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public static class Application
	{
		public static int loadedLevel;
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
		public static void LoadLevel(int index) { LoadLevel(Engine.levels[index]); }
		public static void Quit() { Engine.events.Add("quit"); }
		public static void CaptureScreenshot(string filename, int superSize) { Engine.events.Add("screenshot " + filename + " x" + superSize); }
	}
}
