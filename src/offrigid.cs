/*
 * When Car_player enters, physics takes over; the object is destroyed ten seconds later.
 */
using UnityEngine;

public class offrigid : MonoBehaviour
{
	void OnTriggerEnter(Collider col)
	{
		if (col.name == "Car_player")
		{
			GetComponent<Rigidbody>().isKinematic = false;

			Destroy(gameObject, 10);
		}
	}
}
