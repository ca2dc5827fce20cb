// Stand-in for the Unity engine (UnityEngine.dll): the built-in components and assets
// that the game touches. No rendering, physics or sound: each is an object that keeps
// its name and fields, and an animation or sound is marked playing until it is stopped.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 1f;
		public bool orthographic = true;
		public float depth;
		public int cullingMask = -1;
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f, farClipPlane = 1000f;
		public Color backgroundColor;
		public Rect rect = new Rect(0, 0, 1, 1);

		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				// Unity returns null when no camera is tagged MainCamera; this stub falls back to
				// any Camera it can find.
				return go != null ? go.GetComponent<Camera>() : (Camera)FindObjectOfType(typeof(Camera));
			}
		}

		/// <summary>Orthographic mapping: the screen's centre is the camera's position.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			// Maps as orthographic from the position alone, ignoring rotation, rect and
			// fieldOfView, which Unity uses; at 960x640 with size 1, one pixel is 1/320 of a unit.
			float unit = 2f * orthographicSize / Screen.height;
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			float unit = 2f * orthographicSize / Screen.height;
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / unit + Screen.width / 2f, (p.y - c.y) / unit + Screen.height / 2f, p.z - c.z);
		}

		public Vector3 ScreenToViewportPoint(Vector3 p) { return new Vector3(p.x / Screen.width, p.y / Screen.height, p.z); }
		public Vector3 ViewportToWorldPoint(Vector3 p) { return ScreenToWorldPoint(new Vector3(p.x * Screen.width, p.y * Screen.height, p.z)); }
		public Vector3 WorldToViewportPoint(Vector3 p) { return ScreenToViewportPoint(WorldToScreenPoint(p)); }
		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(p), transform.forward); }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public bool useGravity = true;
		public Vector3 velocity;
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public static class Physics
	{
		/// <summary>Nothing is hit: there is no physics scene here.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit) { hit = new RaycastHit(); return false; }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance) { hit = new RaycastHit(); return false; }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask) { hit = new RaycastHit(); return false; }
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
		/// <summary>
		/// Every name gives layer 0 here; Unity gives the named layer's index, or -1 for an unknown
		/// name.
		/// </summary>
		public static int NameToLayer(string name) { return 0; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material((Shader)null);
		public Material sharedMaterial { get { return material; } set { material = value; } }
		/// <summary>
		/// Only one material is kept: the getter gives one element and the setter keeps the first,
		/// where Unity keeps them all.
		/// </summary>
		public Material[] materials { get { return new[] { material }; } set { if (value.Length > 0) material = value[0]; } }
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
		public int sortingOrder;
	}

	public class MeshRenderer : Renderer { }

	public class TrailRenderer : Renderer
	{
		public float startWidth, endWidth, time;
	}

	public class Shader : Object
	{
		/// <summary>
		/// Unity returns null for a shader it cannot find; this stub makes one for any name.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Shader shader;
		public Texture mainTexture;
		public Color color = Color.white;
		public Vector2 mainTextureOffset, mainTextureScale = Vector2.one;
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; mainTexture = source.mainTexture; color = source.color; name = source.name; }
		/// <summary>
		/// The property name is ignored: every colour property reads and writes the single color
		/// field, and SetTexture likewise always sets mainTexture.
		/// </summary>
		public void SetColor(string property, Color c) { color = c; }
		public Color GetColor(string property) { return color; }
		public void SetTexture(string property, Texture t) { mainTexture = t; }
	}

	public class Texture : Object
	{
		public int width, height;
		public FilterMode filterMode;
		public TextureWrapMode wrapMode;
	}

	public class Texture2D : Texture
	{
		Color[] m_Pixels;
		byte[] m_Encoded;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			m_Pixels = new Color[width * height];
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

		/// <summary>Keeps the image's bytes; the size is read from a PNG header when there is one.</summary>
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length == 0) return false;
			m_Encoded = data;
			if (data.Length >= 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
			{
				width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
				height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
				m_Pixels = new Color[width * height];
			}
			return true;
		}

		/// <summary>
		/// Gives back the bytes last loaded, not the current pixels as Unity encodes them, so
		/// SetPixel changes are not in it.
		/// </summary>
		public byte[] EncodeToPNG() { return m_Encoded ?? new byte[0]; }
		public void SetPixel(int x, int y, Color c) { m_Pixels[y * width + x] = c; }
		public Color GetPixel(int x, int y) { return m_Pixels[y * width + x]; }
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
		public void Resize(int w, int h) { width = w; height = h; m_Pixels = new Color[w * h]; }
	}

	public class AnimationClip : Object
	{
		public float length = 1f;
		public WrapMode wrapMode;
	}

	public class AnimationState
	{
		public string name;
		public float speed = 1f, time, length = 1f, weight = 1f;
		public bool enabled;
		public WrapMode wrapMode;
		public AnimationClip clip;
		public float normalizedTime { get { return length > 0 ? time / length : 0f; } set { time = value * length; } }
	}

	/// <summary>The legacy Animation component: a play marks the clip playing until its length has run.</summary>
	public class Animation : Behaviour, IEnumerable
	{
		readonly Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();
		string m_Playing;
		float m_EndsAt;
		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode;

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!m_States.TryGetValue(name, out s)) { s = new AnimationState { name = name }; m_States[name] = s; }
				return s;
			}
		}

		public bool isPlaying { get { return m_Playing != null && (wrapMode == WrapMode.Loop || Time.time < m_EndsAt); } }

		public bool IsPlaying(string name) { return m_Playing == name && isPlaying; }

		public bool Play() { return Play(clip != null ? clip.name : "default"); }

		public bool Play(string name)
		{
			AnimationState s = this[name];
			s.enabled = true;
			s.time = 0f;
			m_Playing = name;
			m_EndsAt = Time.time + s.length / Math.Max(0.0001f, Math.Abs(s.speed));
			return true;
		}

		public bool Play(string name, PlayMode mode) { return Play(name); }
		public bool Play(PlayMode mode) { return Play(); }
		/// <summary>
		/// Switches at once with no blend, unlike Unity's cross-fade.
		/// </summary>
		public void CrossFade(string name) { Play(name); }
		public void CrossFade(string name, float fadeLength) { Play(name); }
		public void Stop() { m_Playing = null; }
		public void Stop(string name) { if (m_Playing == name) m_Playing = null; }
		public void Sample() { }
		public void AddClip(AnimationClip c, string name) { this[name].clip = c; this[name].length = c.length; }
		public AnimationClip GetClip(string name) { return this[name].clip; }
		public IEnumerator GetEnumerator() { return m_States.Values.GetEnumerator(); }
	}

	public class AudioClip : Object
	{
		public float length;
		public int samples, channels = 1, frequency = 44100;
	}

	/// <summary>Plays nothing: it keeps the clip and whether it is playing.</summary>
	public class AudioSource : Behaviour
	{
		bool m_Playing;
		public AudioClip clip;
		public float volume = 1f, pitch = 1f, time;
		public bool loop, mute, playOnAwake = true;
		/// <summary>
		/// In Unity a muted source still plays and reports isPlaying; here mute makes it false.
		/// </summary>
		public bool isPlaying { get { return m_Playing && !mute; } }
		public void Play() { m_Playing = clip != null; }
		public void Play(ulong delay) { Play(); }
		public void PlayOneShot(AudioClip c) { }
		public void PlayOneShot(AudioClip c, float volumeScale) { }
		public void Stop() { m_Playing = false; }
		public void Pause() { m_Playing = false; }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
		public static bool pause;
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public int fontSize;
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1f;
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	public class ParticleSystem : Component
	{
		bool m_Playing;
		public bool isPlaying { get { return m_Playing; } }
		public void Play() { m_Playing = true; }
		public void Stop() { m_Playing = false; }
	}

	/// <summary>Java classes of an Android device, which this machine is not: every call is "not available".</summary>
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { }
		public void Call(string methodName, params object[] args) { Debug.Log("[Android] not available: " + methodName); }
		public T Call<T>(string methodName, params object[] args) { Debug.Log("[Android] not available: " + methodName); return default(T); }
		public T Get<T>(string fieldName) { return default(T); }
		public T GetStatic<T>(string fieldName) { return default(T); }
		public void CallStatic(string methodName, params object[] args) { Debug.Log("[Android] not available: " + methodName); }
		public T CallStatic<T>(string methodName, params object[] args) { Debug.Log("[Android] not available: " + methodName); return default(T); }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
