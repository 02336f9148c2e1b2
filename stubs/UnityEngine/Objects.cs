// A stand-in for the Unity engine: game objects, their components, and the box colliders that hit and collide.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)", source.tag);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Component c in source.components)
				if (c != source.transform)
					copy.components.Add(c.Copy(copy));
			Engine.Add(copy);
			return copy;
		}

		// out of every search, raycast, collision and message at once; out of the scene at the end of the frame
		public static void Destroy(Object obj)
		{
			((GameObject)obj).destroyed = true;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag;
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool destroyed;

		public GameObject(string name, string tag = "Untagged")
		{
			this.name = name;
			this.tag = tag;
			transform = AddComponent<Transform>();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public Component GetComponent(Type type) { return components.Find(type.IsInstanceOfType); }

		public static GameObject Find(string name) { return Engine.Live().Find(g => g.name == name); }

		/// <summary>
		/// Any tag, defined or not, gives null when no live object has it, whereas Unity throws for
		/// a tag that is not defined.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return Engine.Live().Find(g => g.tag == tag); }
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public AudioSource audio { get { return (AudioSource)GetComponent(typeof(AudioSource)); } }
		public Animation animation { get { return (Animation)GetComponent(typeof(Animation)); } }

		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }

		// the stand-in has no hierarchy: an object's children are itself
		public Component GetComponentInChildren(Type type) { return gameObject.GetComponent(type); }

		internal Component Copy(GameObject owner)
		{
			// The copy is shallow: fields that pointed at the source's own components or objects
			// still point at them. Unity's Instantiate instead redirects such references to the
			// clone.
			Component c = (Component)MemberwiseClone();
			c.gameObject = owner;
			if (c is MonoBehaviour)
				((MonoBehaviour)c).started = false;
			return c;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position); }
		public void LookAt(Transform target) { LookAt(target.position); }
	}

	public class Light : Behaviour { }

	public class Camera : Behaviour
	{
		/// <summary>
		/// Returns the camera of the first live object that has one, whatever its tag, unlike
		/// Unity, which looks for an enabled camera tagged MainCamera.
		/// </summary>
		public static Camera mainCamera { get { return (Camera)Engine.Live().ConvertAll(g => g.GetComponent(typeof(Camera))).Find(c => c != null); } }

		// a 60° vertical field of view; screen points count from the bottom left
		public Ray ScreenPointToRay(Vector3 position)
		{
			float t = (float)Math.Tan(Math.PI / 6);
			float dx = (2 * position.x / Screen.width - 1) * t * Screen.width / Screen.height, dy = (2 * position.y / Screen.height - 1) * t;
			Quaternion r = transform.rotation;
			return new Ray(transform.position, r * Vector3.forward + r * Vector3.right * dx + r * Vector3.up * dy);
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		// no sound device here: the clip is named on the console
		public void Play() { Console.WriteLine("Audio: " + (clip == null ? "none" : clip.name)); }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class Texture2D : Object
	{
		public Texture2D(string name) { this.name = name; }
	}

	public class GUIStyle
	{
		public string name;
		public GUIStyle(string name) { this.name = name; }
	}

	// every clip lasts one second
	public class Animation : Behaviour
	{
		string clip;
		float startTime;

		public void Play(string animation) { clip = animation; startTime = Time.time; }
		public bool IsPlaying(string animation) { return clip == animation && Time.time - startTime < 1f; }
	}

	// an axis-aligned box of size around transform.position + center
	public class Collider : Component
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);

		internal Vector3 Min(Vector3 at) { return at + center - size * 0.5f; }
		internal Vector3 Max(Vector3 at) { return at + center + size * 0.5f; }

		internal bool Overlaps(Vector3 at, Collider other)
		{
			Vector3 a = Min(at), b = Max(at), c = other.Min(other.transform.position), d = other.Max(other.transform.position);
			return a.x < d.x && c.x < b.x && a.y < d.y && c.y < b.y && a.z < d.z && c.z < b.z;
		}
	}

	public class BoxCollider : Collider { }

	public class CharacterController : Collider
	{
		// where the moved box would overlap other colliders it stays put and tells its scripts of each
		public void Move(Vector3 motion)
		{
			Vector3 to = transform.position + motion;
			List<Collider> hits = Engine.Colliders().FindAll(c => c != this && c.gameObject != gameObject && Overlaps(to, c));
			foreach (Collider c in hits)
				Engine.Send(gameObject, "OnControllerColliderHit", new ControllerColliderHit { gameObject = c.gameObject, transform = c.transform });
			if (hits.Count == 0)
				transform.position = to;
		}
	}

	public class Collision
	{
		public Transform transform;
	}

	public class ControllerColliderHit
	{
		public GameObject gameObject;
		public Transform transform;
	}
}
