/*
 * A pickup that keeps facing Car_player. When that car enters its trigger, the pickup adds a third
 * of Control's waterbar, capped at the maximum, then destroys itself and plays sndCoin.
 */
using UnityEngine;

public class Coin : MonoBehaviour {
	float _y, _a;
	public Control cc;
	public GameObject player;
	public int addMoney;
	void Start () {
		_y = this.transform.position.y;
		player = GameObject.Find("Car_player");
		cc = FindObjectOfType<Control>();
		this.transform.Rotate(90, 0, 0);
	}
	void OnTriggerEnter(Collider coll) {
		if (coll.name == "Car_player")
		{
			// With waterbar at 100, this adds 33.
			cc.waterbarcurrent += (int) cc.waterbar / 3;
			if (cc.waterbarcurrent > cc.waterbar)
				cc.waterbarcurrent = cc.waterbar;
			Destroy(this.gameObject);
			GameObject.Find("sndCoin").GetComponent<AudioSource>().Play();
		}
	}
	void Update () {
		this.transform.LookAt(player.transform);
	}
}
