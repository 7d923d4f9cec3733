/*
 * Flies a helicopter between random objects tagged WP. Each physics step it turns toward the
 * current waypoint. Every fifth frame it adds a small impulse toward it. Entering a WP trigger
 * picks a new random waypoint, which may be the same one.
 */
using UnityEngine;

public class helicmove : MonoBehaviour
{
	public GameObject currWP;
	GameObject prevWP;

	public GameObject[] WP;
    public Vector3 force;

    public bool isActive;

	int i;

	public float speedLerp;

	// Use this for initialization
	void Start ()
	{
		WP = GameObject.FindGameObjectsWithTag("WP");
		currWP = WP[Random.Range(0, WP.Length)];
		transform.LookAt(currWP.transform);
		speedLerp = 1;
	}

	void FixedUpdate()
	{
		if(isActive)
		{ 
		Vector3 targetDirection = currWP.transform.position - transform.position;
		// RotateTowards takes radians, so speedLerp 1 turns about 57 degrees per second.
		float singleStep = speedLerp * Time.deltaTime;
		Vector3 newDirection = Vector3.RotateTowards(transform.forward, targetDirection, singleStep, 0.0f);

		transform.rotation = Quaternion.LookRotation(newDirection);
		if (Time.frameCount % 5 == 1 && currWP != null)
		{
				force = currWP.transform.position - transform.position;
				force.Normalize();
				// The int Range gives 0 or 1, so half the pushes do nothing.
				transform.GetComponent<Rigidbody>().AddForce(force * (Random.Range(0, 2)), ForceMode.Impulse);
		}
		}
	}

	void OnTriggerEnter(Collider other)
	{
		prevWP = currWP;
		if (other.tag == "WP")
		{ 
		currWP = WP[Random.Range(0, WP.Length)];
		}
	}
}
