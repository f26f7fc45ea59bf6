/*
 * Holds scene references and helpers used by waves and other game code. It spawns units,
 * projectiles and particles, and tracks live units in a list. It also applies area damage through
 * physics overlap, snaps positions to the nav mesh, offsets positions at random, looks up sounds
 * by name and plays a fading camera shake. Awake registers the component with Runner.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[System.Serializable]
public struct AudioClipGroup {
  public string name;
  public AudioClip clip;
}

[System.Serializable]
public struct ParticleGroup {
  public string name;
  public Transform transform;
}

public class World : MonoBehaviour {

  public Unit prefabUnit;
  public Projectile prefabProjectile;
  public List<ParticleGroup> prefabParticles;
  public List<AudioClipGroup> prefabAudioClips;

  public List<Upgrades> upgrades;
  public List<Transform> unitSpawnPoints;
  public Transform projectileSpawnPoint;
  public List<Transform> mountainSpawnPoints;

  Quaternion cameraRotationInitial;

  /// <summary>
  /// SpawnUnit adds to this list and ClearAllUnits empties it; Waves polls its Count to detect the
  /// end of a wave.
  /// </summary>
  [HideInInspector] public List<Unit> units;
  AudioSource audioSource;
  public Mountain mountain;

  void Awake() {
    audioSource = GetComponent<AudioSource>();
    Runner.Instance.world = this; // tie it in
  }

  void Start() {
    cameraRotationInitial = Camera.main.transform.rotation;
  }

  public void DamageUnitsInRadius(Vector3 inLoc, float damage, float radius) {
    // Every collider in the sphere is checked, but only those tagged Unit that also carry a Unit
    // component take damage.
    Collider[] cols = Physics.OverlapSphere(inLoc, radius);
    for (int i = 0; i < cols.Length; i++) {
      if (cols[i].CompareTag("Unit")) {
        Unit u = cols[i].GetComponent<Unit>();
        if (u != null) {
          u.Damage(damage);
        }
      }
    }
  }

  public Vector3 ClosestWalkable(Vector3 inLoc) {
    NavMeshHit closestHit;
    // Searches up to 100 units away using area mask 1; if nothing is found, the input position is
    // returned unchanged.
    if (NavMesh.SamplePosition(inLoc, out closestHit, 100f, 1)) {
      inLoc = closestHit.position;
    }
    return inLoc;
  }

  public Vector3 ClosestPointToMountain(Vector3 spawnLoc) {
    Vector3 point = Vector3.zero;
    // Compared against squared distances, so points farther than about 316 units (the square root
    // of 100000) are skipped; if none is nearer, Vector3.zero is returned.
    float lastDist = 100000f;
    foreach (Transform t in mountainSpawnPoints) {
      if ((t.position - spawnLoc).sqrMagnitude < lastDist) {
        lastDist = (t.position - spawnLoc).sqrMagnitude;
        point = t.position;
      }
    }
    return point;
  }

  public Vector3 RandomPositionOffset(Vector3 inLoc, float radius = 20f) {
    // slightly offset it.
    Vector2 insideCircle = Random.insideUnitCircle * radius;
    inLoc.x += insideCircle.x;
    inLoc.z += insideCircle.y;
    return inLoc;
  }

  public Unit SpawnUnit(Vector3 spawnLoc) {
    Unit u = Instantiate(prefabUnit, spawnLoc, Quaternion.identity) as Unit;
    units.Add(u);
    return u;
  }

  public void ClearAllUnits() {
    foreach (var u in units) {
      Destroy(u.gameObject);
    }
    // Emptied after destroying the objects so the list holds no references to destroyed units.
    units.Clear();

    Debug.Log("* All Units removed");
  }

  public Vector3 RandomSpawnLoc() {
    return unitSpawnPoints[Random.Range(0, unitSpawnPoints.Count)].position;
  }

  public Projectile SpawnProjectile() {
    return Instantiate(prefabProjectile, projectileSpawnPoint.position, Quaternion.identity) as Projectile;
  }

  public Transform SpawnParticles(string name, Vector3 inLoc) {
    name = name.ToLower();
    // Matching ignores case on both sides, so "Explosion" finds an entry named "explosion".
    return Instantiate(prefabParticles.Find(item => item.name.ToLower() == name).transform, inLoc, Quaternion.identity) as Transform;
  }


  public void PlayClick() {
    PlaySound("click", 1f);
  }

  public void PlaySound(string name, float inVol = 1f) {
    audioSource.PlayOneShot(soundNameToClip(name), inVol);
  }

  protected AudioClip soundNameToClip(string soundName) {
    // Same case-insensitive lookup as SpawnParticles.
    return prefabAudioClips.Find(item => item.name.ToLower() == soundName.ToLower()).clip;
  }

  public void CameraShake() {
    // Any running tween on the camera blocks a new shake, so shakes do not stack.
    if (LeanTween.isTweening(Camera.main.gameObject)) return;

    float amt = 0.4f;
    float t = 0.24f;
    float easedDown= 0.5f;

    // Rotates 0.4 around local x with a shake ease and repeats three times; on completion, the
    // rotation saved in Start is restored.
    LTDescr shakeTween = LeanTween.rotateAroundLocal(Camera.main.gameObject, Vector3.right, amt, t).setEase(LeanTweenType.easeShake).setLoopClamp().setRepeat(3).setOnComplete(()=>{
      Camera.main.transform.rotation = cameraRotationInitial;
    });

    // Over 0.5 seconds this lowers the shake amount from 0.4 to 0, so each repeat is weaker.
    LeanTween.value(Camera.main.gameObject, amt, 0f, easedDown).setOnUpdate((float val)=> {
      shakeTween.setTo(Vector3.right * val);
    }).setEase(LeanTweenType.easeOutQuad);
  }



}
