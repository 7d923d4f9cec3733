/*
 * Makes an object a barrel that catches fire when damaged and explodes at zero health. Start reads
 * health from the object's Player component, and FixedUpdate copies that value every physics step.
 * At zero, Explosion spawns the effect and sound and hurts nearby objects tagged Player or bot.
 */
using UnityEngine;

public class Wbarrel : MonoBehaviour {

	public GameObject postEffect;
	public float delay = 0;
	public float radius;
	public float energy;
	public PlayerController player;
	public GameController gm;
	public GameObject fxfire;
	public bool isBullet = false;
	public GameObject explSnd;
	public bool byPlayer = false;

	public float health;
	public float starthealth;

	// Use this for initialization
	void Start () {
		player = FindObjectOfType <PlayerController>();
		gm = FindObjectOfType <GameController>();
	    health = GetComponent<Player>().health;
		// starthealth keeps this first reading as the reference for the fire threshold.
		starthealth = health;
	}

	void Explosion(){
		Instantiate(postEffect,transform.position,Quaternion.Euler(Vector3.zero));
		Instantiate (explSnd,transform.position,Quaternion.Euler(Vector3.zero));

		GameObject[] objs = GameObject.FindGameObjectsWithTag("Player");
		foreach(GameObject target in objs){
			float dist = Vector3.Distance(transform.position, target.transform.position);

			if(dist < radius){
				// Damage shrinks linearly to zero at radius and is truncated to an int.
				int dmg = (int)((radius - dist) * energy);
				target.GetComponent<Player>().health -= dmg;
			}
		}

		GameObject[] objsBot = GameObject.FindGameObjectsWithTag("bot");
		foreach(GameObject target in objsBot){
			float dist = Vector3.Distance(transform.position, target.transform.position);

			if(dist < radius){
				int dmg = (int)((radius - dist) * energy);
				target.GetComponent<Player>().health -= dmg;
			}
		}
		Destroy (gameObject);
		// Destroy waits for the end of the frame; off, the barrel takes no further physics steps.
		enabled = false;

	}

	void FixedUpdate()
	{
		health = GetComponent<Player>().health;
		// Fire shows once health falls below two thirds of the start, so from 90 it shows below
		// 60; nothing here turns it off again.
		if (health < starthealth / 1.5f) {
			fxfire.SetActive(true);
		}
		if (health <= 0) {
			Explosion();
		}
	}
}
