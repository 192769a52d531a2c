// A plain stand-in for the Unity engine: 2D only, no rendering; the host does the engine's part.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static readonly Vector3 zero = default, forward = new(0, 0, 1), back = new(0, 0, -1);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float f) => new(a.x * f, a.y * f, a.z * f);
		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
		public static Vector3 MoveTowards(Vector3 a, Vector3 b, float d) {
			var m = (b - a).magnitude;
			return m <= d ? b : a + (b - a) * (d / m);
		}
		public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static readonly Vector2 up = new(0, 1);
		public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
		public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
		public Vector2 normalized { get { var m = ((Vector3)this).magnitude; return m > 1e-5f ? new(x / m, y / m) : default; } }
		public static float Angle(Vector2 a, Vector2 b) {
			var d = MathF.Sqrt((a.x * a.x + a.y * a.y) * (b.x * b.x + b.y * b.y));
			return d < 1e-15f ? 0 : MathF.Acos(Math.Clamp((a.x * b.x + a.y * b.y) / d, -1, 1)) * 180 / MathF.PI;
		}
	}

	public struct Quaternion {
		internal float z;
		public static readonly Quaternion identity = default;
		/// <summary>
		/// Keeps only the angle about z that turns the y axis toward upwards and ignores forward;
		/// Unity builds a full rotation from both.
		/// </summary>
		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards) => new() { z = MathF.Atan2(-upwards.x, upwards.y) * 180 / MathF.PI };
	}

	public static class Mathf {
		public const float PI = MathF.PI;
		public static float Sin(float f) => MathF.Sin(f);
		public static float Cos(float f) => MathF.Cos(f);
		public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
	}

	public struct Rect {
		public Rect(float x, float y, float width, float height) { }
	}

	public struct Ray {
		public Vector3 origin, direction;
	}

	public struct RaycastHit {
		public Vector3 point;
	}

	public struct RaycastHit2D {
		public Collider2D collider;
	}

	public class RequireComponent : Attribute {
		public RequireComponent(Type type) { }
	}

	public enum KeyCode { Space }

	public class Object {
		internal bool gone;
		public static implicit operator bool(Object o) => o != null && !o.gone;

		public static Object Instantiate(Object original) => Copy((GameObject)original, null);

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var g = Copy((GameObject)original, null);
			g.transform.position = position;
			g.transform.rotation = rotation;
			return g;
		}

		static GameObject Copy(GameObject o, Transform parent) {
			// A copy made without a parent is always active here, while Unity's Instantiate keeps
			// the original's active state; components are member-wise clones, so reference fields
			// still point at the original's objects, where Unity remaps references inside the
			// copied hierarchy.
			var g = new GameObject { tag = o.tag, activeSelf = parent == null || o.activeSelf };
			g.transform.localPosition = o.transform.localPosition;
			g.transform.angle = o.transform.angle;
			if (parent != null) {
				g.transform.p = parent;
				parent.children.Add(g.transform);
			}
			foreach (var c in o.components) {
				var k = (Component)c.MemberwiseClone();
				k.gameObject = g;
				g.components.Add(k);
			}
			foreach (var t in o.transform.children) Copy(t.gameObject, g.transform);
			return g;
		}

		/// <summary>
		/// Removes the object at once and accepts only a GameObject; Unity delays destruction to
		/// the end of the frame and can also destroy single components.
		/// </summary>
		public static void Destroy(Object obj) {
			var g = (GameObject)obj;
			g.transform.p?.children.Remove(g.transform);
			Gone(g);
		}

		static void Gone(GameObject g) {
			g.gone = true;
			GameObject.scene.Remove(g);
			g.components.ForEach(c => c.gone = true);
			foreach (var t in g.transform.children) Gone(t.gameObject);
		}

		public static T[] FindObjectsOfType<T>() => GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
	}

	public class GameObject : Object {
		internal static List<GameObject> scene = new();
		internal List<Component> components = new();
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;

		public GameObject() {
			transform = new Transform { gameObject = this };
			scene.Add(this);
		}

		public bool activeInHierarchy => !gone && activeSelf && (transform.p == null || transform.p.gameObject.activeInHierarchy);
		public void SetActive(bool value) => activeSelf = value;

		public T AddComponent<T>() where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public static GameObject FindGameObjectWithTag(string tag) => scene.Find(g => g.tag == tag);

		/// <summary>
		/// A message no component handles is silently ignored here; Unity logs an error by default.
		/// </summary>
		public void SendMessage(string methodName, object value = null) {
			foreach (var b in components.OfType<MonoBehaviour>().ToList()) b.Call(methodName, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Transform : Component {
		internal Transform p;
		internal List<Transform> children = new();
		internal float angle;
		public Vector3 localPosition;

		float parentAngle => p == null ? 0 : p.world;
		internal float world => parentAngle + angle;

		public Vector3 position {
			get => p == null ? localPosition : p.position + Turn(localPosition, p.world);
			set => localPosition = p == null ? value : Turn(value - p.position, -p.world);
		}
		public Quaternion rotation { get => new() { z = world }; set => angle = value.z - parentAngle; }
		public Vector3 eulerAngles { get => new(0, 0, (world % 360 + 360) % 360); set => angle = value.z - parentAngle; }
		public Vector3 forward => Vector3.forward;

		public Transform parent {
			get => p;
			set {
				var v = position;
				var a = world;
				p?.children.Remove(this);
				p = value;
				value?.children.Add(this);
				position = v;
				angle = a - parentAngle;
			}
		}

		public void Rotate(Vector3 eulers) => angle += eulers.z;
		public Transform GetChild(int index) => children[index];
		public List<Transform>.Enumerator GetEnumerator() => children.GetEnumerator();

		internal static Vector3 Turn(Vector3 v, float degrees) {
			float r = degrees * MathF.PI / 180, c = MathF.Cos(r), s = MathF.Sin(r);
			return new(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;

		public void Invoke(string methodName, float time) => Application.invokes.Add((this, methodName, Time.time + time));

		internal void Call(string methodName, object value = null) {
			var m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			m?.Invoke(this, m.GetParameters().Length > 0 ? new[] { value } : null);
		}
	}

	public class Camera : Component {
		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();

		public Vector3 ScreenToWorldPoint(Vector3 p) => transform.position + new Vector3(p.x - Screen.width / 2f, p.y - Screen.height / 2f, 0) * (10f / Screen.height) + new Vector3(0, 0, p.z);
		public Ray ScreenPointToRay(Vector3 p) => new() { origin = ScreenToWorldPoint(p), direction = Vector3.forward };
	}

	public class Collider2D : Component {
		public Vector2 size, offset;
		public bool isTrigger;

		internal Vector3 centre => transform.position + Transform.Turn(offset, transform.world);

		internal bool Holds(Vector3 v) {
			var l = Transform.Turn(v - transform.position, -transform.world) - offset;
			return Math.Abs(l.x) <= size.x / 2 && Math.Abs(l.y) <= size.y / 2;
		}
	}

	public class BoxCollider2D : Collider2D { }

	public class AudioSource : Component {
		public float volume;
	}

	public class ParticleSystem : Component {
		float? start;
		/// <summary>
		/// Reports playing for one second after it is first asked, whatever the system does; Unity
		/// reports actual playback.
		/// </summary>
		public bool isPlaying => (start ??= Time.time) + 1 > Time.time;
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
	}

	public class TextMesh : Component {
		public string text;
	}

	public class Sprite : Object { }

	public class Texture2D : Object { }

	public static class Physics {
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) {
			// Hits the plane z = 0 whenever the ray reaches it within maxDistance, with no
			// collider needed, unlike Unity's Physics.Raycast.
			var t = -ray.origin.z / ray.direction.z;
			hit = new RaycastHit { point = ray.origin + ray.direction * t };
			return t >= 0 && t <= maxDistance;
		}
	}

	public static class Physics2D {
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) {
			Vector3 o = origin, d = direction;
			var colliders = Object.FindObjectsOfType<Collider2D>();
			for (float t = 0; t <= distance; t += .01f)
				foreach (var c in colliders) if (c.Holds(o + d * t)) return new RaycastHit2D { collider = c };
			return default;
		}
	}

	public static class Input {
		public static HashSet<string> held = new(), down = new();
		public static Vector3 mousePosition;
		public static bool GetKey(string name) => held.Contains(name);
		public static bool GetKeyDown(KeyCode key) => down.Contains(key.ToString().ToLower());
		public static bool GetMouseButtonDown(int button) => down.Contains(button.ToString());
	}

	public static class Time {
		public static float time;
	}

	public static class Screen {
		public static int width = 800, height = 600;
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public static class GUI {
		public static int draws;
		public static void DrawTexture(Rect position, Texture2D image) => draws++;
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message ?? "Null");
		public static void DrawLine(Vector3 start, Vector3 end) { }
	}

	public static class Application {
		public static string loadedLevelName;
		public static bool quitting;
		public static Action<string> load;
		static string next;
		internal static List<(MonoBehaviour b, string m, float t)> invokes = new();
		static HashSet<(Collider2D, Collider2D)> touching = new();

		public static void LoadLevel(string name) => next = name;
		public static void Quit() => quitting = true;

		public static void Frame() {
			Time.time += .02f;
			GUI.draws = 0;
			foreach (var b in Object.FindObjectsOfType<MonoBehaviour>()) {
				if (!b.started) {
					b.started = true;
					b.Call("Start");
				}
				// FixedUpdate runs exactly once before each Update at a fixed 0.02 step; Unity may
				// run it zero or several times per frame.
				b.Call("FixedUpdate");
				b.Call("Update");
			}
			var cs = Object.FindObjectsOfType<Collider2D>();
			var now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < cs.Length; i++)
				for (int j = i + 1; j < cs.Length; j++) {
					var (a, b) = (cs[i], cs[j]);
					// A pair counts as touching when either box contains the other's centre, not
					// on any overlap as in Unity.
					if (a && b && (a.isTrigger || b.isTrigger) && (a.Holds(b.centre) || b.Holds(a.centre)) && now.Add((a, b)) && !touching.Contains((a, b))) {
						a.gameObject.SendMessage("OnTriggerEnter2D", b);
						b.gameObject.SendMessage("OnTriggerEnter2D", a);
					}
				}
			touching = now;
			foreach (var i in invokes.ToList())
				if (i.t <= Time.time) {
					invokes.Remove(i);
					if (i.b) i.b.Call(i.m);
				}
			foreach (var b in Object.FindObjectsOfType<MonoBehaviour>()) b.Call("OnGUI");
			Input.down.Clear();
			if (next != null) {
				GameObject.scene.ToList().ForEach(Object.Destroy);
				loadedLevelName = next;
				next = null;
				load(loadedLevelName);
			}
		}
	}
}
