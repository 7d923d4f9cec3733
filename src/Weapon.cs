/*
 * Runs one gun: Fire starts the FireAction coroutine, which locks canFire, plays effects and calls
 * FireType, then waits shootDelay and spends one round. FireType either casts a ray and applies
 * damage by the hit object's tag (weaponType 1) or launches a physics projectile (weaponType 2).
 * When the magazine empties, WeaponRecharge plays a dip animation and refills from a spare
 * magazine. Update only runs the cosmetic timers: minigun barrel spin, the muzzle fire effect and
 * the flare marker shared through wp. canFire is the gate shared by all three coroutine paths.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Weapon : MonoBehaviour
{
	public bool isBot;
	public bool hasSound;
	public bool isActive = false;
	public bool canFire = true;

	public string weaponName;
	public float energy;
	public float range;

	public int bulletsInMag;
	public int bulletsMag;
	/// <summary>
	/// bulletsInMag is the rounds left in the loaded magazine, bulletsMag the count of spare
	/// magazines and bulletsMagSize the rounds one magazine holds.
	/// </summary>
	public int bulletsMagSize;

	public float shootDelay;
	public float rechargeDelay;

	public GameObject weaponObject;

	AudioSource sound;
	public AudioClip soundFire;
	public AudioClip soundRecharge;

	/// <summary>
	/// 1 fires a raycast, 2 spawns bulletPrefab; any other value fires nothing but still spends a
	/// round.
	/// </summary>
	public int weaponType;

	public float weaponGranade_force;
	public float weaponGranade_forceH;
	public float weaponGranade_rotation;

	public GameObject bulletPrefab;
	
	public bool isFlare;
	public WeaponController wp;
	/// <summary>
	/// Counted in frames, not seconds: Update decrements it once per frame.
	/// </summary>
	int flareTime = 0;

	/// <summary>
	/// Largest shift, per axis, applied to the ray's starting point (not its direction) on each
	/// shot.
	/// </summary>
	public float OFFSET;
	public bool recharging;

	public bool isMiniGun;
	public Transform MiniGun_gun;
	public float MiniGun_speed;
	/// <summary>
	/// Barrel spin in degrees per frame; each shot adds 1.75 and Update decays it.
	/// </summary>
	float _minigunA;

	public bool fireBall;
	public GameObject fireP;
	float _ft_s = 0f;
	/// <summary>
	/// Seconds left before the muzzle fire object is hidden, reset to _ft_max on every shot.
	/// </summary>
	float _ft_max = 1f;
	
	public Transform target;
	
	public aim sanar;

	// Use this for initialization
	void Start ()
	{
		sound = GetComponent<AudioSource>();
	}

	public void SetActive(bool on)
	{
		if (on)
		{
			isActive = true;

		}
		else
		{
			isActive = false;

		}
		this.weaponObject.SetActive(on);
	}

	public void Fire()
	{
		if (isActive && canFire)
		{
			// FireAction holds canFire false until shootDelay passes, so a held trigger fires at
			// most once per shootDelay; with shootDelay 0.1 that is about ten shots a second.
			StartCoroutine("FireAction");
		}
	}



	IEnumerator FireAction()
	{
		if (bulletsInMag > 0)
		{
			canFire = false;

			if (fireBall)
			{
				_ft_s = _ft_max;
				fireP.transform.Rotate(0, 0, Random.Range(0, 180));
				fireP.SetActive(true);
			}

			if (hasSound)
			{
				if (sound.clip.name != soundFire.name)
				{
					sound.clip = soundFire;
				}
				sound.Play();
			}

			FireType();
			yield return new WaitForSeconds(shootDelay);
			// The round is spent only after the delay, so the counter lags the shot by shootDelay.
			bulletsInMag--;

			if (bulletsInMag == 0)
			{
				// If no spare magazine remains, WeaponRecharge leaves canFire false and recharging
				// true, so the gun stays locked until WeaponRechargeNow or WeaponFix refills it.
				StartCoroutine("WeaponRecharge");
				Debug.Log("recharging...");
			}
			else
			{
				canFire = true;
			}

		}
		else
		{
			// An empty magazine leaves canFire untouched and just plays the reload clip as a
			// click.
			sound.clip = soundRecharge;
			sound.Play();
		}


	}

	public void WeaponFix()
	{
		// Fills the loaded magazine without spending a spare one, and only while a spare exists.
		if (bulletsMag > 0)
		{
			bulletsInMag = bulletsMagSize;

			if (name == "w4")
			{
				Debug.LogError("bulletsInMag");
			}
		}
	}

	public void WeaponRechargeNow()
	{
		if (bulletsMag > 0)
		{
			bulletsMag--;
			canFire = true;
			bulletsInMag = bulletsMagSize;

			Debug.LogError("Recharged!!!");
		}
	}

	IEnumerator WeaponRecharge()
	{
		canFire = false;
		recharging = true;

		if (hasSound)
		{
			if (sound.clip.name != soundRecharge.name)
			{
				sound.clip = soundRecharge;
			}
			sound.Play();
		}

		Vector3 pos = transform.localPosition;

		// Each half takes about five steps of rechargeDelay/20 seconds; with rechargeDelay 2 the
		// gun drops 0.05 per step, 0.25 in all, over roughly 0.5 s, then rises back the same way.
		for (float i = 0; i < rechargeDelay / 2; i += rechargeDelay / 10)
		{
			transform.localPosition += new Vector3(0, -0.05f * rechargeDelay / 2, 0);
			yield return new WaitForSeconds(rechargeDelay / 20);
		}
		for (float i = 0; i < rechargeDelay / 2; i += rechargeDelay / 10)
		{
			transform.localPosition += new Vector3(0, 0.05f * rechargeDelay / 2, 0);
			yield return new WaitForSeconds(rechargeDelay / 20);
		}
		// Restoring the saved position removes any drift left by float rounding in the two loops.
		transform.localPosition = pos;

		if (bulletsMag > 0)
		{
			bulletsMag--;
			canFire = true;
			bulletsInMag = bulletsMagSize;
			recharging = false;
		}

	}
	
	void Update()
	{
		if(isActive)
		{
			if (isMiniGun)
			{
				// Spin loses 1.5% per frame, so it winds down smoothly once firing stops; the
				// clamp caps it at MiniGun_speed.
				_minigunA *= 0.985f;
				if (_minigunA > MiniGun_speed)
				{
					_minigunA = MiniGun_speed;
				}
				MiniGun_gun.Rotate(0, _minigunA, 0);
			}

			if(fireBall)
			{
				if(_ft_s > 0f)
				{
					_ft_s -= Time.deltaTime;
					if(_ft_s <= 0f)
					{
						fireP.SetActive(false);
					}
				}
			}
		}

		// Runs even while the weapon is inactive, so a flare shown by this weapon still hides
		// about ten frames after its last hit.
		if(isFlare)
		{
			if (flareTime > 0)
			{
				flareTime--;
			}
			else
			{
				if (wp.fireFlare.activeSelf)
				{
					wp.fireFlare.SetActive(false);
				}

			}
		}
	}
	
	void FireType()
	{
		if (weaponType == 1)
		{
            if (isMiniGun)
            {
                _minigunA += 1.75f;
            }


			Vector3 direction;


			if (!isBot)
			{

				// The player's shot aims at the live enemy in the aim trigger closest to the aim
				// object, and fires straight ahead otherwise. sanar is that trigger, set in the scene.
				sanar.enemy.RemoveAll(e => e == null);
				if (sanar.enemy.Count > 0)

				{
					target = closestobj(sanar.enemy, sanar.gameObject).transform;

					direction = -gameObject.transform.position + target.position;
					direction.Normalize();

				}
				else
				{
					direction = transform.forward;
					target = null;

				}

			}

			else
			{
				direction = transform.forward;
			}

			// Each axis gets an independent value in [-OFFSET, OFFSET], so the ray start moves
			// within a cube around the muzzle.
			float offsetX = Random.Range(-1f, 1f) * OFFSET;
			float offsetY = Random.Range(-1f, 1f) * OFFSET;
			float offsetZ = Random.Range(-1f, 1f) * OFFSET;

			Vector3 offset = new Vector3(offsetX, offsetY, offsetZ);

			// Starting 0.25 units ahead along the aim keeps the ray clear of the shooter's own
			// position; it reaches at most 100 units.
			Ray ray = new Ray(transform.position + direction * 0.25f + offset, direction);
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit, 100))
            {
                Debug.DrawLine(ray.origin, hit.point, new Color(1, 0, 0), 0.1f);
                if (isBot)
				{
					if (hit.collider.tag == "Player")
					{
						// Damage to the player is skipped while Control's by_auto_btn is active,
						// but the screen flash still plays.
						if (!(GameObject.FindObjectOfType<Control>().by_auto_btn.activeSelf))
						{
							// Bot shots roll between energy/2 and 2.25×energy; with energy 10 that
							// is 5 to 22.5.
							hit.transform.GetComponent<Player>().health -= Random.Range(energy / 2f, energy + energy + energy / 4f);

						}
						GameObject.FindObjectOfType<fader>().StartFade();
					}
					else if (isFlare)
					{
						flareTime = 10;
						if (!wp.fireFlare.activeSelf)
						{
							wp.fireFlare.SetActive(true);
						}
						wp.fireFlare.transform.position = hit.point;
					}
					
				}
				else if (hit.collider.tag == "bot")
				{
					// Player shots roll between energy and 1.25×energy, 10 to 12.5 for energy 10.
					hit.transform.GetComponent<Player>().health -= Random.Range(energy, energy + energy / 4f);
					GameObject.FindObjectOfType<Control>().aggression += 1;
				}
				else if (hit.collider.tag == "barrel")
				{
					hit.transform.GetComponent<Player>().health -= Random.Range(energy, energy + energy / 4f);
				}
				else if (hit.collider.tag == "tagcar")
				{
					hit.transform.GetComponent<Ai_Car>().health -= Random.Range(energy, energy + energy / 4f);
					// Speed multiplies on every hit, so two hits make a car 2.25 times as fast.
					hit.transform.GetComponent<Ai_Car>().speedMove *= 1.5f;
					GameObject.FindObjectOfType<Control>().aggression += 1;
				}
				else
				if (isFlare)
				{
					flareTime = 10;
					if (!wp.fireFlare.activeSelf)
					{
						wp.fireFlare.SetActive(true);
					}
					wp.fireFlare.transform.position = hit.point;
				}
			}

			}

		else if (weaponType == 2)
        {
            Debug.Log("granade");
           
            GameObject  granade;
            
            if (!isBot)
            {
                 granade = GameObject.Instantiate(bulletPrefab, (transform.position + transform.forward * 3), transform.rotation) as GameObject;
            }
            else
            {
                granade = GameObject.Instantiate(bulletPrefab, (transform.position + transform.forward * 3), transform.rotation) as GameObject;
            }

            // The push is forward times weaponGranade_force plus straight up times half of
            // weaponGranade_forceH.
            granade.GetComponent<Rigidbody>().AddForce(transform.forward * (weaponGranade_force) + new Vector3 (0, 0.5f, 0) * (weaponGranade_forceH));

			// Every projectile from this method gets this tag, bot or not; byPlayer below is what
			// tells them apart.
			granade.tag = "PlayerBullet";
			if (weaponGranade_rotation != 0)
			{
				// Each torque axis is random in [-weaponGranade_rotation, weaponGranade_rotation],
				// giving a tumble that differs per throw.
				float f = Random.Range(-1f, 1f) * weaponGranade_rotation;
				float r = Random.Range(-1f, 1f) * weaponGranade_rotation;
				float s = Random.Range(-1f, 1f) * weaponGranade_rotation;
				granade.GetComponent<Rigidbody>().AddTorque(new Vector3(f, r, s));
			}	
            granade.transform.LookAt (((transform.forward*5) + transform.position));
            if (!isBot)
            {
                granade.GetComponent<WGranade>().byPlayer = true;
            }
            granade .GetComponent<WGranade>().energy = this.energy;
            }
    }

	/// <summary>
	/// Returns the entry nearest to target by squared distance, or null for an empty list.
	/// </summary>
	GameObject closestobj(List<GameObject> obj, GameObject target)
	{
		// minP starts at 10000 squared, so only entries within 100 units can win; enemies at 50
		// and 150 units give 2500 and 22500, so the 50-unit one is chosen.
		float minP = 10000f;

		if (obj.Count > 0)
		{
			// When no entry is within 100 units, this random pick is returned unchanged.
			GameObject closest = obj[Random.Range(0,obj.Count)]; 

			for (int i = 0; i < obj.Count; i++)
			{
				if (obj[i] != null)
				{


					if ((target.transform.position - obj[i].transform.position).sqrMagnitude < minP)
					{
						minP = (target.transform.position - obj[i].transform.position).sqrMagnitude;
						closest = obj[i];
					}
				}
			}

			return closest;
		}
		else return null;
	}
}
