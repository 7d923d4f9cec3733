/*
 * Activates the one of three train objects chosen by Global.TrainSelect and deactivates the other
 * two; any other value leaves all three as they are.
 */
using UnityEngine;

public class Selectedtrain : MonoBehaviour {
	public GameObject[] trains;
	// Use this for initialization
	void Start () {
		switch (Global.TrainSelect) {
		case 0:{
				trains[0].SetActive(true);
				trains[1].SetActive(false);
				trains[2].SetActive(false);
				break;
			}
		case 1:{
				trains[0].SetActive(false);
				trains[1].SetActive(true);
				trains[2].SetActive(false);
				break;
			}
		case 2:{
				trains[0].SetActive(false);
				trains[1].SetActive(false);
				trains[2].SetActive(true);
				break;
			}
		}
	}
}
