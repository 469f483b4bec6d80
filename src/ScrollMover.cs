using UnityEngine;

/// <summary>
/// Scrolls the object downward and removes it once it is below y = -20.
/// </summary>
public class ScrollMover : MonoBehaviour
{
	public float scrollSpeed = 1;
	private float deleteHeight = -20;
    // Start is called before the first frame update
    void Start()
    {
		//scrollspeed is set to 1, this can maybe changed later
		scrollSpeed = 1;
    }

    // Update is called once per frame
    void Update()
    {
		//moves all the object with the ScrollMover Script
		gameObject.transform.Translate(0, -1 * scrollSpeed * Time.deltaTime, 0);
		//delete
		if (transform.position.y < deleteHeight)
		{
			Destroy(gameObject);
		}
	}
}
