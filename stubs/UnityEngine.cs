// Stand-in for the Unity engine and its Android bridge, which can't be had here: only the members that
// src/ calls, plus the engine's own part that the start and the tests need (Engine: the scene, messages
// by name, host time with Invoke, a frame step). Outside effects print one line each.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static List<GameObject> Scene = new List<GameObject>();
		public static float time;
		internal static List<(float at, MonoBehaviour target, string method)> invokes = new();

		// Calls a method by name, private ones too, converting the arguments to its parameter types.
		internal static void Call (object target, string method, object[] args)
		{
			MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if(m == null) return;
			object[] values = m.GetParameters().Select((p, i) => i < args.Length ? Convert.ChangeType(args[i], p.ParameterType) : null).ToArray();
			m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, values, null);
		}

		// Host time passes; the Invokes that fall due run in the order of their time.
		public static void Wait (float seconds)
		{
			float end = time + seconds;
			foreach(var i in invokes.Where(i => i.at <= end).OrderBy(i => i.at).ToList()){
				invokes.Remove(i);
				time = i.at;
				Call(i.target, i.method, new object[0]);
			}
			time = end;
		}

		// One frame: the host's touches and key for it, then Update on each active object.
		public static void Frame (Touch[] touches, KeyCode key)
		{
			Input.touches = touches;
			Input.key = key;
			foreach(GameObject g in Scene.Where(g => g.activeSelf).ToList())
				g.SendMessage("Update");
		}
	}

	public class Object
	{
		public static T FindObjectOfType<T> () where T : Object
		{
			return Engine.Scene.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
		}
	}

	public class GameObject : Object
	{
		public string name;
		public bool activeSelf { get; private set; } = true;
		public Transform transform = new Transform();
		public Renderer renderer = new Renderer();
		internal List<Component> components = new List<Component>();

		public GameObject (string name)
		{
			this.name = name;
			Engine.Scene.Add(this);
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public void SetActive (bool value) { activeSelf = value; }

		public static GameObject Find (string name)
		{
			return Engine.Scene.Find(g => g.activeSelf && g.name == name);
		}

		public void SendMessage (string methodName, params object[] args)
		{
			foreach(Component c in components.ToList())
				Engine.Call(c, methodName, args);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
	}

	public class MonoBehaviour : Component
	{
		public static void print (object message) { Console.WriteLine(message); }

		public void Invoke (string methodName, float time)
		{
			Engine.invokes.Add((Engine.time + time, this, methodName));
		}
	}

	public class HideInInspector : Attribute { }

	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3(v.x, v.y, 0); }
	}

	public class Transform
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
	}

	public class Texture2D : Object { }

	public class Material
	{
		public Texture2D mainTexture;
	}

	public class Renderer
	{
		public Material material = new Material();
	}

	public class Collider : Component { }

	public struct Ray
	{
		public Vector3 origin;
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	// Orthographic only: a screen point becomes a ray straight into the scene.
	public class Camera : Component
	{
		public float orthographicSize, aspect;
		public int pixelWidth, pixelHeight;

		public Ray ScreenPointToRay (Vector3 position)
		{
			Vector3 c = gameObject.transform.position;
			float x = c.x + (position.x / pixelWidth - 0.5f) * 2 * orthographicSize * aspect;
			float y = c.y + (position.y / pixelHeight - 0.5f) * 2 * orthographicSize;
			return new Ray { origin = new Vector3(x, y, c.z) };
		}
	}

	public static class Physics
	{
		// Hits the first active object with a Collider whose box holds the ray's x and y.
		public static bool Raycast (Ray ray, out RaycastHit hit)
		{
			foreach(GameObject g in Engine.Scene){
				Collider c = g.components.OfType<Collider>().FirstOrDefault();
				Vector3 p = g.transform.position, s = g.transform.localScale;
				if(g.activeSelf && c != null && Math.Abs(ray.origin.x - p.x) <= s.x / 2 && Math.Abs(ray.origin.y - p.y) <= s.y / 2){
					hit = new RaycastHit { collider = c };
					return true;
				}
			}
			hit = default;
			return false;
		}
	}

	public enum KeyCode { None, Escape }

	public struct Touch
	{
		public Vector2 position;
	}

	public static class Input
	{
		internal static Touch[] touches = new Touch[0];
		internal static KeyCode key;

		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch (int index) { return touches[index]; }
		public static bool GetKeyDown (KeyCode k) { return k == key; }

		// Each touch the host sets is a tap, in its first frame: that frame counts as button 0 going down.
		public static bool GetMouseButtonDown (int button)
		{
			return button == 0 && touches.Length > 0;
		}
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine(message); }
	}

	public static class Application
	{
		public static void OpenURL (string url) { Console.WriteLine("OpenURL " + url); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> prefs = new Dictionary<string, string>();

		public static bool HasKey (string key) { return prefs.ContainsKey(key); }
		public static void SetString (string key, string value) { prefs[key] = value; }
		public static void DeleteKey (string key) { prefs.Remove(key); }
	}

	// A Java call prints `<class>.<method>(<args>)`, a newline in an argument as \n to keep one line.
	public class AndroidJavaObject : IDisposable
	{
		string name;

		public AndroidJavaObject (string name)
		{
			this.name = name;
		}

		public void Call (string methodName, params object[] args)
		{
			Console.WriteLine(name + "." + methodName + "(" + string.Join(", ", args).Replace("\n", "\\n") + ")");
		}

		public void CallStatic (string methodName, params object[] args) { Call(methodName, args); }

		public T GetStatic<T> (string fieldName)
		{
			return (T)(object)new AndroidJavaObject(name + "." + fieldName);
		}

		public void Dispose () { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass (string className) : base(className) { }
	}
}
