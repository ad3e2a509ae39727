// A stand-in for part of the Unity engine: the built-in components. Nothing is drawn or heard; what a
// screen or a speaker would give is recorded in Engine.played and Engine.drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		public Color color = Color.white;
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
		public Vector2 GetTextureOffset(string propertyName) { offsets.TryGetValue(propertyName, out Vector2 v); return v; }
		internal Material Copy() { var m = new Material { color = color, name = name }; foreach (var o in offsets) m.offsets[o.Key] = o.Value; return m; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material mat;
		public Material material { get { return mat ?? (mat = new Material()); } set { mat = value; } }
		internal override Component Clone() { var r = (Renderer)base.Clone(); r.mat = mat?.Copy(); return r; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		// The collider's own shape in the world; the base collider is a point.
		internal virtual Shape shape { get { return new Shape(transform.position, 0); } }
		public Bounds bounds
		{
			get
			{
				Shape s = shape;
				return new Bounds(s.centre, new Vector3(s.Reach(Vector3.right), s.Reach(Vector3.up), s.Reach(Vector3.forward)) * 2);
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override Shape shape
		{
			get
			{
				Quaternion r = transform.rotation;
				return new Shape(transform.position + r * center, 0,
					r * new Vector3(size.x / 2, 0, 0), r * new Vector3(0, size.y / 2, 0), r * new Vector3(0, 0, size.z / 2));
			}
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		internal override Shape shape { get { return new Shape(transform.position + transform.rotation * center, radius); } }
	}

	/// <summary>A convex shape in the world: a centre, plus a radius and a box's half axes, turned with the object.</summary>
	internal class Shape
	{
		public readonly Vector3 centre;
		public readonly float radius;
		public readonly Vector3[] axes;
		public Shape(Vector3 centre, float radius, params Vector3[] axes) { this.centre = centre; this.radius = radius; this.axes = axes; }
		// How far the shape reaches from its centre along a unit direction.
		public float Reach(Vector3 n)
		{
			float r = radius;
			foreach (Vector3 a in axes) r += System.Math.Abs(Vector3.Dot(a, n));
			return r;
		}
		// The point of the box (or the centre of a sphere) nearest to p.
		public Vector3 Nearest(Vector3 p)
		{
			Vector3 q = centre;
			foreach (Vector3 a in axes)
			{
				float aa = Vector3.Dot(a, a);
				if (aa > 0) q = q + a * Mathf.Clamp(Vector3.Dot(p - centre, a) / aa, -1, 1);
			}
			return q;
		}
	}

	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public bool useGravity = true;
		public bool freezeRotation;
		// Forces are not simulated.
		public void AddForce(Vector3 force, ForceMode mode) { }
	}

	public class Collision
	{
		public GameObject gameObject;
		public Collider collider;
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public class Animation : Behaviour
	{
		// Stand-in only: how long a clip plays, and the clip now playing.
		public float clipLength = 1f;
		public string playingClip;
		float startedAt;
		public bool isPlaying { get { return playingClip != null && Time.time - startedAt < clipLength; } }
		public void Play() { Play("default"); }
		public void Play(string animation)
		{
			playingClip = animation;
			startedAt = Time.time;
			Engine.played.Add("animation " + name + ":" + animation);
		}
		public void Stop() { playingClip = null; }
	}

	public class Animator : Behaviour
	{
		public float speed = 1f;
		// Stand-in only: the triggers set so far.
		public List<string> triggers = new List<string>();
		public void SetTrigger(string name) { triggers.Add(name); }
		internal override Component Clone() { var a = (Animator)base.Clone(); a.triggers = new List<string>(); return a; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public void Play() { Engine.played.Add("sound " + (clip == null ? "none" : clip.name)); }
		public void PlayOneShot(AudioClip clip, float volumeScale) { Engine.played.Add("sound " + clip.name); }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { Engine.played.Add("sound " + clip.name); }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public static Camera main
		{
			get
			{
				foreach (GameObject g in Engine.scene)
				{
					Camera c = g.GetComponent<Camera>();
					if (c != null && c.enabled && g.tag == "MainCamera" && g.activeInHierarchy) return c;
				}
				return null;
			}
		}
		// A perspective projection from the camera's pose, its field of view and the screen's aspect.
		public Ray ScreenPointToRay(Vector3 position)
		{
			float t = (float)System.Math.Tan(fieldOfView * System.Math.PI / 360.0);
			float x = (2f * position.x / Screen.width - 1f) * t * Screen.width / Screen.height;
			float y = (2f * position.y / Screen.height - 1f) * t;
			return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1f));
		}
	}

	public class Mesh : Object
	{
		Vector3[] verts = new Vector3[0];
		public Vector3[] vertices { get { return (Vector3[])verts.Clone(); } set { verts = (Vector3[])value.Clone(); } }
		public int[] triangles = new int[0];
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class GUIStyle { }

	public static class GUI
	{
		public static void Box(Rect position, string text, GUIStyle style) { Draw("Box", position); }
		public static void DrawTexture(Rect position, Texture image) { Draw("Texture " + image.name, position); }
		static void Draw(string what, Rect r) { Engine.drawn.Add(what + " x=" + r.x.ToString("0.#") + " y=" + r.y.ToString("0.#") + " w=" + r.width.ToString("0.#") + " h=" + r.height.ToString("0.#")); }
	}
}
