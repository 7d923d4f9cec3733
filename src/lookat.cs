/*
 * Each frame faces tr and scales hb to health/100 and hf to the rest, after clamping negative
 * Bandit health to 0.
 */
using UnityEngine;

public class lookat : MonoBehaviour {

	public Transform tr;
	public Bandit bnd;
	public Transform hf, hb;
	void Update () {
		transform.LookAt (tr.position);
		if (bnd.health < 0)
			bnd.health = 0;
		hb.localScale = new Vector3 (bnd.health / 100f, 1, 1);
		hf.localScale = new Vector3 (1f - bnd.health / 100f, 1, 1);
	}
}
