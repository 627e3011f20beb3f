// Stand-in for the Unity engine's camera, rendering, physics and audio components: state only,
// nothing is drawn, simulated or heard. Written for this project's scripts, not Unity's code.
using System;

namespace UnityEngine
{
	/// <summary>
	/// A pinhole (or orthographic) projection from the camera's pose, field of view and the screen
	/// size; screen z is the depth along the camera's forward.
	/// </summary>
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;

		public static Camera main
		{
			get
			{
				foreach (Camera camera in FindObjectsOfType<Camera>())
				{
					if (camera.tag == "MainCamera")
					{
						return camera;
					}
				}
				return null;
			}
		}

		float halfHeightAt(float depth)
		{
			return orthographic ? orthographicSize : depth * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float halfHeight = halfHeightAt(local.z);
			float halfScreen = Screen.height / 2f;
			return new Vector3(Screen.width / 2f + local.x / halfHeight * halfScreen, halfScreen + local.y / halfHeight * halfScreen, local.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float halfHeight = halfHeightAt(position.z);
			float halfScreen = Screen.height / 2f;
			Vector3 local = new Vector3((position.x - Screen.width / 2f) / halfScreen * halfHeight, (position.y - halfScreen) / halfScreen * halfHeight, position.z);
			return transform.position + transform.rotation * local;
		}
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public enum TextureFormat
	{
		RGBA32
	}

	public class Texture2D : Texture
	{
		Color[] m_Pixels;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }

		public Texture2D(int width, int height, TextureFormat format, bool mipChain)
		{
			this.width = width;
			this.height = height;
			m_Pixels = new Color[width * height];
		}

		/// <summary>
		/// Row by row from the bottom-left pixel, as the engine orders them.
		/// </summary>
		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
		{
			for (int j = 0; j < blockHeight; j++)
			{
				for (int i = 0; i < blockWidth; i++)
				{
					m_Pixels[(y + j) * width + x + i] = colors[j * blockWidth + i];
				}
			}
		}

		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			Color[] block = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++)
			{
				for (int i = 0; i < blockWidth; i++)
				{
					block[j * blockWidth + i] = m_Pixels[(y + j) * width + x + i];
				}
			}
			return block;
		}

		public void Apply() { }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { texture = texture, rect = rect, name = texture != null ? texture.name : "" };
		}
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = Color.white;

		internal Material copy() { return new Material { mainTexture = mainTexture, color = color, name = name }; }
	}

	/// <summary>
	/// Bounds come from the transform: the object is taken as a unit box scaled by localScale.
	/// </summary>
	public class Renderer : Component
	{
		public bool enabled = true;
		public string sortingLayerName = "Default";
		public int sortingOrder;
		Material m_Material;

		public Material material
		{
			get { return m_Material ?? (m_Material = new Material()); }
			set { m_Material = value; }
		}

		public Bounds bounds { get { return new Bounds(transform.position, transform.localScale); } }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1f;
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	/// <summary>
	/// Silent: a clip plays for its length of game time.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		float m_EndTime = -1f;

		public bool isPlaying { get { return Time.time < m_EndTime; } }

		public void Play() { m_EndTime = clip != null ? Time.time + clip.length : -1f; }
		public void Stop() { m_EndTime = -1f; }
	}
}
