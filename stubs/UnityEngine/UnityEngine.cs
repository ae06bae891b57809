// Stands in for the Unity engine, the host, which can't be had here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object {
	public string name { get; set; }

	/// The loaded scene's objects, in the order made.
	internal static readonly List<GameObject> scene = new();

	/// <summary>
	/// Unlike Unity, which skips inactive objects, these searches also return components of objects
	/// turned off with SetActive.
	/// </summary>
	public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
	public static T[] FindObjectsOfType<T>() where T : Object => scene.SelectMany(g => g.components).OfType<T>().ToArray();

	public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
		GameObject copy = new();
		(copy.transform.position, copy.transform.rotation) = (position, rotation);
		// Unlike Unity's Instantiate, this copies no children and makes only shallow member copies
		// of the other components.
		foreach (Component component in original.components.Where(c => c is not Transform)) {
			Component clone = (Component)component.MemberwiseClone();
			clone.gameObject = copy;
			copy.components.Add(clone);
		}
		return copy;
	}

	public static void DontDestroyOnLoad(GameObject target) => target.kept = true;
	public static implicit operator bool(Object o) => (object)o != null;
}

public class GameObject : Object {
	internal readonly List<Component> components = new();
	internal bool kept;
	public Transform transform { get; }
	public bool activeSelf = true;

	public GameObject() {
		transform = AddComponent<Transform>();
		scene.Add(this);
	}

	public T AddComponent<T>() where T : Component, new() {
		T component = new() { gameObject = this };
		components.Add(component);
		return component;
	}

	public void SetActive(bool value) => activeSelf = value;
}

public class Component : Object {
	public GameObject gameObject { get; internal set; }
	public Transform transform => gameObject.transform;

	public T GetComponentInChildren<T>() where T : Component => gameObject.components.OfType<T>().FirstOrDefault()
		?? transform.children.Select(c => c.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
	public T GetComponentInParent<T>() where T : Component => gameObject.components.OfType<T>().FirstOrDefault() ?? transform.parent?.GetComponentInParent<T>();
}

/// World positions, each object's its own.
public class Transform : Component {
	public Vector3 position;
	public Quaternion rotation;
	public Vector3 localScale;
	public Transform parent;
	internal IEnumerable<Transform> children => scene.Select(g => g.transform).Where(t => t.parent == this);

	/// The z axis turned by Euler angles x, then y.
	public Vector3 forward {
		get {
			float x = rotation.eulerAngles.x * MathF.PI / 180, y = rotation.eulerAngles.y * MathF.PI / 180;
			return new(MathF.Cos(x) * MathF.Sin(y), -MathF.Sin(x), MathF.Cos(x) * MathF.Cos(y));
		}
	}

	public void Translate(Vector3 translation) => position = position + translation;
	public Transform GetChild(int index) => children.ElementAt(index);
}

public class Behaviour : Component { public bool enabled = true; }

public class WaitForSeconds(float seconds) { public readonly float seconds = seconds; }

public class MonoBehaviour : Behaviour {
	internal static readonly List<(MonoBehaviour owner, IEnumerator frames)> routines = new();
	private static readonly HashSet<MonoBehaviour> started = new();

	public void StartCoroutine(IEnumerator steps) {
		IEnumerator frames = Frames(steps);
		if (frames.MoveNext()) routines.Add((this, frames));
	}

	/// After WaitForSeconds it waits that long, else a frame.
	private static IEnumerator Frames(IEnumerator steps) {
		while (steps.MoveNext()) {
			float wakeTime = Time.time + (steps.Current is WaitForSeconds wait ? wait.seconds : 0);
			do yield return null; while (Time.time < wakeTime);
		}
	}

	/// Time goes on; new behaviours awake and start; all update; earlier coroutines go on.
	public static void RunFrame() {
		var waiting = routines.ToArray();
		// Each frame here is a fixed 1/30 second, whereas Unity's frame time varies.
		Time.time += Time.deltaTime;
		MonoBehaviour[] all = FindObjectsOfType<MonoBehaviour>();
		MonoBehaviour[] fresh = Array.FindAll(all, started.Add);
		// Awake runs on the first frame after AddComponent here; Unity calls it during
		// AddComponent.
		foreach (MonoBehaviour behaviour in fresh) behaviour.Call("Awake");
		foreach (MonoBehaviour behaviour in fresh) behaviour.Call("Start");
		// Update is called even on disabled behaviours and inactive objects, which Unity skips.
		foreach (MonoBehaviour behaviour in all) behaviour.Call("Update");
		foreach (var routine in waiting) {
			if (routines.Contains(routine) && !routine.frames.MoveNext()) routines.Remove(routine);
		}
		Input.mouseDown = false;
		Input.keyDown = null;
	}

