// Stand-in for the Unity engine's built-in components (SpriteRenderer, TextMesh, Animator,
// AudioSource, BoxCollider2D, Camera) and Physics2D. Nothing is drawn, heard, animated or
// simulated: each keeps the values set on it, so a host or a test can read them.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	// a blank placeholder for missing art: just a name
	public class Sprite : Object { }

	public class Material : Object
	{
		public Color color = Color.white;
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = Color.white;
		private Material instanceMaterial;
		// its own material, a value apart from color
		public Material material => instanceMaterial ??= new Material();
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public float characterSize = 1;
	}

	// records what it is told; no clip plays, so animation events are the host's to send
	public class Animator : Behaviour
	{
		private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public List<string> triggers { get; } = new List<string>();
		public string state { get; private set; }

		public void SetBool(string name, bool value) => bools[name] = value;
		public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
		public void SetTrigger(string name) => triggers.Add(name);
		public void CrossFade(string stateName, float transitionDuration) => state = stateName;
	}

	public class AudioSource : Behaviour
	{
		public bool mute;
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
	}

	public class BoxCollider2D : Behaviour
	{
		public Vector2 size = Vector2.one;
		public Vector2 offset;

		// centre = position + offset, size = size x scale
		public Bounds bounds
		{
			get
			{
				Vector3 scale = transform.lossyScale;
				return new Bounds(transform.position + (Vector3)offset, new Vector3(System.Math.Abs(size.x * scale.x), System.Math.Abs(size.y * scale.y), 0));
			}
		}

		// the enabled collider of an active object under the point, the nearest to the camera
		internal static BoxCollider2D at(Vector2 point) => Engine.scene()
			.Select(go => go.GetComponent<BoxCollider2D>())
			.Where(c => c != null && c.enabled && System.Math.Abs(point.x - c.bounds.center.x) <= c.bounds.extents.x && System.Math.Abs(point.y - c.bounds.center.y) <= c.bounds.extents.y)
			.OrderBy(c => c.transform.position.z)
			.FirstOrDefault();
	}

	public struct RaycastHit2D
	{
		public BoxCollider2D collider;
	}

	public static class Physics2D
	{
		// only the point cast the game makes: the collider under origin
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) => new RaycastHit2D { collider = BoxCollider2D.at(origin) };
	}

	// an orthographic camera over Screen.width x Screen.height pixels
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main => Engine.scene().Where(go => go.tag == "MainCamera").Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null);

		public int pixelWidth => Screen.width;
		public int pixelHeight => Screen.height;
		private float unitsPerPixel => 2 * orthographicSize / Screen.height;

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 eye = transform.position;
			return new Vector3(eye.x + (p.x - Screen.width / 2f) * unitsPerPixel, eye.y + (p.y - Screen.height / 2f) * unitsPerPixel, eye.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 eye = transform.position;
			return new Vector3((p.x - eye.x) / unitsPerPixel + Screen.width / 2f, (p.y - eye.y) / unitsPerPixel + Screen.height / 2f, p.z - eye.z);
		}
	}
}
