/*
 * When a Player-tagged collider first touches it, hides its sprite. On the next Update it applies
 * its power to the player's Ship and destroys itself; isCollected stops repeat contacts before
 * then.
 */
using UnityEngine;

public class PowerUp : MonoBehaviour
{
    public PowerType myPowerType;
	bool getsActivated;
	bool isCollected;
    // Start is called before the first frame update
    void Start()
    {
		isCollected = false;
    }

    // Update is called once per frame
    void Update()
    {
		if (getsActivated)
		{
			if (myPowerType == PowerType.MultiShot)
			{
				// The first MultiShot enables double shot and any later one enables triple shot,
				// leaving double shot on.
				if (!GameObject.FindGameObjectWithTag("Player").GetComponent<Ship>().powerUpDoubleShotIsActive)
				{
					GameObject.FindGameObjectWithTag("Player").GetComponent<Ship>().powerUpDoubleShotIsActive = true;
				}
				else
				{
					GameObject.FindGameObjectWithTag("Player").GetComponent<Ship>().powerUpTripleShotIsActive = true;
				}
			}
			if (myPowerType == PowerType.Magnet)
			{
				GameObject.FindGameObjectWithTag("Player").GetComponent<Ship>().powerUpMagnetIsActive = true;
			}
			if (myPowerType == PowerType.RhythmPerfect)
			{
				GameObject.FindGameObjectWithTag("Player").GetComponent<Ship>().powerUpPerfectIsActive = true;
			}
			if (myPowerType == PowerType.HealthUp)
			{
				// Health rises by one with no cap here.
				GameObject.FindGameObjectWithTag("Player").GetComponent<Ship>().health++;
			}
			Destroy(gameObject);
		}
    }

	private void OnTriggerEnter2D(Collider2D collision)
	{
		if(collision.tag == "Player" && !isCollected)
		{
			isCollected = true;
			getsActivated = true;
			gameObject.GetComponent<SpriteRenderer>().enabled = false;

		}
	}
}
