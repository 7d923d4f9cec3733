/*
 * Every 5 seconds counts Police-tagged objects and lights that many of five stars: over 15 lights
 * all five, over 10 four, over 7 three, over 5 two, over 3 one, so 9 gives three. At 3 or fewer
 * nothing changes and earlier stars stay lit.
 */
using UnityEngine;

public class pStars : MonoBehaviour {

	private float t = 0;
	private int x;
	public GameObject[] star;
	void Update () {
		t = t + Time.deltaTime;
		if (t > 5) {
			t = 0;
			x = GameObject.FindGameObjectsWithTag ("Police").Length;
			if (x > 15) {
				for (int i = 0; i < 5; i++) {
					star [i].SetActive (true);
				}
			} else if (x > 10) {
				for (int i = 0; i < 4; i++) {
					star [i].SetActive (true);
				}
				for (int i = 4; i < 5; i++) {
					star [i].SetActive (false);
				}
			} else if (x > 7) {
				for(int i=0;i<3;i++)
				{
					star [i].SetActive (true);
				}
				for (int i = 3; i < 5; i++) {
					star [i].SetActive (false);
				}
			} else if (x > 5) {
				for (int i = 0; i < 2; i++) {
					star [i].SetActive (true);
				}
				for (int i = 2; i < 5; i++) {
					star [i].SetActive (false);
				}
			} else if (x > 3) {
				for (int i = 0; i < 1; i++) {
					star [i].SetActive (true);
				}
				for (int i = 1; i < 5; i++) {
					star [i].SetActive (false);
				}
			}
		}
	}
}
