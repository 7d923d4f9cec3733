using UnityEngine;

public class Car_detected : MonoBehaviour {
	
	public GameObject ugon;
	
	int contacts;
	public Control control;
	void Start () {
		contacts = 0;
	}
	/// <summary>
	/// contacts counts the Car_player contacts seen since the last physics step. The prompt hides
	/// once a step passes with none, then the count resets.
	/// </summary>
	void FixedUpdate() 
	{
		if (contacts == 0) {
			ugon.SetActive(false);
		}
		contacts = 0;
	}
	void OnTriggerStay(Collider other) {
		
		// Car detection is ignored while by_auto_btn is shown.
		if (control.by_auto_btn.activeSelf == false) {
			if (other.name == "Car_player") {
				if (ugon.activeSelf == false)
				{
					ugon.SetActive(true);
				}
				Cameras cameras = other.GetComponent<Cameras>();
				control.car_transform = other.transform;
				// Copies five view slots, so both View arrays need at least five entries.
				control.View[0] = cameras.View[0];
				control.View[1] = cameras.View[1];
				control.View[2] = cameras.View[2];
				control.View[3] = cameras.View[3];
				control.View[4] = cameras.View[4];
				control.name_car = cameras.name_car;
				control.car_body = cameras.car_body;
				control.car_salon = cameras.car_salon;
				contacts++;
			}
			// name_car is cleared when no Car_player has been seen this step.
			if (contacts == 0) {

				control.name_car = string.Empty;
			}
		}
	}
	
}