	private void Call(string message) => GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
}

public static class Application {
	/// The scenes LoadLevel builds.
	public static readonly Dictionary<string, Action> levels = new();
	public static string loadedLevelName { get; private set; }
	public static event Action quitting;

	/// <summary>
	/// The scene is swapped at once, inside this call, and a name that is not registered throws;
	/// Unity finishes the load at the next frame.
	/// </summary>
	public static void LoadLevel(string name) {
		Object.scene.RemoveAll(g => !g.kept);
		MonoBehaviour.routines.RemoveAll(r => !r.owner.gameObject.kept);
		loadedLevelName = name;
		levels[name]();
	}

	public static void Quit() => quitting?.Invoke();
}

public struct Vector3(float x, float y, float z) {
	public float x = x, y = y, z = z;

	public static Vector3 zero => default;
	public static Vector3 down => new(0, -1, 0);
	public static Vector3 forward => new(0, 0, 1);
	public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a) => new(-a.x, -a.y, -a.z);
	public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);

	public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => new(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t), Mathf.Lerp(a.z, b.z, t));
}

/// Kept as Euler angles.
public struct Quaternion {
	public Vector3 eulerAngles;

	public static Quaternion identity => default;
	public static Quaternion Euler(float x, float y, float z) => new() { eulerAngles = new(x, y, z) };
	public static Quaternion Lerp(Quaternion a, Quaternion b, float t) => new() { eulerAngles = Vector3.Lerp(a.eulerAngles, b.eulerAngles, t) };
}

public static class Mathf {
	public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);

	/// Plain smooth noise in 0..1.
	public static float PerlinNoise(float x, float y) => 0.5f + 0.5f * MathF.Sin(x + y);
}

public static class Random {
	private static readonly System.Random random = new();

	public static int Range(int min, int max) => random.Next(min, max);
	public static float Range(float min, float max) => min + (max - min) * random.NextSingle();
}

public static class Time {
	public static float time { get; internal set; }
	public static float deltaTime => 1f / 30;
}

public static class Debug {
	public static void Log(object message) => Console.WriteLine(message);
}

public enum KeyCode { B }

public static class Input {
	public static bool mouseDown;
	public static KeyCode? keyDown;
	public static Vector3 mousePosition;

	public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
	public static bool GetKeyDown(KeyCode key) => keyDown == key;
}

public class Light : Behaviour { public float intensity = 1; }

public class ParticleSystem : Component {
	public bool enableEmission = true;
	public bool isPlaying { get; private set; }

	public void Play() => isPlaying = true;
}

public class LineRenderer : Behaviour {
	public Material material;

	/// <summary>
	/// Both setters are empty here, whereas Unity's set the drawn line's points and width.
	/// </summary>
	public void SetPosition(int index, Vector3 position) { }

	public void SetWidth(float start, float end) { }
}

public class Material : Object { }

/// A named blank placeholder.
public class AudioClip : Object { }

/// Prints each sound it plays.
public class AudioSource : Behaviour {
	public AudioClip clip;
	public bool isPlaying { get; private set; }

	public void Play() {
		isPlaying = true;
		PlayOneShot(clip);
	}

	public void Stop() => isPlaying = false;
	public void PlayOneShot(AudioClip sound) => Debug.Log("sound: " + sound.name);
}

public class Camera : Behaviour {
	/// A screen point is a world x,y; the ray looks straight ahead.
	public Ray ScreenPointToRay(Vector3 position) => new() { origin = new(position.x, position.y, transform.position.z) };
}

public struct Ray { public Vector3 origin; }

public class Collider : Component { public float radius = 0.5f; }

public struct RaycastHit { public Collider collider; }

public static class Physics {
	public static bool Raycast(Ray ray, out RaycastHit hit) {
		hit = new() { collider = Object.FindObjectsOfType<Collider>().OrderBy(c => c.transform.position.z).FirstOrDefault(c => {
			Vector3 at = c.transform.position + -ray.origin;
			return at.z >= 0 && at.x * at.x + at.y * at.y <= c.radius * c.radius;
		}) };
		return hit.collider;
	}
}
