// Stand-in of the Unity engine (UnityEngine): Camera, Canvas, renderers, Animation, 2D physics (the touched object).
namespace UnityEngine
{
	/// <summary>A camera; nothing is drawn. Camera.main always exists.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5f;

		public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);

		/// <summary>The enabled camera tagged "MainCamera"; made (a root "Main Camera") when there is none.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject root in EngineHost.RootsSnapshot())
				{
					foreach (Camera c in root.GetComponentsInChildren<Camera>())
					{
						if (c.enabled && c.gameObject.tag == "MainCamera") return c;
					}
				}
				var go = new GameObject("Main Camera") { tag = "MainCamera" };
				return go.AddComponent<Camera>();
			}
		}

		/// <summary>Screen point to world point: the screen centre is the camera's position, a world unit is a pixel scaled by orthographicSize.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float unit = orthographicSize * 2f / Screen.height;
			Vector3 c = transform.position;
			return new Vector3(c.x + (position.x - Screen.width / 2f) * unit, c.y + (position.y - Screen.height / 2f) * unit, c.z + position.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(ScreenToWorldPoint(position), new Vector3(0f, 0f, 1f));
		}
	}

	/// <summary>The root of a UI.</summary>
	public class Canvas : Behaviour
	{
		public Camera worldCamera { get; set; }
	}

	/// <summary>Draws an object (nothing is drawn here).</summary>
	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;

		public int sortingOrder { get; set; }
	}

	/// <summary>Draws a sprite: holds the sprite and colour.</summary>
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }

		public Color color { get; set; } = Color.white;
	}

	/// <summary>Legacy animation: plays nothing.</summary>
	public class Animation : Behaviour
	{
		public void Play(string animation)
		{
		}
	}

	/// <summary>A 2D collider: a point overlaps it while the finger is on its object.</summary>
	public class Collider2D : Behaviour
	{
		public bool OverlapPoint(Vector2 point)
		{
			Transform touched = EngineHost.TouchedTransform;
			return touched != null && touched.gameObject == gameObject;
		}
	}

	/// <summary>Result of a 2D raycast.</summary>
	public struct RaycastHit2D
	{
		public Transform transform { get; internal set; }
	}

	/// <summary>2D physics: a raycast hits the object the finger is on (EngineHost.Touch).</summary>
	public static class Physics2D
	{
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
		{
			return new RaycastHit2D { transform = EngineHost.TouchedTransform };
		}
	}

	/// <summary>Filters raycasts of a UI element.</summary>
	public interface ICanvasRaycastFilter
	{
	}
}
