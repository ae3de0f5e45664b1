// Stand-in for the Unity engine: camera, sprites, renderers, particles and gizmos. Nothing is
// drawn; these only keep their state.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>An orthographic camera; screen origin bottom-left, in pixels.</summary>
	public sealed class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5f;
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		/// <summary>The first enabled camera on an active GameObject tagged "MainCamera".</summary>
		public static Camera main
		{
			get { return World.FindComponents(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")); }
		}

		/// <summary>
		/// Neither the camera's rotation nor its viewport rectangle is applied, as Unity would
		/// apply them. The result agrees with Unity only for an unrotated orthographic camera that
		/// covers the whole screen.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 eye = transform.position;
			float halfHeight = orthographicSize;
			float halfWidth = orthographicSize * aspect;
			return new Vector3(
				eye.x + (position.x / Screen.width * 2f - 1f) * halfWidth,
				eye.y + (position.y / Screen.height * 2f - 1f) * halfHeight,
				eye.z + position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 eye = transform.position;
			float halfHeight = orthographicSize;
			float halfWidth = orthographicSize * aspect;
			return new Vector3(
				((position.x - eye.x) / halfWidth + 1f) / 2f * Screen.width,
				((position.y - eye.y) / halfHeight + 1f) / 2f * Screen.height,
				position.z - eye.z);
		}
	}

	public class Texture : Object { }

	public class Material : Object { }

	public sealed class Mesh : Object { }

	/// <summary>Art is absent: a sprite is a blank placeholder with a name and a size in world units.</summary>
	public sealed class Sprite : Object
	{
		const float PixelsPerUnit = 100f;

		Vector2 size = new Vector2(1f, 1f);

		/// <summary>Host-facing: a blank sprite of that size in world units, pivot in its centre.</summary>
		public static Sprite Placeholder(string name, float width = 1f, float height = 1f)
		{
			Sprite sprite = new Sprite();
			sprite.name = name;
			sprite.size = new Vector2(width, height);
			return sprite;
		}

		public Bounds bounds { get { return new Bounds(Vector3.zero, size); } }
		public Rect rect { get { return new Rect(0f, 0f, size.x * PixelsPerUnit, size.y * PixelsPerUnit); } }
		public Rect textureRect { get { return rect; } }
		public Vector2 pivot { get { return new Vector2(size.x * PixelsPerUnit / 2f, size.y * PixelsPerUnit / 2f); } }
	}

	public class Renderer : Component
	{
		bool m_Enabled = true;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public int sortingOrder { get; set; }

		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
		public bool flipX { get; set; }

		/// <summary>The sprite's bounds placed at the transform and scaled by it (rotation ignored).</summary>
		public override Bounds bounds
		{
			get
			{
				if (sprite == null)
					return new Bounds(transform.position, Vector3.zero);
				Bounds local = sprite.bounds;
				Vector3 scale = transform.lossyScale;
				// The size is scaled but never rotated. Unity's bounds enclose the rotated sprite,
				// so the two differ once the transform turns.
				Vector3 size = Vector3.Scale(local.size, new Vector3(Mathf.Abs(scale.x), Mathf.Abs(scale.y), Mathf.Abs(scale.z)));
				return new Bounds(transform.TransformPoint(local.center), size);
			}
		}
	}

	public sealed class LineRenderer : Renderer
	{
		Vector3[] positions = new Vector3[0];

		public int numPositions
		{
			get { return positions.Length; }
			set { System.Array.Resize(ref positions, value); }
		}

		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}

	public sealed class ParticleSystem : Component
	{
		float m_Duration = 1f;
		[System.NonSerialized] bool playing;
		[System.NonSerialized] float startTime;

		public struct MainModule
		{
			readonly ParticleSystem owner;
			internal MainModule(ParticleSystem owner) { this.owner = owner; }
			public float duration { get { return owner.m_Duration; } set { owner.m_Duration = value; } }
		}

		public MainModule main { get { return new MainModule(this); } }

		/// <summary>
		/// Turns false once the duration has passed since Play, as for a system that doesn't loop.
		/// In Unity a system loops by default and stays playing until stopped, and one that doesn't
		/// loop counts as playing while its particles live.
		/// </summary>
		public bool isPlaying { get { return playing && Time.time - startTime < m_Duration; } }

		public void Play()
		{
			playing = true;
			startTime = Time.time;
		}

		public void Stop() { playing = false; }
	}

	public static class Gizmos
	{
		public static Color color { get; set; }

		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
		public static void DrawFrustum(Vector3 center, float fov, float maxRange, float minRange, float aspect) { }
		public static void DrawIcon(Vector3 center, string name, bool allowScaling) { }
		public static void DrawGUITexture(Rect screenRect, Texture texture) { }
		public static void DrawGUITexture(Rect screenRect, Texture texture, Material mat) { }
		public static void DrawGUITexture(Rect screenRect, Texture texture, int leftBorder, int rightBorder, int topBorder, int bottomBorder) { }
		public static void DrawGUITexture(Rect screenRect, Texture texture, int leftBorder, int rightBorder, int topBorder, int bottomBorder, Material mat) { }
		public static void DrawMesh(Mesh mesh) { }
		public static void DrawMesh(Mesh mesh, Vector3 position) { }
		public static void DrawMesh(Mesh mesh, Vector3 position, Quaternion rotation) { }
		public static void DrawMesh(Mesh mesh, Vector3 position, Quaternion rotation, Vector3 scale) { }
		public static void DrawMesh(Mesh mesh, int submeshIndex) { }
		public static void DrawWireMesh(Mesh mesh) { }
		public static void DrawWireMesh(Mesh mesh, Vector3 position) { }
		public static void DrawWireMesh(Mesh mesh, Vector3 position, Quaternion rotation) { }
		public static void DrawWireMesh(Mesh mesh, Vector3 position, Quaternion rotation, Vector3 scale) { }
		public static void DrawWireMesh(Mesh mesh, int submeshIndex) { }
	}
}
