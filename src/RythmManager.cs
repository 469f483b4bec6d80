/*
 * Runs the beat clock and note judging. A bar lasts 240 / tempo seconds and is split into 16
 * sixteenths; e.g. tempo 120 gives 2 s bars and 0.125 s sixteenths. At each bar boundary the
 * pending nextRythms become active and a bar marker spawns. Notes of active rhythms spawn on their
 * bar and sixteenth. Each button has a slot: a note arriving through trigger starts an event
 * timer, and a button press starts an input timer. When both are running, the gap in sixteenths
 * goes to success; an event left unanswered past difficulty_ok sixteenths goes to fail.
 */
using System.Collections.Generic;
using UnityEngine;

public class RythmManager : MonoBehaviour
{
	public GameObject TactPrefab;
	public GameObject NotePrefab;

	public Transform TactSpawner;

	public List<Transform> NoteSpawner;

	public AudioClip clip;

	/// <summary>
	/// nextRythms is the pending set edited by RythmActivator; rythms is the set that spawns notes
	/// during the current bar.
	/// </summary>
	public List<Rythm> nextRythms;
	public List<Rythm> rythms;

	public float tempo;
	public float length;
	public float unitsPerTact;

	public float late_offset;

	public float difficulty_perfect;
	public float factor_perfect;
	public float difficulty_good;
	public float factor_good;
	public float difficulty_ok;
	public float factor_ok;

	private float tactTimer;
	private int lastSixteenth;
	private int counter;
	
	private float moveSwapTimer;
	/// <summary>
	/// Per-button timers: -1 means idle, and a value of 0 or more is the seconds since the press or
	/// the note's arrival.
	/// </summary>
	public List<float> inputs;
	public List<float> events;
	public int buttons;

	public List<NoteTriggerStuff> stuffs;

	public bool once;
	public AudioSource soundtrack;

	[HideInInspector]
	public int currentTact;

	public SpriteRenderer icon1;
	public SpriteRenderer icon2;
	public SpriteRenderer icon3;
	public SpriteRenderer icon4;
	public Sprite perfect;
	public Sprite good;
	public Sprite ok;
	public Sprite bad;
	public float textDuration;
	public SpriteRenderer text1;
	public float text1Timer;
	public SpriteRenderer text2;
	public float text2Timer;
	public SpriteRenderer text3;
	public float text3Timer;
	public SpriteRenderer text4;
	public float text4Timer;

	// Start is called before the first frame update
	void Start()
	{
		inputs = new List<float>();
		events = new List<float>();
		stuffs = new List<NoteTriggerStuff>();
		// All three lists get one slot per button, so note buttons must lie in 1 to buttons.
		for (int i = 0; i < buttons; i++)
		{
			inputs.Add(-1);
		}

		for (int i = 0; i < buttons; i++)
		{
			events.Add(-1);
		}

		for (int i = 0; i < buttons; i++)
		{
			stuffs.Add(null);
		}

		nextRythms = new List<Rythm>();

		foreach (Rythm rythm in rythms)
		{
			nextRythms.Add(rythm);
		}
	}

