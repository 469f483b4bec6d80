/*
 * Slides a note down by unitsPerTact every bar. Once it has moved length units from its start, it
 * fires its NoteTrigger, if one is attached, and destroys itself.
 */
using UnityEngine;

public class RythmMove : MonoBehaviour
{
    public RythmManager myManager;
    public Vector3 start;
    public NoteTrigger trigger;

    void Awake()
    {
        start = transform.position;
        myManager = GameObject.FindGameObjectWithTag("RythmManager").GetComponent<RythmManager>();
    }

    // Update is called once per frame
    void Update()
    {
		float tactsPerMinute = myManager.tempo / 4;
		float secondsPerTact = 60 / tactsPerMinute;

		float unitsPerSecond = myManager.unitsPerTact / secondsPerTact;

        transform.Translate(
			0.0f,
			-1.0f * unitsPerSecond * Time.deltaTime,
			0.0f);

		// Distance is measured from the position recorded in Awake.
		if(Mathf.Abs(transform.position.y - start.y) >= myManager.length)
		{
			if(trigger != null)
			{
				trigger.trigger();
			}
			Destroy(gameObject);
		}
    }
}
