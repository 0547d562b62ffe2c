// Stand-in for the Unity engine, not Unity itself: a plain replacement with only the members that the
// game's scripts, the example host and the tests call. Objects, components and behaviours.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Scene objects and behaviours that hand their lifecycle, coroutines and timed calls to
	/// Engine.
	/// </summary>
	public class Object
	{
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>
		/// A component argument throws an invalid cast here, where Unity clones its object and
		/// returns the copied component.
		/// </summary>
		public static Object Instantiate (Object original)
		{
			return Engine.Clone ((GameObject)original);
		}

		/// <summary>
		/// A destroyed object here still differs from null, unlike Unity, whose equality makes it
		/// compare equal to null.
		/// </summary>
		public static void Destroy (Object obj, float t = 0f)
		{
			Engine.Later (null, t, false, () => Engine.DestroyNow (obj));
		}

		public static void DestroyObject (Object obj, float t = 0f)
		{
			Destroy (obj, t);
		}

		public static void DontDestroyOnLoad (Object target)
		{
			var component = target as Component;
			(component != null ? component.gameObject : (GameObject)target).kept = true;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component> ();
		internal bool active = true, kept, inScene;

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform (this);
			inScene = !Engine.makingAsset;
			if (inScene) {
				Engine.objects.Add (this);
			}
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get { return active && inScene && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			active = value;
			if (value) {
				Engine.AwakeTree (this);
			}
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T AddComponent<T> () where T : Component, new()
		{
			var component = new T ();
			Engine.Attach (this, component);
			return component;
		}

		/// <summary>
		/// Only an exact name matches here; Unity also takes a path with slashes.
		/// </summary>
		public static GameObject Find (string name)
		{
			return Engine.objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy);
		}

		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			return Engine.objects.Where (o => o.tag == tag && o.activeInHierarchy).ToArray ();
		}

		/// <summary>Calls the named message on every behaviour of this object, enabled or not.</summary>
		public void SendMessage (string methodName, object value = null)
		{
			foreach (var behaviour in components.OfType<MonoBehaviour> ().ToList ()) {
				Engine.Call (behaviour, methodName, value);
			}
		}
	}

	public class Transform
	{
		public GameObject gameObject;
		public Vector3 position;
		internal List<Transform> children = new List<Transform> ();
		Transform parentTransform;

		public Transform (GameObject owner)
		{
			gameObject = owner;
		}

		public string tag { get { return gameObject.tag; } }

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null) {
					parentTransform.children.Remove (this);
				}
				parentTransform = value;
				if (value != null) {
					value.children.Add (this);
				}
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void StartCoroutine (IEnumerator routine)
		{
			Engine.StartCoroutine (this, routine);
		}

		public void StartCoroutine (string methodName)
		{
			StartCoroutine ((IEnumerator)Engine.Method (GetType (), methodName).Invoke (this, null));
		}

		public void StopCoroutine (IEnumerator routine)
		{
			Engine.StopCoroutine (routine);
		}

		public void Invoke (string methodName, float time)
		{
			Engine.Later (this, time, false, () => Engine.Call (this, methodName));
		}

		public void CancelInvoke ()
		{
			Engine.CancelInvoke (this);
		}
	}

	public sealed class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}
}
