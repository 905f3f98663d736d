// Stand-in for the Unity engine (UnityEngine): objects, components, the transform hierarchy,
// Instantiate, the player loop, time, input, prefs and the application. Written from what the
// game's scripts call; the console player drives it through Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class SerializeField : Attribute {}
	public class HideInInspector : Attribute {}
	public class ExecuteInEditMode : Attribute {}
	public class ContextMenu : Attribute { public ContextMenu (string name) {} }

	public class Object {
		public string name;
		internal bool destroyed;

		public static implicit operator bool (Object o) { return !(o is null) && !o.destroyed; }
		public static bool operator == (Object a, Object b) { return ReferenceEquals(a, b) || !a && !b; }
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object o) { return base.Equals(o); }
		public override int GetHashCode () { return base.GetHashCode(); }
		public override string ToString () { return name; }

		/// <summary>
		/// Destruction here is immediate and no OnDestroy is called. Unity delays it until after
		/// the current frame's update and calls OnDestroy.
		/// </summary>
		public static void Destroy (Object o) {
			if (!o)
				return;
			o.destroyed = true;
			if (o is Component c) {
				c.gameObject.components.Remove(c);
				return;
			}
			var go = (GameObject)o;
			foreach (var child in go.transform.children.ToArray())
				Destroy(child.gameObject);
			foreach (var comp in go.components)
				comp.destroyed = true;
			Engine.objects.Remove(go);
		}

		public static Object FindObjectOfType (Type type) {
			foreach (var o in Engine.objects) {
				var c = o.activeInHierarchy ? o.GetComponent(type) : null;
				if (c)
					return c;
			}
			return null;
		}

		/// <summary>
		/// Deep copy of the object with its children and components; references into the copied tree
		/// point to the copies, arrays and lists are new, references outside stay.
		/// </summary>
		public static GameObject Instantiate (GameObject original) {
			// Every instance field is copied here, private ones included, and Awake waits for the
			// next Engine.Frame. Unity copies only serialized fields and awakes an active copy at
			// once.
			var map = new Dictionary<Object, Object>();
			var copy = Clone(original.transform, null, map).gameObject;
			foreach (var pair in map)
				if (pair.Key is Component from && !(from is Transform))
					CopyFields(from, (Component)pair.Value, map);
			return copy;
		}

		static Transform Clone (Transform t, Transform parent, Dictionary<Object, Object> map) {
			var go = new GameObject(t.gameObject.name + (parent is null ? "(Clone)" : "")) { layer = t.gameObject.layer, tag = t.gameObject.tag };
			go.SetActive(t.gameObject.activeSelf);
			map[t.gameObject] = go;
			map[t] = go.transform;
			foreach (var c in t.gameObject.components)
				if (!(c is Transform))
					map[c] = go.AddComponent(c.GetType());
			go.transform.parent = parent;
			go.transform.localPosition = parent is null ? t.position : t.localPosition;
			go.transform.localRotation = parent is null ? t.rotation : t.localRotation;
			foreach (var child in t.children)
				Clone(child, go.transform, map);
			return go.transform;
		}

		static void CopyFields (Component from, Component to, Dictionary<Object, Object> map) {
			for (var t = from.GetType(); t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(to, Remap(f.GetValue(from), map));
			if (from is Behaviour b)
				((Behaviour)to).enabled = b.enabled;
		}

		static object Remap (object value, Dictionary<Object, Object> map) {
			if (value is Object o)
				return map.TryGetValue(o, out var copy) ? copy : o;
			if (value is Array array) {
				var copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++)
					copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType) {
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (var item in list)
					copy.Add(Remap(item, map));
				return copy;
			}
			return value;
		}
	}

	public class GameObject : Object {
		public int layer;
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		bool active = true;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>
		/// No OnEnable or OnDisable is called here, unlike in Unity.
		/// </summary>
		public void SetActive (bool value) { active = value; }

		public T AddComponent<T> () where T : Component { return (T)AddComponent(typeof(T)); }

		internal Component AddComponent (Type type) {
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			c.name = name;
			components.Add(c);
			return c;
		}

		public T GetComponent<T> () where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent (Type type) { return components.Find(type.IsInstanceOfType); }

		/// <summary>Calls the named method, private ones too, on every MonoBehaviour of the object.</summary>
		public void SendMessage (string method, object arg = null) {
			// A message that no component handles does nothing here; Unity's default logs an
			// error.
			foreach (var c in components.ToArray())
				if (c is MonoBehaviour b)
					Engine.Call(b, method, arg);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T> () where T : Component {
			return gameObject.components.OfType<T>().Concat(transform.children.SelectMany(c => c.GetComponentsInChildren<T>())).ToArray();
		}
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
	}

	public class Behaviour : Component {
		public bool enabled = true;
		internal bool awoken, started;
	}

	public class MonoBehaviour : Behaviour {}

	public class Transform : Component {
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;

		/// <summary>Setting the parent keeps the world pose.</summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position {
			get { return parentTransform is null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation {
			get { return parentTransform is null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 right { get { return rotation * Vector3.right; } }
		public void Translate (Vector3 v) { position += rotation * v; }
		public void Translate (float x, float y, float z) { Translate(new Vector3(x, y, z)); }
		public void Rotate (float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }
	}

	/// <summary>
	/// The player loop (what the Unity player does): the scene's objects, the registered scene
	/// builders and one frame at a time.
	/// </summary>
	public static class Engine {
		public static List<GameObject> objects = new List<GameObject>();
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static string pendingLevel;
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		public static void Load (string level) {
			foreach (var o in objects.ToArray())
				Object.Destroy(o);
			Time.timeSinceLevelLoad = 0;
			scenes[level]();
		}

		public static void Frame (float dt) {
			LoadPending();
			Time.unscaledDeltaTime = dt;
			Time.deltaTime = dt * Time.timeScale;
			Time.realtimeSinceStartup += dt;
			Time.timeSinceLevelLoad += Time.deltaTime;
			foreach (var b in Behaviours())
				if (!b.awoken && b && b.gameObject.activeInHierarchy) {
					b.awoken = true;
					Call(b, "Awake");
				}
			foreach (var b in Behaviours())
				if (b.awoken && !b.started && Live(b)) {
					b.started = true;
					Call(b, "Start");
				}
			if (Time.deltaTime > 0) {
				// FixedUpdate runs once per frame with the scaled deltaTime. Unity runs it on its
				// own fixed step, zero or more times a frame.
				Send("FixedUpdate");
				Physics.Step(Time.deltaTime);
			}
			Send("Update");
			Holoville.HOTween.HOTween.Update(Time.deltaTime);
			Send("LateUpdate");
			LoadPending();
		}

		static void LoadPending () {
			string level = pendingLevel;
			pendingLevel = null;
			if (level != null)
				Load(level);
		}

		static bool Live (Behaviour b) { return b && b.enabled && b.gameObject.activeInHierarchy; }
		static List<Behaviour> Behaviours () { return objects.SelectMany(o => o.components).OfType<Behaviour>().ToList(); }

		/// <summary>Calls the method on every started, enabled behaviour of the active objects.</summary>
		public static void Send (string method) {
			foreach (var b in Behaviours())
				if (b.started && Live(b))
					Call(b, method);
		}

		internal static void Call (Behaviour b, string method, object arg = null) {
			var key = (b.GetType(), method);
			if (!methods.TryGetValue(key, out var m))
				methods[key] = m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try {
				m?.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
			} catch (TargetInvocationException e) {
				Debug.LogError(e.InnerException);
			}
		}
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Application {
		/// <summary>
		/// This is always LinuxPlayer, where Unity reports the real platform.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static int targetFrameRate;

		/// <summary>The scene is loaded before the next frame.</summary>
		public static void LoadLevel (string name) {
			if (Engine.scenes.ContainsKey(name))
				Engine.pendingLevel = name;
			else
				Debug.LogError("Level '" + name + "' is not registered");
		}
	}

	public static class Time {
		public static float deltaTime, unscaledDeltaTime, realtimeSinceStartup, timeSinceLevelLoad;
		public static float timeScale = 1f;
	}

	public enum KeyCode { A, D, S, W }

	public static class Input {
		public static Vector3 acceleration;
		public static HashSet<KeyCode> held = new HashSet<KeyCode>();
		public static bool GetKey (KeyCode key) { return held.Contains(key); }
	}

	public static class Screen { public static int sleepTimeout; }
	public static class RenderSettings { public static Color ambientLight; }

	public class Camera : Behaviour {
		/// <summary>The first active camera tagged MainCamera.</summary>
		public static Camera main {
			get {
				foreach (var o in Engine.objects) {
					var c = o.activeInHierarchy && o.tag == "MainCamera" ? o.GetComponent<Camera>() : null;
					if (c && c.enabled)
						return c;
				}
				return null;
			}
		}
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine(message); }
		public static void LogError (object message, Object context = null) { Console.WriteLine("error: " + message); }
	}

	/// <summary>Collects the text drawn while OnGUI runs.</summary>
	public static class GUILayout {
		public static List<string> text = new List<string>();
		public static string TextArea (string s) { text.Add(s); return s; }
		public static void Space (float pixels) { text.Add(""); }
	}

	/// <summary>Kept in a plain text file beside the running program.</summary>
	public static class PlayerPrefs {
		static readonly string file = Path.Combine(AppContext.BaseDirectory, "prefs.txt");
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values {
			get {
				return values ??= File.Exists(file)
					? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
					: new Dictionary<string, int>();
			}
		}

		public static int GetInt (string key, int defaultValue = 0) { return Values.TryGetValue(key, out int v) ? v : defaultValue; }

		/// <summary>
		/// The file is written on every call. Unity keeps changes in memory until Save or quit.
		/// </summary>
		public static void SetInt (string key, int value) {
			Values[key] = value;
			File.WriteAllLines(file, Values.Select(p => p.Key + "=" + p.Value));
		}
	}
}
