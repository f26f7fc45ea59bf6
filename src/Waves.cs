/*
 * Runs enemy waves as a coroutine. StartNextWave refuses to start while a wave is running and
 * otherwise launches WaveCo. WaveCo spawns a number of units that grows with each wave, then polls
 * until the unit list is empty or the player is dead. It then rewards a win or reports a loss,
 * resets the world and the player, and clears inProgress.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class Waves : MonoBehaviour {

  [HideInInspector] public bool inProgress;

  private Runner run;

  public int initialUnits = 8;
  public float unitMultiplier = 1.3f;

  [HideInInspector] public int current = 1;

  void Awake(){
    run = Runner.Instance;
    current = 1; // reset
    run.waves = this; // tie-in 
  }

  void Start(){
    run.gui.ModalShow("Click <b>Next Wave</b> to Begin!", "Mountain King", 3f);
  }

  public void StartNextWave(){
    // Only one WaveCo may run at a time; inProgress is cleared near the end of WaveCo.
    if(inProgress){
      run.gui.ModalShow("Wave already started!", string.Empty, 1f);
      return;
    }
    inProgress = true;
    run.TrackEvent("Wave", current.ToString());
    StartCoroutine(WaveCo());
  }

  IEnumerator WaveCo(){
    // With the defaults 8 and 1.3, wave 1 gives 10.4, rounded to 10 units, and wave 2 gives 20.8,
    // rounded to 21.
    int unitsThisWave = Mathf.RoundToInt(initialUnits * current * unitMultiplier);
    run.world.ClearAllUnits();
    run.gui.ModalShow("Incoming Attack. Get Ready!", "Wave #" + current, 2.5f);
    Debug.Log("* Wave #" + current +" Start - " + unitsThisWave);
    for (int i = 0; i < unitsThisWave; i++) {
      SpawnAndPathUnit();
      yield return new WaitForEndOfFrame();
      // i starts at 0, so the first unit is followed by a 3 to 6 second pause, and so is every
      // fifth unit after it.
      if(i % 5 == 0){ // space them out slightly every 5th one
        yield return new WaitForSeconds(Random.Range(3f,6f));
      }
    }

    // wave end or killed
    while(run.world.units.Count > 0 && run.player.health > 0){
      // Polls every two seconds.
      Debug.Log("Unit count " + run.world.units.Count);
      yield return new WaitForSeconds(2);
    }
    string endTitle = "Default";
    string endMessage;
    if(run.player.health <= 0) {
      endTitle = "Battle Lost";
      endMessage = "Enemies have overrun your mountain!\n\n Try <b>Upgrading</b> your mountain and try again";
      run.TrackEvent("WaveLoss", current.ToString());
    } else {
      // Only a win advances current, so a lost wave is replayed at the same number; for example,
      // winning wave 3 grants 24 souls.
      int soulsBonus = current * 8;
      endTitle = "Battle Won!";
      endMessage = "You have successfully repelled the attackers! \n\n <b>Bonus</b> Souls granted: <b>" + soulsBonus + "</b>";
      run.TrackEvent("WaveWin", current.ToString());
      run.player.SoulsChange(soulsBonus);
      current++;
    }
    // reset world
    run.world.ClearAllUnits();
    run.player.HealthReset();
    run.player.ManaReset();
    // Cleared before the end modal, so Next Wave can be started again.
    inProgress = false;

    run.gui.ModalShow(endMessage, endTitle, 4f);

    yield return null;
  }

  void SpawnAndPathUnit(){
    // Spawns at a random spawn point jittered up to 25 units, and paths to the nearest mountain
    // point jittered up to 5, both snapped to the nav mesh.
    Vector3 spawnLoc = run.world.ClosestWalkable(run.world.RandomPositionOffset(run.world.RandomSpawnLoc(), 25f)); 
    Vector3 pathLoc = run.world.ClosestWalkable(run.world.RandomPositionOffset(run.world.ClosestPointToMountain(spawnLoc), 5f));
    // current / 5 is integer division, so waves 1 to 4 give difficulty 0 and waves 5 to 9 give 1.
    run.world.SpawnUnit(spawnLoc).SetDifficulty( Mathf.FloorToInt(current / 5 )).PathTo(pathLoc);
  }
	
}
