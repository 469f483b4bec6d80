/*
 * Tracks an enemy's hit points: trigger contacts with tagged objects subtract damage or spawn an
 * explosion, and Update destroys the enemy as soon as health is zero or below.
 */
using UnityEngine;

public class EnemyHealth : MonoBehaviour
{
    public int health = 1;
    public int projectileDamage = 1;
    public int explosionDamage = 5;

    public GameObject explosion;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if(health <= 0)
        {
            Destroy(gameObject);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag == "projectile")
        {
            health -= projectileDamage;
            Destroy(collision.gameObject);
        }
        if(collision.tag ==  "rocket")
        {
            // A rocket does no direct damage here; health drops only if an object tagged explosion
            // then overlaps this enemy.
            Instantiate(explosion, gameObject.transform.position, Quaternion.identity);
            Destroy(collision.gameObject);
        }
        if(collision.tag == "explosion")
        {
            health -= explosionDamage;
        }
    }
}
