using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level scene, built in code where Unity would load it: every component of src/ placed and its
/// fields joined. Art is plain named Sprites.
/// </summary>
public static class Level
{
	public static void Build()
	{
		// With orthographicSize 5 the camera sees 5 units above and 5 below the centre.
		Make("Main Camera", 0, 0, "MainCamera").AddComponent<Camera>().orthographicSize = 5;

		GameObject managerObject = Make("RythmManager", 0, 0, "RythmManager");
		RythmManager manager = managerObject.AddComponent<RythmManager>();
		// 120 per minute at 4 units per bar gives a 2 s bar, which is 120 frames of 1/60 s; the
		// tests see currentTact 1 after that many.
		manager.tempo = 120;
		manager.length = 4;
		manager.unitsPerTact = 4;
		manager.late_offset = 0.5f;
		// A hit's points are effectPerNote times the factor: for the move rhythm's 0.3 that is 0.3
		// perfect, 0.15 good and 0.075 ok.
		manager.difficulty_perfect = 1;
		manager.factor_perfect = 1;
		manager.difficulty_good = 2;
		manager.factor_good = 0.5f;
		manager.difficulty_ok = 3;
		manager.factor_ok = 0.25f;
		manager.buttons = 4;
		manager.textDuration = 1;
		// The tests expect each bar marker to appear at this x of 10.5.
		manager.TactSpawner = Make("TactSpawner", 10.5f, 4).transform;
		manager.NoteSpawner = new List<Transform>();
		SpriteRenderer[] texts = new SpriteRenderer[4];
		for (int i = 0; i < 4; i++)
		{
			// Spawner i + 1 serves button i + 1, so a note for button 1 starts at (9, 4).
			manager.NoteSpawner.Add(Make("NoteSpawner" + (i + 1), 9 + i, 4).transform);
			texts[i] = Make("Text" + (i + 1), 9 + i, -1).AddComponent<SpriteRenderer>();
			// A hidden text reads as "-" in the status; it shows only while a judgment is up.
			texts[i].gameObject.SetActive(false);
		}
		manager.text1 = texts[0];
		manager.text2 = texts[1];
		manager.text3 = texts[2];
		manager.text4 = texts[3];
		manager.perfect = Art("perfect");
		manager.good = Art("good");
		manager.ok = Art("ok");
		manager.bad = Art("bad");
		manager.soundtrack = managerObject.AddComponent<AudioSource>();
		// The AudioSource and the manager share this one clip.
		manager.soundtrack.clip = manager.clip = new AudioClip { name = "soundtrack" };
		managerObject.AddComponent<RythmTrigger>();

		// Objects made with template set are left out of tag searches: at start the tests find
		// exactly one Note, the spawned one, though this template carries the same tag.
		GameObject note = Make("Note", 0, 0, "Note", true);
		NoteTrigger noteTrigger = note.AddComponent<NoteTrigger>();
		noteTrigger.move = Art("move note");
		noteTrigger.shoot = Art("shoot note");
		noteTrigger.shield = Art("shield note");
		noteTrigger.rocket = Art("rocket note");
		noteTrigger.dash = Art("dash note");
		note.AddComponent<RythmMove>().trigger = noteTrigger;
		note.AddComponent<SpriteRenderer>();
		manager.NotePrefab = note;

		manager.TactPrefab = Make("Tact", 0, 0, "Tact", true);
		manager.TactPrefab.AddComponent<RythmMove>();
		manager.TactPrefab.AddComponent<SpriteRenderer>().sprite = Art("tact");

		// Each note is (bar, sixteenth, button), with bars counted from 1. Only move plays from
		// the start; the activator's rhythms join a bar after they are picked.
		manager.rythms = new List<Rythm> { MakeRythm("move", rythmEffect.Move, 2, 0.3f, (1, 0, 1), (1, 8, 2), (2, 0, 3), (2, 8, 4)) };
		RythmActivator activator = Make("RythmActivator", 0, 0).AddComponent<RythmActivator>();
		activator.fireRythm = MakeRythm("fire", rythmEffect.Shoot, 1, 2, (1, 4, 1), (1, 12, 1));
		activator.rocketRythm = MakeRythm("rocket", rythmEffect.Rocket, 1, 1, (1, 4, 2));
		activator.shieldRythm = MakeRythm("shield", rythmEffect.Shield, 2, 1, (1, 12, 3));
		activator.dashRythm = MakeRythm("dash", rythmEffect.Dash, 2, 1, (2, 4, 4));

		GameObject player = Make("Player", 0, -3, "Player");
		Ship ship = player.AddComponent<Ship>();
		player.AddComponent<Collider2D>();
		player.AddComponent<SpriteRenderer>().sprite = Art("ship");
		ship.movement = 1;
		// At 30 per second squared the ship reaches 6 well inside the first second; a dash
		// multiplies this cap by dashPower, to 12 for dashDuration.
		ship.maxVelocity = 6;
		ship.accelerationFactor = 30;
		ship.DragFactor = 10;
		ship.nextMovement = 1;
		ship.maxMovement = 2;
		// The ship is clamped to this box, so holding right and down ends at (8, -4.5).
		ship.xMin = -8;
		ship.xMax = 8;
		ship.yMin = -4.5f;
		ship.yMax = 4;
		// Offsets are local to the Player, so shots start 0.6 above the ship.
		ship.projectileSpawn = Make("ProjectileSpawn", 0, 0.6f, parent: player);
		ship.projectiles = 10;
		ship.maxProjectiles = 20;
		ship.rocketSpawn = Make("RocketSpawn", 0, 0.6f, parent: player);
		ship.rockets = 3;
		ship.maxRockets = 5;
		ship.myShield = Make("Shield", 0, 0, parent: player).AddComponent<SpriteRenderer>();
		ship.shieldDuration = 3;
		ship.shields = 1;
		ship.maxShield = 3;
		ship.dashs = 1;
		ship.maxDashs = 3;
		ship.dashDuration = 0.5f;
		ship.dashPower = 2;
		ship.powerUpDoubleShotOffsetX = 0.3f;
		ship.powerUpTripleShotOffsetX = 0.4f;
		ship.powerUpTripleShotOffsetY = 0.3f;
		ship.powerUpMagnetRadius = 4;
		ship.repair1 = Make("Repair1", -0.6f, -0.6f, parent: player).AddComponent<SpriteRenderer>();
		ship.repair2 = Make("Repair2", -0.2f, -0.6f, parent: player).AddComponent<SpriteRenderer>();
		ship.repair3 = Make("Repair3", 0.2f, -0.6f, parent: player).AddComponent<SpriteRenderer>();
		ship.repair4 = Make("Repair4", 0.6f, -0.6f, parent: player).AddComponent<SpriteRenderer>();
		ship.health = 3;
		ship.mySlider = MakeSlider("HealthSlider", -6, 4.5f);
		Sections sections = ship.mySlider.gameObject.AddComponent<Sections>();
		sections.Slider = ship.mySlider;
		// One section per point of starting health; width 3 over 3 sections puts them 1 apart, at
		// x -4.5, -5.5 and -6.5.
		sections.Count = ship.health;
		sections.Section = Make("Section", 0, 0, "Section", true);
		sections.Section.AddComponent<SpriteRenderer>().sprite = Art("section");

		SliderDisplay hud = player.AddComponent<SliderDisplay>();
		hud.Ammunition = MakeSlider("AmmunitionSlider", -6, 4);
		hud.Rockets = MakeSlider("RocketSlider", -6, 3.5f);
		hud.Shield = MakeSlider("ShieldSlider", -6, 3);
		hud.Boost = MakeSlider("BoostSlider", -6, 2.5f);
		hud.Fuel = MakeSlider("FuelSlider", -6, 2);

		Thruster thruster = player.AddComponent<Thruster>();
		// A flame frame lasts 0.1 s, which is 6 frames, so 20 frames cycle through all three.
		thruster.frametime = 0.1f;
		thruster.defaultfire = new SpriteRenderer[3];
		thruster.specialfire = new SpriteRenderer[3];
		for (int i = 0; i < 3; i++)
		{
			thruster.defaultfire[i] = Make("Flame" + i, 0, -0.7f, parent: player).AddComponent<SpriteRenderer>();
			thruster.specialfire[i] = Make("SpecialFlame" + i, 0, -0.9f, parent: player).AddComponent<SpriteRenderer>();
		}

		ship.projectileObject = Make("Projectile", 0, 0, "projectile", true);
		ProjectileMovement projectile = ship.projectileObject.AddComponent<ProjectileMovement>();
		projectile.acceleration = 40;
		projectile.maxVelocity = 12;
		ship.projectileObject.AddComponent<PolygonCollider2D>().size = new Vector2(0.2f, 0.4f);

		ship.rocketObject = Make("Rocket", 0, 0, "rocket", true);
		ProjectileMovement rocket = ship.rocketObject.AddComponent<ProjectileMovement>();
		rocket.acceleration = 10;
		rocket.maxVelocity = 8;
		ship.rocketObject.AddComponent<PolygonCollider2D>().size = new Vector2(0.3f, 0.6f);

		GameObject explosion = Make("Explosion", 0, 0, "explosion", true);
		// 0.5 s is 30 frames, after which the explosion is gone.
		explosion.AddComponent<ExplosionSelfDestruct>().ExplosionTime = 0.5f;
		explosion.AddComponent<Collider2D>().size = new Vector2(3, 3);

		EnemyMovement sine = MakeEnemy("SineEnemy", -3, 8, 4, explosion);
		sine.movementSpeedMax = 1;
		sine.transBaseMagnitudeMax = 2;
		sine.transBaseFrequencyMax = 0.25f;

		EnemyMovement hunter = MakeEnemy("HunterEnemy", 3, 10, 2, explosion);
		hunter.isHunter = true;
		hunter.movementSpeedMax = 2.5f;
		hunter.hunterUpdateTime = 0.5f;
		hunter.hunterExitSpeed = 4;

		EnemyMovement flipped = MakeEnemy("FlippedEnemy", 2, 14, 3, explosion);
		flipped.XisFlipped = true;
		flipped.movementSpeedMax = 1;
		flipped.transBaseMagnitudeMax = 2;
		flipped.transBaseFrequencyMax = 0.25f;
		// This relies on MakeEnemy having added EnemyHealth already.
		flipped.GetComponent<EnemyHealth>().health = 5;

		MakePowerUp(PowerType.MultiShot, 0, 2);
		MakePowerUp(PowerType.Magnet, -4, 4);
		MakePowerUp(PowerType.RhythmPerfect, 4, 6);
		MakePowerUp(PowerType.HealthUp, -2, 9);
	}

