// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI): only the members that src/ and the example
// call. It is also the engine's loop (Engine): scenes in build order, frames that Start and Update the
// scripts, coroutines, invokes and tweens on scaled or unscaled time. Audio and drawing are not rebuilt:
// a source only says whether it is playing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The loop the example drives: it registers the scenes, plays frames and reads the scene's objects.
	/// </summary>
	public static class Engine
	{
		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public string invoke;
			public double at;
			public int frame;
			public bool stopped;
		}

		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<string> sceneNames = new List<string>();
		static readonly List<Action> scenes = new List<Action>();
		static readonly List<Routine> routines = new List<Routine>();
		internal static int loaded = -1;
		internal static double now;
		static int frame;

		public static void AddScene(string name, Action build)
		{
			sceneNames.Add(name);
			scenes.Add(build);
		}

		/// <summary>
		/// Replaces every object of the scene before, and their coroutines, invokes and tweens with them.
		/// </summary>
		internal static void Load(int index)
		{
			objects.Clear();
			Stop(r => true);
			loaded = index;
			scenes[index]();
			foreach (var o in objects)
			{
				var source = o.GetComponent<AudioSource>();
				if (source != null && source.playOnAwake && o.activeInHierarchy)
					source.Play();
			}
		}

		public static void Frame(float step)
		{
			frame++;
			Time.unscaledDeltaTime = step;
			Time.deltaTime = step * Time.timeScale;
			now += Time.deltaTime;
			foreach (var b in Behaviours())
				if (!b.started)
				{
					b.started = true;
					// This stub calls only Start and Update. Unity also calls Awake and OnEnable,
					// and it calls Start only for an enabled script, while here a disabled script
					// is started too.
					Call(b, "Start");
				}
			foreach (var b in Behaviours())
				if (b.enabled)
					Call(b, "Update");
			foreach (var r in routines.ToArray())
				if (!r.stopped && r.frame < frame && now >= r.at && (r.owner == null || r.owner.gameObject.activeInHierarchy))
					Run(r);
		}

		static List<MonoBehaviour> Behaviours()
		{
			var list = new List<MonoBehaviour>();
			foreach (var o in objects.ToArray())
				if (o.activeInHierarchy)
					foreach (var c in o.components)
						if (c is MonoBehaviour b)
							list.Add(b);
			return list;
		}

		internal static void StartRoutine(IEnumerator body, MonoBehaviour owner, string invoke)
		{
			var r = new Routine { body = body, owner = owner, invoke = invoke };
			routines.Add(r);
			Run(r);
		}

		/// <summary>
		/// Runs a routine to its next yield: a WaitForSeconds waits in scaled time, anything else a frame.
		/// </summary>
		static void Run(Routine r)
		{
			if (!r.body.MoveNext())
			{
				Stop(other => other == r);
				return;
			}
			var wait = r.body.Current as WaitForSeconds;
			r.at = now + (wait == null ? 0 : wait.seconds);
			r.frame = frame;
		}

		internal static void Stop(Predicate<Routine> which)
		{
			foreach (var r in routines)
				if (which(r))
					r.stopped = true;
			routines.RemoveAll(which);
		}

		internal static MethodInfo Method(object target, string method)
		{
			return target.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
		}

		internal static object Call(object target, string method, object arg = null)
		{
			var m = Method(target, method);
			return m == null ? null : m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
		}
	}

	public class Object
	{
		public string name;

		/// <summary>
		/// Unity clones the object together with its children and applies the rotation. This stub
		/// copies only the object's own components, shallowly, and ignores the rotation.
		/// </summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
			copy.transform.position = position;
			foreach (var c in original.components)
				if (!(c is Transform))
					copy.components.Add(c.CloneTo(copy));
			return copy;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (var o in Engine.objects)
			{
				var found = o.GetComponent<T>();
				if (found != null && o.activeInHierarchy)
					return found;
			}
			return null;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			// Only the flag changes here, whereas Unity also calls OnEnable or OnDisable on the
			// object's scripts.
			active = value;
		}

		public static GameObject Find(string name)
		{
			foreach (var o in Engine.objects)
				if (o.name == name && o.activeInHierarchy)
					return o;
			return null;
		}

		public T GetComponent<T>()
		{
			foreach (var c in components)
				if (c is T found)
					return found;
			return default(T);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		/// <summary>
		/// Calls the method on every script of this object, with value where it takes one.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (var c in components.ToArray())
				if (c is MonoBehaviour && Engine.Method(c, methodName) != null)
				{
					received = true;
					Engine.Call(c, methodName, value);
				}
			if (!received)
				Debug.Log("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }

		public bool CompareTag(string tag)
		{
			return gameObject.tag == tag;
		}

		internal Component CloneTo(GameObject owner)
		{
			var c = (Component)MemberwiseClone();
			c.gameObject = owner;
			return c;
		}
	}

	public class Transform : Component, IEnumerable
	{
		/// <summary>
		/// A child's position does not follow its parent in this stub, unlike Unity, where moving a
		/// parent moves its children.
		/// </summary>
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
			}
		}

		public void DetachChildren()
		{
			foreach (var child in children.ToArray())
				child.parent = null;
		}

		public IEnumerator GetEnumerator()
		{
			return children.GetEnumerator();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine(string methodName)
		{
			StartCoroutine((IEnumerator)Engine.Call(this, methodName));
		}

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.StartRoutine(routine, this, null);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.StartRoutine(Repeat(methodName, time, repeatRate), this, methodName);
		}

		IEnumerator Repeat(string methodName, float time, float repeatRate)
		{
			for (double next = Engine.now + time; ; next += repeatRate)
			{
				do
					yield return null;
				while (Engine.now < next);
				Engine.Call(this, methodName);
			}
		}

		public void CancelInvoke(string methodName)
		{
			Engine.Stop(r => r.owner == this && r.invoke == methodName);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
	}

	public class PolygonCollider2D : Collider2D
	{
	}

	public class Rigidbody2D : Component
	{
		public float gravityScale = 1f;
	}

	public class WheelJoint2D : Behaviour
	{
	}

	public class Animation : Behaviour
	{
	}

	public class AudioSource : Behaviour
	{
		public bool playOnAwake = true;
		/// <summary>
		/// This stays true until Stop is called, while Unity's isPlaying turns false once the clip
		/// ends.
		/// </summary>
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float time { get { return (float)Engine.now; } }
	}

	/// <summary>
	/// Kept in memory for the life of the process.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key)
		{
			return values.TryGetValue(key, out int value) ? value : 0;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}

		/// <summary>
		/// The body is empty here, whereas Unity writes the preferences to disk.
		/// </summary>
		public static void Save()
		{
		}
	}

	public static class Application
	{
		public static int loadedLevel { get { return Engine.loaded; } }
		public static string loadedLevelName { get { return Engine.sceneNames[Engine.loaded]; } }

		public static void LoadLevel(int index)
		{
			Engine.Load(index);
		}

		public static void LoadLevel(string name)
		{
			if (Engine.sceneNames.Contains(name))
				Engine.Load(Engine.sceneNames.IndexOf(name));
			else
				Debug.Log("Level '" + name + "' couldn't be loaded: it is not in the build");
		}

		/// <summary>
		/// This loads the scene at once, unlike Unity, which loads it over later frames and returns
		/// an operation to track it.
		/// </summary>
		public static void LoadLevelAsync(string name)
		{
			LoadLevel(name);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		/// <summary>
		/// The upper bound is excluded.
		/// </summary>
		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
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

		public static implicit operator Vector3(Vector2 v)
		{
			return new Vector3(v.x, v.y, 0);
		}

		public static Vector3 LerpUnclamped(Vector3 a, Vector3 b, float t)
		{
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	public struct Quaternion
	{
		public static readonly Quaternion identity = new Quaternion();
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
	}
}
