/*
 * NoteTriggerStuff carries a spawned note's effect, amount, lane button and manager. The manager
 * calls success with the timing gap in sixteenths, or fail once the window has expired. Both
 * change one resource counter on the player's Ship, clamp all counters to their limits and show a
 * rating sprite in the note's lane. NoteTrigger is the component on the note object. It links its
 * NoteTriggerStuff to the manager at Start, hands it to the manager through trigger(), and shows
 * the sprite that matches the effect.
 */
using UnityEngine;

	public class NoteTriggerStuff
	{
		public rythmEffect effect;

		public float effectPerNote;

		public int button;
		public RythmManager myManager;

		/// <summary>
		/// A miss removes a quarter of the note's amount, e.g. effectPerNote 2 takes 0.5, and shows
		/// the bad sprite.
		/// </summary>
		public void fail(rythmEffect effect, float effectPerNote)
		{
			Ship player = GameObject.FindGameObjectWithTag("Player").GetComponent<Ship>();

			if(effect == rythmEffect.Move)
			{
				player.nextMovement -= 0.25f * effectPerNote;
			}
			if (effect == rythmEffect.Shoot)
			{
				player.projectiles -= 0.25f * effectPerNote;
			}
			if (effect == rythmEffect.Rocket)
			{
				player.rockets -= 0.25f * effectPerNote;
			}
			if (effect == rythmEffect.Shield)
			{
				player.shields -= 0.25f * effectPerNote;
			}
			if (effect == rythmEffect.Dash)
			{
				player.dashs -= 0.25f * effectPerNote;
			}

			fillText(0);
			applyChanges();
		}

		public void success(float sixteenthScore)
		{
			Ship player = GameObject.FindGameObjectWithTag("Player").GetComponent<Ship>();

			int quality;

			float points = 0;
			// While the RhythmPerfect power-up is active every hit is perfect. Otherwise a score at
			// or below late_offset counts as good, not perfect, so the perfect window starts after
			// late_offset. E.g. late_offset 0.5 and difficulty_perfect 1 puts perfect in (0.5, 1.5]
			// sixteenths.
			if (player.powerUpPerfectIsActive)
			{
				points = effectPerNote * myManager.factor_perfect;
				quality = 3;
			}
			else if (sixteenthScore <= myManager.late_offset)
			{
				points = effectPerNote * myManager.factor_good;
				quality = 2;
			}
			else if (sixteenthScore <= myManager.difficulty_perfect + myManager.late_offset)
			{
				points = effectPerNote * myManager.factor_perfect;
				quality = 3;
			}
			else if (sixteenthScore <= myManager.difficulty_good + myManager.late_offset)
			{
				points = effectPerNote * myManager.factor_good;
				quality = 2;
			}
			else
			{
				// Anything beyond difficulty_good plus late_offset still earns ok. E.g. with
				// late_offset 0.5 and difficulty_good 2, a score of 3 lands here; success itself
				// never fails a note.
				points = effectPerNote * myManager.factor_ok;
				quality = 1;
			}

			fillText(quality);

			if (effect == rythmEffect.Move)
			{
				player.nextMovement += points;
			}
			if (effect == rythmEffect.Shoot)
			{
				player.projectiles += points;
				Debug.Log(player.projectiles);
			}
			if (effect == rythmEffect.Rocket)
			{
				player.rockets += points;
			}
			if (effect == rythmEffect.Shield)
			{
				player.shields += points;
			}
			if (effect == rythmEffect.Dash)
			{
				player.dashs += points;
			}

			applyChanges();
		}

		/// <summary>
		/// Clamps all five counters to [0, max] whatever changed, so a miss can't push one below
		/// zero.
		/// </summary>
		void applyChanges()
		{
			Ship player = GameObject.FindGameObjectWithTag("Player").GetComponent<Ship>();

			player.nextMovement = Mathf.Clamp(player.nextMovement, 0, player.maxMovement);
			player.projectiles = Mathf.Clamp(player.projectiles, 0, player.maxProjectiles);
			player.rockets = Mathf.Clamp(player.rockets, 0, player.maxRockets);
			player.shields = Mathf.Clamp(player.shields, 0, player.maxShield);
			player.dashs = Mathf.Clamp(player.dashs, 0, player.maxDashs);
		}

		void fillText(int quality)
		{
			// Quality 3, 2 and 1 map to perfect, good and ok; any other value shows bad.
			Sprite toShow = quality == 3 ? myManager.perfect : quality == 2 ? myManager.good : quality == 1 ? myManager.ok : myManager.bad;

			// Buttons 1 to 4 select a lane; other values leave every rating sprite unchanged.
			if (button == 1)
			{
				myManager.text1.sprite = toShow;
				myManager.text1.gameObject.SetActive(true);
				// A bad rating stays on screen 0.5 s shorter than the others.
				myManager.text1Timer = myManager.textDuration - (quality == 0 ? 0.5f : 0);
			}
			if (button == 2)
			{
				myManager.text2.sprite = toShow;
				myManager.text2.gameObject.SetActive(true);
				myManager.text2Timer = myManager.textDuration - (quality == 0 ? 0.5f : 0);
			}
			if (button == 3)
			{
				myManager.text3.sprite = toShow;
				myManager.text3.gameObject.SetActive(true);
				myManager.text3Timer = myManager.textDuration - (quality == 0 ? 0.5f : 0);
			}
			if (button == 4)
			{
				myManager.text4.sprite = toShow;
				myManager.text4.gameObject.SetActive(true);
				myManager.text4Timer = myManager.textDuration - (quality == 0 ? 0.5f : 0);
			}
		}
	}
public class NoteTrigger : MonoBehaviour
{
	public Sprite move;
	public Sprite shoot;
	public Sprite shield;
	public Sprite rocket;
	public Sprite dash;

	public int button;

	public RythmManager myManager;

	/// <summary>
	/// The manager keeps a reference to this same instance until the note is judged.
	/// </summary>
	public NoteTriggerStuff myStuff = new NoteTriggerStuff();

	public void trigger()
	{
		// Converts the 1-based lane number to the manager's 0-based slot index.
		myManager.trigger(button - 1, myStuff);
	}

	void Start()
	{
		// Start runs after the spawner has set button on the new object, so the spawned lane value
		// is the one copied here.
		myManager = GameObject.FindGameObjectWithTag("RythmManager").GetComponent<RythmManager>();
		myStuff.myManager = myManager;
		myStuff.button = button;
	}

	void Update()
	{
		// Any effect other than the first four shows the dash sprite.
		GetComponent<SpriteRenderer>().sprite = (myStuff.effect == rythmEffect.Move) ? move : (myStuff.effect == rythmEffect.Shoot) ? shoot : (myStuff.effect == rythmEffect.Rocket) ? rocket : (myStuff.effect == rythmEffect.Shield) ? shield : dash;
	}
}