	static GameObject Make(string name, float x, float y, string tag = "Untagged", bool template = false, GameObject parent = null)
	{
		// Position is set after the parent, so x and y are local to it; a null parent leaves the
		// object at the root.
		GameObject made = new GameObject(name, template);
		made.tag = tag;
		made.transform.parent = parent?.transform;
		made.transform.localPosition = new Vector3(x, y, 0);
		return made;
	}

	static Sprite Art(string name)
	{
		// Each call makes a new Sprite; only its name is read back.
		return new Sprite { name = name };
	}

	static Rythm MakeRythm(string name, rythmEffect effect, int tacts, float effectPerNote, params (int tact, int sixteenth, int button)[] notes)
	{
		Rythm rythm = Make(name, 0, 0).AddComponent<Rythm>();
		rythm.effect = effect;
		rythm.tacts = tacts;
		rythm.effectPerNote = effectPerNote;
		rythm.notes = new List<Note>();
		foreach ((int tact, int sixteenth, int button) in notes)
		{
			rythm.notes.Add(new Note { tact = tact, sixteenth = sixteenth, button = button });
		}
		return rythm;
	}

	static Slider MakeSlider(string name, float x, float y)
	{
		GameObject made = Make(name, x, y);
		RectTransform rect = made.AddComponent<RectTransform>();
		rect.anchoredPosition = new Vector2(x, y);
		rect.rect = new Rect(0, 0, 3, 0.4f);
		return made.AddComponent<Slider>();
	}

	static EnemyMovement MakeEnemy(string name, float x, float y, float activationHeight, GameObject explosion)
	{
		GameObject enemy = Make(name, x, y, "Enemy");
		enemy.AddComponent<Rigidbody2D>();
		enemy.AddComponent<Collider2D>();
		enemy.AddComponent<SpriteRenderer>().sprite = Art("enemy");
		enemy.AddComponent<ScrollMover>();
		enemy.AddComponent<EnemyHealth>().explosion = explosion;
		EnemyMovement movement = enemy.AddComponent<EnemyMovement>();
		movement.activationHeight = activationHeight;
		movement.movementDirection = new Vector3(0, -1, 0);
		return movement;
	}

	static void MakePowerUp(PowerType type, float x, float y)
	{
		// The object and its sprite take the enum name, which is how the tests find a power-up.
		GameObject powerUp = Make(type.ToString(), x, y, "PowerUp");
		powerUp.AddComponent<PowerUp>().myPowerType = type;
		powerUp.AddComponent<ScrollMover>();
		powerUp.AddComponent<Collider2D>().size = new Vector2(0.8f, 0.8f);
		powerUp.AddComponent<SpriteRenderer>().sprite = Art(type.ToString());
	}
}
