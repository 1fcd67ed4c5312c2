// Stand-in for the engine's built-in components and assets: Renderer, Material, Texture/Texture2D, Shader,
// Collider/BoxCollider, Rigidbody, Physics, Camera, Animation/AnimationState/AnimationClip.
// Nothing is drawn; animations have no curves (only state time, speed and wrapping advance); physics is a
// per-frame Euler step of velocity and gravity, and Physics.Raycast tests axis-aligned BoxColliders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width, height;
	}
	public class Texture2D : Texture
	{
		public Texture2D() : this(2, 2) { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; name = ""; }
	}
	public class Shader : Object
	{
		/// <summary>A shader handle carrying the name (no shaders are compiled).</summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}
	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Shader shader;
		public Material() { name = "Default-Diffuse"; }
		public Material(Shader shader) { this.shader = shader; name = ""; }
		public Material(Material source) { color = source.color; mainTexture = source.mainTexture; shader = source.shader; name = source.name + " (Instance)"; }
	}

	/// <summary>Nothing is drawn: enabled and the material are kept; isVisible is set by the host (default true).</summary>
	public class Renderer : Component
	{
		public bool enabled = true;
		public bool isVisible = true;
		Material shared = new Material();
		bool instanced;
		public Material sharedMaterial { get { return shared; } set { shared = value; instanced = false; } }
		/// <summary>As in the engine, the first read makes this renderer's own copy of the shared material.</summary>
		public Material material
		{
			get { if (!instanced) { shared = new Material(shared); instanced = true; } return shared; }
			set { shared = value; instanced = true; }
		}
		internal override void Cloned(Dictionary<Object, Object> map) { instanced = false; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}
	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true;
		public bool isKinematic;
		internal void Move(float dt)
		{
			if (isKinematic) return;
			if (useGravity) velocity += Physics.gravity * dt;
			transform.position += velocity * dt;
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		/// <summary>Nearest enabled BoxCollider of an active object hit by the ray: an axis-aligned box at
		/// transform.position + center * lossyScale, of size * lossyScale (rotation is ignored).</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = Mathf.Infinity)
		{
			hitInfo = default(RaycastHit);
			bool hit = false;
			float best = distance;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			foreach (GameObject go in Engine.objects.ToArray())
			{
				if (!go.active) continue;
				foreach (BoxCollider b in go.components.OfType<BoxCollider>().ToArray())
				{
					if (!b.enabled) continue;
					Vector3 s = go.transform.lossyScale;
					Vector3 c = go.transform.position + Vector3.Scale(s, b.center), e = Vector3.Scale(b.size, s);
					float[] cc = { c.x, c.y, c.z }, h = { Math.Abs(e.x) / 2, Math.Abs(e.y) / 2, Math.Abs(e.z) / 2 };
					float tmin = 0, tmax = best;
					for (int i = 0; i < 3 && tmin <= tmax; i++)
					{
						float lo = cc[i] - h[i], hi = cc[i] + h[i];
						if (Math.Abs(d[i]) < 1e-8f) { if (o[i] < lo || o[i] > hi) tmin = float.MaxValue; continue; }
						float t1 = (lo - o[i]) / d[i], t2 = (hi - o[i]) / d[i];
						tmin = Math.Max(tmin, Math.Min(t1, t2)); tmax = Math.Min(tmax, Math.Max(t1, t2));
					}
					if (tmin > tmax) continue;
					hit = true; best = tmin;
					hitInfo = new RaycastHit { collider = b, point = ray.GetPoint(tmin), distance = tmin };
				}
			}
			return hit;
		}
	}

	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5;

		/// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.objects.ToArray())
					if (go.active && go.tag == "MainCamera")
						foreach (Component c in go.components) if (c is Camera cam && cam.enabled) return cam;
				return null;
			}
		}
		public static Camera mainCamera { get { return main; } }

		/// <summary>Simple orthographic mapping: the screen centre is the camera position, Screen.height pixels
		/// span 2 * orthographicSize world units; the ray starts at the camera's z and runs along +z
		/// (camera rotation is ignored).</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			float k = 2 * orthographicSize / Screen.height;
			Vector3 p = transform.position;
			return new Ray(new Vector3(p.x + (position.x - Screen.width / 2f) * k, p.y + (position.y - Screen.height / 2f) * k, p.z), Vector3.forward);
		}
	}

	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationClip : Object
	{
		public float length = 1;
		public WrapMode wrapMode;
		public AnimationClip() { name = ""; }
	}

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float speed = 1, time, weight = 1;
		public bool enabled;
		public WrapMode wrapMode;
		public float length { get { return clip == null ? 0 : clip.length; } }
	}

	/// <summary>Clip states by name with time and speed; Play/Stop switch states. Animation events
	/// are the host's to send (Engine.SendMessage).</summary>
	public class Animation : Behaviour, IEnumerable
	{
		AnimationClip _clip;
		List<AnimationState> states = new List<AnimationState>();
		public WrapMode wrapMode;

		/// <summary>The default clip; setting it also adds its state.</summary>
		public AnimationClip clip { get { return _clip; } set { _clip = value; if (value != null) this[value.name].clip = value; } }
		/// <summary>The state of that name (created when it does not exist yet).</summary>
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s = states.Find(x => x.name == name);
				if (s == null) states.Add(s = new AnimationState { name = name, clip = _clip != null && _clip.name == name ? _clip : new AnimationClip { name = name } });
				return s;
			}
		}
		public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }

		public bool isPlaying { get { return states.Any(s => s.enabled); } }
		public bool Play() { return _clip != null && Play(_clip.name); }
		/// <summary>Plays the state (stopping the others); a state already playing goes on from its time.</summary>
		public bool Play(string animation)
		{
			AnimationState st = this[animation];
			foreach (AnimationState s in states) if (s != st) s.enabled = false;
			st.enabled = true;
			return true;
		}
		public void Stop() { foreach (AnimationState s in states) { s.enabled = false; s.time = 0; } }
		/// <summary>Applies the current state times; with no curves to evaluate nothing changes.</summary>
		public void Sample() { }

		internal void Advance(float dt)
		{
			foreach (AnimationState s in states.ToArray())
			{
				if (!s.enabled) continue;
				s.time += dt * s.speed;
				if (s.time < s.length) continue;
				WrapMode m = s.wrapMode != WrapMode.Default ? s.wrapMode : s.clip != null && s.clip.wrapMode != WrapMode.Default ? s.clip.wrapMode : wrapMode;
				if (m == WrapMode.Loop) s.time = s.length > 0 ? s.time % s.length : 0;
				else if (m == WrapMode.ClampForever) s.time = s.length;
				else { s.enabled = false; s.time = 0; }
			}
		}
		internal override void Cloned(Dictionary<Object, Object> map)
		{
			states = states.Select(s => new AnimationState { name = s.name, clip = s.clip, speed = s.speed, time = s.time, weight = s.weight, enabled = s.enabled, wrapMode = s.wrapMode }).ToList();
		}
	}
}
