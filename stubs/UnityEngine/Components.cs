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
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		// The world box that holds a local box turned with the object.
		internal Bounds WorldBox(Vector3 center, Vector3 size)
		{
			Quaternion r = transform.rotation;
			Vector3 e = size * 0.5f;
			Vector3 ax = r * new Vector3(e.x, 0, 0), ay = r * new Vector3(0, e.y, 0), az = r * new Vector3(0, 0, e.z);
			Vector3 ext = new Vector3(System.Math.Abs(ax.x) + System.Math.Abs(ay.x) + System.Math.Abs(az.x),
				System.Math.Abs(ax.y) + System.Math.Abs(ay.y) + System.Math.Abs(az.y),
				System.Math.Abs(ax.z) + System.Math.Abs(ay.z) + System.Math.Abs(az.z));
			return new Bounds(transform.position + r * center, ext * 2);
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public override Bounds bounds { get { return WorldBox(center, size); } }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public override Bounds bounds { get { return WorldBox(center, Vector3.one * radius * 2); } }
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
