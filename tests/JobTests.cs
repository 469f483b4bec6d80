/*
 * Each test here drives the level through `Play`, which rebuilds scene 0 and runs one frame before
 * every test. Tests then advance whole frames of 1/60 s with `Run`, `Press` and `Hit`, and check
 * the state left on the manager, the ship and the tagged objects. `ship` and `manager` are looked
 * up again on each use, so they follow a reloaded scene.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// One test for each job in shared/JOBS.md.
/// </summary>
public class JobTests : Play
{
	[Fact]
	public void BarClockCountsBarsSpawnsMarkersAndStartsTheSoundtrack()
	{
		Assert.False(manager.soundtrack.isPlaying);
		Run(120);
		Assert.Equal(1, manager.currentTact);
		// 120 frames are two seconds, and in that time one bar has been counted and its marker
		// spawned at x 10.5.
		Assert.Equal(10.5f, Tagged("Tact").Single().transform.position.x);
		Assert.True(manager.soundtrack.isPlaying);
	}

	[Fact]
	public void NotesSpawnOnTheirButtonMoveDownAndTellTheManager()
	{
		GameObject note = Tagged("Note").Single();
		NoteTrigger trigger = note.GetComponent<NoteTrigger>();
		// Compares printed vectors, so float noise below the printed precision can't fail the
		// check.
		Assert.Equal(new Vector3(9, 4, 0).ToString(), note.transform.position.ToString());
		Assert.Equal(rythmEffect.Move, trigger.myStuff.effect);
		Assert.Equal(0.3f, trigger.myStuff.effectPerNote);
		Run(60);
		Assert.Equal(2, note.transform.position.y, 2);
		Assert.Equal("move note", note.GetComponent<SpriteRenderer>().sprite.name);
		Run(61);
		// A destroyed Unity object tests as false, so this checks that the note was removed after
		// passing its line.
		Assert.False(note);
		// The removed note handed its own stuff object to the manager, and the next note carries a
		// separate instance.
		Assert.Same(trigger.myStuff, manager.stuffs[0]);
		Assert.NotSame(trigger.myStuff, Tagged("Note").First().GetComponent<NoteTrigger>().myStuff);
	}

	[Fact]
	public void TimedPressAddsToTheResourceAndShowsTheJudgment()
	{
		// By the windows in `RuleTests`, a delay of 6 frames is perfect, so the result is 1 + 0.3
		// = 1.3.
		Hit(1, 6);
		Assert.Equal(1.3f, ship.nextMovement, 4);
		Assert.Equal("perfect", Program.Judgment(manager.text1));
		Run(61);
		// After 61 frames without a press, the judgment text falls back to "-".
		Assert.Equal("-", Program.Judgment(manager.text1));
	}

	[Fact]
	public void ActivatorPicksARhythmFromTheNextBarOn()
	{
		// Holding the activator together with an action button picks that action's rhythm, which
		// is queued in `nextRythms` and is not yet live.
		Press("ActivatorButton", "ProjectileButton");
		Assert.Contains(activator.fireRythm, manager.nextRythms);
		Assert.DoesNotContain(activator.fireRythm, manager.rythms);
		Assert.True(ship.repair1.enabled);
		Assert.False(ship.repair2.enabled);
		// Another 120 frames, one bar, moves the queued rhythm into `rythms`.
		Run(120);
		Assert.Contains(activator.fireRythm, manager.rythms);
	}

	[Fact]
	public void MoveRhythmSwapsMovementOncePerPass()
	{
		Run(200);
		Assert.Equal(1, ship.movement);
		Run(45);
		Assert.Equal(0.85f, ship.movement, 4);
		Assert.Equal(0.4f, ship.nextMovement);
	}

	[Fact]
	public void ShipAcceleratesUpToItsCapAndStaysInsideItsWalls()
	{
		// `Run` resets `Input.buttons` on every call but leaves `Input.axes` alone, so this axis
		// stays held until the next test's constructor clears it.
		Input.axes["HorizontalP1"] = 1;
		Run(60);
		Vector3 before = ship.transform.position;
		Run(1);
		// With the cap at 6 units per second, one frame of 1/60 s moves the ship 0.1.
		Assert.Equal(6f / 60, (ship.transform.position - before).magnitude, 4);
		Input.axes["VerticalP1"] = -1;
		Run(120);
		// Held down-right for two more seconds, the ship stops at the walls (8, -4.5).
		Assert.Equal(new Vector3(8, -4.5f, 0).ToString(), ship.transform.position.ToString());
	}

	[Fact]
	public void ProjectileButtonFiresOneProjectileThatFliesOffTheScreen()
	{
		Press("ProjectileButton");
		Assert.Equal(9, ship.projectiles);
		GameObject projectile = Tagged("projectile").Single();
		Assert.Equal(0, projectile.transform.position.x);
		// After 90 frames the projectile has left the screen and been destroyed.
		Run(90);
		Assert.False(projectile);
	}

	[Fact]
	public void RocketExplodesOnAnEnemyAndTheExplosionDealsItsDamage()
	{
		// The enemy is parked in the rocket's path with its movement off, so the hit lands within
		// 3 frames.
		GameObject enemy = Still("FlippedEnemy", 0, -1.8f);
		Press("RocketButton");
		Assert.Equal(2, ship.rockets);
		Run(3);
		Assert.Empty(Tagged("rocket"));
		Assert.Equal(enemy.transform.position.ToString(), Tagged("explosion").Single().transform.position.ToString());
		Assert.False(enemy);
		Run(30);
		Assert.Empty(Tagged("explosion"));
	}

	[Fact]
	public void DashRaisesMaxVelocityForItsDurationWithTheSpecialFlame()
	{
		Thruster thruster = ship.GetComponent<Thruster>();
		Press("DashButton");
		Assert.Equal(0, ship.dashs);
		Assert.Equal(12, ship.maxVelocity);
		Assert.Contains(thruster.specialfire, flame => flame.enabled);
		// Records which default flame is lit on each of 20 frames, so the check can confirm that
		// the flames cycle through indices 0 to 2.
		int[] frames = Enumerable.Range(0, 20).Select(i => { Run(1); return Array.FindIndex(thruster.defaultfire, flame => flame.enabled); }).ToArray();
		Assert.Equal(new[] { 0, 1, 2 }, frames.Distinct().OrderBy(frame => frame));
		// After 40 frames in all, the dash is over, the cap is back to 6 and the special flames
		// are off.
		Run(20);
		Assert.Equal(6, ship.maxVelocity);
		Assert.DoesNotContain(thruster.specialfire, flame => flame.enabled);
	}

	[Fact]
	public void ShieldLayerShowsTheShieldUntilItExpires()
	{
		Press("ShieldButton");
		Assert.Equal(0, ship.shields);
		Assert.Equal(1, ship.shieldCount);
		Assert.True(ship.myShield.enabled);
		// 180 frames are three seconds, and by then the single shield layer has expired.
		Run(180);
		Assert.Equal(0, ship.shieldCount);
		Assert.False(ship.myShield.enabled);
	}

	[Fact]
	public void EnemyCostsHealthAndTheLastHealthReloadsTheLevel()
	{
		// Keeps the first ship, because `ship` finds the Player again after the reload and would
		// return the new one.
		Ship first = ship;
		GameObject hunter = Still("HunterEnemy", 0, -3);
		Run(1);
		Assert.Equal(2, first.health);
		Assert.False(hunter);
		first.health = 1;
		Still("SineEnemy", 0, -3);
		Run(1);
		// At one health the next hit destroys this ship and reloads scene 0, whose new ship starts
		// at 3.
		Assert.False(first);
		Assert.Equal(3, ship.health);
		Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
	}

	[Fact]
	public void EnemiesScrollDownThenFollowTheirPath()
	{
		GameObject sine = Named("Enemy", "SineEnemy");
		GameObject hunter = Named("Enemy", "HunterEnemy");
		Run(60);
		// The expected value reads as a start at y 8 falling one unit per second over 61 frames:
		// one in the constructor and 60 here.
		Assert.Equal(8 - 61f / 60, sine.transform.position.y, 3);
		sine.transform.position = new Vector3(-3, 4, 0);
		hunter.transform.position = new Vector3(3, 2, 0);
		float distance = (hunter.transform.position - ship.transform.position).magnitude;
		Run(30);
		Assert.NotEqual(-3, sine.transform.position.x);
		// Once on its path, the sine enemy no longer scrolls.
		Assert.Equal(0, sine.GetComponent<ScrollMover>().scrollSpeed);
		Assert.True((hunter.transform.position - ship.transform.position).magnitude < distance - 1);
		// Just above y -20, two frames are enough to carry the enemy past the bound where it is
		// removed.
		sine.transform.position = new Vector3(-3, -19.99f, 0);
		Run(2);
		Assert.False(sine);
	}

	[Fact]
	public void ProjectilesDamageAnEnemyUntilItIsRemoved()
	{
		GameObject enemy = Still("SineEnemy", 0, -1.2f);
		// With health 2, the first projectile leaves 1 and the second removes the enemy.
		enemy.GetComponent<EnemyHealth>().health = 2;
		Press("ProjectileButton");
		Run(20);
		Assert.Empty(Tagged("projectile"));
		Assert.Equal(1, enemy.GetComponent<EnemyHealth>().health);
		Press("ProjectileButton");
		Run(20);
		Assert.False(enemy);
	}

	[Fact]
	public void PowerUpsHideOnTouchThenApplyTheirEffect()
	{
		// Each power-up is touched in turn: it hides on the first frame and is destroyed two
		// frames later.
		foreach (GameObject powerUp in Tagged("PowerUp"))
		{
			powerUp.transform.position = ship.transform.position;
			Run(1);
			Assert.False(powerUp.GetComponent<SpriteRenderer>().enabled);
			Run(2);
			Assert.False(powerUp);
		}
		// Only one MultiShot was collected, so double shot is on and triple is off, and the health
		// power-up raised health from 3 to 4.
		Assert.True(ship.powerUpDoubleShotIsActive);
		Assert.False(ship.powerUpTripleShotIsActive);
		Assert.True(ship.powerUpMagnetIsActive);
		Assert.True(ship.powerUpPerfectIsActive);
		Assert.Equal(4, ship.health);
	}

	[Fact]
	public void HudShowsHealthAndFillsAndSectionsSpreadAcrossTheSlider()
	{
		Press("ProjectileButton");
		SliderDisplay hud = ship.GetComponent<SliderDisplay>();
		Assert.Equal(3, ship.mySlider.value);
		Assert.Equal(new[] { 0.45f, 0.6f, 1 / 3f, 1 / 3f, 0.5f }, new[] { hud.Ammunition, hud.Rockets, hud.Shield, hud.Boost, hud.Fuel }.Select(slider => slider.value));
		Assert.Equal(new[] { -4.5f, -5.5f, -6.5f }, Tagged("Section").Select(section => section.transform.position.x));
	}

	[Fact]
	public void RythmTriggerLogsThePoints()
	{
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		// Output is restored before the assertion, so a failing check still leaves the console as
		// it was.
		Console.SetOut(output);
		manager.GetComponent<RythmTrigger>().trigger(2.5f);
		Console.SetOut(console);
		Assert.Equal("2.5", output.ToString().Trim());
	}

	/// <summary>
	/// Looks up the activator on each access, so it always reads the current scene.
	/// </summary>
	static RythmActivator activator { get { return Named("Untagged", "RythmActivator").GetComponent<RythmActivator>(); } }
}
