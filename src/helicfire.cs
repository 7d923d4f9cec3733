/*
 * Helicopter gun. When the player enters the trigger and the gun is ready, it spawns bulletPrefab
 * and gives it an impulse toward the player of a random int strength 10 to 49. It then waits a
 * 40-frame cooldown counted in Update.
 */
using UnityEngine;

public class helicfire : MonoBehaviour
{
	public GameObject bulletPrefab;

	public float weaponGranade_force;
	public float weaponGranade_forceH;
	public float weaponGranade_rotation;
	public bool canFire;
	public Transform firepoint;

	int i;
	public bool isActive;
	public Vector3 force;
	// Use this for initialization
	void Start()
	{
		canFire = true;
		isActive = true;
	}

	void OnTriggerEnter(Collider col)
	{
		if (col.tag == "Player" && canFire)
		{
			Debug.Log("Fire");
			GameObject g = GameObject.Instantiate(bulletPrefab, (firepoint.position + firepoint.forward * -10), transform.rotation) as GameObject;
			force = col.gameObject.transform.position - transform.position;
			force.Normalize();
			// The direction is taken from this object's position, not the spawn point.
			g.transform.GetComponent<Rigidbody>().AddForce(force * (Random.Range(10, 50)), ForceMode.Impulse);
			canFire = false;
			i = 40;
		}
	}



	// Update is called once per frame
	void Update()
	{
		if (isActive)
		{
			i--;
			Debug.Log("CanFire");
			if (i <= 0 && !canFire)
			{
				canFire = true;
			}
		}
	}
}
