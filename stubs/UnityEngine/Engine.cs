// Stand-in for the game engine that the scripts were made for, not the engine: the members that the
// scripts call, written from their calls, and the host's part (Host) that loads scenes and runs frames.
// Nothing is rendered and no physics is simulated: contacts come from the host through SendMessage.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Num = System.Numerics;

namespace UnityEngine {

public class Object {
	public string name;
	internal bool destroyed;

	public static void Destroy(Object obj, float t = 0) => Host.destroys.Add((obj, Time.time + t));

	/// <summary>The components of the type on objects active in the scene.</summary>
	public static T[] FindObjectsOfType<T>() => Host.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();
}

public class GameObject : Object {
	public string tag = "Untagged";
	public int layer;
	public Transform transform;
	internal List<Component> components = new List<Component>();
	bool active = true;

	public GameObject(string name = "GameObject") {
		this.name = name;
		Host.objects.Add(this);
		transform = AddComponent<Transform>();
	}

	public bool activeSelf => active;
	public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

	public T AddComponent<T>() where T : Component, new() {
		var c = new T { gameObject = this };
		components.Add(c);
		if (c is MonoBehaviour b) {
			Host.behaviours.Add(b);
			if (activeInHierarchy) Host.Awake(b);
		}
		return c;
	}

	public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

	public void SetActive(bool value) {
		active = value;
		if (activeInHierarchy) Host.AwakeAll(this);
	}

	/// <summary>Calls the method on every behaviour of this object, disabled ones too.</summary>
	public void SendMessage(string method, object value) {
		foreach (var b in components.OfType<MonoBehaviour>().ToList()) Host.Call(b, method, value);
	}

	public static GameObject Find(string name) => Host.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);

	public static GameObject[] FindGameObjectsWithTag(string tag) => Host.objects.Where(o => o.activeInHierarchy && o.tag == tag).ToArray();
}

public class Component : Object {
	public GameObject gameObject { get; internal set; }
	public Transform transform => gameObject.transform;
	public string tag { get => gameObject.tag; set => gameObject.tag = value; }

	public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Behaviour : Component {
	public bool enabled = true;
}

public class MonoBehaviour : Behaviour {
	internal bool awoken, started;

	public void StartCoroutine(string method) => Host.Step(new Host.Coroutine { owner = this, body = (IEnumerator)Host.Call(this, method, null) });

	public void Invoke(string method, float time) => Host.invokes.Add((this, method, Time.time + time));
}

public class WaitForSeconds {
	internal float seconds;

	public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

public class Transform : Component {
	public Vector3 position;
	public Vector3 localScale = Vector3.one;
	public Num.Quaternion rotation = Num.Quaternion.Identity;
	internal List<Transform> children = new List<Transform>();
	Transform parentTransform;

	public Transform parent {
		get => parentTransform;
		set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
	}

	/// <summary>Turns about the local axes by Euler angles in degrees: z, then x, then y.</summary>
	public void Rotate(float x, float y, float z) {
		const float deg = (float)Math.PI / 180;
		rotation *= Num.Quaternion.CreateFromYawPitchRoll(y * deg, x * deg, z * deg);
	}

	public void Rotate(Vector3 eulers) => Rotate(eulers.x, eulers.y, eulers.z);

	public void Translate(Vector3 v) => position += Turn(v);

	public void LookAt(Vector3 target) {
		var f = (target - position).normalized;
		rotation = Num.Quaternion.CreateFromYawPitchRoll((float)Math.Atan2(f.x, f.z), -(float)Math.Asin(f.y), 0);
	}

	public Transform FindChild(string name) => children.FirstOrDefault(c => c.gameObject.name == name);

	/// <summary>A local direction turned into the world by this rotation.</summary>
	public Vector3 Turn(Vector3 v) => Num.Vector3.Transform(v, rotation);
}

public class RectTransform : Transform {
}

public enum ForceMode { Force }

public class Rigidbody : Component {
	public bool isKinematic;
	public Vector3 velocity;
	public Vector3 angularVelocity;

	public void AddForce(Vector3 force, ForceMode mode) {
		if (!isKinematic) velocity += force * 0.02f;
	}

	public void AddRelativeTorque(float x, float y, float z) => angularVelocity += transform.Turn(new Vector3(x, y, z)) * 0.02f;
}

/// <summary>The axis-aligned box of its object's position and scale.</summary>
public class Collider : Component {
	public bool enabled = true;
	public Rigidbody attachedRigidbody => GetComponent<Rigidbody>();
}

public class Collision {
	public readonly Collider collider;
	public readonly Vector3 relativeVelocity;

