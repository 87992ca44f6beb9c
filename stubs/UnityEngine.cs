// Stand-in for the Unity engine (UnityEngine, 4-era API), which cannot run here: a plain
// replacement with only the members that src/, the example and the tests call. PlayerLoop, at the
// end, is not Unity's API: it runs a loaded scene frame by frame as Unity's player loop does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static Vector3 operator /(Vector3 a, float d) { return a * (1 / d); }
	}

	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		// Unity's order: z first, then x, then y.
		public static Quaternion Euler(Vector3 angles) {
			double rad = Math.PI / 360;
			double sx = Math.Sin(angles.x * rad), cx = Math.Cos(angles.x * rad);
			double sy = Math.Sin(angles.y * rad), cy = Math.Cos(angles.y * rad);
			double sz = Math.Sin(angles.z * rad), cz = Math.Cos(angles.z * rad);
			return new Quaternion((float)(sx * cy * cz + cx * sy * sz), (float)(cx * sy * cz - sx * cy * sz),
				(float)(cx * cy * sz - sx * sy * cz), (float)(cx * cy * cz + sx * sy * sz));
		}

		// Each angle comes back in [0, 360), as Unity gives them.
		public Vector3 eulerAngles {
			get {
				double deg = 180 / Math.PI;
				double ax = Math.Asin(Math.Max(-1, Math.Min(1, 2 * (w * x - y * z))));
				double ay = Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
				double az = Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
				return new Vector3(Mathf.Repeat((float)(ax * deg), 360), Mathf.Repeat((float)(ay * deg), 360), Mathf.Repeat((float)(az * deg), 360));
			}
		}
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color cyan { get { return new Color(0, 1, 1, 1); } }
	}

	public static class Mathf {
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
		public static float LerpAngle(float a, float b, float t) {
			float delta = Repeat(b - a, 360);
			if (delta > 180) delta -= 360;
			return a + delta * Clamp01(t);
		}
		public static float Repeat(float t, float length) { return t - (float)Math.Floor(t / length) * length; }
		public static int Clamp(int value, int min, int max) { return value < min ? min : value > max ? max : value; }
		public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
		public static float Clamp01(float value) { return Clamp(value, 0f, 1f); }
		public static float Abs(float value) { return Math.Abs(value); }
	}

	public static class Random {
		static System.Random generator = new System.Random();
		static int seedValue;
		public static int seed { get { return seedValue; } set { seedValue = value; generator = new System.Random(value); } }
		public static int Range(int min, int max) { return max > min ? generator.Next(min, max) : min; }
		/// <summary>
		/// Max is never returned here, as NextDouble stays below 1; Unity's float Range can return
		/// max.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
	}

	public static class Time {
		public static float deltaTime, time, timeScale = 1;
	}

	public static class Screen {
		public static float dpi;
		/// <summary>
		/// Fixed sizes here; Unity reports the real screen or window size.
		/// </summary>
		public static int width = 800, height = 480, sleepTimeout;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public static class Application {
		public static int targetFrameRate;
		public static string loadedLevelName;
		public static void LoadLevel(string name) { PlayerLoop.Load(name); }
	}

	// Kept in a file, so that a saved value outlives the program.
	public static class PlayerPrefs {
		static string file = "PlayerPrefs.txt";
		static Dictionary<string, int> ints;
		// Setting the file reads it again at the next call, as a new start of the program would.
		public static string path { get { return file; } set { file = value; ints = null; } }
		static Dictionary<string, int> Ints {
			get {
				if (ints == null) {
					ints = new Dictionary<string, int>();
					if (File.Exists(file))
						foreach (string line in File.ReadAllLines(file)) ints[line.Split('=')[0]] = int.Parse(line.Split('=')[1]);
				}
				return ints;
			}
		}
		public static int GetInt(string key, int defaultValue = 0) { return Ints.TryGetValue(key, out int value) ? value : defaultValue; }
		public static void SetInt(string key, int value) { Ints[key] = value; }
		public static void Save() { File.WriteAllLines(file, Ints.Select(pair => pair.Key + "=" + pair.Value)); }
	}

	public static class Debug {
		/// <summary>
		/// Draws nothing here; Unity draws the ray in the editor's Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 direction, Color color) { }
	}

	public static class Input {
		public static Vector3 acceleration, mousePosition;
		// Whether the left button or a finger is down; the host sets it.
		public static bool pressed;
		/// <summary>
		/// Only button 0 can ever be down here, and only while the host sets pressed.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && pressed; }
	}

	public class WaitForSeconds {
		public float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class GameObject {
		public string name, tag = "Untagged";
		internal readonly List<Component> components = new List<Component>();
		internal bool destroyed;
		bool active = true;
		public Transform transform { get; }

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			PlayerLoop.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value) { active = value; }

		/// <summary>
		/// Unlike Unity, which runs Awake at once when a script is added to an active object, the
		/// script waits for the next Frame to get Awake, so fields set right after this call are
		/// already in place by then.
		/// </summary>
		public T AddComponent<T>() where T : Component, new() {
			T component = new T { owner = this };
			components.Add(component);
			return component;
		}
		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public void SendMessage(string methodName, object value = null) {
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList()) PlayerLoop.Call(behaviour, methodName, value);
		}
		public void SendMessageUpwards(string methodName, object value = null) {
			for (Transform at = transform; at != null; at = at.parent) at.gameObject.SendMessage(methodName, value);
		}

		public static GameObject Find(string name) { return PlayerLoop.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy); }
		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return PlayerLoop.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray(); }
	}

	public class Component {
		internal GameObject owner;
		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public bool CompareTag(string tag) { return owner.tag == tag; }
		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }
		public Renderer renderer { get { return owner.renderer; } }
		public Collider collider { get { return owner.collider; } }
		public Animation animation { get { return owner.animation; } }
		public AudioSource audio { get { return owner.audio; } }
	}

	// Rotations and scales of parents are not applied to their children.
	public class Transform : Component {
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition, localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}
		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return eulerAngles; } set { eulerAngles = value; } }
		/// <summary>
		/// Moves in parent space, ignoring rotation; Unity's Translate moves along the object's own
		/// axes by default.
		/// </summary>
		public void Translate(Vector3 translation) { localPosition += translation; }
		public Transform FindChild(string name) { return children.FirstOrDefault(child => child.name == name); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awakeCalled, startCalled;
		public bool useGUILayout = true;
		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1); }
		// A negative rate calls it once.
		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			PlayerLoop.invokes.Add(new PlayerLoop.Timer { owner = this, method = methodName, due = Time.time + time, rate = repeatRate });
		}
		public bool IsInvoking(string methodName) { return PlayerLoop.invokes.Any(timer => timer.owner == this && timer.method == methodName); }
		public void StartCoroutine(IEnumerator routine) { PlayerLoop.Resume(new PlayerLoop.Routine { owner = this, body = routine }); }
	}

	public class Collider : Component {
		public bool enabled = true;
		// The box, centred on the object's position, that the scene gives it.
		public Vector3 size = Vector3.one;
	}

	public class Material { }

	public class AudioClip { }

	public class Renderer : Component {
		public bool enabled = true;
		public Material sharedMaterial;
	}

	public class AudioSource : Behaviour {
		public bool mute, isPlaying;
		public float pitch = 1;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class ParticleSystem : Component {
		public bool isPlaying;
		public void Play(bool withChildren = true) { isPlaying = true; }
	}

	public class ParticleEmitter : Component {
		public int particleCount;
		public void Emit() { particleCount++; }
	}

	public class Animation : Behaviour {
		// The clip last asked for.
		public string clipName;
		public void CrossFade(string animation, float fadeLength) { clipName = animation; }
	}

	public class TextMesh : Component {
		public string text = "";
	}

	public class Camera : Behaviour {
		public static Camera mainCamera { get { return GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>(); } }
	}

	public static class PlayerLoop {
		// The scene builders that the host registers, by level name.
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Timer> invokes = new List<Timer>();
		static List<Routine> routines = new List<Routine>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal class Timer { public MonoBehaviour owner; public string method; public float due, rate; }
		internal class Routine { public MonoBehaviour owner; public IEnumerator body; public float wake; }

		public static void Load(string name) {
			foreach (GameObject o in objects) o.destroyed = true;
			objects = new List<GameObject>();
			invokes = new List<Timer>();
			routines = new List<Routine>();
			touching.Clear();
			Application.loadedLevelName = name;
			// The new scene is built within this call, while Unity finishes a level change in the
			// following frame.
			if (scenes.TryGetValue(name, out Action build)) build();
		}

		// One frame of 0.02 s of scaled time.
		public static void Frame() {
			Time.deltaTime = 0.02f * Time.timeScale;
			Time.time += Time.deltaTime;
			List<MonoBehaviour> all = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour b in all.Where(b => !b.awakeCalled).ToList()) {
				b.awakeCalled = true;
				Call(b, "Awake");
			}
			foreach (MonoBehaviour b in all.Where(b => !b.startCalled && Runs(b)).ToList()) {
				b.startCalled = true;
				Call(b, "Start");
			}
			// Called exactly once a frame here; Unity runs FixedUpdate on its own fixed timestep,
			// which may be zero, one or several times in a frame.
			if (Time.timeScale > 0) Each(all, "FixedUpdate");
			Triggers();
			Each(all, "Update");
			Each(all, "LateUpdate");
			foreach (Timer timer in invokes.Where(i => i.due <= Time.time).ToList()) {
				if (!invokes.Contains(timer)) continue;
				if (timer.rate < 0) invokes.Remove(timer);
				else timer.due += timer.rate;
				if (Runs(timer.owner)) Call(timer.owner, timer.method);
			}
			foreach (Routine routine in routines.Where(r => r.wake <= Time.time).ToList())
				if (routines.Contains(routine)) Resume(routine);
		}

		public static void Run(float seconds) {
			for (int i = 0; i < Math.Round(seconds / 0.02f); i++) Frame();
		}

		static bool Runs(MonoBehaviour b) { return b.enabled && !b.gameObject.destroyed && b.gameObject.activeInHierarchy; }

		static void Each(List<MonoBehaviour> all, string method) {
			foreach (MonoBehaviour b in all) if (Runs(b)) Call(b, method);
		}

		// Reaches private methods too; a method that returns IEnumerator runs as a coroutine.
		internal static void Call(MonoBehaviour behaviour, string name, object value = null) {
			(Type, string) key = (behaviour.GetType(), name);
			if (!methods.TryGetValue(key, out MethodInfo method))
				methods[key] = method = key.Item1.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(m => m.Name == name);
			if (method == null) return;
			object[] args = method.GetParameters().Length == 0 ? null : new[] { value };
			if (method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null) is IEnumerator routine) behaviour.StartCoroutine(routine);
		}

		internal static void Resume(Routine routine) {
			routines.Remove(routine);
			if (routine.owner.gameObject.destroyed || !routine.body.MoveNext() || routine.owner.gameObject.destroyed) return;
			routine.wake = Time.time + (routine.body.Current is WaitForSeconds wait ? wait.seconds : 0);
			routines.Add(routine);
		}

		static void Triggers() {
			List<Collider> boxes = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled).ToList();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < boxes.Count; i++) {
				for (int j = i + 1; j < boxes.Count; j++) {
					Collider a = boxes[i], b = boxes[j];
					Vector3 apart = a.transform.position - b.transform.position, reach = (a.size + b.size) / 2;
					// Any two enabled boxes that overlap get OnTriggerEnter once, on both objects;
					// Unity also needs one to be a trigger and one to have a Rigidbody, and it
					// sends OnTriggerStay and OnTriggerExit, which are never sent here.
					if (Math.Abs(apart.x) >= reach.x || Math.Abs(apart.y) >= reach.y || Math.Abs(apart.z) >= reach.z) continue;
					now.Add((a, b));
					if (touching.Contains((a, b))) continue;
					a.gameObject.SendMessage("OnTriggerEnter", b);
					b.gameObject.SendMessage("OnTriggerEnter", a);
				}
			}
			touching = now;
		}
	}
}
