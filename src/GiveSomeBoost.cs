/*
 * When a collider tagged Player enters this trigger, it hands boostType and timeDuration to
 * pPlayer.SelectBooster and then destroys this pickup.
 */
using UnityEngine;

public class GiveSomeBoost : MonoBehaviour {

	public int boostType;
	public int timeDuration;

	void OnTriggerEnter (Collider other) 
	{
		if (other.tag == "Player"){
			other.GetComponent<pPlayer>().SelectBooster(true,boostType,timeDuration);
			Destroy(gameObject);
		}
	}

}