	// Update is called once per frame
	void Update()
	{
		float tactsPerMinute = tempo / 4;
		float secondsPerTact = 60 / tactsPerMinute;
		float secondsPerSixteenth = secondsPerTact / 16;

		tactTimer += Time.deltaTime;
		moveSwapTimer += Time.deltaTime;

		if (tactTimer >= secondsPerTact)
		{
			currentTact++;
			// Subtracting instead of zeroing keeps the overshoot, so bar timing does not drift.
			tactTimer -= secondsPerTact;
			rythms = nextRythms;
			// The active list is the old pending list, and a fresh copy becomes pending, so later
			// toggles don't change the running bar.
			nextRythms = new List<Rythm>();

			foreach (Rythm rythm in rythms)
			{
				nextRythms.Add(rythm);
			}

			Instantiate(TactPrefab, TactSpawner.position, Quaternion.identity);
		}

		// Position within the bar, from 0 to 15.
		int sixteenth = Mathf.FloorToInt((tactTimer / secondsPerTact) * 16);

		if (lastSixteenth != sixteenth)
		{
			// The soundtrack starts on the fifth sixteenth change, only once.
			if (counter >= 4)
			{
				if (!once)
				{
					once = true;
					soundtrack.Play();
				}
				counter = 0;
			}
			counter++;
		}
		
		lastSixteenth = sixteenth;

		foreach (Rythm rythm in rythms)
		{
			// Move swaps have their own timer and fire every rythm.tacts bars.
			if (rythm.effect == rythmEffect.Move && moveSwapTimer >= rythm.tacts * secondsPerTact)
			{
				moveSwapTimer = 0;
				GameObject.FindGameObjectWithTag("Player").GetComponent<Ship>().moveSwap();
			}
			foreach (Note note in rythm.notes)
			{
				// note.tact is 1-based within the rhythm's loop; e.g. with tacts 2, a note on tact
				// 2 plays when currentTact is odd.
				if (currentTact % rythm.tacts == note.tact - 1)
				{
					if (sixteenth == note.sixteenth)
					{
						// done keeps a note from spawning again on every frame of its sixteenth;
						// it is cleared in any other sixteenth of that bar.
						if (!note.done)
						{
							GameObject n = Instantiate(NotePrefab, NoteSpawner[note.button - 1].position, Quaternion.identity);
							n.GetComponent<NoteTrigger>().button = note.button;
							n.GetComponent<NoteTrigger>().myStuff.effect = rythm.effect;
							n.GetComponent<NoteTrigger>().myStuff.effectPerNote = rythm.effectPerNote;
							note.done = true;
						}
					}
					else
					{
						note.done = false;
					}
				}
			}
		}

		if(text1Timer >= 0)
		{
			text1Timer -= Time.deltaTime;
			if(text1Timer <= 0)
			{
				text1Timer = 0;
				text1.gameObject.SetActive(false);
			}
		}

		if (text2Timer >= 0)
		{
			text2Timer -= Time.deltaTime;
			if (text2Timer <= 0)
			{
				text2Timer = 0;
				text2.gameObject.SetActive(false);
			}
		}

		if (text3Timer >= 0)
		{
			text3Timer -= Time.deltaTime;
			if (text3Timer <= 0)
			{
				text3Timer = 0;
				text3.gameObject.SetActive(false);
			}
		}

		if (text4Timer >= 0)
		{
			text4Timer -= Time.deltaTime;
			if (text4Timer <= 0)
			{
				text4Timer = 0;
				text4.gameObject.SetActive(false);
			}
		}

		if (Input.GetButtonDown("NoteButton1"))
		{
			Debug.Log(1);
		}

		if (Input.GetButtonDown("NoteButton2"))
		{
			Debug.Log(2);
		}

		if (Input.GetButtonDown("NoteButton3"))
		{
			Debug.Log(3);
		}

		if (Input.GetButtonDown("NoteButton4"))
		{
			Debug.Log(4);
		}

		for (int i = 0; i < buttons; i++)
		{
			if (Input.GetButtonDown("NoteButton" + (i + 1)))
			{
				// A press restarts that button's input timer even if one is already running.
				inputs[i] = 0;
			}
		}

		for (int i = 0; i < buttons; i++)
		{
			if (inputs[i] >= 0 && events[i] >= 0)
			{
				// E.g. an input timer of 0.05 and an event timer of 0 at 0.125 s per sixteenth
				// gives 0.4 sixteenths.
				float differenceTime = Mathf.Abs(inputs[i] - events[i]);
				float differenceSixteenth = differenceTime / secondsPerSixteenth;

				stuffs[i].success(differenceSixteenth);

				inputs[i] = -1;
				events[i] = -1;
				stuffs[i] = null;
			}

			if (inputs[i] >= 0)
			{
				inputs[i] += Time.deltaTime;
			}

			if (events[i] >= 0)
			{
				events[i] += Time.deltaTime;
			}

			// An unmatched press simply expires.
			if (inputs[i] > difficulty_ok * secondsPerSixteenth)
			{
				inputs[i] = -1;
			}

			if (events[i] > difficulty_ok * secondsPerSixteenth)
			{
				events[i] = -1;
				// An unanswered note counts as a miss.
				stuffs[i].fail(stuffs[i].effect, stuffs[i].effectPerNote);
			}
		}
	}

	public void trigger(int button, NoteTriggerStuff stuff)
	{
		// A new arrival on a button replaces any note on it that has not been judged yet.
		stuffs[button] = stuff;
		events[button] = 0;
	}
}
