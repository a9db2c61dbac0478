// Stand-in for the Unity engine: what src/ calls, and hooks for the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public struct Vector2 (float x, float y) {
		public float x = x, y = y;
		public static Vector2 right => new(1, 0);
		public static Vector2 operator * (Vector2 a, float d) => new(a.x * d, a.y * d);
		public static implicit operator Vector2 (Vector3 v) => new(v.x, v.y);
	}
	public struct Vector3 (float x, float y, float z) {
		public float x = x, y = y, z = z;
		public static Vector3 down => new(0, -1, 0);
		public static Vector3 operator * (Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
	}
	public struct LayerMask (int value) {
		public int value = value;
		public static implicit operator LayerMask (int m) => new(m);
	}
	public class Object {
		/// <summary>
		/// Removes only a game object, and at once. Unity delays destruction to the end of the
		/// frame and also destroys a component passed to it, which this stub ignores.
		/// </summary>
		public static void Destroy (Object o) => GameObject.all.Remove(o as GameObject);
		/// <summary>
		/// Only a null check here; in Unity a destroyed object also tests false.
		/// </summary>
		public static implicit operator bool (Object o) => o != null;
	}
	public class GameObject : Object {
		public static List<GameObject> all = new();
		public string tag;
		public int layer;
		public List<Component> components = new();
		public Transform transform;
		public GameObject (string tag = ""){ this.tag = tag; all.Add(this); transform = AddComponent<Transform>(); }
		public T AddComponent<T> () where T : Component, new(){ var c = new T { gameObject = this }; components.Add(c); return c; }
		/// <summary>
		/// An undefined tag gives null here, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag) => all.FirstOrDefault(g => g.tag == tag);
		public void SendMessage (string name, params object[] args){
			foreach(var c in components)
				c.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, args);
		}
	}
	public class Component : Object {
		public GameObject gameObject;
		public string tag => gameObject.tag;
		public T GetComponent<T> () => GetComponents<T>().FirstOrDefault();
		public T[] GetComponents<T> () => gameObject.components.OfType<T>().ToArray();
	}
	public class Transform : Component {
		public Transform parent;
		public Vector3 localPosition;
		public Vector3 position { get => parent ? parent.position + localPosition : localPosition; set => localPosition = value; }
	}
	public class MonoBehaviour : Component {
		/// <summary>
		/// Every value the routine yields must be a WaitForSeconds here, while Unity also accepts
		/// null and other yield instructions.
		/// </summary>
		public void StartCoroutine (IEnumerator routine) => Engine.Resume(routine);
	}
	public class WaitForSeconds (float seconds) { public float seconds = seconds; }
	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float gravityScale = 1;
		Vector2 force;
		List<Collider2D> inside = new();
		// Acts over the next step, on a mass of 1.
		public void AddForce (Vector2 f){ force.x += f.x; force.y += f.y; }
		internal void Step (float dt){
			velocity.x += force.x * dt;
			velocity.y += (force.y - 9.81f * gravityScale) * dt;
			force = new();
			var t = gameObject.transform;
			t.position += new Vector3(velocity.x * dt, velocity.y * dt, 0);
			var me = GetComponent<Collider2D>();
			var hits = Physics2D.Colliders().Where(c => c != me && c.Overlaps(me.Corner(-1), me.Corner(1))).ToList();
			foreach(var c in hits){
				if(!c.isTrigger && !me.isTrigger && velocity.y < 0){
					velocity.y = 0;
					t.position = new(t.position.x, c.Corner(1).y + me.size.y / 2, 0);
				}else if(c.isTrigger && !inside.Contains(c)){
					gameObject.SendMessage("OnTriggerEnter2D", c);
				}
			}
			inside = hits;
		}
	}
	public class Collider2D : Component {
		public Vector2 size = new(1, 1);
		public bool isTrigger;
		public Vector2 Corner (float s) => gameObject.transform.position + new Vector3(size.x * s / 2, size.y * s / 2, 0);
		public bool Overlaps (Vector2 a, Vector2 b){
			var p = Corner(0);
			return Math.Abs(a.x + b.x - 2 * p.x) <= Math.Abs(a.x - b.x) + size.x && Math.Abs(a.y + b.y - 2 * p.y) <= Math.Abs(a.y - b.y) + size.y;
		}
	}
	public static class Physics2D {
		public static IEnumerable<Collider2D> Colliders () => GameObject.all.SelectMany(g => g.components.OfType<Collider2D>());
		public static Collider2D OverlapArea (Vector2 a, Vector2 b, LayerMask layerMask) =>
			Colliders().FirstOrDefault(c => (layerMask.value >> c.gameObject.layer & 1) == 1 && c.Overlaps(a, b));
	}
	public class Animator : Component {
		public HashSet<string> on = new();
		public void SetBool (string name, bool value){ if(value) on.Add(name); else on.Remove(name); }
	}
	public class AudioSource : Component {
		public int plays;
		public void Play () => plays++;
	}
	public struct Touch { public Vector2 position; }
	public static class Input {
		public static string key;
		public static Touch[] touches = {};
		public static bool GetKey (string name) => name == key;
		public static int touchCount => touches.Length;
		public static Touch GetTouch (int i) => touches[i];
		/// <summary>
		/// Always false in this stub, unlike Unity.
		/// </summary>
		public static bool GetMouseButtonUp (int button) => false;
	}
	public static class Screen { public static int width = 800; }
	public enum RuntimePlatform { LinuxPlayer, Android }
	public static class Application {
		public static RuntimePlatform platform;
		public static int loadedLevel;
		public static object requested;
		/// <summary>
		/// Only records the request, while Unity loads the level.
		/// </summary>
		public static void LoadLevel (object level) => requested = level;
	}
	public static class Debug { public static void Log (object message) => Console.WriteLine(message); }
	public static class PlayerPrefs {
		public static Dictionary<string, int> ints = new();
		public static int GetInt (string key) => ints.GetValueOrDefault(key);
		public static void SetInt (string key, int value) => ints[key] = value;
	}
	// The host's hooks: a fresh level, and a fixed step of the loop.
	public static class Engine {
		public static float time;
		static List<(IEnumerator routine, float due)> waiting = new();
		public static void Reset (){ GameObject.all.Clear(); waiting.Clear(); Application.requested = null; }
		internal static void Resume (IEnumerator routine){
			if(routine.MoveNext()) waiting.Add((routine, time + ((WaitForSeconds)routine.Current).seconds));
		}
		public static void Step (float dt){
			var live = GameObject.all.ToList();
			foreach(var g in live) g.SendMessage("Update");
			foreach(var g in live) g.SendMessage("FixedUpdate");
			foreach(var b in live.SelectMany(g => g.components.OfType<Rigidbody2D>())) b.Step(dt);
			time += dt;
			foreach(var w in waiting.Where(w => w.due <= time + 1e-4f).ToList()){
				waiting.Remove(w);
				Resume(w.routine);
			}
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Component { public string text; }
}
