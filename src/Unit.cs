/*
 * Difficulty adds 5 health per level to the base 10; damage to zero or below drops the unit from
 * the world's list and destroys it.
 */
using UnityEngine;

public class Unit : MonoBehaviour {

  public float health = 10f;

  public Unit SetDifficulty(int difficulty) {
    health += difficulty * 5f;
    return this;
  }

  public void PathTo(Vector3 loc) {
    GetComponent<NavMeshAgent>().SetDestination(loc);
  }

  public void Damage(float damage) {
    health -= damage;
    if (health <= 0) {
      Runner.Instance.world.units.Remove(this);
      Destroy(gameObject);
    }
  }
}
