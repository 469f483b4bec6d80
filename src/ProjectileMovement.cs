/*
 * Moves a projectile upward, accelerating toward maxVelocity, and destroys it once it has fully
 * passed the camera's vertical half-size. If the player's magnet flag was on when it spawned, it
 * instead flies straight at the nearest enemy that lies within the player's x range and the magnet
 * radius.
 */
using UnityEngine;

public class ProjectileMovement : MonoBehaviour
{
    public float acceleration = 1.0f;
    public float maxVelocity = 1.0f;

    Vector3 velocity;
    private float ProjectileHeight;
    private float deleteHeight;
	private bool powerUpMagnetIsActive;
	private float powerUpMagnetRadius;

    // Start is called before the first frame update
    void Start()
    {
		// Read once at spawn, so switching the magnet on later does not affect projectiles already
		// in flight.
		powerUpMagnetIsActive = GameObject.FindGameObjectWithTag("Player").GetComponent<Ship>().powerUpMagnetIsActive;
		powerUpMagnetRadius = GameObject.FindGameObjectWithTag("Player").GetComponent<Ship>().powerUpMagnetRadius;
        velocity = new Vector3(0.0f, 0.0f, 0.0f);
		ProjectileHeight = gameObject.GetComponent<PolygonCollider2D>().bounds.size.y;
		// orthographicSize is half the camera's vertical view size; it is used as the y limit for
		// removal.
		deleteHeight = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>().orthographicSize;
    }

    // Update is called once per frame
    void Update()
    {
		if (powerUpMagnetIsActive && GameObject.FindGameObjectsWithTag("Enemy").Length > 0)
		{
			//searching for nearest enemy
			GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
			float distanceEnemyToProjectile;
			// Enemies outside the horizontal play range are skipped; with none in range the
			// distance stays above the magnet radius.
			float distanceNearestEnemyToProjectile = float.MaxValue;
			GameObject nearestEnemy = null;
			foreach(GameObject enemy in enemies)
			{
				// Enemies whose x lies outside the Ship's xMin to xMax range are ignored.
				if(!(enemy.transform.position.x < GameObject.FindGameObjectWithTag("Player").GetComponent<Ship>().xMin || enemy.transform.position.x > GameObject.FindGameObjectWithTag("Player").GetComponent<Ship>().xMax))
				{ 
					distanceEnemyToProjectile = (enemy.transform.position - transform.position).magnitude;
					if (distanceEnemyToProjectile < distanceNearestEnemyToProjectile)
					{
						distanceNearestEnemyToProjectile = distanceEnemyToProjectile;
						nearestEnemy = enemy;
					}
				}

			}

			if (distanceNearestEnemyToProjectile <= powerUpMagnetRadius)
			{
				// Homing moves at maxVelocity without changing velocity, so leaving the radius
				// resumes the stored upward speed.
				transform.Translate(Time.deltaTime * maxVelocity * (nearestEnemy.transform.position - transform.position).normalized);
			}
			else
			{
				velocity += Time.deltaTime * acceleration * new Vector3(0, 1, 0);
				velocity = Vector3.ClampMagnitude(velocity, maxVelocity);

				transform.Translate(velocity * Time.deltaTime);
			}
		}
		else
		{
			velocity += Time.deltaTime * acceleration * new Vector3(0, 1, 0);
			velocity = Vector3.ClampMagnitude(velocity, maxVelocity);

			transform.Translate(velocity * Time.deltaTime);
		}
		//deletes Projectile if on the other site of Screen
		if (transform.position.y - ProjectileHeight > deleteHeight)
		{
			// Height is subtracted so the whole projectile is past the limit before it is removed.
			Destroy(this.gameObject);
		}
	}
}
