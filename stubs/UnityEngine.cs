// Stand-in for the Unity engine: only what the game, the example and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class HideInInspector : Attribute {}
public class WaitForEndOfFrame {}
public class WaitForSeconds { public float seconds; public WaitForSeconds(float seconds) => this.seconds = seconds; }
public static class Debug { public static void Log(object message) => Console.WriteLine(message); }
/// <summary>
/// Settable here and advanced only by Engine.Frame; Unity's Time.time is read-only.
/// </summary>
public static class Time { public static float time; }

public static class Mathf {
  public static int RoundToInt(float f) => (int)Math.Round(f);
  public static int FloorToInt(float f) => (int)Math.Floor(f);
}

public static class Random {
  static System.Random random = new();
  public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
  public static int Range(int min, int max) => random.Next(min, max);
  public static Vector2 insideUnitCircle { get {
    Vector2 p = new() { x = Range(-1f, 1f), y = Range(-1f, 1f) };
    return p.x * p.x + p.y * p.y > 1 ? insideUnitCircle : p;
  } }
}

public struct Vector2 {
  public float x, y;
  public static Vector2 operator *(Vector2 v, float d) => new() { x = v.x * d, y = v.y * d };
}

public struct Vector3 {
  public float x, y, z;
  public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
  public static readonly Vector3 zero = new(), right = new(1, 0, 0);
  public float sqrMagnitude => x * x + y * y + z * z;
  public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
  public static Vector3 operator *(Vector3 v, float d) => new(v.x * d, v.y * d, v.z * d);
}

public struct Quaternion { public static readonly Quaternion identity; }

public class Object {
  public string name;

  public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
    GameObject source = ((Component)original).gameObject, copy = new(source.name) { tag = source.tag };
    copy.transform.position = position;
    copy.components.AddRange(source.components.Skip(1).Select(c => (Component)c.MemberwiseClone()));
    // Clones here always wake, even from an inactive prefab; Unity's clone of an inactive object
    // stays inactive.
    foreach (Component c in copy.components) { c.gameObject = copy; c.Wake(); }
    return copy.components[source.components.IndexOf((Component)original)];
  }

  /// <summary>
  /// Removed at once here; Unity destroys the object after the current frame's updates.
  /// </summary>
  public static void Destroy(GameObject gameObject) => Engine.scene.Remove(gameObject);
}

public class GameObject : Object {
  public string tag;
  internal List<Component> components = new();
  public Transform transform => (Transform)components[0];

  public GameObject(string name) {
    this.name = name;
    Engine.scene.Add(this);
    components.Add(new Transform { gameObject = this });
  }

  /// <summary>
  /// Deactivating drops the object from the scene for good here; Unity keeps it and allows
  /// reactivation.
  /// </summary>
  public void SetActive(bool value) { if (!value) Engine.scene.Remove(this); }

  public T AddComponent<T>() where T : Component, new() {
    T c = new T { gameObject = this };
    components.Add(c);
    if (Engine.scene.Contains(this)) c.Wake();
    return c;
  }
}

public class Component : Object {
  public GameObject gameObject;
  public Transform transform => gameObject.transform;
  public T GetComponent<T>() => gameObject.components.OfType<T>().FirstOrDefault();
  public bool CompareTag(string tag) => gameObject.tag == tag;

  /// <summary>
  /// Start runs right after Awake here; Unity delays it until just before the first Update.
  /// </summary>
  internal void Wake() {
    foreach (string method in new[] { "Awake", "Start" })
      GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(this, null);
  }
}

public class Transform : Component { public Vector3 position; public Quaternion rotation; }

public class Collider : Component {}
public class AudioClip : Object {}

public class AudioSource : Component {
  public void PlayOneShot(AudioClip clip, float volumeScale) => Debug.Log("Sound " + clip.name); // no sound device here
}
public class Camera : Component { public static Camera main; void Awake() { main = this; } }
public class MonoBehaviour : Component { public void StartCoroutine(IEnumerator routine) => Engine.Resume(routine); }
public struct NavMeshHit { public Vector3 position; }

public static class NavMesh {
  public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask) {
    hit = new() { position = new(sourcePosition.x, 0, sourcePosition.z) }; // the ground is y = 0
    return Math.Abs(sourcePosition.y) <= maxDistance;
  }
}

public class NavMeshAgent : Component {
  public Vector3 destination;
  public bool SetDestination(Vector3 target) { destination = target; return true; } // nothing walks
}

public static class Physics {
  /// <summary>
  /// Tests only each collider's transform position, not its shape as Unity does.
  /// </summary>
  public static Collider[] OverlapSphere(Vector3 position, float radius) =>
    Engine.scene.SelectMany(g => g.components.OfType<Collider>())
      .Where(c => (c.transform.position - position).sqrMagnitude <= radius * radius).ToArray();
}

// The stand-in's host part: the frame loop.
public static class Engine {
  internal static List<GameObject> scene = new();
  static Dictionary<IEnumerator, float> routines = new(); // the time each resumes

  internal static void Resume(IEnumerator routine) {
    if (routine.MoveNext()) routines[routine] = Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0);
    else routines.Remove(routine);
  }

  public static void Frame(float seconds) {
    Time.time += seconds;
    foreach (IEnumerator routine in routines.Where(r => r.Value <= Time.time).Select(r => r.Key).ToList()) Resume(routine);
  }

  public static void Clear() { scene.Clear(); routines.Clear(); }
}
