/*
 * Deals area damage once, after a timer or on touching a target of the opposing side, then removes
 * itself. Start runs a coroutine that waits delay seconds and calls Explosion; OnTriggerEnter may
 * call it sooner. The enabled flag, which both paths check, stops a second blast. byPlayer picks
 * the victims: enemy grenades hit players and cars, player grenades hit bots, barrels and two
 * kinds of car.
 */
using UnityEngine;
using System.Collections;

public class WGranade : MonoBehaviour {

	public GameObject postEffect;
	public float delay = 0;
	public float radius;
	public float energy;
	public PlayerController player;
	public GameController gm;
	public bool isBullet = false;
	public GameObject explSnd;
	public bool byPlayer = false;

	// Use this for initialization
	void Start () {
		StartCoroutine ("Action");
	}

	/// <summary>
	/// Started by name in Start; once delay seconds pass it calls Explosion, which returns at once
	/// if a touch already set the grenade off.
	/// </summary>
	IEnumerator Action(){
		yield return new WaitForSeconds (delay);
		Explosion ();
	}

	void Explosion(){
		// A grenade goes off once, though the timer and a touch, or two touches, may both call it.
		if (!enabled) return;

		if (!byPlayer) {
			GameObject[] objs = GameObject.FindGameObjectsWithTag ("Player");
			foreach (GameObject target in objs) {
				float dist = Vector3.Distance (transform.position, target.transform.position);
				
				if (dist < radius) {
					// Armor of 1 or less is raised to 1, so the divisor is at least 1. With armor
					// 4 and energy 20, health drops by 5 and then armor drops by 20.
					if(target.GetComponent<pPlayer>().armor <= 1){
						target.GetComponent<pPlayer>().armor = 1;
					}
					target.GetComponent<pPlayer>().health -= (energy/target.GetComponent<pPlayer>().armor);
					target.GetComponent<pPlayer>().armor -= energy;				
				}
			}

			GameObject[] targetsCars = GameObject.FindGameObjectsWithTag ("car");
			foreach (GameObject target in targetsCars) {
				float dist = Vector3.Distance (transform.position, target.transform.position);
				
				if (dist < radius) {
					// Cars in range lose a flat 10 here, whatever the distance.
					target.GetComponent<Damage_car> ().health -= 10;					
				}
			}

		} else {
			GameObject[] targets = GameObject.FindGameObjectsWithTag("Bot");
			foreach(GameObject target in targets){
				float dist = Vector3.Distance(transform.position, target.transform.position);

				if(dist < radius){
					// Damage falls off linearly toward the edge and is cut to a whole number:
					// radius 5, distance 3 and energy 10 give 20.
					int dmg = (int)((radius - dist) * energy);
									target.GetComponent<pAI>().health -= dmg;
					// Each bot that is hit shows its remaining share of health on the shared enemy
					// bar.
					FinderForPlayer.Instance.timer = 5;
					FinderForPlayer.Instance.enemyHealthBar.fillAmount = target.GetComponent<pAI>().health / target.GetComponent<pAI>().maxHealth;
					
				}
			}

			GameObject[] barrels = GameObject.FindGameObjectsWithTag("barrel");
			foreach(GameObject barrel in barrels){
				float dist = Vector3.Distance(transform.position, barrel.transform.position);
				
				if(dist < radius){
					int dmg = (int)((radius - dist) * energy);
					barrel.GetComponent<Player>().health -= dmg;
				}
			}

			GameObject[] taxi = GameObject.FindGameObjectsWithTag("tagcar");
			foreach(GameObject car in taxi){
				float dist = Vector3.Distance(transform.position, car.transform.position);
				
				if(dist < radius){
					int dmg = (int)((radius - dist) * energy);
					car.GetComponent<Ai_Car>().health -= dmg;
				}
			}

			GameObject[] targetsCars = GameObject.FindGameObjectsWithTag("car");
			foreach (GameObject target in targetsCars) {
				float dist = Vector3.Distance (transform.position, target.transform.position);
				
				if (dist < radius) {
					int dmg = (int)((radius - dist) * energy);
					target.GetComponent<Damage_car> ().health -= dmg;					
				}
			}

		}

		Destroy (gameObject);
		enabled = false;
	}
	/// <summary>
	/// Touching a target of the other side sets off the grenade before its timer runs out.
	/// </summary>
	void OnTriggerEnter(Collider coll){
		if (byPlayer) {
			if (coll.tag == "Bot") {
				Explosion ();
			}
		} else {
			if (coll.tag == "Player") {
				Explosion ();
			}
		}


	}

	void OnCollisionEnter(Collision coll){

	}
}
