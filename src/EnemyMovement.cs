/*
 * Moves an enemy once its world y falls to activationHeight. From then on it either hunts the
 * player or follows a pattern. Hunting re-aims at set intervals while the enemy is above the
 * player and flees straight down once it is below. The pattern is forward travel along
 * movementDirection plus two sine sums, one across that direction and one along it. Speed and
 * every sine parameter ramp linearly from zero to their Max values over their own smoothing times,
 * all measured from the moment of activation. An enemy that is not scrollable must carry a
 * ScrollMover, because activation sets its scroll speed to zero.
 */
using UnityEngine;

public class EnemyMovement : MonoBehaviour
{
	public bool XisFlipped = false;
	public bool YisFlipped = false;
	public bool isScrollable = false;
	public bool isHunter = false;

	/// <summary>
	/// Counts down to the next re-aim while chasing; it is reset to hunterUpdateTime after each
	/// aim.
	/// </summary>
	private float hunterTimer = 0.0f;
	public float hunterUpdateTime;
	public float hunterExitSpeed;

	/// <summary>
	/// Latches once: after activation the height check is never repeated, even if the enemy moves
	/// back above activationHeight.
	/// </summary>
	private bool isActivated = false;
	public float activationHeight = 0.0f;

	/// <summary>
	/// Drives both the ramp-up multipliers and the time argument of every sine term.
	/// </summary>
	private float timeSinceActivation = 0.0f;

	public Vector3 movementDirection;
	/// <summary>
	/// movementDirection turned 90 degrees clockwise, e.g. (0, -1) becomes (-1, 0); it is fixed in
	/// Start and used only by the pattern branch.
	/// </summary>
	private Vector3 orthogonalMovementDirection;

	public float movementSpeedMax = 0.0f;
	public float movementSmoothingTime = 0.1f;

	/// <summary>
	/// Trans settings shape the sideways sine and long settings the one along movementDirection;
	/// each is a Base plus a Mod sine term. Max is the value reached once ramped, phases are given
	/// in degrees, and each SmoothingTime is that parameter's ramp duration.
	/// </summary>
	public float transBaseMagnitudeMax = 0;
	public float transBaseMagnitudeSmoothingTime = 0.1f;

	public float transBaseFrequencyMax = 0;
	public float transBaseFrequencySmoothingTime = 0.1f;

	public float transBasePhaseMax = 0;
	public float transBasePhaseSmoothingTime = 0.1f;

	public float transModMagnitudeMax = 0;
	public float transModMagnitudeSmoothingTime = 0.1f;

	public float transModFrequencyMax = 0;
	public float transModFrequencySmoothingTime = 0.1f;

	public float transModPhaseMax = 0;
	public float transModPhaseSmoothingTime = 0.1f;

	public float longBaseMagnitudeMax = 0;
	public float longBaseMagnitudeSmoothingTime = 0.1f;

	public float longBaseFrequencyMax = 0;
	public float longBaseFrequencySmoothingTime = 0.1f;

	public float longBasePhaseMax = 0;
	public float longBasePhaseSmoothingTime = 0.1f;

	public float longModMagnitudeMax = 0;
	public float longModMagnitudeSmoothingTime = 0.1f;

	public float longModFrequencyMax = 0;
	public float longModFrequencySmoothingTime = 0.1f;

	public float longModPhaseMax = 0;
	public float longModPhaseSmoothingTime = 0.1f;

	/// <summary>
	/// Last frame's sine sums, so each frame moves only by their change.
	/// </summary>
	private float transPreviousValue = 0;
	private float longPreviousValue = 0;

	// Start is called before the first frame update
	void Start()
    {
		// Unit length keeps speed independent of how the direction was entered in the inspector.
		movementDirection.Normalize();

		orthogonalMovementDirection = new Vector3(movementDirection.y, -movementDirection.x, 0);
    }

