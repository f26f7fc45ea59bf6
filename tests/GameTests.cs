/*
 * xUnit tests that rebuild the example scene each time and check waves, blasts and effects through
 * the Runner singleton, which persists between tests.
 */
using UnityEngine;
using Xunit;

public class GameTests {

  Runner run = Runner.Instance;

  [Fact]
  public void WaveWon() {
    World world = Example.Scene();
    Assert.Equal("Mountain King", run.gui.modalTitle);
    run.waves.StartNextWave();
    run.waves.StartNextWave();
    Assert.Equal("Wave already started!", run.gui.modalMessage);
    Example.Play(world);
    Assert.Equal(("Battle Won!", 8, 2), (run.gui.modalTitle, run.player.souls, run.waves.current));
  }

  [Fact]
  public void WaveLost() {
    Example.Scene();
    run.waves.StartNextWave();
    // Setting health to zero is expected to lose the wave; frames then step one second at a time.
    run.player.health = 0;
    while (run.waves.inProgress) Engine.Frame(1);
    Assert.Equal(("Battle Lost", 1, 100f, 0), (run.gui.modalTitle, run.waves.current, run.player.health, run.world.units.Count));
  }

  [Fact]
  public void BlastRadius() {
    World world = Example.Scene();
    // far starts at 10 + 1 × 5 = 15 health and, 9 units out, is expected to stay untouched by the
    // radius-4 blast.
    Unit near = world.SpawnUnit(Vector3.right), far = world.SpawnUnit(Vector3.right * 9).SetDifficulty(1);
    world.DamageUnitsInRadius(Vector3.zero, 4, 5);
    Assert.Equal((6f, 15f), (near.health, far.health));
    world.DamageUnitsInRadius(Vector3.zero, 6, 5);
    Assert.Equal(new[] { far }, world.units);
  }

  [Fact]
  public void Effects() {
    World world = Example.Scene();
    Vector3 at = new(50, 0, 5);
    // Squared distances from (50, 0, 5) to mountain points x = 10, -10 and 0 are 1625, 3625 and
    // 2525, so x = 10 is nearest.
    Assert.Equal(Vector3.right * 10, world.ClosestPointToMountain(at));
    Assert.Equal(world.projectileSpawnPoint.position, world.SpawnProjectile().transform.position);
    Assert.Equal(at, world.SpawnParticles("BLAST", at).position);
    world.CameraShake();
    Engine.Frame(0.3f);
    world.CameraShake(); // still shaking: ignored
    Engine.Frame(0.3f);
    Assert.False(LeanTween.isTweening(Camera.main.gameObject));
  }
}
