/*
 * Turret that shoots at the player on trigger entry: it turns the firepoint's parent to face the
 * player, spawns bulletPrefab 10 units along negative forward and pushes it that way plus upward.
 * A 40-frame cooldown counts down only while the parent rigidbody is kinematic. Once the parent is
 * not kinematic, the turret stops firing for good and removes its own Rigidbody.
 */
using UnityEngine;

public class fireturrel : MonoBehaviour
{
	public GameObject bulletPrefab;

	public float weaponGranade_force;
	public float weaponGranade_forceH;
	public float weaponGranade_rotation;
	public bool canFire;
	public Transform firepoint;

	int i;
	public bool isActive;
	// Use this for initialization
	void Start ()
	{
		canFire = true;
	}

	void OnTriggerEnter(Collider col)
	{
		if(col.tag == "Player" && canFire)
		{
			firepoint.parent.LookAt(col.gameObject.transform);
			Debug.Log("Fire");
			GameObject granade = GameObject.Instantiate(bulletPrefab, (firepoint.position + firepoint.forward * -10), transform.rotation) as GameObject;
			// Direction is negative forward times weaponGranade_force plus up times half of
			// weaponGranade_forceH.
			granade.GetComponent<Rigidbody>().AddForce(firepoint.forward * weaponGranade_force * -1 + new Vector3 (0, 0.5f, 0) * (weaponGranade_forceH));
			if (weaponGranade_rotation != 0)
			{
				float f = Random.Range(-1f, 1f) * weaponGranade_rotation;
				float r = Random.Range(-1f, 1f) * weaponGranade_rotation;
				float s = Random.Range(-1f, 1f) * weaponGranade_rotation;
				granade.GetComponent<Rigidbody>().AddTorque(new Vector3(f, r, s));
			}	
			granade.transform.LookAt ((firepoint.forward * 5 + firepoint.position));
			canFire = false;
			// Cooldown in frames, counted in Update.
			i = 40;
		}
	}

	// Update is called once per frame
	void Update ()
	{
		if(isActive)
		{
			if (transform.parent.GetComponent<Rigidbody>().isKinematic)
			{
				i--;
				if(i <= 0 && !canFire)
				{
					canFire = true;
				}
			}
			else
			{
				canFire = false;
				Destroy(transform.GetComponent<Rigidbody>());
			}
		}

	}
}
