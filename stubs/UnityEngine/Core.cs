// Stand-in for the Unity engine, not Unity itself: value types, time, input, preferences, physics,
// audio and the other engine services that the scripts call, each in plain form.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 operator - (Vector2 a, Vector2 b)
		{
			return new Vector2 (a.x - b.x, a.y - b.y);
		}

		public static implicit operator Vector2 (Vector3 v)
		{
			return new Vector2 (v.x, v.y);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a = 1f)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color (1f, 1f, 1f); } }

		public static Color operator * (Color x, Color y)
		{
			return new Color (x.r * y.r, x.g * y.g, x.b * y.b, x.a * y.a);
		}

		public static Color Lerp (Color from, Color to, float t)
		{
			t = Math.Max (0f, Math.Min (1f, t));
			return new Color (from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
		}

		public override string ToString ()
		{
			return string.Format ("RGBA({0:0.00}, {1:0.00}, {2:0.00}, {3:0.00})", r, g, b, a);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)(Math.PI / 180);

		public static float Round (float f) { return (float)Math.Round (f); }
		public static float Sin (float f) { return (float)Math.Sin (f); }
		public static float Cos (float f) { return (float)Math.Cos (f); }
		public static float Abs (float f) { return Math.Abs (f); }
	}

	public static class Time
	{
		public static float time, deltaTime, timeScale = 1f;
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	/// <summary>Settings of the device that the host sets before the first scene.</summary>
	public static class Application
	{
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		/// <summary>
		/// This is a fixed value here; Unity gives the bundle identifier of the built app.
		/// </summary>
		public static string identifier = "com.example.cans";
	}

	public static class Screen
	{
		public static int width = 720, height = 1280;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { Escape = 27 }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	/// <summary>The input of one frame, set by the host.</summary>
	public static class Input
	{
		public static bool mouseButton;
		public static Vector3 mousePosition;
		public static Touch[] touches = new Touch[0];
		public static List<KeyCode> keysDown = new List<KeyCode> ();

		public static int touchCount { get { return touches.Length; } }

		/// <summary>
		/// Only button 0 can read as held, from the one flag the host sets; Unity reports each
		/// mouse button on its own.
		/// </summary>
		public static bool GetMouseButton (int button) { return button == 0 && mouseButton; }
		public static Touch GetTouch (int index) { return touches [index]; }
		public static bool GetKeyDown (KeyCode key) { return keysDown.Contains (key); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs;

		static Dictionary<string, object> Prefs {
			get {
				if (prefs == null) {
					prefs = new Dictionary<string, object> ();
					if (File.Exists (Engine.prefsFile)) {
						foreach (var line in File.ReadAllLines (Engine.prefsFile).Select (l => l.Split ('\t'))) {
							prefs [line [1]] = line [0] == "i" ? (object)int.Parse (line [2]) : line [2];
						}
					}
				}
				return prefs;
			}
		}

		public static int GetInt (string key)
		{
			object value;
			return Prefs.TryGetValue (key, out value) && value is int ? (int)value : 0;
		}

		public static string GetString (string key)
		{
			object value;
			return Prefs.TryGetValue (key, out value) ? value as string ?? string.Empty : string.Empty;
		}

		public static void SetInt (string key, int value) { Prefs [key] = value; }
		public static void SetString (string key, string value) { Prefs [key] = value; }

		public static void Save ()
		{
			File.WriteAllLines (Engine.prefsFile, Prefs.Select (p => (p.Value is int ? "i\t" : "s\t") + p.Key + "\t" + p.Value));
		}
	}

	public static class Resources
	{
		public static Object Load (string path)
		{
			return Engine.Prefab (path);
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Transform transform { get { return collider.transform; } }
	}

	public class Collider : Component
	{
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3 (1f, 1f, 1f);
	}

	public class Collision
	{
		public GameObject gameObject;

		public Collision (GameObject other)
		{
			gameObject = other;
		}
	}

	public static class Physics
	{
		/// <summary>The nearest active box that a ray along z crosses within the distance.</summary>
		public static bool Raycast (Ray ray, out RaycastHit hit, float maxDistance)
		{
			// The ray's direction is ignored and only box colliders count: a box is hit when the
			// origin's x and y fall within its size around its centre and its centre lies 0 to
			// maxDistance ahead in z. Unity casts along the direction against every kind of
			// collider and measures to the surface.
			hit = new RaycastHit {
				collider = Engine.objects.Where (o => o.activeInHierarchy).Select (o => o.GetComponent<BoxCollider> ())
					.Where (c => c != null && Across (ray.origin.x, c.transform.position.x, c.size.x) && Across (ray.origin.y, c.transform.position.y, c.size.y))
					.Where (c => c.transform.position.z >= ray.origin.z && c.transform.position.z - ray.origin.z <= maxDistance)
					.OrderBy (c => c.transform.position.z).FirstOrDefault ()
			};
			return hit.collider != null;
		}

		static bool Across (float point, float centre, float size)
		{
			return Math.Abs (point - centre) <= size / 2;
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main {
			get { return GameObject.FindGameObjectsWithTag ("MainCamera").Select (o => o.GetComponent<Camera> ()).FirstOrDefault (c => c != null); }
		}

		/// <summary>Screen x and y map one to one onto a ray along +z from the camera.</summary>
		public Ray ScreenPointToRay (Vector3 position)
		{
			return new Ray { origin = new Vector3 (position.x, position.y, transform.position.z), direction = new Vector3 (0f, 0f, 1f) };
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public Vector3 velocity;

		/// <summary>Nothing is simulated: the force is kept as the body's velocity.</summary>
		public void AddForce (float x, float y, float z)
		{
			velocity = new Vector3 (velocity.x + x, velocity.y + y, velocity.z + z);
		}
	}

	public class Animator : Behaviour
	{
	}

	public class TrailRenderer : Behaviour
	{
	}

	/// <summary>A named blank placeholder for a sound.</summary>
	public class AudioClip : Object
	{
		public AudioClip (string name)
		{
			this.name = name;
		}
	}

	/// <summary>The stand-in's speaker prints the name of each clip played.</summary>
	public class AudioSource : Behaviour
	{
		public void PlayOneShot (AudioClip clip)
		{
			Console.WriteLine ("Sound: " + (clip == null ? "none" : clip.name));
		}
	}

	public enum RuntimeInitializeLoadType { AfterSceneLoad, BeforeSceneLoad }

	[AttributeUsage (AttributeTargets.Method)]
	public class RuntimeInitializeOnLoadMethodAttribute : Attribute
	{
		public RuntimeInitializeOnLoadMethodAttribute (RuntimeInitializeLoadType loadType) { }
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class RangeAttribute : Attribute
	{
		/// <summary>
		/// The bounds are dropped here; in Unity they limit the field's slider in the Inspector.
		/// </summary>
		public RangeAttribute (float min, float max) { }
	}

	[AttributeUsage (AttributeTargets.Class)]
	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu (string menuName) { }
	}
}
