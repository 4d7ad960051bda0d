// Stand-in for the Unity engine: only the members that the game's scripts call, so that they build and
// run outside Unity. The host's part (frames, input, the scene's objects) is kept apart at the end.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// Unity's truth test: false for null and for a destroyed object, and == null says the same.
		public static implicit operator bool(Object o)
		{
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			return a || b ? ReferenceEquals(a, b) : true;
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object o)
		{
			return base.Equals(o);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public static Object Instantiate(Object original)
		{
			GameObject copy = new GameObject(original.name + "(Clone)");
			// Only the component types are copied, with default fields, no position and no
			// children, and the original must be a GameObject; Unity's Instantiate clones field
			// values, transform and hierarchy.
			foreach(Component component in ((GameObject)original).components.Where(c => !(c is Transform)))
			{
				copy.AddComponent(component.GetType());
			}
			return copy;
		}

		public static void Destroy(Object obj, float t = 0)
		{
			Component component = obj as Component;
			GameObject owner = component ? component.gameObject : (GameObject)obj;
			Host.After(t, owner, delegate
			{
				if(component)
				{
					component.destroyed = true;
					owner.components.Remove(component);
				}
				else
				{
					// Only this object is ended: its children stay in the scene list, whereas
					// Unity destroys a GameObject's children with it.
					Host.End(owner);
				}
			});
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal bool active = true;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Host.objects.Add(this);
		}

		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			active = value;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			component.name = name;
			components.Add(component);
			return component;
		}

		public void SendMessage(string methodName)
		{
			bool received = false;
			foreach(Component component in components.ToList())
			{
				received |= Host.Call(component, methodName);
			}
			if(!received)
			{
				Debug.Log("SendMessage " + methodName + " has no receiver!");
			}
		}

		public static GameObject Find(string name)
		{
			return Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		public static GameObject FindWithTag(string tag)
		{
			return Host.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform
		{
			get { return gameObject.transform; }
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 forward = new Vector3(0, 0, 1);
		public Transform parent;

		public void LookAt(Transform target)
		{
			// Only forward is set, as the unit vector to the target; Unity rotates the whole
			// transform.
			forward = (target.position - position) * (1 / Vector3.Distance(target.position, position));
		}

		public Transform FindChild(string name)
		{
			return Host.objects.Select(o => o.transform).FirstOrDefault(t => t.parent == this && t.name == name);
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken;
		internal bool started;

		public void Invoke(string methodName, float time)
		{
			Host.After(time, gameObject, delegate { Host.Call(this, methodName); });
		}

		public void StartCoroutine(IEnumerator routine)
		{
			Host.Step(gameObject, routine);
		}
	}

	public class Camera : Component
	{
		public static Camera main
		{
			// With no active camera tagged MainCamera this throws, where Unity's Camera.main gives
			// null.
			get { return GameObject.FindWithTag("MainCamera").GetComponent<Camera>(); }
		}
	}

	public class GUITexture : Component
	{
		public Rect pixelInset;
		public Texture texture;

		public Rect GetScreenRect()
		{
			return new Rect(transform.position.x * Screen.width + pixelInset.x, transform.position.y * Screen.height + pixelInset.y,
			                pixelInset.width, pixelInset.height);
		}
	}

	public class GUIText : Component
	{
		public string text = "";
		public int fontSize;
	}

	public class Texture : Object
	{
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			return new Vector3(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t), Mathf.Lerp(a.z, b.z, t));
		}

		public static float Distance(Vector3 a, Vector3 b)
		{
			return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
		}

		public override string ToString()
		{
			return "(" + x.ToString("F2") + ", " + y.ToString("F2") + ", " + z.ToString("F2") + ")";
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains(Vector3 point)
		{
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}
	}

	public static class Mathf
	{
		public static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * Math.Clamp(t, 0, 1);
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1;
		public static float time;
	}

	public static class Random
	{
		private static System.Random random = new System.Random();

		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}
	}

	public static class Resources
	{
		// Reads Resources/NAME.prefab beside the build: one component type a line, none for a blank object.
		public static Object Load(string path)
		{
			GameObject prefab = new GameObject(path);
			Host.objects.Remove(prefab);
			// A missing file throws here, where Unity's Resources.Load gives null.
			foreach(string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".prefab")))
			{
				prefab.AddComponent(typeof(Object).Assembly.GetType(line.Trim()));
			}
			return prefab;
		}
	}

	public static class Application
	{
		public static string loadedLevelName = "";

		public static void LoadLevel(string name)
		{
			loadedLevelName = name;
			Host.objects.ToList().ForEach(Host.End);
			Host.timers.Clear();
		}
	}

	public static class PlayerPrefs
	{
		private static Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key)
		{
			return values.ContainsKey(key) ? (int)values[key] : 0;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}

		public static string GetString(string key)
		{
			return values.ContainsKey(key) ? (string)values[key] : "";
		}

		public static void SetString(string key, string value)
		{
			values[key] = value;
		}

		public static void DeleteAll()
		{
			values.Clear();
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 800, where Unity reports the real screen or window size.
		/// </summary>
		public static int width = 1280;
		public static int height = 800;
	}

	public enum KeyCode
	{
		None,
		Escape
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		internal static bool mouseButton;
		internal static KeyCode key;

		/// <summary>
		/// Both mouse tests ignore the button number, so every button reads the one tapped state,
		/// unlike Unity, which tells buttons apart.
		/// </summary>
		public static bool GetMouseButton(int button)
		{
			return mouseButton;
		}

		public static bool GetMouseButtonDown(int button)
		{
			return mouseButton;
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return key == Input.key;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	// The host's part, not an engine member: runs frames of game time, feeds input, holds the scene's objects.
	public static class Host
	{
		public static List<GameObject> objects = new List<GameObject>();
		internal static List<(float due, GameObject owner, Action run)> timers = new List<(float, GameObject, Action)>();

		// A tap: the mouse button goes down at this point and is held for the next frame.
		public static void Tap(Vector3 point)
		{
			Input.mousePosition = point;
			Input.mouseButton = true;
		}

		public static void Press(KeyCode key)
		{
			Input.key = key;
		}

		// One frame: Awake and Start before the first Update, then Update, LateUpdate, and the Invokes,
		// coroutines and delayed Destroys that are due, all on game time scaled by Time.timeScale.
		public static void Frame(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			List<MonoBehaviour> live = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
			foreach(MonoBehaviour behaviour in live.Where(b => !b.awoken))
			{
				behaviour.awoken = true;
				Call(behaviour, "Awake");
			}
			foreach(MonoBehaviour behaviour in live.Where(b => !b.started))
			{
				behaviour.started = true;
				Call(behaviour, "Start");
			}
			foreach(string message in new[] { "Update", "LateUpdate" })
			{
				foreach(MonoBehaviour behaviour in live.Where(b => b))
				{
					Call(behaviour, message);
				}
			}
			foreach(var timer in timers.Where(t => t.due <= Time.time).ToList())
			{
				timers.Remove(timer);
				if(timer.owner)
				{
					timer.run();
				}
			}
			Input.mouseButton = false;
			Input.key = KeyCode.None;
		}

		internal static void After(float delay, GameObject owner, Action run)
		{
			timers.Add((Time.time + delay, owner, run));
		}

		internal static void Step(GameObject owner, IEnumerator routine)
		{
			if(routine.MoveNext())
			{
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				After(wait == null ? 0 : wait.seconds, owner, delegate { Step(owner, routine); });
			}
		}

		internal static bool Call(Component target, string methodName)
		{
			MethodInfo method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(method != null)
			{
				method.Invoke(target, null);
			}
			return method != null;
		}

		internal static void End(GameObject gameObject)
		{
			gameObject.destroyed = true;
			gameObject.components.ForEach(c => c.destroyed = true);
			objects.Remove(gameObject);
		}
	}
}
