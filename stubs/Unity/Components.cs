// Stand-in for UnityEngine assets and built-in components: Sprite, Texture, Material, AudioClip, Camera, Canvas, CanvasGroup, Renderer, Animator, AudioSource, ParticleSystem, 2D physics, Resources, AssetBundle.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Audio;

namespace UnityEngine
{
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureWrapMode { Repeat, Clamp, Mirror, MirrorOnce }

	public class Texture : Object
	{
		internal int m_Width = 64, m_Height = 64;
		public virtual int width { get => m_Width; set => m_Width = value; }
		public virtual int height { get => m_Height; set => m_Height = value; }
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
		public TextureWrapMode wrapMode { get; set; }
	}
	public sealed class Texture2D : Texture
	{
		public Texture2D(int width, int height) { m_Width = width; m_Height = height; }
		/// <summary>
		/// A new texture is made on each read, whereas Unity returns one shared built-in white
		/// texture.
		/// </summary>
		public static Texture2D whiteTexture => new Texture2D(4, 4);
		/// <summary>
		/// This stub returns true for any non-null data and leaves the size and pixels as they
		/// were, unlike Unity, which decodes PNG or JPG data, resizes the texture to the image and
		/// returns false when decoding fails.
		/// </summary>
		public bool LoadImage(byte[] data) => data != null;
		public void Apply() { }
		/// <summary>
		/// GetPixel always gives white, and SetPixel, Apply and EncodeToPNG keep nothing
		/// (EncodeToPNG gives an empty array), unlike Unity, which stores, uploads and encodes the
		/// pixels.
		/// </summary>
		public Color GetPixel(int x, int y) => Color.white;
		public void SetPixel(int x, int y, Color color) { }
		public byte[] EncodeToPNG() => new byte[0];
	}
	public sealed class Sprite : Object
	{
		internal Sprite() { }
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; } = new Rect(0, 0, 64, 64);
		public Vector2 pivot { get; private set; } = new Vector2(32, 32);
		public float pixelsPerUnit { get; private set; } = 100f;
		public Bounds bounds => new Bounds(new Vector3((rect.width / 2 - pivot.x) / pixelsPerUnit, (rect.height / 2 - pivot.y) / pixelsPerUnit, 0), new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0.2f));
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => Create(texture, rect, pivot, 100f);
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
			=> new Sprite { texture = texture, rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height), pixelsPerUnit = pixelsPerUnit, name = texture != null ? texture.name : "" };
	}
	public class Material : Object
	{
		readonly Dictionary<string, object> m_Props = new Dictionary<string, object>();
		public Material(Material source) { if (source != null) { name = source.name; foreach (var kv in source.m_Props) m_Props[kv.Key] = kv.Value; } }
		internal Material() { }
		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
		public int renderQueue { get; set; } = 3000;
		/// <summary>
		/// True only for names set through this stub's setters, whereas Unity also answers true for
		/// any property the material's shader declares.
		/// </summary>
		public bool HasProperty(string name) => m_Props.ContainsKey(name);
		public void SetFloat(string name, float value) => m_Props[name] = value;
		public float GetFloat(string name) => m_Props.TryGetValue(name, out var v) && v is float f ? f : 0f;
		public void SetInt(string name, int value) => m_Props[name] = (float)value;
		public int GetInt(string name) => (int)GetFloat(name);
		public void SetColor(string name, Color value) => m_Props[name] = value;
		public Color GetColor(string name) => m_Props.TryGetValue(name, out var v) && v is Color c ? c : Color.white;
		public void SetVector(string name, Vector4 value) => m_Props[name] = value;
		public Vector4 GetVector(string name) => m_Props.TryGetValue(name, out var v) && v is Vector4 c ? c : Vector4.zero;
		public void SetTexture(string name, Texture value) => m_Props[name] = value;
		public Texture GetTexture(string name) => m_Props.TryGetValue(name, out var v) ? v as Texture : null;
		public void EnableKeyword(string keyword) { }
		public void DisableKeyword(string keyword) { }
	}
	public sealed class AudioClip : Object
	{
		public float length { get; internal set; } = 1f;
		public int samples => (int)(length * frequency);
		/// <summary>
		/// Frequency and channels are fixed here; Unity reports them from the loaded audio data.
		/// </summary>
		public int frequency => 44100;
		public int channels => 2;
	}
	public class TextAsset : Object
	{
		public TextAsset() { }
		public TextAsset(string text) { this.text = text; }
		public string text { get; internal set; } = "";
		public byte[] bytes => System.Text.Encoding.UTF8.GetBytes(text);
		public override string ToString() => text;
	}

	public sealed class Camera : Behaviour
	{
		/// <summary>
		/// When no enabled camera is tagged MainCamera, this stub falls back to the first enabled
		/// active camera, whereas Unity returns null.
		/// </summary>
		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (var go in GameObject.s_All)
				{
					if (go.m_Destroyed || !go.activeInHierarchy) continue;
					var c = go.GetComponent<Camera>();
					if (c == null || !c.enabled) continue;
					if (go.CompareTag("MainCamera")) return c;
					if (first == null) first = c;
				}
				return first;
			}
		}
		/// <summary>
		/// Unity gives the camera that is rendering right now (null outside rendering); this stub
		/// always gives main.
		/// </summary>
		public static Camera current => main;
		public static Camera[] allCameras => Object.FindObjectsOfType<Camera>();
		public bool orthographic { get; set; } = true;
		public float orthographicSize { get; set; } = 5f;
		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public float depth { get; set; }
		public float aspect => (float)pixelWidth / pixelHeight;
		public Color backgroundColor { get; set; } = Color.black;
		public int cullingMask { get; set; } = -1;
		/// <summary>
		/// The viewport rect is ignored here, so the size is always the full screen, whereas Unity
		/// scales it by rect.
		/// </summary>
		public int pixelWidth => Screen.width;
		public int pixelHeight => Screen.height;
		public Rect pixelRect => new Rect(0, 0, pixelWidth, pixelHeight);
		public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
		float UnitsPerPixel => 2f * orthographicSize / pixelHeight;
		/// <summary>
		/// Always an orthographic mapping that ignores rotation, the orthographic flag and rect,
		/// unlike Unity, which also handles perspective and rotated cameras.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			var p = transform.position; float u = UnitsPerPixel;
			return new Vector3(p.x + (position.x - pixelWidth / 2f) * u, p.y + (position.y - pixelHeight / 2f) * u, p.z + position.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			var p = transform.position; float u = UnitsPerPixel;
			return new Vector3((position.x - p.x) / u + pixelWidth / 2f, (position.y - p.y) / u + pixelHeight / 2f, position.z - p.z);
		}
		public Vector3 ScreenToViewportPoint(Vector3 position) => new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z);
		public Vector3 ViewportToScreenPoint(Vector3 position) => new Vector3(position.x * pixelWidth, position.y * pixelHeight, position.z);
		public Vector3 ViewportToWorldPoint(Vector3 position) => ScreenToWorldPoint(ViewportToScreenPoint(position));
		public Vector3 WorldToViewportPoint(Vector3 position) => ScreenToViewportPoint(WorldToScreenPoint(position));
	}

	public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
	public sealed class Canvas : Behaviour
	{
		public RenderMode renderMode { get; set; }
		public int sortingOrder { get; set; }
		public string sortingLayerName { get; set; } = "Default";
		public int sortingLayerID { get; set; }
		public bool overrideSorting { get; set; }
		public Camera worldCamera { get; set; }
		public float planeDistance { get; set; } = 100f;
		public float scaleFactor { get; set; } = 1f;
		public bool pixelPerfect { get; set; }
		public bool isRootCanvas => transform.parent == null || transform.parent.GetComponentInParent<Canvas>() == null;
		public Canvas rootCanvas { get { Canvas r = this; for (var t = transform.parent; t != null; t = t.parent) { var c = t.GetComponent<Canvas>(); if (c != null) r = c; } return r; } }
		public static void ForceUpdateCanvases() { }
	}
	public sealed class CanvasGroup : Behaviour
	{
		public float alpha { get; set; } = 1f;
		public bool interactable { get; set; } = true;
		public bool blocksRaycasts { get; set; } = true;
		public bool ignoreParentGroups { get; set; }
	}
	public sealed class Light : Behaviour
	{
		public Color color { get; set; } = Color.white;
		public float intensity { get; set; } = 1f;
	}

	public class Renderer : Component
	{
		Material m_Material;
		public bool enabled { get; set; } = true;
		/// <summary>
		/// Unity reports whether any camera sees the renderer; this stub only checks enabled and
		/// active.
		/// </summary>
		public bool isVisible => enabled && gameObject.activeInHierarchy;
		public int sortingOrder { get; set; }
		public string sortingLayerName { get; set; } = "Default";
		public int sortingLayerID { get; set; }
		/// <summary>
		/// material and sharedMaterial give the same object here, while Unity's material getter
		/// makes a per-renderer copy on first use.
		/// </summary>
		public Material material { get => m_Material ??= new Material { name = "Default-Material" }; set => m_Material = value; }
		public Material sharedMaterial { get => material; set => m_Material = value; }
		public Material[] materials { get => new[] { material }; set => m_Material = value?.FirstOrDefault(); }
		public Material[] sharedMaterials { get => materials; set => materials = value; }
		public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
	}
	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
		public bool flipX { get; set; }
		public bool flipY { get; set; }
		public Vector2 size { get; set; } = Vector2.one;
		/// <summary>
		/// Rotation is ignored, so the box is not widened for a rotated sprite as Unity's world
		/// bounds are.
		/// </summary>
		public override Bounds bounds { get { if (sprite == null) return base.bounds; var b = sprite.bounds; var s = transform.lossyScale; return new Bounds(transform.position + Vector3.Scale(b.center, s), Vector3.Scale(b.size, s)); } }
	}

	public struct AnimatorStateInfo
	{
		internal int m_Name; internal float m_NormalizedTime, m_Length;
		public bool IsName(string name) => Animator.StringToHash(name) == m_Name;
		public float normalizedTime => m_NormalizedTime;
		public float length => m_Length;
		public int shortNameHash => m_Name;
		public int fullPathHash => m_Name;
		public bool loop => false;
	}
	public class RuntimeAnimatorController : Object { }
	// What the controller's clips and state behaviours do, given as data: when `when` happens — a parameter set to a value
	// ("cover_scene=false"), a trigger ("close"), a state played ("state:Idle"), or "" = the animator starts (object activated) —
	// then after `after` seconds of game time the animation event `send` goes to the object's scripts (SendMessage)
	// and the StateMachineBehaviour type named `exit` gets OnStateExit.
	[Serializable]
	public class AnimatorEventRule { public string when = ""; public float after; public string send; public string exit; }
	public sealed class Animator : Behaviour
	{
		readonly Dictionary<int, object> m_Params = new Dictionary<int, object>();
		int m_State;
		[SerializeField] internal List<AnimatorEventRule> events = new List<AnimatorEventRule>();
		internal void Started() => Fire(r => string.IsNullOrEmpty(r.when));
		/// <summary>
		/// Unity runs the controller's clips; this stub matches event rules instead, e.g.
		/// SetBool("cover_scene", false) passes value "false", which fits rule "cover_scene=false"
		/// ignoring case, SetTrigger("close") passes null and fits "close", and Play("Idle") fits
		/// "state:Idle".
		/// </summary>
		void Fire(int id, string value) => Fire(r =>
		{
			if (string.IsNullOrEmpty(r.when)) return false;
			bool state = r.when.StartsWith("state:");
			int eq = r.when.IndexOf('=');
			var name = state ? r.when.Substring(6) : eq < 0 ? r.when : r.when.Substring(0, eq);
			return StringToHash(name.Trim()) == id && (state ? value == "state" : eq < 0 ? value == null : string.Equals(r.when.Substring(eq + 1).Trim(), value, StringComparison.OrdinalIgnoreCase));
		});
		/// <summary>
		/// Each matching rule's delay is divided by speed (at least 0.001): after 1 at speed 2
		/// waits 0.5 seconds, and speed 0 waits 1000 times longer instead of never advancing as in
		/// Unity.
		/// </summary>
		void Fire(Func<AnimatorEventRule, bool> match)
		{
			foreach (var r in events.ToArray())
				if (r != null && match(r))
					StandIn.Player.AfterGame(r.after / Math.Max(speed, 1e-3f), () =>
					{
						if (this == null || !isActiveAndEnabled) return;
						if (!string.IsNullOrEmpty(r.send)) gameObject.SendMessage(r.send, null, SendMessageOptions.DontRequireReceiver);
						var t = string.IsNullOrEmpty(r.exit) ? null : StandIn.Player.FindType(r.exit);
						if (t != null && this != null) ((StateMachineBehaviour)ScriptableObject.CreateInstance(t)).OnStateExit(this, GetCurrentAnimatorStateInfo(0), 0);
					});
		}
		public float speed { get; set; } = 1f;
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
		public bool applyRootMotion { get; set; }
		public static int StringToHash(string name) { unchecked { int h = (int)2166136261; foreach (var c in name ?? "") h = (h ^ c) * 16777619; return h; } }
		public void SetBool(string name, bool value) => SetBool(StringToHash(name), value);
		public void SetBool(int id, bool value) { m_Params[id] = value; Fire(id, value ? "true" : "false"); }
		public bool GetBool(string name) => GetBool(StringToHash(name));
		public bool GetBool(int id) => m_Params.TryGetValue(id, out var v) && v is bool b && b;
		public void SetFloat(string name, float value) => m_Params[StringToHash(name)] = value;
		public void SetFloat(int id, float value) => m_Params[id] = value;
		public float GetFloat(string name) => m_Params.TryGetValue(StringToHash(name), out var v) && v is float f ? f : 0f;
		public void SetInteger(string name, int value) => SetInteger(StringToHash(name), value);
		public void SetInteger(int id, int value) { m_Params[id] = value; Fire(id, value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
		public int GetInteger(string name) => m_Params.TryGetValue(StringToHash(name), out var v) && v is int i ? i : 0;
		public void SetTrigger(string name) => SetTrigger(StringToHash(name));
		public void SetTrigger(int id) { m_Params[id] = true; Fire(id, null); }
		public void ResetTrigger(string name) => ResetTrigger(StringToHash(name));
		public void ResetTrigger(int id) => m_Params.Remove(id);
		public bool IsInTransition(int layerIndex) => false;
		public void Play(string stateName, int layer = -1, float normalizedTime = 0f) => Play(StringToHash(stateName), layer, normalizedTime);
		public void Play(int stateNameHash, int layer = -1, float normalizedTime = 0f) { m_State = stateNameHash; Fire(stateNameHash, "state"); }
		public void CrossFade(string stateName, float normalizedTransitionDuration) => Play(stateName);
		/// <summary>
		/// normalizedTime and length are always 1 and fullPathHash equals shortNameHash, whereas
		/// Unity tracks the playing state and hashes the layer-qualified path.
		/// </summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { m_Name = m_State, m_NormalizedTime = 1f, m_Length = 1f };
		public void Rebind() { m_Params.Clear(); }
		public void Update(float deltaTime) { }
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public bool mute { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public float time { get; set; }
		public bool playOnAwake { get; set; } = true;
		public bool bypassEffects { get; set; }
		public bool bypassListenerEffects { get; set; }
		public bool bypassReverbZones { get; set; }
		public float spatialBlend { get; set; }
		public int priority { get; set; } = 128;
		public AudioMixerGroup outputAudioMixerGroup { get; set; }
		public bool isPlaying { get; private set; }
		/// <summary>
		/// time never advances and isPlaying stays true until Stop or Pause, whereas Unity clears
		/// it when a non-looping clip ends.
		/// </summary>
		public void Play() { isPlaying = true; time = 0; }
		/// <summary>
		/// The delay is ignored and playback starts at once, unlike Unity.
		/// </summary>
		public void PlayDelayed(float delay) => Play();
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
		public void Stop() { isPlaying = false; time = 0; }
		public void Pause() => isPlaying = false;
		public void UnPause() { if (clip != null) isPlaying = true; }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
	}

	public enum ParticleSystemStopBehavior { StopEmittingAndClear, StopEmitting }
	public sealed class ParticleSystem : Component
	{
		internal float m_Duration = 5f;
		internal bool m_Loop = true, m_PlayOnAwake = true;
		internal MinMaxGradient m_StartColor = new MinMaxGradient(Color.white), m_ColorOverLifetime = new MinMaxGradient(Color.white);
		internal bool m_ColorOverLifetimeEnabled;
		internal float m_SimulationSpeed = 1f;
		int m_ParticleCount;
		public bool isPlaying { get; private set; }
		public bool isPaused { get; private set; }
		public bool isStopped => !isPlaying && !isPaused;
		public bool isEmitting => isPlaying;
		public int particleCount => m_ParticleCount;
		public float time { get; set; }
		public MainModule main => new MainModule(this);
		public ColorOverLifetimeModule colorOverLifetime => new ColorOverLifetimeModule(this);
		public EmissionModule emission => new EmissionModule(this);
		IEnumerable<ParticleSystem> Tree(bool withChildren) => withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
		public void Play() => Play(true);
		public void Play(bool withChildren) { foreach (var p in Tree(withChildren)) { p.isPlaying = true; p.isPaused = false; } }
		public void Stop() => Stop(true);
		public void Stop(bool withChildren) => Stop(withChildren, ParticleSystemStopBehavior.StopEmitting);
		public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior) { foreach (var p in Tree(withChildren)) { p.isPlaying = false; p.isPaused = false; if (stopBehavior == ParticleSystemStopBehavior.StopEmittingAndClear) p.m_ParticleCount = 0; } }
		public void Pause() => Pause(true);
		public void Pause(bool withChildren) { foreach (var p in Tree(withChildren)) if (p.isPlaying) { p.isPlaying = false; p.isPaused = true; } }
		public void Clear() => Clear(true);
		public void Clear(bool withChildren) { foreach (var p in Tree(withChildren)) p.m_ParticleCount = 0; }
		public void Simulate(float t) { }
		public void Emit(int count) => m_ParticleCount += count;
		/// <summary>
		/// Unity keeps a system alive while particles remain and checks children when asked; this
		/// stub only reports isPlaying.
		/// </summary>
		public bool IsAlive() => isPlaying;
		public bool IsAlive(bool withChildren) => isPlaying;

		public struct MainModule
		{
			readonly ParticleSystem m_PS;
			internal MainModule(ParticleSystem ps) { m_PS = ps; }
			public float duration { get => m_PS.m_Duration; set => m_PS.m_Duration = value; }
			public bool loop { get => m_PS.m_Loop; set => m_PS.m_Loop = value; }
			public bool playOnAwake { get => m_PS.m_PlayOnAwake; set => m_PS.m_PlayOnAwake = value; }
			public MinMaxGradient startColor { get => m_PS.m_StartColor; set => m_PS.m_StartColor = value; }
			public float simulationSpeed { get => m_PS.m_SimulationSpeed; set => m_PS.m_SimulationSpeed = value; }
		}
		public struct ColorOverLifetimeModule
		{
			readonly ParticleSystem m_PS;
			internal ColorOverLifetimeModule(ParticleSystem ps) { m_PS = ps; }
			public bool enabled { get => m_PS.m_ColorOverLifetimeEnabled; set => m_PS.m_ColorOverLifetimeEnabled = value; }
			public MinMaxGradient color { get => m_PS.m_ColorOverLifetime; set => m_PS.m_ColorOverLifetime = value; }
		}
		public struct EmissionModule
		{
			readonly ParticleSystem m_PS;
			internal EmissionModule(ParticleSystem ps) { m_PS = ps; }
			/// <summary>
			/// The flag lives in this struct copy, and every read of emission makes a new one, so
			/// setting it is lost, unlike Unity, where the module writes through to the system.
			/// </summary>
			public bool enabled { get; set; }
		}
		public enum ParticleSystemGradientMode { Color, Gradient, TwoColors, TwoGradients, RandomColor }
		[Serializable]
		public struct MinMaxGradient
		{
			public ParticleSystemGradientMode mode;
			public Color color, colorMin, colorMax;
			public Gradient gradient, gradientMin, gradientMax;
			public MinMaxGradient(Color color) : this() { mode = ParticleSystemGradientMode.Color; this.color = colorMax = color; }
			public MinMaxGradient(Gradient gradient) : this() { mode = ParticleSystemGradientMode.Gradient; this.gradient = gradientMax = gradient; }
			public MinMaxGradient(Color min, Color max) : this() { mode = ParticleSystemGradientMode.TwoColors; colorMin = min; colorMax = max; }
			public Color Evaluate(float time) => mode == ParticleSystemGradientMode.Gradient && gradient != null ? gradient.Evaluate(time) : color;
			public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient(color);
			public static implicit operator MinMaxGradient(Gradient gradient) => new MinMaxGradient(gradient);
		}
	}
	public sealed class ParticleSystemRenderer : Renderer { }

	public struct ColliderDistance2D
	{
		public Vector2 pointA { get; set; }
		public Vector2 pointB { get; set; }
		public Vector2 normal => distance == 0 ? Vector2.zero : (pointB - pointA).normalized;
		public float distance { get; set; }
		public bool isOverlapped => distance < 0;
		public bool isValid { get; set; }
	}
	public class Collider2D : Behaviour
	{
		public Vector2 offset { get; set; }
		public bool isTrigger { get; set; }
		public bool usedByEffector { get; set; }
		internal Vector2 Center { get { var s = transform.lossyScale; return (Vector2)transform.position + new Vector2(offset.x * s.x, offset.y * s.y); } }
		public virtual Bounds bounds => new Bounds(Center, Vector3.zero);
		// closest point of this collider to p (p itself when inside)
		internal virtual Vector2 Closest(Vector2 p) { var b = bounds; return b.ClosestPoint(new Vector3(p.x, p.y, b.center.z)); }
		public Vector2 ClosestPoint(Vector2 position) => Closest(position);
		public bool OverlapPoint(Vector2 point) => enabled && (Closest(point) - point).sqrMagnitude < 1e-10f;
		public ColliderDistance2D Distance(Collider2D collider) => Physics2D.Distance(this, collider);
		public bool IsTouching(Collider2D collider) => Physics2D.Distance(this, collider).distance <= 0;
	}
	public sealed class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = Vector2.one;
		/// <summary>
		/// The box ignores the transform's rotation, unlike Unity's BoxCollider2D, which rotates
		/// with it.
		/// </summary>
		public override Bounds bounds { get { var s = transform.lossyScale; return new Bounds(Center, new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), 0)); } }
	}
	public sealed class CircleCollider2D : Collider2D
	{
		public float radius { get; set; } = 0.5f;
		internal float WorldRadius { get { var s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y)); } }
		public override Bounds bounds => new Bounds(Center, new Vector3(WorldRadius * 2, WorldRadius * 2, 0));
		internal override Vector2 Closest(Vector2 p) { var d = p - Center; float r = WorldRadius; return d.sqrMagnitude <= r * r ? p : Center + d.normalized * r; }
	}
	public static class Physics2D
	{
		public const int DefaultRaycastLayers = -5;
		public const int AllLayers = -1;
		static IEnumerable<Collider2D> All(int layerMask) => Object.FindObjectsOfType<Collider2D>().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0);
		public static ColliderDistance2D Distance(Collider2D colliderA, Collider2D colliderB)
		{
			if (colliderA == null || colliderB == null) return default;
			var pa = colliderA.Closest(colliderB.Center);
			var pb = colliderB.Closest(pa);
			pa = colliderA.Closest(pb);
			float d = (pb - pa).magnitude;
			// On overlap the distance is only an estimate from bounds, e.g. two unit boxes with
			// one centre give -(1.414 - 0) * 0.5 ≈ -0.707, where Unity reports the real
			// penetration of -1.
			if (d < 1e-6f) d = -Mathf.Max(0, ((Vector2)colliderA.bounds.extents + (Vector2)colliderB.bounds.extents).magnitude - (colliderA.Center - colliderB.Center).magnitude) * 0.5f;
			return new ColliderDistance2D { pointA = pa, pointB = pb, distance = d, isValid = true };
		}
		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius) => OverlapCircleAll(point, radius, DefaultRaycastLayers);
		/// <summary>
		/// Disabled colliders are not skipped here, whereas Unity's overlap queries ignore them.
		/// </summary>
		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask) => All(layerMask).Where(c => (c.Closest(point) - point).sqrMagnitude <= radius * radius).ToArray();
		public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask = DefaultRaycastLayers) => OverlapCircleAll(point, radius, layerMask).FirstOrDefault();
		public static Collider2D OverlapPoint(Vector2 point, int layerMask = DefaultRaycastLayers) => All(layerMask).FirstOrDefault(c => c.OverlapPoint(point));
		public static Collider2D[] OverlapPointAll(Vector2 point, int layerMask = DefaultRaycastLayers) => All(layerMask).Where(c => c.OverlapPoint(point)).ToArray();
	}

	public static class RectTransformUtility
	{
		static Vector3 ScreenToWorld(Vector2 screenPoint, Camera cam) => cam == null ? new Vector3(screenPoint.x, screenPoint.y, 0) : cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, 0));
		public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
		{
			worldPoint = ScreenToWorld(screenPoint, cam);
			if (rect != null) worldPoint.z = rect.position.z;
			return rect != null;
		}
		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			localPoint = Vector2.zero;
			if (rect == null) return false;
			localPoint = rect.InverseTransformPoint(ScreenToWorld(screenPoint, cam));
			return true;
		}
		public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam = null)
			=> ScreenPointToLocalPointInRectangle(rect, screenPoint, cam, out var lp) && rect.rect.Contains(lp);
		public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) => cam == null ? (Vector2)worldPoint : (Vector2)cam.WorldToScreenPoint(worldPoint);
	}

	// Asset loading: Loader (Resources path -> asset) and BundleLoader (file path -> assets, null when missing) read the JSON data form (Loader.cs).
	public static class Resources
	{
		internal static Func<string, Type, Object> Loader = JsonLoader.LoadResource;
		public static T Load<T>(string path) where T : Object => Loader(path, typeof(T)) as T;
		public static Object Load(string path) => Loader(path, typeof(Object));
		public static Object Load(string path, Type systemTypeInstance) => Loader(path, systemTypeInstance);
		public static ResourceRequest LoadAsync<T>(string path) where T : Object => new ResourceRequest(Load<T>(path));
		/// <summary>
		/// Always empty here; Unity loads every matching asset under the path.
		/// </summary>
		public static T[] LoadAll<T>(string path) where T : Object => new T[0];
		public static AsyncOperation UnloadUnusedAssets() { var op = new AsyncOperation(); op.Complete(); return op; }
		public static void UnloadAsset(Object assetToUnload) { }
	}
	/// <summary>
	/// Completed in its constructor, before it is returned, whereas Unity's requests finish on a
	/// later frame.
	/// </summary>
	public class ResourceRequest : AsyncOperation { internal ResourceRequest(Object a) { asset = a; Complete(); } public Object asset { get; } }

	public class AssetBundle : Object
	{
		internal static Func<string, Object[]> BundleLoader = JsonLoader.LoadBundle;
		internal static readonly List<AssetBundle> s_Loaded = new List<AssetBundle>();
		internal Object[] m_Assets = new Object[0];
		public static AssetBundle LoadFromFile(string path)
		{
			// The same path can be loaded again as a second bundle here, whereas Unity refuses a
			// bundle that is already loaded and returns null.
			var assets = BundleLoader(path);
			if (assets == null) return null;
			var b = new AssetBundle { name = System.IO.Path.GetFileName(path), m_Assets = assets };
			s_Loaded.Add(b);
			return b;
		}
		public static AssetBundleCreateRequest LoadFromFileAsync(string path) => new AssetBundleCreateRequest(LoadFromFile(path));
		public Object[] LoadAllAssets() => m_Assets.ToArray();
		public T[] LoadAllAssets<T>() where T : Object => m_Assets.OfType<T>().ToArray();
		public AssetBundleRequest LoadAllAssetsAsync() => new AssetBundleRequest(LoadAllAssets());
		public T LoadAsset<T>(string name) where T : Object => m_Assets.OfType<T>().FirstOrDefault(a => a.name == name);
		public Object LoadAsset(string name) => m_Assets.FirstOrDefault(a => a.name == name);
		public AssetBundleRequest LoadAssetAsync<T>(string name) where T : Object => new AssetBundleRequest(new Object[] { LoadAsset<T>(name) });
		public string[] GetAllAssetNames() => m_Assets.Select(a => a.name).ToArray();
		/// <summary>
		/// The flag is ignored, whereas Unity with true also destroys the objects already loaded
		/// from the bundle.
		/// </summary>
		public void Unload(bool unloadAllLoadedObjects) { s_Loaded.Remove(this); m_Destroyed = true; }
		public static void UnloadAllAssetBundles(bool unloadAllObjects) { foreach (var b in s_Loaded.ToArray()) b.Unload(unloadAllObjects); }
		public static IEnumerable<AssetBundle> GetAllLoadedAssetBundles() => s_Loaded.ToArray();
	}
	public class AssetBundleCreateRequest : AsyncOperation { internal AssetBundleCreateRequest(AssetBundle b) { assetBundle = b; Complete(); } public AssetBundle assetBundle { get; } }
	public class AssetBundleRequest : ResourceRequest
	{
		internal AssetBundleRequest(Object[] all) : base(all.FirstOrDefault()) { allAssets = all; }
		public Object[] allAssets { get; }
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
		readonly Dictionary<string, float> m_Values = new Dictionary<string, float>();
		/// <summary>
		/// Any name is accepted and true returned (a log line is printed when the value changes),
		/// whereas Unity returns false for a parameter that is not exposed.
		/// </summary>
		public bool SetFloat(string name, float value) { if (!m_Values.TryGetValue(name, out var old) || old != value) Debug.Log("[AudioMixer] " + name + " = " + value); m_Values[name] = value; return true; }
		public bool GetFloat(string name, out float value) => m_Values.TryGetValue(name, out value);
		public bool ClearFloat(string name) => m_Values.Remove(name);
	}
	public class AudioMixerGroup : Object
	{
		public AudioMixer audioMixer { get; internal set; } = new AudioMixer();
	}
}

namespace UnityEngine.U2D
{
	public class SpriteAtlas : Object
	{
		internal Sprite[] m_Sprites = new Sprite[0];
		public string tag { get; internal set; } = "";
		public int spriteCount => m_Sprites.Length;
		public bool isVariant => false;
		/// <summary>
		/// The atlas's own sprite instance is returned, whereas Unity's GetSprite returns a clone.
		/// </summary>
		public Sprite GetSprite(string name) => m_Sprites.FirstOrDefault(s => s.name == name);
		public int GetSprites(Sprite[] sprites) { int n = Math.Min(sprites.Length, m_Sprites.Length); Array.Copy(m_Sprites, sprites, n); return n; }
		public bool CanBindTo(Sprite sprite) => m_Sprites.Contains(sprite);
	}
	public static class SpriteAtlasManager
	{
		public static event Action<string, Action<SpriteAtlas>> atlasRequested;
		public static event Action<SpriteAtlas> atlasRegistered;
		internal static bool Request(string tag, Action<SpriteAtlas> callback) { var h = atlasRequested; if (h == null) return false; h(tag, a => { callback?.Invoke(a); atlasRegistered?.Invoke(a); }); return true; }
	}
}