    // Update is called once per frame
    void Update()
    {
		//Aktiviert Bewegung
		if (transform.position.y <= activationHeight && !isActivated)
		{
			isActivated = true;
			timeSinceActivation = 0;

			//Setzt die Movementvariablen im Hunter auf die Ausgangswerte
			if (isHunter)
			{
				// Aims at the player right away and starts the re-aim countdown at the full
				// interval.
				movementDirection = (GameObject.FindGameObjectWithTag("Player").transform.position - transform.position).normalized;
				hunterTimer = hunterUpdateTime;
			}

			//Falls zur Hälfte des Bildschirms nicht gescrollt wird, setze die Scrollgeschwindigkeit auf 0
			if (!isScrollable)
			{
				// Freezes scrolling, so after activation the enemy moves only by its own pattern.
				gameObject.GetComponent<ScrollMover>().scrollSpeed = 0;
			}
		}

		//Bewegung wird ausgeführt
		if (isActivated)
		{
			//Smoothing-Anteil für Eingabe
			float movementMult = Mathf.Min((timeSinceActivation / movementSmoothingTime), 1.0f);
			// Incremented after the multiplier is taken, so the first active frame moves at zero
			// speed. E.g. with smoothing 0.5 s, at 0.25 s the speed is half of movementSpeedMax.
			timeSinceActivation += Time.deltaTime;

			//Eingabe-Anteil (Smoothing * Max-Wert)
			float movementAct = movementMult * movementSpeedMax;

			//Bewegung für Hunter
			if (isHunter)
			{
				//Flieht, falls der Gegner über dem Spieler ist
				if (transform.position.y >= GameObject.FindGameObjectWithTag("Player").transform.position.y)
				{
					//Update auf den neuen Winkel, falls der Cooldown abgelaufen ist
					if (hunterTimer <= 0)
					{
						movementDirection = (GameObject.FindGameObjectWithTag("Player").transform.position - transform.position).normalized;
						hunterTimer = hunterUpdateTime;
					}

					//Bewegung in Richtung des Spielers
					transform.Translate(movementAct * Time.deltaTime * movementDirection);
					// The countdown only runs while chasing, not while fleeing.
					hunterTimer -= Time.deltaTime;
				}
				else
				{
					//Flucht nach unten weg
					movementDirection = new Vector3(0, -1, 0);
					// The exit speed is applied at once, without the ramp.
					transform.Translate(hunterExitSpeed * Time.deltaTime * movementDirection);
				}
			}
			//Ansonsten wird sich nach dem normalen Algo bewegt
			else
			{
				//Smoothing-Anteil für alle Sinuseingaben
				float transBaseMagnitudeMult = Mathf.Min((timeSinceActivation / transBaseMagnitudeSmoothingTime), 1.0f);
				// Each multiplier is elapsed time over smoothing time, capped at 1; e.g. 0.05 s
				// into a 0.1 s smoothing gives 0.5.
				float transBaseFrequencyMult = Mathf.Min((timeSinceActivation / transBaseFrequencySmoothingTime), 1.0f);
				float transBasePhaseMult = Mathf.Min((timeSinceActivation / transBasePhaseSmoothingTime), 1.0f);

				float transModMagnitudeMult = Mathf.Min((timeSinceActivation / transModMagnitudeSmoothingTime), 1.0f);
				float transModFrequencyMult = Mathf.Min((timeSinceActivation / transModFrequencySmoothingTime), 1.0f);
				float transModPhaseMult = Mathf.Min((timeSinceActivation / transModPhaseSmoothingTime), 1.0f);

				float longBaseMagnitudeMult = Mathf.Min((timeSinceActivation / longBaseMagnitudeSmoothingTime), 1.0f);
				float longBaseFrequencyMult = Mathf.Min((timeSinceActivation / longBaseFrequencySmoothingTime), 1.0f);
				float longBasePhaseMult = Mathf.Min((timeSinceActivation / longBasePhaseSmoothingTime), 1.0f);

				float longModMagnitudeMult = Mathf.Min((timeSinceActivation / longModMagnitudeSmoothingTime), 1.0f);
				float longModFrequencyMult = Mathf.Min((timeSinceActivation / longModFrequencySmoothingTime), 1.0f);
				float longModPhaseMult = Mathf.Min((timeSinceActivation / longModPhaseSmoothingTime), 1.0f);

				//Eingabe-Anteil (Smoothing * Max-Wert)
				float transBaseMagnitudeAct = transBaseMagnitudeMult * transBaseMagnitudeMax;
				float transBaseFrequencyAct = transBaseFrequencyMult * transBaseFrequencyMax;
				float transBasePhaseAct = transBasePhaseMult * transBasePhaseMax;

				float transModMagnitudeAct = transModMagnitudeMult * transModMagnitudeMax;
				float transModFrequencyAct = transModFrequencyMult * transModFrequencyMax;
				float transModPhaseAct = transModPhaseMult * transModPhaseMax;

				float longBaseMagnitudeAct = longBaseMagnitudeMult * longBaseMagnitudeMax;
				float longBaseFrequencyAct = longBaseFrequencyMult * longBaseFrequencyMax;
				float longBasePhaseAct = longBasePhaseMult * longBasePhaseMax;

				float longModMagnitudeAct = longModMagnitudeMult * longModMagnitudeMax;
				float longModFrequencyAct = longModFrequencyMult * longModFrequencyMax;
				float longModPhaseAct = longModPhaseMult * longModPhaseMax;

				//Konvertiere die Winkel aller Phasen (Deg -> Rad)
				float deg2rad = 2.0f * Mathf.PI / 360.0f;

				// Degrees to radians, e.g. 90 becomes about 1.571.
				transBasePhaseAct *= deg2rad;
				transModPhaseAct *= deg2rad;
				longBasePhaseAct *= deg2rad;
				longModPhaseAct *= deg2rad;

				//Berechnung der Bewegung entlang der orthogonalen Achse
				float transformationTerm = transBaseMagnitudeAct * Mathf.Sin(2 * Mathf.PI * transBaseFrequencyAct * timeSinceActivation + transBasePhaseAct);
				// Each axis sums two terms of the form magnitude * sin(2π * frequency * t +
				// phase).
				transformationTerm += transModMagnitudeAct * Mathf.Sin(2 * Mathf.PI * transModFrequencyAct * timeSinceActivation + transModPhaseAct);

				float longationTerm = longBaseMagnitudeAct * Mathf.Sin(2 * Mathf.PI * longBaseFrequencyAct * timeSinceActivation + longBasePhaseAct);
				longationTerm += longModMagnitudeAct * Mathf.Sin(2 * Mathf.PI * longModFrequencyAct * timeSinceActivation + longModPhaseAct);

				// Using the difference from last frame makes the total offset follow the sine
				// itself rather than add it up. E.g. a previous value of 0.3 and a current one of
				// 0.5 moves 0.2. This is why these terms are not multiplied by deltaTime, while
				// the forward part is.
				float finalTransformationTerm = transformationTerm - transPreviousValue;
				float finalLongationTerm = longationTerm - longPreviousValue;

				//Addiere die momentane Bewegung mit der Bewegung im letzten Frame
				Vector3 finalMovementDirection = ((movementAct * Time.deltaTime + finalLongationTerm) * movementDirection + finalTransformationTerm * orthogonalMovementDirection);

				//Spiegele die x- und y-Werte, falls nötig
				if (XisFlipped)
				{
					// Mirroring is applied to the combined displacement, including the forward
					// part.
					finalMovementDirection.x *= -1;
				}
				if (YisFlipped)
				{
					finalMovementDirection.y *= -1;
				}

				// Translate works in the object's local axes by default, so rotating the enemy
				// rotates its pattern.
				transform.Translate(finalMovementDirection);

				//Speichere letzten Wert für nächsten Frame
				transPreviousValue = transformationTerm;
				// Must be stored after moving, or the next frame's difference would be wrong.
				longPreviousValue = longationTerm;
			}
		}
	}
}
