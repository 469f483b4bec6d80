/*
 * Moves a player ship from input axes and handles its weapons, shields, boost and enemy hits each
 * frame. Update builds an acceleration from the input, applies drag, caps the speed, moves the
 * ship and then clamps it inside the xMin..xMax, yMin..yMax rectangle. Projectiles, rockets,
 * dashes and shields each use up one unit of their counter, and none of them fire while
 * ActivatorButton is held. At the end of each frame, the counters are passed as fill ratios to the
 * SliderDisplay on the same GameObject. An enemy hit removes a shield layer or one health, and the
 * scene reloads when health runs out.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Ship : MonoBehaviour
{
    public Slider mySlider;

    public float movement = 1f;
    /// <summary>
    /// Acceleration is rebuilt from input every frame, while velocity carries over between frames.
    /// </summary>
    private Vector3 acceleration = new Vector3(0f, 0f, 0f);
    private Vector3 velocity = new Vector3(0f, 0f, 0f);
    public float maxVelocity = 1f;
    public float accelerationFactor = 1f;
    public float DragFactor = 1f;
    public float nextMovement;
    public float maxMovement;

    //VÄGGAR
    public float xMin = -1f;
    public float xMax = 1f;
    public float yMin = -1f;
    public float yMax = 1f;

    //PROJECTILE
    public GameObject projectileObject;
    public GameObject projectileSpawn;
    public float projectileCooldownMax = 0.25f;
    private float projectileCooldownTimer;
    public float projectiles;
    public float maxProjectiles;

    //ROCKET
    public GameObject rocketObject;
    public GameObject rocketSpawn;
    public float rocketCooldownMax = 0.5f;
    private float rocketCooldownTimer;
    public float rockets;
    public float maxRockets;


    //Sköld
    public SpriteRenderer myShield;
    public float shieldDuration;
    float shieldTimer;
    public float shieldCount;
    public float shields;
    public float maxShield;

    //DASH
    public float dashs;
    public float maxDashs;
    public float dashTimer;
    public float dashDuration;
    public float dashPower;

    //POWER UPS
    public bool powerUpLifeIsActive;
    public bool powerUpMagnetIsActive;
    public bool powerUpPerfectIsActive;

    //POWER UP PROJECTILE TYPES
    public bool powerUpDoubleShotIsActive;
    public bool powerUpTripleShotIsActive;
    public float powerUpDoubleShotOffsetX;
    public float powerUpTripleShotOffsetX;
    public float powerUpTripleShotOffsetY;

    //POWER UP MAGNET SETTINGS
    public float powerUpMagnetRadius;

    //INDICATORS
    public SpriteRenderer repair1;
    public SpriteRenderer repair2;
    public SpriteRenderer repair3;
    public SpriteRenderer repair4;

    //LIFE
    public int health;


    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        mySlider.value = health;
        //Set movement input
        acceleration = accelerationFactor * new Vector3(Input.GetAxis("HorizontalP1"), Input.GetAxis("VerticalP1"), 0f).normalized;
        // Drag runs before acceleration and cannot push the velocity past zero. For example, with
        // DragFactor 1 and a deltaTime of 0.02, the speed drops by 0.02.
        velocity = Vector3.MoveTowards(velocity, new Vector3(0f, 0f, 0f), DragFactor * Time.deltaTime);
        velocity += Time.deltaTime * acceleration;
        // The speed cap is movement times maxVelocity. For example, movement 0.4 and maxVelocity 1
        // give 0.4 units per second. A dash raises this cap by scaling maxVelocity.
        velocity = Vector3.ClampMagnitude(velocity, movement * maxVelocity);
        // Translate without a Space argument moves in the ship's local space, but the clamp below
        // uses world position.
        transform.Translate(Time.deltaTime * velocity);

        //Wall pos locking
        float xRestricted = Mathf.Min(Mathf.Max(transform.position.x, xMin), xMax);
        float yRestricted = Mathf.Min(Mathf.Max(transform.position.y, yMin), yMax);
        // This also forces z back to 0.
        transform.position = new Vector3(xRestricted, yRestricted, 0f);

        //projectle shooting
        projectileCooldownTimer = Mathf.Max(projectileCooldownTimer - Time.deltaTime, 0f);
        // GetButtonDown is true only on the frame of the press, so holding the button does not
        // fire again. A volley costs one projectile whether it spawns one, two or three shots.
        if (Input.GetButtonDown("ProjectileButton") && Input.GetButton("ActivatorButton") == false && projectileCooldownTimer == 0 && projectiles >= 1)
        {
            projectiles--;
            // Triple shot takes precedence when both power-up flags are set.
            if (powerUpTripleShotIsActive)
            {
                Instantiate(projectileObject, projectileSpawn.transform.position + new Vector3(powerUpTripleShotOffsetX, 0f, 0f), Quaternion.identity);
                Instantiate(projectileObject, projectileSpawn.transform.position + new Vector3(-1.0f * powerUpTripleShotOffsetX, 0f, 0f), Quaternion.identity);
                // The third shot is offset only vertically from the spawn point.
                Instantiate(projectileObject, projectileSpawn.transform.position + new Vector3(0f, powerUpTripleShotOffsetY, 0f), Quaternion.identity);
            }
            else if (powerUpDoubleShotIsActive)
            {
                Instantiate(projectileObject, projectileSpawn.transform.position + new Vector3(powerUpDoubleShotOffsetX, 0f, 0f), Quaternion.identity);
                Instantiate(projectileObject, projectileSpawn.transform.position + new Vector3(-1.0f * powerUpDoubleShotOffsetX, 0f, 0f), Quaternion.identity);
            }
            else
                Instantiate(projectileObject, projectileSpawn.transform.position, Quaternion.identity);
            projectileCooldownTimer = projectileCooldownMax;
        }

        //Rocket shooting
        rocketCooldownTimer = Mathf.Max(rocketCooldownTimer - Time.deltaTime, 0f);
        // Rockets follow the same press, activator, cooldown and stock rules as projectiles.
        if (Input.GetButtonDown("RocketButton") && Input.GetButton("ActivatorButton") == false && rocketCooldownTimer == 0 && rockets >= 1)
        {
            Instantiate(rocketObject, rocketSpawn.transform.position, Quaternion.identity);
            rocketCooldownTimer = rocketCooldownMax;
            rockets--;
        }

        //Dash
        if (Input.GetButtonDown("DashButton") && Input.GetButton("ActivatorButton") == false && dashs >= 1 && dashTimer == 0)
        {
            dashs--;
            maxVelocity *= dashPower;
            dashTimer = dashDuration;
        }

        if (dashTimer > 0f)
        {
            // MoveTowards lands exactly on 0, so the undo below runs once per dash.
            dashTimer = Mathf.MoveTowards(dashTimer, 0f, Time.deltaTime);
            if (dashTimer == 0f)
            {
                maxVelocity /= dashPower;
            }
        }

        //shield
        if (Input.GetButtonDown("ShieldButton") && Input.GetButton("ActivatorButton") == false && shields >= 1)
        {
            shields--;
            shieldCount++;
        }
        if (shieldCount > 0)
            myShield.enabled = true;
        else
            myShield.enabled = false;

        // The timer runs only while a layer is active. Each time it passes shieldDuration, one
        // layer is dropped and the timer restarts for the next. For example, two layers with a
        // duration of 3 give about 6 seconds of shield.
        if (shieldCount > 0)
        {
            shieldTimer += Time.deltaTime;
        }
        if (shieldTimer > shieldDuration)
        {
            shieldTimer = 0;
            shieldCount--;
            if (shieldCount < 0)
            {
                shieldCount = 0;
            }
        }

        // A SliderDisplay is looked up on this GameObject every frame. Each fill is current over
        // maximum, so 3 projectiles out of 10 give 0.3.
        SliderDisplay mySliders = GetComponent<SliderDisplay>();
        mySliders.fuelFill = movement / maxMovement;
        mySliders.ammunitionFill = projectiles / maxProjectiles;
        mySliders.rocketFill = rockets / maxRockets;
        mySliders.shieldFill = shields / maxShield;
        mySliders.boostFill = dashs / maxDashs;
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Only colliders with a Rigidbody whose GameObject is tagged Enemy go on. Anything else
        // returns without being destroyed.
        if (collision.attachedRigidbody)
        {
            if (collision.attachedRigidbody.gameObject.tag == "Enemy")
            {
            }
            else
            {
                return;
            }

        }
        else
        {
            return;
        }

        // A shield layer absorbs the whole hit, so health only drops while no layer is active; the
        // next layer starts its own shieldDuration.
        if (shieldCount >= 1)
        {
            shieldTimer = 0;
            shieldCount--;
            if (shieldCount < 0)
            {
                shieldCount = 0;
            }
        }
        else
        {
            health--;
            if (health <= 0)
            {
                // Reloading the active scene by build index restarts the level.
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
            }

        }

        // This destroys the GameObject of the collider that was hit, which can be a child of the
        // enemy's Rigidbody object.
        Destroy(collision.gameObject);
    }

    /// <summary>
    /// Switches the speed multiplier to the queued value, then queues 0.4 for the next call.
    /// </summary>
    public void moveSwap()
    {
        movement = nextMovement;
        nextMovement = 0.4f;

    }
}

public enum PowerType
{
    MultiShot,
    Magnet,
    RhythmPerfect,
    HealthUp
}
