// Stand-in for the Unity engine (UnityEngine), not Unity itself: only what the game's scripts call,
// kept plain, plus Engine, the host's side (the scenes it builds and the frame loop).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Xml;
using System.Xml.Serialization;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		// A destroyed object is false and equals null, as in Unity.
		public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
		static Object Alive(Object o) => o ? o : null;
		public static bool operator ==(Object a, Object b) => ReferenceEquals(Alive(a), Alive(b));
		public static bool operator !=(Object a, Object b) => !(a == b);

		public static void Destroy(Object obj) => Engine.destroyed.Add(obj);

		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
			// The copy keeps the original's parent and the rotation is ignored, while Unity's
			// three-argument Instantiate puts the copy at the scene root with that rotation.
			var copy = new GameObject(original.name + "(Clone)") { tag = original.tag, parent = original.parent };
			copy.transform.position = position;
			copy.transform.localScale = original.transform.localScale;
			foreach (var c in original.components.Where(c => !(c is Transform))) {
				// Components are copied field by field and the original's children are not copied,
				// unlike Unity, which clones the whole hierarchy and points references inside it
				// at the copies.
				var k = (Component)c.MemberwiseClone();
				k.gameObject = copy;
				k.started = false;
				copy.components.Add(k);
			}
			return copy;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		// The host's scenes nest windows; a child is active only while its parent is.
		public GameObject parent;
		public bool activeInHierarchy => activeSelf && (parent == null || parent.activeInHierarchy);
		public readonly List<Component> components = new List<Component>();
		public Transform transform { get; }

		// A new object joins the current scene.
		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<RectTransform>();
			Engine.objects.Add(this);
		}

		/// <summary>
		/// Only sets the flag; Unity also calls OnEnable or OnDisable on the object's behaviours.
		/// </summary>
		public void SetActive(bool value) => activeSelf = value;

		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type) {
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		// Calls the methods of that name on every component, private ones too; the value is converted
		// to the parameter's type, and ignored by a method with none.
		public void SendMessage(string methodName, object value = null) {
			foreach (var c in components.ToList()) {
				var m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				// A component without the method is skipped silently, whereas Unity's default
				// option logs an error when nothing receives the message.
				if (m == null) {
					continue;
				}
				var p = m.GetParameters();
				m.Invoke(c, p.Length == 0 ? null : new[] { p[0].ParameterType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, p[0].ParameterType) });
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		internal bool started;

		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T[] GetComponents<T>() => gameObject.components.OfType<T>().ToArray();
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		// Runs the coroutine at once up to its first yield; the frame loop resumes it.
		public void StartCoroutine(string methodName) {
			var routine = (IEnumerator)GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, null);
			Engine.Resume(new Engine.Routine { owner = this, steps = routine });
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		// No parents here, so the local position is the position.
		public Vector3 localPosition { get => position; set => position = value; }
	}

	public class RectTransform : Transform { }

	public class Collider2D : Behaviour { }

	public class ScriptableObject : Object { }

	public class Sprite : Object { }

	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1f;
		public AudioClip lastPlayed;

		public void Play() => lastPlayed = clip;
		public void PlayOneShot(AudioClip oneShot) => lastPlayed = oneShot;
	}

	public class Animator : Behaviour {
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;
		public void SetBool(string name, bool value) => bools[name] = value;
	}

	// The stand-in's screen is in world units.
	public class Camera : Behaviour {
		public static Camera main { get; } = new Camera();

		public Vector3 ScreenToWorldPoint(Vector3 position) => position;
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	// Counts unscaled time, so it ends while the time scale is 0.
	public class WaitForSecondsRealtime : WaitForSeconds {
		public WaitForSecondsRealtime(float seconds) : base(seconds) { }
	}

	public static class Time {
		public static float timeScale = 1f;
		/// <summary>
		/// A fixed step of FrameTime scaled by timeScale, where Unity's deltaTime is the measured
		/// frame time.
		/// </summary>
		public static float deltaTime => Engine.FrameTime * timeScale;
	}

	public static class QualitySettings {
		public static int vSyncCount;
	}

	public static class Screen {
		public static bool fullScreen;
	}

	public enum RuntimePlatform { Android, IPhonePlayer }

	public enum KeyCode { Return, Escape, Space }

	public static class Application {
		public static int targetFrameRate;
		// The stand-in plays the Android build.
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static string persistentDataPath => Path.Combine(AppContext.BaseDirectory, "persistentData");

		public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
		public static void CaptureScreenshot(string filename) => Console.WriteLine("CaptureScreenshot " + filename);

		public static void Quit() {
			Console.WriteLine("Quit");
			Engine.quit = true;
		}
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
	}

	// A key goes down and up in one frame; the pointer is held where the host touches.
	public static class Input {
		public static Vector3 mousePosition => Engine.touch ?? default;

		public static bool GetKey(KeyCode key) => Engine.keys.Contains(key);
		public static bool GetKeyUp(KeyCode key) => Engine.keys.Contains(key);
		/// <summary>
		/// The button number is ignored, so every button reads as held while a touch is set; Unity
		/// tells the buttons apart.
		/// </summary>
		public static bool GetMouseButton(int button) => Engine.touch != null;
	}

	// Reads Resources/<path>.xml beside the build into the type that its root element names.
	public static class Resources {
		public static Object Load(string path) {
			var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".xml");
			if (!File.Exists(file)) {
				return null;
			}
			using var reader = XmlReader.Create(file);
			reader.MoveToContent();
			var type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(reader.LocalName)).First(t => t != null);
			return (Object)new XmlSerializer(type).Deserialize(reader);
		}
	}

	// Kept per key, written to a file in persistentDataPath on Save and read at first use.
	public static class PlayerPrefs {
		public class Store {
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		static Store store;
		static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
		public static Store All => store ??= File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();

		static void Drop(string key) {
			All.ints.Remove(key);
			All.floats.Remove(key);
			All.strings.Remove(key);
		}

		public static void SetInt(string key, int value) { Drop(key); All.ints[key] = value; }
		public static void SetFloat(string key, float value) { Drop(key); All.floats[key] = value; }
		public static void SetString(string key, string value) { Drop(key); All.strings[key] = value; }
		public static int GetInt(string key, int defaultValue = 0) => All.ints.TryGetValue(key, out var v) ? v : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0f) => All.floats.TryGetValue(key, out var v) ? v : defaultValue;
		public static string GetString(string key) => All.strings.TryGetValue(key, out var v) ? v : "";
		public static bool HasKey(string key) => All.ints.ContainsKey(key) || All.floats.ContainsKey(key) || All.strings.ContainsKey(key);
		public static void DeleteAll() => store = new Store();

		public static void Save() {
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(All));
		}
	}

	public class PlayerPrefsException : Exception { }

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
			float dx = target.x - current.x, dy = target.y - current.y, dz = target.z - current.z;
			float distance = MathF.Sqrt(dx * dx + dy * dy + dz * dz);
			if (distance <= maxDistanceDelta || distance == 0f) {
				return target;
			}
			float step = maxDistanceDelta / distance;
			return new Vector3(current.x + dx * step, current.y + dy * step, current.z + dz * step);
		}

		public override string ToString() => FormattableString.Invariant($"({x}, {y}, {z})");
	}

	public struct Quaternion {
		/// <summary>
		/// The struct has no components, so identity is an empty value, unlike Unity's identity
		/// rotation (0, 0, 0, 1).
		/// </summary>
		public static Quaternion identity => default;
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color gray => new Color(0.5f, 0.5f, 0.5f, 1f);
		public static Color white => new Color(1f, 1f, 1f, 1f);

		public override string ToString() => FormattableString.Invariant($"RGBA({r}, {g}, {b}, {a})");
	}

	public static class Mathf {
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0f, 1f);
		public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
	}

	public static class Random {
		static readonly System.Random random = new System.Random();

		// The int form leaves out max, as in Unity.
		public static int Range(int min, int max) => random.Next(min, max);
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	}

	// Unity's off-device social platform: a local user and leaderboards in memory.
	public static class Social {
		static readonly Dictionary<string, long> boards = new Dictionary<string, long>();

		public static SocialPlatforms.ILocalUser localUser { get; } = new LocalUser();

		public static void ReportScore(long score, string board, Action<bool> callback) {
			if (!boards.TryGetValue(board, out var best) || score > best) {
				boards[board] = score;
			}
			callback(true);
		}

		public static void ShowLeaderboardUI() {
			Console.WriteLine("leaderboard: " + string.Join(", ", boards.Select(b => b.Key + " " + b.Value)));
		}

		class LocalUser : SocialPlatforms.ILocalUser {
			public void Authenticate(Action<bool> callback) => callback(true);
		}
	}

	// The host's side: the scenes it builds, the input it feeds, and the frame loop.
	public static class Engine {
		public const float FrameTime = 1f / 40f;
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static List<GameObject> objects = new List<GameObject>();
		public static string sceneName;
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static Vector3? touch;
		public static bool quit;
		internal static readonly List<Object> destroyed = new List<Object>();
		static string pendingScene;
		static List<Routine> routines = new List<Routine>();

		internal class Routine {
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float wait;
		}

		// A template the host builds stays out of the scene.
		public static void Prefab(GameObject template) => objects.Remove(template);

		// Takes effect when the frame ends.
		public static void LoadScene(string name) {
			if (!scenes.ContainsKey(name)) {
				throw new ArgumentException("Scene '" + name + "' is not in the build");
			}
			pendingScene = name;
		}

		// Drops the scene's objects and builds the named one at once.
		public static void Open(string name) {
			foreach (var o in objects) {
				Drop(o);
			}
			objects = new List<GameObject>();
			routines = new List<Routine>();
			destroyed.Clear();
			pendingScene = null;
			sceneName = name;
			scenes[name]();
		}

		internal static void Resume(Routine routine) {
			routines.Remove(routine);
			if (routine.steps.MoveNext()) {
				routine.wait = (routine.steps.Current as WaitForSeconds)?.seconds ?? 0f;
				routines.Add(routine);
			}
		}

		// One frame; the host's events (a button, a slider, a trigger) come after Start, and what
		// they open starts before Update, as in Unity.
		public static void Frame(Action events = null) {
			var live = objects.ToList();
			StartAll(live);
			events?.Invoke();
			StartAll(live);
			foreach (var b in Behaviours(live).Where(b => b.started)) {
				Call(b, "Update");
			}
			foreach (var r in routines.ToList()) {
				r.wait -= r.steps.Current is WaitForSecondsRealtime ? FrameTime : Time.deltaTime;
				if (!r.owner) {
					routines.Remove(r);
				} else if (r.wait <= 0f) {
					Resume(r);
				}
			}
			foreach (var o in destroyed.ToList()) {
				Drop(o);
				objects.Remove(o as GameObject);
			}
			destroyed.Clear();
			keys.Clear();
			touch = null;
			if (pendingScene != null) {
				Open(pendingScene);
			}
		}

		static void StartAll(List<GameObject> live) {
			foreach (var b in Behaviours(live).Where(b => !b.started)) {
				b.started = true;
				Call(b, "Start");
			}
		}

		static IEnumerable<MonoBehaviour> Behaviours(List<GameObject> live) =>
			live.Where(g => g.activeInHierarchy && g).SelectMany(g => g.components.ToList()).OfType<MonoBehaviour>().Where(b => b.enabled && b);

		static void Call(MonoBehaviour b, string message) =>
			b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)?.Invoke(b, null);

		static void Drop(Object o) {
			o.destroyed = true;
			if (o is GameObject g) {
				g.components.ForEach(c => c.destroyed = true);
			}
		}
	}
}

