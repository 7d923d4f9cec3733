/*
 * Pickup that bobs 0.7 above and below a point 1.5 over its start; on touching a Player-tagged
 * collider it plays sndHealth, adds 25 to that pPlayer's health and destroys itself.
 */
using UnityEngine;

public class pHealth : MonoBehaviour {

	private Transform tr;
	private float dy, yy, xx, zz;
	void Awake () {
		tr = transform;
		yy = tr.position.y + 1.5f;
		xx = tr.position.x;
		zz = tr.position.z;
	}
	
	// Update is called once per frame
	void Update () {
		dy = Mathf.Sin (Time.time*5) * 0.7f;
		tr.position = new Vector3(xx, yy + dy, zz);
	}
	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.CompareTag ("Player")) {
			GameObject.Find ("sndHealth").GetComponent<AudioSource>().Play();
			col.gameObject.GetComponent<pPlayer>().health += 25;
			Destroy(gameObject);
		}
	}
}
