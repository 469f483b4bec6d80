using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in keeps one scene, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the level that example/ builds, registered and loaded as scene 0, through frames
/// of 1/60 s with input given as a player gives it.
/// </summary>
public abstract class Play
{
	protected Play()
	{
		SceneManager.Register(0, Level.Build);
		SceneManager.LoadScene(0);
		Input.axes.Clear();
		Run(1);
	}

	protected static Ship ship { get { return GameObject.FindGameObjectWithTag("Player").GetComponent<Ship>(); } }
	protected static RythmManager manager { get { return GameObject.FindGameObjectWithTag("RythmManager").GetComponent<RythmManager>(); } }

	protected static void Run(int frames, params string[] buttons)
	{
		Input.buttons = new HashSet<string>(buttons);
		for (int i = 0; i < frames; i++)
		{
			Engine.Frame(1f / 60);
		}
	}

	/// <summary>
	/// Holds the buttons for one frame, then lets them go for one.
	/// </summary>
	protected static void Press(params string[] buttons)
	{
		Run(1, buttons);
		Run(1);
	}

	protected static void RunUntil(Func<bool> condition)
	{
		for (int i = 0; i < 1200 && !condition(); i++)
		{
			Run(1);
		}
		Assert.True(condition());
	}

	/// <summary>
	/// Waits for the next note to reach button's line, then presses it delay frames later.
	/// </summary>
	protected static void Hit(int button, int delay)
	{
		RunUntil(() => manager.events[button - 1] >= 0);
		Run(delay);
		Run(1, "NoteButton" + button);
	}

	protected static GameObject[] Tagged(string tag)
	{
		return GameObject.FindGameObjectsWithTag(tag);
	}

	protected static GameObject Named(string tag, string name)
	{
		return Tagged(tag).First(found => found.name == name);
	}

	/// <summary>
	/// Places an enemy and stops its own movement, so only what the test does moves it.
	/// </summary>
	protected static GameObject Still(string name, float x, float y)
	{
		GameObject enemy = Named("Enemy", name);
		enemy.transform.position = new Vector3(x, y, 0);
		enemy.GetComponent<EnemyMovement>().enabled = false;
		enemy.GetComponent<ScrollMover>().enabled = false;
		return enemy;
	}
}
