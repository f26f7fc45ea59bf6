/*
 * Holds health, mana and souls; waking registers it with Runner and fills health and mana to their
 * maxima.
 */
using UnityEngine;

public class Player : MonoBehaviour {

  public float healthMax = 100f;
  public float manaMax = 100f;

  public float health;
  public float mana;
  public int souls;

  void Awake() {
    Runner.Instance.player = this; // tie it in
    HealthReset();
    ManaReset();
  }

  public void SoulsChange(int amount) {
    souls += amount;
  }

  public void HealthReset() {
    health = healthMax;
  }

  public void ManaReset() {
    mana = manaMax;
  }
}
