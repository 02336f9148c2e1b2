// A stand-in for the Unity engine: physics, time, input, screen, GUI, and the frame loop that the host drives.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum KeyCode { Escape, Tab, Mouse0, Mouse1 }

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance)
		{
			RaycastHit hit;
			return Raycast(new Ray(origin, direction), out hit, maxDistance);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit)
		{
			return Raycast(new Ray(origin, direction), out hit);
		}

		// the nearest box that the ray enters within the distance, passing over boxes that hold the origin
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance = float.PositiveInfinity)
		{
			hit = new RaycastHit { distance = maxDistance };
			foreach (Collider c in Engine.Colliders())
			{
				Vector3 lo = c.Min(c.transform.position), hi = c.Max(c.transform.position);
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				for (int i = 0; i < 3; i++)
				{
					float o = i == 0 ? ray.origin.x : i == 1 ? ray.origin.y : ray.origin.z;
					float d = i == 0 ? ray.direction.x : i == 1 ? ray.direction.y : ray.direction.z;
					float a = i == 0 ? lo.x : i == 1 ? lo.y : lo.z, b = i == 0 ? hi.x : i == 1 ? hi.y : hi.z;
					if (Math.Abs(d) < 1e-9f)
					{
						if (o < a || o > b)
							far = float.NegativeInfinity;
						continue;
					}
					float t1 = (a - o) / d, t2 = (b - o) / d;
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near >= 0 && near <= far && near <= hit.distance)
					hit = new RaycastHit { transform = c.transform, distance = near };
			}
			return hit.transform != null;
		}
	}

	public static class Time
	{
		/// <summary>
		/// A writable field that Engine.Frame sets each frame in this stub; in Unity, deltaTime and
		/// time are read-only properties that the engine updates.
		/// </summary>
		public static float deltaTime;
		public static float time;
		public static float timeScale = 1;
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return Engine.keys.Contains(key); }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 800 by 600 in this stub, while Unity reports the real window's size.
		/// </summary>
		public static int width = 800;
		public static int height = 600;
		public static bool showCursor = true;
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public static class RenderSettings
	{
		public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1);
	}

	public static class Debug
	{
		/// <summary>
		/// Writes to standard output, where Unity writes to its log and Console window.
		/// </summary>
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Application
	{
		public static string loadedLevelName;

		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
	}

	// each call adds a line to the frame's list of what was drawn
	public static class GUI
	{
		static bool Clicked(Rect position) { return Engine.click.HasValue && position.Contains(Engine.click.Value); }

		public static void Label(Rect position, string text) { Engine.drawn.Add("Label " + position + " " + text); }
		/// <summary>
		/// The style is ignored in this stub, while Unity draws with it.
		/// </summary>
		public static void Label(Rect position, string text, GUIStyle style) { Label(position, text); }
		public static void Box(Rect position, string text) { Engine.drawn.Add("Box " + position + " " + text); }
		public static void DrawTexture(Rect position, Texture2D image) { Engine.drawn.Add("Texture " + position + " " + image.name); }

		public static bool Button(Rect position, string text)
		{
			Engine.drawn.Add("Button " + position + " " + text);
			return Clicked(position);
		}

		/// <summary>
		/// As with Label, the style is ignored here, unlike Unity.
		/// </summary>
		public static bool Button(Rect position, string text, GUIStyle style) { return Button(position, text); }

		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
		{
			if (Clicked(position))
				value = leftValue + (Engine.click.Value.x - position.x) / position.width * (rightValue - leftValue);
			Engine.drawn.Add("Slider " + position + " " + value.ToString(System.Globalization.CultureInfo.InvariantCulture));
			return value;
		}
	}

	// what the Unity player does around the scripts: the scene, its frames, and the host's keys and clicks
	public static class Engine
	{
		public static Action<string> Builder;
		public static List<string> drawn = new List<string>();
		internal static List<GameObject> objects = new List<GameObject>();
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static Vector3? click;
		internal static string pendingLevel;
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static void Add(GameObject go) { objects.Add(go); }
		public static List<GameObject> Live() { return objects.FindAll(g => !g.destroyed); }
		internal static List<Collider> Colliders() { return Live().ConvertAll(g => (Collider)g.GetComponent(typeof(Collider))).FindAll(c => c != null); }

		public static void Press(KeyCode key) { keys.Add(key); }
		public static void Click(float x, float y) { click = new Vector3(x, y, 0); keys.Add(KeyCode.Mouse0); }

		// the whole scene is replaced through the host's builder for that level
		public static void Load(string level)
		{
			foreach (GameObject go in Live())
				Send(go, "OnDestroy");
			objects.Clear();
			touching.Clear();
			pendingLevel = null;
			Application.loadedLevelName = level;
			Builder(level);
		}

		// calls a script's own message by name, as Unity does; a script's exception is logged and the frame goes on
		static void Call(Component c, string message, object[] args)
		{
			MethodInfo m = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null || c.gameObject.destroyed)
				return;
			try { m.Invoke(c, m.GetParameters().Length == 0 ? null : args); }
			catch (TargetInvocationException e) { Console.WriteLine("Exception: " + e.InnerException.Message); }
		}

		internal static void Send(GameObject go, string message, params object[] args)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour)
					Call(c, message, args);
		}

		public static void Frame(float dt)
		{
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (GameObject go in Live())
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour && !((MonoBehaviour)c).started)
					{
						((MonoBehaviour)c).started = true;
						Call(c, "Start", null);
					}
			foreach (GameObject go in Live())
				Send(go, "Update");
			Collide();
			drawn.Clear();
			foreach (GameObject go in Live())
				Send(go, "OnGUI");
			objects.RemoveAll(g => g.destroyed);
			keys.Clear();
			click = null;
			if (pendingLevel != null)
				Load(pendingLevel);
		}

		// OnCollisionEnter to the scripts of both objects when two colliders start to overlap
		static void Collide()
		{
			List<Collider> all = Colliders();
			List<bool> scripted = all.ConvertAll(c => c.gameObject.components.Exists(s => s is MonoBehaviour));
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if (!scripted[i] && !scripted[j])
						continue;
					if (!a.Overlaps(a.transform.position, b))
						continue;
					now.Add((a, b));
					if (touching.Contains((a, b)) || a.gameObject.destroyed || b.gameObject.destroyed)
						continue;
					Send(a.gameObject, "OnCollisionEnter", new Collision { transform = b.transform });
					Send(b.gameObject, "OnCollisionEnter", new Collision { transform = a.transform });
				}
			touching = now;
		}
	}
}