namespace UnityEngine.SocialPlatforms {
	public interface ILocalUser {
		void Authenticate(Action<bool> callback);
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter {
	// Entrance imports this namespace; nothing in it is called.
	public class GameCenterPlatform { }
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
	}
}

namespace UnityEngine.Audio {
	public class AudioMixer : Object {
		public readonly Dictionary<string, float> floats = new Dictionary<string, float>();

		/// <summary>
		/// Stores any name and returns true, while Unity returns false for a name that is not an
		/// exposed parameter.
		/// </summary>
		public bool SetFloat(string name, float value) {
			floats[name] = value;
			return true;
		}
	}
}

namespace UnityEngine.UI {
	public class Text : MonoBehaviour {
		public string text = "";
		public int fontSize = 14;
		public Color color;
		public RectTransform rectTransform => (RectTransform)transform;
	}

	public class Image : MonoBehaviour {
		public Sprite sprite;
		public Color color = Color.white;
	}

	/// <summary>
	/// Listeners are a plain delegate added with +=, not Unity's event with AddListener, and the
	/// value is not clamped between a minimum and a maximum as Unity's Slider does.
	/// </summary>
	public class Slider : MonoBehaviour {
		float current;
		// Unity's listeners: called when the value changes.
		public Action<float> onValueChanged;

		public float value {
			get => current;
			set {
				if (current != value) {
					current = value;
					onValueChanged?.Invoke(value);
				}
			}
		}
	}
}