	public Collision(Collider collider, Vector3 relativeVelocity) {
		this.collider = collider;
		this.relativeVelocity = relativeVelocity;
	}

	public GameObject gameObject => collider.gameObject;
}

public struct Ray {
	public Vector3 origin, direction;

	public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
}

public struct RaycastHit {
	public Collider collider;
}

public static class Physics {
	/// <summary>The nearest enabled collider of an active object on a layer in the mask, within the distance.</summary>
	public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask) {
		hit = new RaycastHit();
		var d = direction.normalized;
		float best = maxDistance;
		foreach (var o in Host.objects.Where(o => o.activeInHierarchy && (layerMask & 1 << o.layer) != 0)) {
			foreach (var c in o.components.OfType<Collider>().Where(c => c.enabled)) {
				float near = 0, far = best;
				for (int i = 0; i < 3; i++) {
					float min = o.transform.position[i] - Math.Abs(o.transform.localScale[i]) / 2;
					float max = min + Math.Abs(o.transform.localScale[i]);
					if (d[i] == 0) {
						if (origin[i] < min || origin[i] > max) far = -1;
					} else {
						float t1 = (min - origin[i]) / d[i], t2 = (max - origin[i]) / d[i];
						near = Math.Max(near, Math.Min(t1, t2));
						far = Math.Min(far, Math.Max(t1, t2));
					}
				}
				if (near <= far) {
					best = near;
					hit.collider = c;
				}
			}
		}
		return hit.collider != null;
	}
}

public class Camera : Behaviour {
	public float fieldOfView = 60;

	/// <summary>The enabled camera of the active object tagged "MainCamera".</summary>
	public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

	public Ray ScreenPointToRay(Vector3 point) {
		float h = (float)Math.Tan(fieldOfView * Math.PI / 360), w = h * Screen.width / Screen.height;
		var local = new Vector3((2 * point.x / Screen.width - 1) * w, (2 * point.y / Screen.height - 1) * h, 1);
		return new Ray(transform.position, transform.Turn(local).normalized);
	}
}

public class Material : Object {
	public Color color = Color.white;
	public Texture mainTexture;
}

public class Texture : Object {
}

public class Sprite : Object {
}

public class Renderer : Component {
	public bool enabled = true;
	public Material material = new Material();
}

public class MeshRenderer : Renderer {
}

public class TextMesh : Component {
	public string text;
}

public class AudioSource : Behaviour {
	/// <summary>How many times Play was called: the host's view of the sound.</summary>
	public int played;

	public void Play() => played++;
}

public static class Time {
	public static float time { get; internal set; }
	public static float deltaTime { get; internal set; }
	public static float timeScale = 1;
}

public static class Input {
	public static Vector3 mousePosition;
	/// <summary>Whether the host holds the left button down.</summary>
	public static bool held;
	internal static bool heldLastFrame;

	public static bool GetMouseButton(int button) => button == 0 && held;

	public static bool GetMouseButtonDown(int button) => GetMouseButton(button) && !heldLastFrame;
}

public static class Screen {
	public static int width = 800, height = 600;
}

/// <summary>Ints kept in playerprefs.txt in the working folder: read at first use, written on each change.</summary>
public static class PlayerPrefs {
	const string FileName = "playerprefs.txt";
	static Dictionary<string, int> prefs;

	static Dictionary<string, int> Prefs => prefs ??= File.Exists(FileName)
		? File.ReadAllLines(FileName).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
		: new Dictionary<string, int>();

	public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue(key, out int v) ? v : defaultValue;

	public static bool HasKey(string key) => Prefs.ContainsKey(key);

	public static void SetInt(string key, int value) {
		Prefs[key] = value;
		Save();
	}

	public static void DeleteAll() {
		Prefs.Clear();
		Save();
	}

	static void Save() => File.WriteAllLines(FileName, Prefs.Select(p => p.Key + "=" + p.Value));
}

public static class Application {
	public static int loadedLevel { get; internal set; }

	/// <summary>Takes effect at the end of the frame.</summary>
	public static void LoadLevel(int level) => Host.levelToLoad = level;

