// The start: the Unity editor's part (builds the scene, presses Next Wave, plays frames).
using UnityEngine;

public static class Example {

  /// <summary>
  /// Scene must run first: it creates the objects whose components Runner.Instance holds.
  /// </summary>
  static void Main() {
    World world = Scene();
    Runner.Instance.waves.StartNextWave();
    Play(world);
  }

  public static World Scene() {
    // Clearing first drops objects and pending coroutines left by an earlier call, such as a
    // previous test.
    Engine.Clear();
    new GameObject("Camera").AddComponent<Camera>();
    GameObject unit = Prefab("Unit");
    unit.tag = "Unit";
    unit.AddComponent<Collider>();
    unit.AddComponent<NavMeshAgent>();
    // Game stays in the scene, so each component added below wakes at once.
    GameObject game = new("Game");
    game.AddComponent<AudioSource>();
    game.AddComponent<Gui>();
    game.AddComponent<Player>();
    World world = game.AddComponent<World>();
    world.prefabUnit = unit.AddComponent<Unit>();
    world.prefabProjectile = Prefab("Projectile").AddComponent<Projectile>();
    world.prefabParticles = new() { new() { name = "Blast", transform = Prefab("Blast").transform } };
    world.prefabAudioClips = new() { new() { name = "click", clip = new AudioClip { name = "click" } } };
    world.unitSpawnPoints = new() { Point(100), Point(-100) };
    world.mountainSpawnPoints = new() { Point(10), Point(-10), Point(0) };
    world.projectileSpawnPoint = Point(20);
    world.units = new();
    // Waves is added last, so if it reads World while waking it finds the fields above already
    // set.
    game.AddComponent<Waves>();
    return world;
  }

  public static void Play(World world) {
    while (Runner.Instance.waves.inProgress) {
      // Ten frames of 0.1 s advance Time.time by one second before each strike.
      for (int frame = 0; frame < 10; frame++) Engine.Frame(0.1f);
      if (world.units.Count == 0) continue;
      Vector3 at = world.units[0].transform.position;
      world.SpawnProjectile();
      world.SpawnParticles("Blast", at);
      world.DamageUnitsInRadius(at, 10f, 5f);
      world.PlayClick();
      world.CameraShake();
    }
  }

  static GameObject Prefab(string name) {
    GameObject prefab = new(name);
    // Deactivating takes the prefab out of the scene, so its components neither wake nor show up
    // in physics queries.
    prefab.SetActive(false);
    return prefab;
  }

  static Transform Point(float x) {
    Transform point = new GameObject("Point").transform;
    point.position = new Vector3(x, 0, 0);
    return point;
  }
}
