/*
 * One shared instance links the waves, world, GUI and player that components assign to it; events
 * are only logged.
 */
using UnityEngine;

public class Runner {

  public static readonly Runner Instance = new Runner();

  public Waves waves;
  public World world;
  public Gui gui;
  public Player player;

  public void TrackEvent(string name, string value) {
    Debug.Log("Event " + name + ": " + value); // the analytics stand-in
  }
}
