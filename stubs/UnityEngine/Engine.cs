// Stand-in for the Unity engine, not its code: objects and their components, the frame loop that
// runs the scripts, and what the renderer, animation and audio systems would show, kept where a
// caller can read it. No physics, no rendering, no scene files.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	// The scene and its frames, the part of Unity that a host drives.
	public static class Engine
	{
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static double time;
		static readonly List<(IEnumerator routine, double at)> coroutines = new List<(IEnumerator, double)>();
		static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

		// A new scene: no objects, no coroutines, the clock at zero.
		public static void Clear()
		{
			objects.Clear();
			coroutines.Clear();
			started.Clear();
			time = 0;
		}

		// One frame: Start on each script before its first Update, Update on all, then the
		// coroutines whose wait has run out, then OnGUI; what was destroyed goes at the end.
		public static void Step(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			time += deltaTime;
			var scripts = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
			foreach (var script in scripts)
				if (started.Add(script))
					Call(script, "Start");
			var waiting = coroutines.ToList();
			foreach (var script in scripts)
				Call(script, "Update");
			foreach (var c in waiting.Where(c => c.at <= time))
			{
				coroutines.Remove(c);
				Run(c.routine);
			}
			foreach (var script in scripts)
				Call(script, "OnGUI");
			objects.RemoveAll(Object.destroyed.Contains);
			Object.destroyed.Clear();
		}

		// Runs a coroutine to its next yield, and sets when it goes on.
		internal static void Run(IEnumerator routine)
		{
			if (routine.MoveNext())
				coroutines.Add((routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}

		// Unity's messages reach a script's methods by name, private ones too.
		internal static void Call(MonoBehaviour script, string methodName, object value = null) =>
			script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				?.Invoke(script, value == null ? null : new[] { value });
	}

	public class Object
	{
		internal static readonly List<GameObject> destroyed = new List<GameObject>();

		// Takes effect at the end of the frame.
		public static void Destroy(Object obj)
		{
			if (obj is GameObject gameObject)
				destroyed.Add(gameObject);
		}
	}

	public class GameObject : Object
	{
		public string name, tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		// Carries a message, a collision's among them, to every script of the object.
		public void SendMessage(string methodName, object value = null)
		{
			foreach (var script in components.OfType<MonoBehaviour>().ToList())
				Engine.Call(script, methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string name => gameObject.name;
		public string tag => gameObject.tag;
		public Animation animation => gameObject.GetComponent<Animation>();
		public AudioSource audio => gameObject.GetComponent<AudioSource>();
	}

	public class Transform : Component
	{
		public Vector3 position, localScale = new Vector3(1, 1, 1);
		public Quaternion rotation = Quaternion.identity;
		public Vector3 forward => rotation * new Vector3(0, 0, 1);
	}

	public class MonoBehaviour : Component
	{
		// Runs at once to the first yield; the frame loop goes on with it.
		public void StartCoroutine(IEnumerator routine) => Engine.Run(routine);
	}

	public class Collider : Component { }

	public class Collision
	{
		public GameObject gameObject;
	}

	// Keeps the clip last played, as the animation system would show it.
	public class Animation : Component
	{
		public string playing;
		public void Play(string animation) => playing = animation;
	}

	// Keeps every clip played, in order, as the audio system would sound it.
	public class AudioSource : Component
	{
		public readonly List<AudioClip> played = new List<AudioClip>();
		public void PlayOneShot(AudioClip clip) => played.Add(clip);
	}

	public class AudioClip : Object
	{
		public string name;
	}

	public class Texture : Object { }

	public class WaitForSeconds
	{
		public readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public static class Screen
	{
		public static int width = 1024, height = 768;
	}

	// The buttons held are set by the caller.
	public static class Input
	{
		public static readonly HashSet<string> held = new HashSet<string>();
		public static bool GetButton(string buttonName) => held.Contains(buttonName);
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key) => ints.GetValueOrDefault(key);
		public static void SetInt(string key, int value) => ints[key] = value;
	}

	// Keeps where each texture was drawn on the screen, GUI.matrix applied.
	public static class GUI
	{
		public static Matrix4x4 matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1, 1, 1));
		public static readonly List<Rect> drawn = new List<Rect>();

		public static void DrawTexture(Rect position, Texture image)
		{
			Vector3 from = matrix.MultiplyPoint3x4(new Vector3(position.x, position.y, 0));
			Vector3 to = matrix.MultiplyPoint3x4(new Vector3(position.x + position.width, position.y + position.height, 0));
			drawn.Add(new Rect(from.x, from.y, to.x - from.x, to.y - from.y));
		}
	}

	// Takes its height at x, z from the function it is given.
	public class Terrain
	{
		public static Terrain activeTerrain;
		readonly System.Func<float, float, float> height;
		public Terrain(System.Func<float, float, float> height) { this.height = height; }
		public float SampleHeight(Vector3 worldPosition) => height(worldPosition.x, worldPosition.z);
	}
}
