using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The host's part: registers the level as scene 0, loads it, then for each typed line
/// "frames [ButtonName ...] [AxisName=value ...]" holds that input for as many frames of 1/60 s and
/// prints the state.
/// </summary>
public static class Program
{
	public static void Main()
	{
		// The invariant culture makes "Axis=0.5" parse with a dot and the status print dots on any
		// machine.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		SceneManager.Register(0, Level.Build);
		SceneManager.LoadScene(0);
		int frames = 0;
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
			{
				continue;
			}
			// A line without a leading count changes nothing, not even the held input.
			if (!int.TryParse(words[0], out int count))
			{
				Console.WriteLine("skipped, not a frame count: " + line);
				continue;
			}
			// Each line replaces the held input, so a bare count runs frames with nothing held.
			Input.buttons.Clear();
			Input.axes.Clear();
			foreach (string word in words.Skip(1))
			{
				string[] axis = word.Split('=');
				// A word whose part after "=" is not a number is held as a button named by the
				// whole word.
				if (axis.Length == 2 && float.TryParse(axis[1], out float value))
				{
					Input.axes[axis[0]] = value;
				}
				else
				{
					Input.buttons.Add(word);
				}
			}
			// A count of zero or less prints the state without advancing time.
			for (int i = 0; i < count; i++)
			{
				Engine.Frame(1f / 60);
				frames++;
			}
			// Time comes from the total frames: 90 frames print t=1.50.
			Console.WriteLine(Status(frames / 60f));
		}
	}

	static string Status(float time)
	{
		// The objects are looked up on every call because a reload replaces them with new ones.
		Ship ship = GameObject.FindGameObjectWithTag("Player").GetComponent<Ship>();
		RythmManager manager = GameObject.FindGameObjectWithTag("RythmManager").GetComponent<RythmManager>();
		SliderDisplay hud = ship.GetComponent<SliderDisplay>();
		Thruster thruster = ship.GetComponent<Thruster>();
		string rythms = string.Join(",", (manager.rythms ?? new List<Rythm>()).Select(rythm => rythm.name));
		string picked = string.Join(",", (manager.nextRythms ?? new List<Rythm>()).Select(rythm => rythm.name));
		string repairs = string.Concat(new[] { ship.repair1, ship.repair2, ship.repair3, ship.repair4 }.Select(repair => repair.enabled ? "1" : "0"));
		string texts = string.Join(",", new[] { manager.text1, manager.text2, manager.text3, manager.text4 }.Select(Judgment));
		string enemies = string.Join(" ", GameObject.FindGameObjectsWithTag("Enemy").Select(enemy => enemy.name + enemy.transform.position));
		string powerUps = string.Join(",", GameObject.FindGameObjectsWithTag("PowerUp").Select(powerUp => powerUp.name));
		string flags = (ship.powerUpDoubleShotIsActive ? "double " : "") + (ship.powerUpTripleShotIsActive ? "triple " : "") + (ship.powerUpMagnetIsActive ? "magnet " : "") + (ship.powerUpPerfectIsActive ? "perfect" : "");
		return $"t={time:F2} bar={manager.currentTact} pos={ship.transform.position} health={ship.health} movement={ship.movement:F2} next={ship.nextMovement:F2}"
			+ $" ammo={ship.projectiles:F2} rockets={ship.rockets:F2} shields={ship.shields:F2} layers={ship.shieldCount} dashs={ship.dashs:F2} maxVelocity={ship.maxVelocity:F2}"
			+ $" rythms={rythms} picked={picked} repair={repairs} texts={texts}"
			+ $" notes={Count("Note")} bars={Count("Tact")} projectiles={Count("projectile")} rocketsFlying={Count("rocket")} explosions={Count("explosion")}"
			+ $" enemies=[{enemies}] powerUps=[{powerUps}] flags=[{flags.Trim()}]"
			+ $" hud=health:{ship.mySlider.value} ammo:{hud.Ammunition.value:F2} rocket:{hud.Rockets.value:F2} shield:{hud.Shield.value:F2} boost:{hud.Boost.value:F2} fuel:{hud.Fuel.value:F2}"
			+ $" thruster={Array.FindIndex(thruster.defaultfire, flame => flame.enabled)}{(thruster.specialfire.Any(flame => flame.enabled) ? "+special" : "")} music={(manager.soundtrack.isPlaying ? "on" : "off")}";
	}

	/// <summary>
	/// The judgment sprite a button's text shows, or - while it is hidden.
	/// </summary>
	public static string Judgment(SpriteRenderer text)
	{
		return text.gameObject.activeSelf ? text.sprite.name : "-";
	}

	static int Count(string tag)
	{
		return GameObject.FindGameObjectsWithTag(tag).Length;
	}
}
