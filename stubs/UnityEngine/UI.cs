// Stand-in for the Unity engine's UI and scene manager, not Unity itself: texts, images, buttons and
// the text mesh that mesh effects modify, and scene loading, each in plain form.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI
{
	public sealed class RectTransform
	{
		public Rect rect = new Rect (0f, 0f, 100f, 30f);
	}

	public class Graphic : Behaviour
	{
		public RectTransform rectTransform = new RectTransform ();
	}

	public class Image : Graphic
	{
	}

	public class Text : Graphic
	{
		public string text = string.Empty;

		/// <summary>Builds the glyph quads, four white vertices a character from the top left clockwise, and hands them to each enabled mesh effect.</summary>
		public VertexHelper BuildMesh ()
		{
			var mesh = new VertexHelper ();
			for (int i = 0; i < text.Length; i++) {
				foreach (var corner in new [] { new Vector2 (i, 1), new Vector2 (i + 1, 1), new Vector2 (i + 1, 0), new Vector2 (i, 0) }) {
					mesh.vertices.Add (new UIVertex { position = new Vector3 (corner.x, corner.y, 0f), color = Color.white });
				}
			}
			foreach (var effect in gameObject.components.OfType<BaseMeshEffect> ().Where (e => e.enabled)) {
				effect.ModifyMesh (mesh);
			}
			return mesh;
		}
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
		public ButtonClickedEvent onClick = new ButtonClickedEvent ();

		public class ButtonClickedEvent
		{
			List<Action> listeners = new List<Action> ();

			public void AddListener (Action call) { listeners.Add (call); }

			public void Invoke ()
			{
				foreach (var call in listeners.ToList ()) {
					Engine.Run (call);
				}
			}
		}
	}

	public struct UIVertex
	{
		public Vector3 position;
		public Color color;
	}

	public class VertexHelper
	{
		internal List<UIVertex> vertices = new List<UIVertex> ();

		public int currentVertCount { get { return vertices.Count; } }
		public void PopulateUIVertex (ref UIVertex vertex, int i) { vertex = vertices [i]; }
		public void SetUIVertex (UIVertex vertex, int i) { vertices [i] = vertex; }
	}

	public abstract class BaseMeshEffect : MonoBehaviour
	{
		public Graphic graphic { get { return GetComponent<Graphic> (); } }

		public abstract void ModifyMesh (VertexHelper vh);
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
		public int buildIndex;
	}

	public static class SceneManager
	{
		/// <summary>Loads the scene at the end of the frame, destroying every object not kept.</summary>
		public static void LoadScene (string sceneName)
		{
			Engine.pendingScene = sceneName;
		}

		public static Scene GetActiveScene ()
		{
			return Engine.activeScene;
		}
	}
}
