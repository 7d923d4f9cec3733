/*
 * A fire with health that water puts out. Any frame in which a water trigger stays inside sets
 * damage, and LateUpdate clears it. Update subtracts Control's power once per second of contact.
 * Each fall below 80% of the last checkpoint turns off some flames. Below zero, the fire counts
 * toward level progress, shows the mission text and disables its parent.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class firebar : MonoBehaviour
{
	public float health;
	public float starthealth;
	public float maxhealth;
	public Control cc;
	public ParticleSystem[] fireelement;
	bool damage;
	float timer;

	public GameObject firehealth;

	public GameObject missiontext;
	// Use this for initialization
	void OnEnable ()
	{
		cc = GameObject.FindObjectOfType<Control>();
		// Random.Range(1800, 2500) gives an int; raised to 0.4 that is about 20 to 23, times
		// lvlcount, so level 2 gets roughly 40 to 46.
		starthealth = Mathf.Pow((Random.Range(1800, 2500)), 0.4f) * cc.lvlcount;
        health = starthealth;
		maxhealth = starthealth;
		fireelement = transform.parent.GetComponentsInChildren<ParticleSystem>();
		for (int i = 0; i < fireelement.Length; i++)
		{
			// Indices are random and may repeat, so some flames can stay off.
			fireelement[Random.Range(0, fireelement.Length)].gameObject.SetActive(true);
		}
	}

    IEnumerator Mission()
    {
        yield return new WaitForSeconds(3);
        missiontext.SetActive(false);
    }
    void OnTriggerStay(Collider other)
	{
		if(other.tag == "water")
		{
			damage = true;
			firehealth.SetActive(true);
			// The bar shows health relative to maxhealth, which is fixed in OnEnable.
			cc.life_bar.transform.localScale = new Vector3(health / maxhealth, 0.5f, 1);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		timer += Time.deltaTime;
		// The timer also runs while dry, so after a second or more without water the first wet
		// frame deals damage at once.
		if(damage && timer >= 1)
		{
			health -= cc.power;
			timer = 0;
		}

		// starthealth serves as a moving checkpoint: from 100, dropping below 80 makes 79 the next
		// base and turns off ceil(20%) of the flames, such as 2 of 10.
		if (health / starthealth < 0.8)                 //уменьшает количество огня
		{
			starthealth = health;
			for (int i = 0; i < fireelement.Length*0.2; i++)
			{
				fireelement[Random.Range(0, fireelement.Length)].gameObject.SetActive(false);
			}
		}

		if(health < 0)
		{
			for (int i = 0; i < fireelement.Length; i++)
			{
				fireelement[Random.Range(0, fireelement.Length)].gameObject.SetActive(false);
			}

			cc.lvlprogress--;
			firehealth.SetActive(false);
            missiontext.SetActive(true);
            StartCoroutine(Mission());

            if (cc.TUTOR && cc.lvlcount == 1)
            {
                cc.OpenTutor(6);
            }

            if (cc.TUTOR && cc.lvlcount == 2)
            {
                cc.OpenTutor(7);
            }


            transform.parent.gameObject.SetActive(false);
		}
	}

	void LateUpdate()
	{
		// Clearing here means damage reflects only trigger contact reported this frame.
		damage = false;
	}
}
