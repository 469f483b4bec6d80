/*
 * Checks the edge rules that the jobs rely on: timing windows, clamping, expiry, blocking,
 * cooldowns and enemy paths. Each test starts from the fresh level that `Play` builds and steps it
 * frame by frame. Some tests change fields or object positions directly, to reach a single branch
 * without waiting for the level to get there.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules, branches and error paths that the jobs rest on.
/// </summary>
public class RuleTests : Play
{
	/// <summary>
	/// Each delay counts frames after the note reaches the line. From 0.3 at perfect, the points
	/// halve for good and again for ok, and they are added to a starting `nextMovement` of 1.
	/// </summary>
	[Theory]
	[InlineData(0, "good", 0.15f)]
	[InlineData(6, "perfect", 0.3f)]
	[InlineData(15, "good", 0.15f)]
	[InlineData(20, "ok", 0.075f)]
	public void JudgmentWindowsGiveTheirPoints(int delay, string judgment, float points)
	{
		Hit(1, delay);
		Assert.Equal(judgment, Program.Judgment(manager.text1));
		Assert.Equal(1 + points, ship.nextMovement, 4);
	}

	[Fact]
	public void RhythmPerfectMakesALateHitPerfect()
	{
		// Placing the power-up on the ship collects it while `Hit` waits, so a 20-frame delay,
		// normally ok, scores as perfect.
		Named("PowerUp", "RhythmPerfect").transform.position = ship.transform.position;
		Hit(1, 20);
		Assert.Equal("perfect", Program.Judgment(manager.text1));
		Assert.Equal(1.3f, ship.nextMovement, 4);
	}

	[Fact]
	public void MissTakesAQuarterAndEveryResourceIsClamped()
	{
		// Waits for a note to pass unhit. 1 - 0.925 = 0.075, a quarter of the 0.3 per note.
		RunUntil(() => Program.Judgment(manager.text1) == "bad");
		Assert.Equal(0.925f, ship.nextMovement, 4);
		// A stuff object built by hand with 100 per note, far above any cap, pushes every effect
		// to its maximum, and failing with 100 drives each to zero.
		NoteTriggerStuff stuff = new NoteTriggerStuff { myManager = manager, button = 4, effectPerNote = 100 };
		foreach (rythmEffect effect in Enum.GetValues<rythmEffect>())
		{
			stuff.effect = effect;
			stuff.success(1);
		}
		Assert.Equal(new[] { ship.maxMovement, ship.maxProjectiles, ship.maxRockets, ship.maxShield, ship.maxDashs }, new[] { ship.nextMovement, ship.projectiles, ship.rockets, ship.shields, ship.dashs });
		foreach (rythmEffect effect in Enum.GetValues<rythmEffect>())
		{
			stuff.fail(effect, 100);
		}
		// A new float[5] is five zeros, the lower clamp for every resource.
		Assert.Equal(new float[5], new[] { ship.nextMovement, ship.projectiles, ship.rockets, ship.shields, ship.dashs });
	}

	[Fact]
	public void PressWithNoNoteExpires()
	{
		// A press with no note leaves a positive countdown, which reaches -1 within 22 frames and
		// clears the judgment.
		Press("NoteButton3");
		Assert.True(manager.inputs[2] > 0);
		Run(22);
		Assert.Equal(-1, manager.inputs[2]);
		Assert.Equal("-", Program.Judgment(manager.text3));
	}

	[Fact]
	public void ActivatorBlocksTheActionsAndASecondPressRemovesTheRhythm()
	{
		Press("ActivatorButton", "ProjectileButton", "RocketButton", "ShieldButton", "DashButton");
		// While the activator is held, no action spends anything, and these are still the starting
		// amounts.
		Assert.Equal((10f, 3f, 1f, 1f), (ship.projectiles, ship.rockets, ship.shields, ship.dashs));
		Assert.Equal(5, manager.nextRythms.Count);
		// Pressing the activator with an action that is already queued removes that rhythm, so the
		// count drops from 5 to 4.
		Press("ActivatorButton", "ProjectileButton");
		Assert.Equal(4, manager.nextRythms.Count);
		Assert.False(ship.repair1.enabled);
		Assert.True(ship.repair4.enabled);
	}

	[Fact]
	public void NoAmmoNoShotAndTheCooldownHoldsTheNextShot()
	{
		Press("ProjectileButton");
		Run(5);
		// The second press comes 7 frames after the first, inside the cooldown, so no new shot
		// appears. Ten frames later the cooldown has passed.
		Press("ProjectileButton");
		Assert.Single(Tagged("projectile"));
		Run(10);
		Press("ProjectileButton");
		Assert.Equal(2, Tagged("projectile").Length);
		// Less than one unit of ammo fires nothing and is not spent.
		ship.projectiles = 0.5f;
		Run(60);
		Press("ProjectileButton");
		Assert.Empty(Tagged("projectile"));
		Assert.Equal(0.5f, ship.projectiles);
	}

	[Fact]
	public void MultiShotGivesDoubleThenTripleShot()
	{
		GameObject multiShot = Named("PowerUp", "MultiShot");
		// A second copy is parked off-screen at y 20, so it can be collected later to upgrade from
		// double to triple shot.
		GameObject second = UnityEngine.Object.Instantiate(multiShot, new Vector3(-7, 20, 0), Quaternion.identity);
		multiShot.transform.position = ship.transform.position;
		Run(10);
		Press("ProjectileButton");
		Assert.Equal(2, Tagged("projectile").Length);
		second.transform.position = ship.transform.position;
		Run(20);
		Press("ProjectileButton");
		Assert.Equal(5, Tagged("projectile").Length);
		// On top of the first volley of 2, the triple volley adds 3 for 5 on screen. Each volley
		// costs one unit, so 10 becomes 8.
		Assert.Equal(8, ship.projectiles);
	}

	[Fact]
	public void MagnetHomesOnlyWithinItsRadiusOnEnemiesInRange()
	{
		ship.powerUpMagnetIsActive = true;
		ship.transform.position = new Vector3(6, -3, 0);
		// Both enemies are placed outside the magnet radius from (6, -3), so the projectile keeps
		// x 6.
		Still("SineEnemy", 9, -2);
		Still("HunterEnemy", 6, 4.5f);
		Press("ProjectileButton");
		Run(5);
		GameObject projectile = Tagged("projectile")[0];
		Assert.Equal(6, projectile.transform.position.x);
		// Moved within range, the hunter pulls the projectile to the left.
		Still("HunterEnemy", 4, -1);
		Run(3);
		Assert.True(projectile.transform.position.x < 6);
	}

	[Fact]
	public void ShieldLayerAbsorbsOneHit()
	{
		Press("ShieldButton");
		// 150 frames stays within the 180-frame layer, so the hit is absorbed: health stays 3, the
		// layer is used up and the hunter is removed.
		Run(150);
		GameObject hunter = Still("HunterEnemy", 0, -3);
		Run(1);
		Assert.Equal(3, ship.health);
		Assert.Equal(0, ship.shieldCount);
		Assert.False(hunter);
		// The next layer lasts the whole shieldDuration, however late the last one was hit.
		ship.shields = 1;
		Press("ShieldButton");
		Run(150);
		Assert.Equal(1, ship.shieldCount);
	}

	[Fact]
	public void HunterBelowThePlayerLeavesDownward()
	{
		GameObject hunter = Named("Enemy", "HunterEnemy");
		// Placed below the ship, the hunter drops straight down at 2 units over 30 frames, which
		// is 4 units per second.
		hunter.transform.position = new Vector3(3, -4, 0);
		Run(1);
		Vector3 before = hunter.transform.position;
		Run(30);
		Assert.Equal(before.x, hunter.transform.position.x);
		Assert.Equal(before.y - 2, hunter.transform.position.y, 3);
	}

	[Fact]
	public void XisFlippedMirrorsTheSinePath()
	{
		GameObject sine = Named("Enemy", "SineEnemy");
		GameObject flipped = Named("Enemy", "FlippedEnemy");
		// The two start mirrored about x 0, so equal offsets in opposite x directions and equal y
		// confirm the mirrored path.
		sine.transform.position = new Vector3(-3, 3, 0);
		flipped.transform.position = new Vector3(3, 3, 0);
		Run(30);
		Assert.True(sine.transform.position.x < -3.5f);
		Assert.Equal(-3 - sine.transform.position.x, flipped.transform.position.x - 3, 4);
		Assert.Equal(sine.transform.position.y, flipped.transform.position.y, 4);
	}
}
