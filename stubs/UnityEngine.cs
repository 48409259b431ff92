// Stands in for the Unity engine: what src/ and example/ call, with the console for screen and speakers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 right = new Vector3(1, 0, 0), up = new Vector3(0, 1, 0);
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return a + b * -1; }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		public static float Distance(Vector3 a, Vector3 b) {
			Vector3 d = a - b;
			return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
		}
	}

	public struct Quaternion {
		N.Quaternion q;
		// Unity's order: z first, then x, then y.
		public static Quaternion Euler(float x, float y, float z) {
			float r = (float)Math.PI / 180;
			return new Quaternion { q = N.Quaternion.CreateFromYawPitchRoll(y * r, x * r, z * r) };
		}
		public static Quaternion operator *(Quaternion a, Quaternion b) { return new Quaternion { q = a.q * b.q }; }
		public static Vector3 operator *(Quaternion a, Vector3 v) {
			N.Vector3 t = N.Vector3.Transform(new N.Vector3(v.x, v.y, v.z), a.q);
			return new Vector3(t.X, t.Y, t.Z);
		}
	}

	public struct Color {
		public float r, g, b;
		public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; }
		public static Color white = new Color(1, 1, 1);
	}

	public class Object {
		public string name;
		/// <summary>
		/// Removes the object at once, while Unity waits until the frame ends; passing a component
		/// throws an InvalidCastException here, where Unity destroys just that component.
		/// </summary>
		public static void Destroy(Object obj) { Engine.live.Remove((GameObject)obj); }
		public static Object Instantiate(Object original) {
			// Copies only this object and shallow copies of its components; children are not
			// cloned, unlike Unity, which copies the whole hierarchy.
			GameObject g = (GameObject)original.MemberwiseClone();
			g.components = g.components.Select(c => (Component)c.MemberwiseClone()).ToList();
			foreach (Component c in g.components) {
				c.gameObject = g;
			}
			Engine.live.Add(g);
			return g;
		}
	}

	public class GameObject : Object {
		public int layer;
		public List<Component> components = new List<Component>();
		public GameObject() { AddComponent<Transform>(); }
		public Transform transform { get { return GetComponent<Transform>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T AddComponent<T>() where T : Component, new() { T c = new T(); c.gameObject = this; components.Add(c); return c; }
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class MonoBehaviour : Component {
	}

	// Setting a child's position or rotation sets its local one.
	public class Transform : Component, IEnumerable {
		public Transform parent;
		Vector3 local;
		Quaternion turn = Quaternion.Euler(0, 0, 0);
		/// <summary>
		/// Starts at zero here, whereas Unity starts every transform at a scale of one.
		/// </summary>
		public Vector3 localScale;
		public Vector3 position {
			get { return parent == null ? local : parent.position + parent.rotation * local; }
			set { local = value; }
		}
		public Quaternion rotation {
			get { return parent == null ? turn : parent.rotation * turn; }
			set { turn = value; }
		}
		public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }
		public void Rotate(float x, float y, float z) { turn = turn * Quaternion.Euler(x, y, z); }
		public IEnumerator GetEnumerator() { return Engine.live.Select(g => g.transform).Where(t => t.parent == this).GetEnumerator(); }
	}

	// A value: each renderer and copy has its own.
	public struct Material {
		public Color color;
		public void SetColor(string property, Color c) { color = c; }
	}

	public class Renderer : Component {
		public Material material;
		public bool enabled = true;
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Component {
		public void PlayOneShot(AudioClip clip) { Console.WriteLine("sound " + clip.name); }
	}

	public class TextMesh : Component {
		public string text;
	}

	// A sphere of radius 1 around its object.
	public class Collider : Component {
	}

	public struct Ray {
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction * (1 / Vector3.Distance(direction, new Vector3()));
		}
	}

	public struct RaycastHit {
		public Collider collider;
	}

	public static class Physics {
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask) {
			hit = new RaycastHit();
			foreach (GameObject g in Engine.live) {
				Collider c = g.GetComponent<Collider>();
				if (c == null || (layerMask >> g.layer & 1) == 0) {
					continue;
				}
				Vector3 o = c.transform.position - ray.origin, d = ray.direction;
				float along = o.x * d.x + o.y * d.y + o.z * d.z;
				float enter = along - (float)Math.Sqrt(1 - o.x * o.x - o.y * o.y - o.z * o.z + along * along);
				if (enter >= 0 && enter <= distance) {
					distance = enter;
					hit.collider = c;
				}
			}
			return hit.collider != null;
		}
	}

	public static class Input {
		public static bool GetKey(string key) { return Engine.keys.Contains(key); }
		// Input settings: Vertical on up/down, Vertical2 on w/s.
		public static float GetAxis(string axis) {
			// Jumps straight to -1, 0 or 1, whereas Unity's GetAxis eases keyboard axes toward
			// those values over time.
			bool two = axis == "Vertical2";
			return (GetKey(two ? "w" : "up") ? 1 : 0) - (GetKey(two ? "s" : "down") ? 1 : 0);
		}
	}

	public static class Engine {
		public static List<GameObject> live = new List<GameObject>();
		public static string[] keys;
		static HashSet<Component> started = new HashSet<Component>();
		public static void FixedStep() {
			foreach (GameObject g in live.ToArray()) {
				foreach (Component c in g.components) {
					if (started.Add(c)) {
						Call(c, "Start");
					}
					Call(c, "FixedUpdate");
				}
			}
		}
		static void Call(Component c, string method) {
			// Only non-public methods are found, so a public Start or FixedUpdate is never called,
			// whereas Unity calls them either way.
			MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic);
			if (m != null) {
				m.Invoke(c, null);
			}
		}
	}
}