	public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
}

public static class Debug {
	public static void Log(object message) => Console.WriteLine(message);
}

/// <summary>
/// The host's part: the scene builders, and frames that run the lifecycle as the engine would:
/// Start, FixedUpdate every 0.02 s of scaled time, Update, then due coroutines, invokes, destroys and
/// the scene load.
/// </summary>
public static class Host {
	/// <summary>The builder for each scene number, which makes that scene's objects.</summary>
	public static Dictionary<int, Action> scenes = new Dictionary<int, Action>();
	internal static List<GameObject> objects = new List<GameObject>();
	internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
	internal static List<Coroutine> coroutines = new List<Coroutine>();
	internal static List<(MonoBehaviour owner, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
	internal static List<(Object obj, float due)> destroys = new List<(Object, float)>();
	internal static int levelToLoad = -1;
	static double time, fixedTime;
	static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

	internal class Coroutine {
		public MonoBehaviour owner;
		public IEnumerator body;
		public float due;
	}

	/// <summary>Empties the world and the clock, for a fresh start; PlayerPrefs stay.</summary>
	public static void Reset() {
		objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear(); scenes.Clear();
		levelToLoad = -1;
		Application.loadedLevel = 0;
		time = fixedTime = 0;
		Time.time = Time.deltaTime = 0;
		Time.timeScale = 1;
		Input.held = Input.heldLastFrame = false;
		Random.generator = new System.Random(1);
	}

	/// <summary>Runs frames of 0.02 s for the given seconds of real time.</summary>
	public static void Run(float seconds) {
		for (int i = 0; i < Math.Round(seconds / 0.02); i++) Frame();
	}

	public static void Frame(float seconds = 0.02f) {
		time += seconds * Time.timeScale;
		Time.time = (float)time;
		foreach (var b in behaviours.ToList()) Ready(b);
		while (fixedTime + 0.02 <= time + 1e-6) {
			fixedTime += 0.02;
			Time.deltaTime = 0.02f;
			foreach (var b in behaviours.ToList()) if (Ready(b)) Call(b, "FixedUpdate", null);
		}
		Time.deltaTime = seconds * Time.timeScale;
		foreach (var b in behaviours.ToList()) if (Ready(b)) Call(b, "Update", null);
		foreach (var c in coroutines.ToList()) {
			if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) coroutines.Remove(c);
			else if (c.due <= Time.time) Step(c);
		}
		foreach (var i in invokes.ToList()) {
			if (i.due > Time.time) continue;
			invokes.Remove(i);
			if (!i.owner.destroyed) Call(i.owner, i.method, null);
		}
		foreach (var d in destroys.ToList()) {
			if (d.due > Time.time) continue;
			destroys.Remove(d);
			Kill(d.obj);
		}
		if (levelToLoad >= 0) {
			foreach (var o in objects.ToList()) Kill(o);
			Application.loadedLevel = levelToLoad;
			levelToLoad = -1;
			scenes[Application.loadedLevel]();
		}
		Input.heldLastFrame = Input.held;
	}

	static bool Ready(MonoBehaviour b) {
		if (b.destroyed || !b.enabled || !b.gameObject.activeInHierarchy) return false;
		if (!b.started) {
			b.started = true;
			Call(b, "Start", null);
		}
		return true;
	}

	internal static void Awake(MonoBehaviour b) {
		if (b.awoken) return;
		b.awoken = true;
		Call(b, "Awake", null);
	}

	internal static void AwakeAll(GameObject o) {
		foreach (var b in o.components.OfType<MonoBehaviour>().ToList()) Awake(b);
		foreach (var c in o.transform.children.ToList()) if (c.gameObject.activeInHierarchy) AwakeAll(c.gameObject);
	}

	/// <summary>Calls a method of the behaviour by name, whatever its access, with the value if it takes one.</summary>
	internal static object Call(MonoBehaviour b, string name, object value) {
		var key = (b.GetType(), name);
		if (!methods.TryGetValue(key, out var m))
			methods[key] = m = key.Item1.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		return m?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
	}

	/// <summary>Runs the coroutine to its next wait.</summary>
	internal static void Step(Coroutine c) {
		if (c.body.MoveNext()) {
			c.due = Time.time + (c.body.Current is WaitForSeconds w ? w.seconds : 0);
			if (!coroutines.Contains(c)) coroutines.Add(c);
		} else coroutines.Remove(c);
	}

	static void Kill(Object obj) {
		obj.destroyed = true;
		if (obj is GameObject o) {
			objects.Remove(o);
			foreach (var c in o.components.ToList()) Kill(c);
			foreach (var c in o.transform.children.ToList()) Kill(c.gameObject);
		} else if (obj is Component c) {
			c.gameObject.components.Remove(c);
			if (c is MonoBehaviour b) behaviours.Remove(b);
		}
	}
}
}
