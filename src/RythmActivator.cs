/*
 * While ActivatorButton is held, each of four action buttons toggles its Rythm in the manager's
 * pending nextRythms list. Every frame, whether each rhythm is pending is mirrored onto one of the
 * player's repair renderers. Toggles reach play only at the next bar, when the manager copies
 * nextRythms into its active list.
 */
using System.Collections.Generic;
using UnityEngine;

public class RythmActivator : MonoBehaviour
{
	public Rythm fireRythm;
	public Rythm rocketRythm;
	public Rythm shieldRythm;
	public Rythm dashRythm;

	public RythmManager myManager;
	public Ship player;

	// Start is called before the first frame update
	void Start()
    {
		myManager = GameObject.FindGameObjectWithTag("RythmManager").GetComponent<RythmManager>();
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<Ship>();
    }

    // Update is called once per frame
    void Update()
    {
		if (Input.GetButton("ActivatorButton"))
		{
			if (Input.GetButtonDown("ProjectileButton"))
			{
				// Present means removed and absent means added, so each press flips membership.
				if (myManager.nextRythms.Contains(fireRythm))
				{
					myManager.nextRythms.Remove(fireRythm);
				}
				else
				{
					myManager.nextRythms.Add(fireRythm);
				}
			}
			if (Input.GetButtonDown("RocketButton"))
			{
				if (myManager.nextRythms.Contains(rocketRythm))
				{
					myManager.nextRythms.Remove(rocketRythm);
				}
				else
				{
					myManager.nextRythms.Add(rocketRythm);
				}
			}
			if (Input.GetButtonDown("ShieldButton"))
			{
				if (myManager.nextRythms.Contains(shieldRythm))
				{
					myManager.nextRythms.Remove(shieldRythm);
				}
				else
				{
					myManager.nextRythms.Add(shieldRythm);
				}
			}
			if (Input.GetButtonDown("DashButton"))
			{
				if (myManager.nextRythms.Contains(dashRythm))
				{
					myManager.nextRythms.Remove(dashRythm);
				}
				else
				{
					myManager.nextRythms.Add(dashRythm);
				}
			}
		}

		// Each repair renderer is shown exactly while its rhythm is pending.
		player.repair1.enabled = myManager.nextRythms.Contains(fireRythm);
		player.repair2.enabled = myManager.nextRythms.Contains(rocketRythm);
		player.repair3.enabled = myManager.nextRythms.Contains(shieldRythm);
		player.repair4.enabled = myManager.nextRythms.Contains(dashRythm);
	}
}
