using UnityEngine;

public class Car_detected : MonoBehaviour {
	
	public GameObject ugon;
	
	int i;
	public Control control;
	void Start () {
		i = 0;
	}
	/// <summary>
	/// i counts the Car_player contacts seen since the last physics step. The prompt hides once a
	/// step passes with none, then the count resets.
	/// </summary>
	void FixedUpdate() 
	{
		if (i == 0) {
			ugon.SetActive(false);
		}
		i = 0;
	}
	void OnTriggerStay(Collider other) {
		
		// Car detection is ignored while by_auto_btn is shown.
		if (control.by_auto_btn.activeSelf == false) {
			if (other.name == "Car_player") {
				if (ugon.activeSelf == false)
				{
					ugon.SetActive(true);
				}
				Cameras camers = other.GetComponent<Cameras>();
				control.car_transform = other.transform;
				// Copies five view slots, so both View arrays need at least five entries.
				control.View[0] = camers.View[0];
				control.View[1] = camers.View[1];
				control.View[2] = camers.View[2];
				control.View[3] = camers.View[3];
				control.View[4] = camers.View[4];
				control.name_car = camers.name_car;
				control.car_body = camers.car_body;
				control.car_salon = camers.car_salon;
				i++;
			}
			// name_car is cleared when no Car_player has been seen this step.
			if (i == 0) {

				control.name_car = string.Empty;
			}
		}
	}
	
}
