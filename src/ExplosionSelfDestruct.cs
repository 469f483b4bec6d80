using UnityEngine;

/// <summary>
/// Removes the explosion ExplosionTime seconds after it starts.
/// </summary>
public class ExplosionSelfDestruct : MonoBehaviour
{
	private float timer;
	public float ExplosionTime;
    // Start is called before the first frame update
    void Start()
    {
		timer = 0;
    }

    // Update is called once per frame
    void Update()
    {
		timer += Time.deltaTime;
		if (timer >= ExplosionTime)
		{
			Destroy(gameObject);
		}
    }
}
