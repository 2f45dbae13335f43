// Stand-in for the Unity engine, which can't be had outside Unity: only the members the game's
// scripts call, the engine's life cycle (Awake, Start, Update, coroutines, scene loads, OnDestroy),
// and the host side (Engine) that the example program and the tests drive. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static T FindObjectOfType<T>() where T : Object
		{
			return Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		bool activeSelf = true;
		public string tag = "Untagged";
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// Only sets the flag. Awake and Start for newly active scripts wait for the next
		/// Engine.Wake, from Load, Frame or Enter, whereas Unity runs Awake at once when an object
		/// is activated.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public static GameObject FindGameObjectWithTag(string tag) { return Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Transform : Component
	{
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform>();
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position); }

		public void Translate(Vector3 translation) { position = position + rotation * translation; }

		public void Rotate(float xAngle, float yAngle, float zAngle) { rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle); }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		internal static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		static Quaternion AngleAxis(float degrees, Vector3 axis)
		{
			float s = (float)Math.Sin(degrees * Math.PI / 360);
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(degrees * Math.PI / 360));
		}

		// Turns about z, then x, then y, as the engine does.
		public static Quaternion Euler(float x, float y, float z)
		{
			return AngleAxis(y, new Vector3(0, 1, 0)) * AngleAxis(x, new Vector3(1, 0, 0)) * AngleAxis(z, Vector3.forward);
		}

		public static Quaternion LookRotation(Vector3 forward)
		{
			double pitch = -Math.Atan2(forward.y, Math.Sqrt(forward.x * forward.x + forward.z * forward.z));
			return Euler((float)(pitch * 180 / Math.PI), (float)(Math.Atan2(forward.x, forward.z) * 180 / Math.PI), 0);
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Vector3.Cross(u, v) * 2;
			return v + t * q.w + Vector3.Cross(u, t);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void StartCoroutine(string methodName) { Engine.StartCoroutine(this, methodName); }

		public void StopCoroutine(string methodName) { Engine.routines.RemoveAll(r => r.owner == this && r.name == methodName); }
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider { }

	public class Rigidbody : Component
	{
		public bool isKinematic;
	}

	public class Animation : Behaviour
	{
		/// <summary>
		/// Prints the clip name instead of playing anything, whereas Unity blends to the named
		/// clip.
		/// </summary>
		public void CrossFade(string animation) { Console.WriteLine("Animation: " + animation); }
	}

	public class Material : Object { }

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in this dictionary for the run, while Unity keeps PlayerPrefs between
		/// runs.
		/// </summary>
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static int GetInt(string key) { return prefs.TryGetValue(key, out object value) && value is int number ? number : 0; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static string GetString(string key) { return prefs.TryGetValue(key, out object value) && value is string text ? text : ""; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static void DeleteAll() { prefs.Clear(); }
	}

	public static class Random
	{
		static System.Random generator = new System.Random();

		public static int seed { set { generator = new System.Random(value); } }

		public static int Range(int min, int max) { return generator.Next(min, max); }
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Application
	{
		/// <summary>
		/// Prints the address instead of opening it as Unity does.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("Open " + url); }
		/// <summary>
		/// Raises the flag the host loop checks rather than ending the process, whereas a Unity
		/// player closes the application.
		/// </summary>
		public static void Quit() { Engine.quit = true; }
		public static AsyncOperation LoadLevelAsync(string name) { return SceneManagement.SceneManager.LoadSceneAsync(name); }
	}

	/// <summary>
	/// Carries no progress or isDone, unlike Unity's.
	/// </summary>
	public class AsyncOperation { }

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	class Routine
	{
		public MonoBehaviour owner;
		public string name;
		public IEnumerator body;
		public double resumeAt;
		public int frame;
	}

	/// <summary>
	/// The host side: scene builder, scene loads, frames, taps and trigger entries.
	/// </summary>
	public static class Engine
	{
		const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
		public static Action<string> builder;
		public static string scene;
		public static bool quit;
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static string next;
		static double clock;
		static int frames;

		public static void Load(string name)
		{
			foreach (MonoBehaviour script in Scripts())
				if (script.awoken) Call(script, "OnDestroy");
			objects.Clear();
			routines.Clear();
			next = null;
			scene = name;
			builder(name);
			Wake();
		}

		public static void Frame(float seconds)
		{
			frames++;
			Time.deltaTime = seconds * Time.timeScale;
			clock += Time.deltaTime;
			Wake();
			foreach (MonoBehaviour script in Scripts())
				if (script.started && script.enabled && script.gameObject.activeInHierarchy) Call(script, "Update");
			foreach (Routine routine in routines.ToList())
				if (routines.Contains(routine) && frames > routine.frame && clock >= routine.resumeAt) Step(routine);
			if (next != null) Load(next);
		}

		public static void Wait(float seconds)
		{
			for (int i = (int)Math.Round(seconds * 10); i > 0; i--) Frame(0.1f);
		}

		public static bool Tap(string method, string argument = null)
		{
			foreach (MonoBehaviour script in Scripts())
			{
				MethodInfo found = script.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				if (found != null && script.enabled && script.gameObject.activeInHierarchy)
				{
					found.Invoke(script, found.GetParameters().Length == 0 ? null : new object[] { argument });
					return true;
				}
			}
			return false;
		}

		public static bool Enter(string name)
		{
			Wake();
			GameObject target = objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
			Collider underside = objects.Where(o => o.tag == "Underside" && o.activeInHierarchy).Select(o => o.GetComponent<Collider>()).FirstOrDefault(c => c != null);
			if (target == null || underside == null) return false;
			if (target.GetComponent<Collider>().enabled)
				foreach (MonoBehaviour script in target.components.OfType<MonoBehaviour>().ToList())
					Call(script, "OnTriggerEnter", underside);
			return true;
		}

		internal static void StartCoroutine(MonoBehaviour owner, string name)
		{
			Routine routine = new Routine { owner = owner, name = name, body = (IEnumerator)owner.GetType().GetMethod(name, Any).Invoke(owner, null) };
			routines.Add(routine);
			Step(routine);
		}

		static void Step(Routine routine)
		{
			if (!routine.body.MoveNext())
			{
				routines.Remove(routine);
				return;
			}
			WaitForSeconds wait = routine.body.Current as WaitForSeconds;
			routine.resumeAt = clock + (wait == null ? 0 : wait.seconds);
			routine.frame = frames;
		}

		// Awake for every script whose object is active, then Start for the enabled ones, until
		// those calls activate nothing more.
		static void Wake()
		{
			for (bool more = true; more; )
			{
				more = false;
				foreach (MonoBehaviour script in Scripts())
					if (!script.awoken && script.gameObject.activeInHierarchy)
					{
						script.awoken = more = true;
						Call(script, "Awake");
					}
				foreach (MonoBehaviour script in Scripts())
					if (script.awoken && !script.started && script.enabled && script.gameObject.activeInHierarchy)
					{
						script.started = more = true;
						Call(script, "Start");
					}
			}
		}

		static List<MonoBehaviour> Scripts() { return objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList(); }

		static void Call(MonoBehaviour script, string method, params object[] arguments)
		{
			script.GetType().GetMethod(method, Any)?.Invoke(script, arguments);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { Engine.next = sceneName; }

		/// <summary>
		/// The load happens whole at the end of the current Engine.Frame, while Unity loads an
		/// async scene over several frames.
		/// </summary>
		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			Engine.next = sceneName;
			return new AsyncOperation();
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
	}

	public class Button : Component
	{
		public bool interactable = true;
	}
}
