/*
 * Holds a car's views and body parts and gives the car a random numeric name.
 */
using UnityEngine;

public class Cameras : MonoBehaviour {

	public GameObject[] View;
	public string name_car;
	public GameObject car_body;
	public GameObject car_salon;
	void Start () {
		// 37.256 times 100 rounds to 3726, so names are whole numbers from 0 to 10000.
		name_car = string.Empty + (int)Mathf.Round(Random.Range (0f, 100f) * 100f);
	}
}
