/*
 * Animates engine flames by cycling through three sprite frames, advancing one frame every
 * frametime seconds. The special flames are shown alongside the default ones only while the Ship
 * on the same GameObject has a dash running. Both arrays need at least three entries.
 */
using UnityEngine;

public enum rythmEffect
{ Move,
Shoot,
Shield, 
Rocket,
Dash};

public class Thruster : MonoBehaviour
{
    private Ship Shipskript;
    public SpriteRenderer[] defaultfire, specialfire;

    public float frametime;
    private float timer;
    private int activeframe;

    // Start is called before the first frame update
    void Start()
    {
        Shipskript = GetComponent<Ship>();
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;

        if (timer >= frametime)
        {
            activeframe += 1;
            if (activeframe >= 3)
            {
                activeframe = 0;
            }

            // Resetting to zero discards any overshoot, so each frame lasts at least frametime.
            timer = 0f;
        }

        // All six sprites are hidden first, so only the current frame stays visible.
        for (int i=0; i <= 2; i++)
        {
            defaultfire[i].enabled = false;
            specialfire[i].enabled = false;
        }


        defaultfire[activeframe].enabled = true;
        if (Shipskript.dashTimer > 0f)
        {
            specialfire[activeframe].enabled = true;
        }
        
    }
}
