// Stand-in for the engine's built-in components and assets: renderers and materials, textures, audio,
// animation (a state per clip name, time advancing with the frame), camera, colliders with raycasts
// against boxes, GUIText and GUITexture. Nothing is drawn or heard.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new shader, where Unity returns null for a shader it cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Texture : Object
	{
		public int width = 1, height = 1;
		public FilterMode filterMode;
		public TextureWrapMode wrapMode;
	}
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureWrapMode { Repeat, Clamp }
	public enum TextureFormat { Alpha8 = 1, ARGB4444, RGB24, RGBA32, ARGB32 }

	public class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(int w, int h) { width = w; height = h; }
		public Texture2D(int w, int h, TextureFormat f, bool mip) { width = w; height = h; }
		/// <summary>
		/// SetPixel and Apply do nothing, so pixels are never stored; in Unity, SetPixel keeps them
		/// and Apply uploads them.
		/// </summary>
		public void SetPixel(int x, int y, Color c) { }
		public void Apply() { }
	}

	public class Material : Object
	{
		[SerializeField] Texture mainTextureValue;
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public Color color = Color.white;
		public Shader shader;
		public Vector2 mainTextureOffset, mainTextureScale = Vector2.one;
		public Material() { name = "Default-Material"; }
		public Material(Shader s) { shader = s; name = s == null ? "" : s.name; }
		public Material(Material m) { name = m.name; shader = m.shader; color = m.color; mainTextureValue = m.mainTextureValue; }
		public Texture mainTexture { get { return mainTextureValue; } set { mainTextureValue = value; } }
		public void SetTexture(string prop, Texture t) { if (prop == "_MainTex") mainTextureValue = t; else textures[prop] = t; }
		public Texture GetTexture(string prop) { Texture t; return prop == "_MainTex" ? mainTextureValue : textures.TryGetValue(prop, out t) ? t : null; }
		/// <summary>
		/// Answers from a fixed set of names rather than from the shader's properties as Unity
		/// does: _MainTex, _Color, any texture set before, and _LightMap when the shader name
		/// contains Lightmap.
		/// </summary>
		public bool HasProperty(string prop) { return prop == "_MainTex" || prop == "_Color" || textures.ContainsKey(prop) || (shader != null && shader.name.Contains("Lightmap") && prop == "_LightMap"); }
		/// <summary>
		/// One colour serves every property name, so setting _TintColor also changes what
		/// GetColor("_Color") returns; Unity keeps a colour per property.
		/// </summary>
		public void SetColor(string prop, Color c) { color = c; }
		public Color GetColor(string prop) { return color; }
		public void SetFloat(string prop, float v) { }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public bool castShadows, receiveShadows;
		public Material[] sharedMaterials = new Material[] { new Material() };
		public Material sharedMaterial { get { return sharedMaterials.Length > 0 ? sharedMaterials[0] : null; } set { if (sharedMaterials.Length == 0) sharedMaterials = new Material[1]; sharedMaterials[0] = value; } }
		/// <summary>
		/// Returns the shared material itself; Unity's material getter gives this renderer its own
		/// copy, so changes made here reach every renderer that shares it.
		/// </summary>
		public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }
		public Material[] materials { get { return sharedMaterials; } set { sharedMaterials = value; } }
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { public bool updateWhenOffscreen; }

	public class Mesh : Object { public Vector3[] vertices = new Vector3[0]; }
	public class MeshFilter : Component { public Mesh mesh = new Mesh(); public Mesh sharedMesh; }
	public class Light : Behaviour { public Color color = Color.white; public float intensity = 1; }

	public class AudioClip : Object
	{
		public float length = 1;
		public bool isReadyToPlay { get { return true; } }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1, time;
		public bool loop, mute, playOnAwake = true, ignoreListenerVolume;
		bool playing;
		/// <summary>
		/// Time never advances and a clip never ends, so this stays true until Stop or Pause even
		/// without loop, while Unity stops a finished clip; Play(ulong) ignores its delay.
		/// </summary>
		public bool isPlaying { get { return playing && clip != null; } }
		public void Play() { playing = true; time = 0; }
		public void Play(ulong delay) { Play(); }
		public void Stop() { playing = false; }
		public void Pause() { playing = false; }
		public void PlayOneShot(AudioClip c) { }
		public void PlayOneShot(AudioClip c, float volumeScale) { }
		public static void PlayClipAtPoint(AudioClip c, Vector3 p) { }
		public static void PlayClipAtPoint(AudioClip c, Vector3 p, float v) { }
	}
	public class AudioListener : Behaviour { public static float volume = 1; public static bool pause; }

	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum AnimationBlendMode { Blend, Additive }

	public class AnimationClip : Object
	{
		public float length = 1;
		public WrapMode wrapMode;
	}

	public class AnimationState
	{
		public string name;
		public float time, speed = 1, weight, length = 1;
		public int layer;
		public bool enabled;
		public WrapMode wrapMode;
		public AnimationBlendMode blendMode;
		public AnimationClip clip;
		public float normalizedTime { get { return length > 0 ? time / length : 0; } set { time = value * length; } }
		public void AddMixingTransform(Transform t) { }
		public void AddMixingTransform(Transform t, bool recursive) { }
	}

	/// <summary>A state per clip name: clip lengths come from the field clips ("name:seconds,..."), else 1 s.</summary>
	public class Animation : Behaviour, IEnumerable
	{
		public string clips = "";
		public WrapMode wrapMode;
		public bool playAutomatically = true;
		public AnimationClip clip;
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		static readonly List<WeakReference<Animation>> all = new List<WeakReference<Animation>>();

		public Animation() { lock (all) all.Add(new WeakReference<Animation>(this)); }

		public AnimationState this[string name]
		{
			// An unknown name creates a state on the spot, with the length given in clips or 1 s;
			// Unity's indexer returns null for a clip the component does not have.
			get
			{
				AnimationState s;
				if (states.TryGetValue(name, out s)) return s;
				float len = 1;
				foreach (string part in (clips ?? "").Split(','))
				{
					string[] kv = part.Split(':');
					if (kv.Length == 2 && kv[0].Trim() == name) len = float.Parse(kv[1], CultureInfo.InvariantCulture);
				}
				s = new AnimationState { name = name, length = len, clip = new AnimationClip { name = name, length = len } };
				states[name] = s;
				return s;
			}
		}
		public IEnumerator GetEnumerator() { return states.Values.ToList().GetEnumerator(); }
		public bool isPlaying { get { return states.Values.Any(s => s.enabled); } }
		public bool IsPlaying(string name) { AnimationState s; return states.TryGetValue(name, out s) && s.enabled; }
		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(string name) { return Play(name, PlayMode.StopSameLayer); }
		public bool Play(string name, PlayMode mode)
		{
			AnimationState s = this[name];
			foreach (AnimationState o in states.Values) if (o != s && (mode == PlayMode.StopAll || o.layer == s.layer)) o.enabled = false;
			s.enabled = true; s.time = 0; s.weight = 1;
			return true;
		}
		/// <summary>
		/// Fades are ignored: CrossFade switches at once, as Play does, and the queued forms start
		/// their clip at once rather than after the current one as Unity does.
		/// </summary>
		public void CrossFade(string name) { Play(name); }
		public void CrossFade(string name, float fade) { Play(name); }
		public void CrossFade(string name, float fade, PlayMode mode) { Play(name, mode); }
		public AnimationState CrossFadeQueued(string name) { Play(name); return this[name]; }
		public AnimationState CrossFadeQueued(string name, float fade) { return CrossFadeQueued(name); }
		public AnimationState PlayQueued(string name) { return CrossFadeQueued(name); }
		public void Blend(string name) { this[name].enabled = true; }
		public void Blend(string name, float weight) { Blend(name); }
		public void Blend(string name, float weight, float fade) { Blend(name); }
		public void Stop() { foreach (AnimationState s in states.Values) { s.enabled = false; s.time = 0; } }
		public void Stop(string name) { AnimationState s = this[name]; s.enabled = false; s.time = 0; }
		public void Rewind(string name) { this[name].time = 0; }
		public void Sample() { }
		public void AddClip(AnimationClip c, string name) { this[name].length = c == null ? 1 : c.length; }
		/// <summary>
		/// Counts the states looked up so far, not the clips added, as Unity counts.
		/// </summary>
		public int GetClipCount() { return states.Count; }

		void Tick(float dt)
		{
			foreach (AnimationState s in states.Values)
			{
				if (!s.enabled) continue;
				s.time += dt * s.speed;
				bool loops = s.wrapMode == WrapMode.Loop || s.wrapMode == WrapMode.PingPong || (s.wrapMode == WrapMode.Default && (wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong));
				if (!loops && s.wrapMode != WrapMode.ClampForever && s.time >= s.length) { s.enabled = false; }
			}
		}

		internal static void TickAll(float dt)
		{
			lock (all)
			{
				all.RemoveAll(w => { Animation a; return !w.TryGetTarget(out a) || a.destroyed; });
				foreach (WeakReference<Animation> w in all.ToList())
				{
					Animation a;
					if (w.TryGetTarget(out a) && a.gameObject != null && a.gameObject.activeInHierarchy && a.enabled) a.Tick(dt);
				}
			}
		}
	}

	public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60, orthographicSize = 5, nearClipPlane = 0.3f, farClipPlane = 1000, depth, aspect = 1.5f;
		public bool orthographic;
		public int cullingMask = -1;
		public Color backgroundColor;
		public CameraClearFlags clearFlags;
		public Rect rect = new Rect(0, 0, 1, 1);
		public static Camera main { get { GameObject g = GameObject.FindWithTag("MainCamera"); return g == null ? null : g.GetComponent<Camera>(); } }
		public static Camera[] allCameras { get { return FindObjectsOfType<Camera>(); } }
		// A plain orthographic mapping centred on the camera: an orthographic camera shows orthographicSize world
		// units above and below its centre (Screen.height / (2 × size) pixels a unit), any other one world unit a pixel.
		float PixelsPerUnit { get { return orthographic ? Screen.height / (2f * orthographicSize) : 1f; } }
		public Vector3 ScreenToWorldPoint(Vector3 p) { float k = PixelsPerUnit; return transform.position + new Vector3((p.x - Screen.width / 2f) / k, (p.y - Screen.height / 2f) / k, p.z); }
		public Vector3 WorldToScreenPoint(Vector3 p) { Vector3 d = p - transform.position; float k = PixelsPerUnit; return new Vector3(d.x * k + Screen.width / 2f, d.y * k + Screen.height / 2f, d.z); }
		/// <summary>
		/// Divides by the whole screen and ignores rect; Unity measures viewport points against the
		/// camera's own pixel rectangle.
		/// </summary>
		public Vector3 ScreenToViewportPoint(Vector3 p) { return new Vector3(p.x / Screen.width, p.y / Screen.height, p.z); }
		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(p), transform.forward); }
	}

	public class Collision
	{
		public GameObject gameObject;
		public Collider collider;
		public Transform transform { get { return gameObject == null ? null : gameObject.transform; } }
		public Vector3 relativeVelocity;
	}

	public class PhysicMaterial : Object { }

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public PhysicMaterial material;
		public Rigidbody attachedRigidbody { get { return GetComponent<Rigidbody>(); } }
		/// <summary>
		/// Only BoxCollider overrides this, so sphere, capsule and mesh colliders are never hit by
		/// raycasts here, unlike in Unity.
		/// </summary>
		internal virtual bool Intersect(Ray ray, float maxDistance, out RaycastHit hit) { hit = new RaycastHit(); return false; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		public Vector3 center = Vector3.zero;

		internal override bool Intersect(Ray ray, float maxDistance, out RaycastHit hit)
		{
			hit = new RaycastHit();
			Transform t = transform;
			Vector3 s = t.lossyScale;
			Quaternion inv = Quaternion.Inverse(t.rotation);
			Vector3 o = inv * (ray.origin - t.position), d = inv * ray.direction;
			Vector3 half = new Vector3(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2, Math.Abs(size.z * s.z) / 2);
			Vector3 c = Vector3.Scale(center, s);
			float tmin = 0, tmax = maxDistance;
			int axis = -1;
			bool inside = true;
			for (int i = 0; i < 3; i++)
			{
				float lo = c[i] - half[i], hi = c[i] + half[i];
				if (o[i] < lo || o[i] > hi) inside = false;
				if (Math.Abs(d[i]) < 1e-9f) { if (o[i] < lo || o[i] > hi) return false; continue; }
				float t1 = (lo - o[i]) / d[i], t2 = (hi - o[i]) / d[i];
				if (t1 > t2) { float x = t1; t1 = t2; t2 = x; }
				if (t1 > tmin) { tmin = t1; axis = i; }
				if (t2 < tmax) tmax = t2;
				if (tmin > tmax) return false;
			}
			if (inside || axis < 0) return false;
			Vector3 n = Vector3.zero;
			n[axis] = d[axis] > 0 ? -1 : 1;
			hit.point = ray.origin + ray.direction * tmin;
			hit.normal = t.rotation * n;
			hit.distance = tmin;
			hit.collider = this;
			return true;
		}
	}
	public class SphereCollider : Collider { public float radius = 0.5f; public Vector3 center; }
	public class CapsuleCollider : Collider { public float radius = 0.5f, height = 2; public Vector3 center; }
	public class MeshCollider : Collider { public Mesh sharedMesh; public bool convex; }

	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Rigidbody : Component
	{
		public bool isKinematic, useGravity = true, detectCollisions = true;
		public Vector3 velocity, angularVelocity;
		public float mass = 1, drag, angularDrag;
		/// <summary>
		/// Forces do nothing and velocity never changes, since no physics step runs.
		/// </summary>
		public void AddForce(Vector3 f) { }
		public void AddForce(Vector3 f, ForceMode m) { }
		public void Sleep() { }
		public void WakeUp() { }
	}

	public struct Ray
	{
		public Vector3 origin;
		Vector3 dir;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; dir = direction.normalized; }
		public Vector3 direction { get { return dir; } set { dir = value.normalized; } }
		public Vector3 GetPoint(float d) { return origin + dir * d; }
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
	}

	/// <summary>Raycasts against the enabled box colliders that exist; no simulation.</summary>
	public static class Physics
	{
		public const int IgnoreRaycastLayer = 4;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (GameObject g in Engine.LiveObjects())
			{
				if (!g.activeInHierarchy || g.layer == 2 || (layerMask & (1 << g.layer)) == 0) continue;
				foreach (Collider c in g.GetComponents<Collider>())
				{
					RaycastHit h;
					if (c.enabled && c.Intersect(ray, distance, out h)) hits.Add(h);
				}
			}
			return hits.OrderBy(h => h.distance).ToArray();
		}
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance) { return RaycastAll(new Ray(origin, direction), distance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
		{
			RaycastHit[] hits = RaycastAll(ray, distance, layerMask);
			hit = hits.Length > 0 ? hits[0] : new RaycastHit();
			return hits.Length > 0;
		}
		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, float.PositiveInfinity, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance) { return Raycast(ray, out hit, distance, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance) { return Raycast(new Ray(origin, direction), out hit, distance, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask) { return Raycast(new Ray(origin, direction), out hit, distance, layerMask); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit) { return Raycast(new Ray(origin, direction), out hit, float.PositiveInfinity, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance) { RaycastHit h; return Raycast(origin, direction, out h, distance); }
		public static bool Raycast(Vector3 origin, Vector3 direction) { RaycastHit h; return Raycast(origin, direction, out h); }
		public static void IgnoreCollision(Collider a, Collider b) { }
		public static void IgnoreCollision(Collider a, Collider b, bool ignore) { }
	}

	public class GUIElement : Behaviour { }

	public class Font : Object { }

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class GUIText : GUIElement
	{
		public string text = "";
		public Material material = new Material();
		public Font font;
		public int fontSize;
		public Vector2 pixelOffset;
		public TextAnchor anchor;
	}

	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = Color.gray;
		public Rect pixelInset;
	}
}
